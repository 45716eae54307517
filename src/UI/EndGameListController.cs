/*
 * Feeds the end-game levels to an EnhancedScroller in chapters of 50: as its delegate it supplies
 * the row count, a fixed 70-unit row height and a bound EndGameItem per row. Start jumps to the
 * selected level when its chapter is shown; later enables either refresh in place or reset to the
 * chapter's top.
 */
using EnhancedUI.EnhancedScroller;
using GameClient;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class EndGameListController : MonoBehaviour, IEnhancedScrollerDelegate
    {
        public static EndGameListController instance;
        bool load;
        public EnhancedScroller scrollRect;
        public ListItemName itemName;
        EnhancedScrollerCellView itemPrefab;
        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            // load keeps the first enable, which runs before Start sets the delegate, from
            // touching the scroller.
            if (load)
            {
                // When UnlockCount is a positive multiple of 50, such as 100, the chapter view
                // resets and retitles; otherwise rows refresh in place.
                if (Client.ModEndGame.UnlockCount > 0 && Client.ModEndGame.UnlockCount % 50 == 0)
                {
                    ChangeSection();
                }
                else
                {
                    ReloadData();
                }
			}
        }

        // Use this for initialization
        void Start()
        {
            itemPrefab = Resources.Load<GameObject>(itemName.ToString()).GetComponent<EnhancedScrollerCellView>();
            scrollRect.Delegate = this;

            scrollRect.ReloadData();
            // SelectIndex 73 lies in chapter 1, so row 23 is shown if chapter 1 is selected,
            // otherwise row 0.
            int sectionIndex = Client.ModEndGame.SelectIndex / 50;
            if (sectionIndex == Client.ModEndGame.SelectSection)
            {
                JumpIndex(Client.ModEndGame.SelectIndex % 50);
            }
            else
            {
                JumpIndex(0);
            }
            load = true;
        }

        public void ReloadData()
        {
            // The scroll position is saved and restored around the reload so the list stays where
            // it was.
            float pos = scrollRect.ScrollPosition;
            scrollRect.ReloadData();
            scrollRect.ScrollPosition = pos;
        }

        public void ChangeSection()
        {
            EndGameBoard.instance.btnChapter.SetTitle(Client.ModEndGame.chapterList[Client.ModEndGame.SelectSection]);
            scrollRect.ScrollPosition = scrollRect.GetScrollPositionForDataIndex(0, EnhancedScroller.CellViewPositionEnum.Before);
            scrollRect.ReloadData();
        }

        public void JumpIndex(int index)
        {
            scrollRect.JumpToDataIndex(index, EnhancedScroller.CellViewPositionEnum.Before);
        }

		#region EnchancedScroller Interface
		public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (Client.ModEndGame.SelectSection == Client.ModEndGame.chapterList.Count - 1)
            {
                // Only the last chapter can be short: 120 levels leave chapter 2 with 120 - 100 =
                // 20 rows.
                return Client.ModEndGame.EndGameCount - Client.ModEndGame.SelectSection * 50;
            }
            else
            {
                return 50;
            }

        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 70;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            EndGameItem itemView = scroller.GetCellView(itemPrefab) as EndGameItem;
            // Rows map to global level indices by adding SelectSection * 50; row 3 of chapter 1 is
            // level 53.
            itemView.SetData(Client.ModEndGame[cellIndex + Client.ModEndGame.SelectSection * 50]);
            return itemView;
        }
        #endregion
    }
}
