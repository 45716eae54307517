/*
 * Grid-based end-game level list that builds 50 EndGameItem rows for the selected chapter and
 * reuses them: a chapter change rebinds the same rows to new data, and a refresh only reapplies
 * each row's status. The load flag keeps OnEnable idle until Start has built the rows.
 */
using GameClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class EndGameListItem : BaseItem
    {
        public static EndGameListItem instance;
        bool load;
        private List<EndGameItem> endGameItemList = new List<EndGameItem>();
        private Vector3 originPos;
        private void OnEnable()
        {
            if (load)
            {
                // A positive multiple of 50 unlocked levels triggers a full rebind; otherwise only
                // statuses refresh.
                if (Client.ModEndGame.UnlockCount > 0 && Client.ModEndGame.UnlockCount % 50 == 0 )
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
            instance = this;
            originPos = transform.localPosition;
            //设置残局的总高度
            int count = 50;
            // The container is sized for 50 rows, e.g. 50 × (70 + 10) = 4000 units tall.
            float height = count * (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);
            rt.sizeDelta = new Vector2(0, height);
            //设置残局列表item的宽度
            Vector2 cellsSize = gridLayoutGroup.cellSize;
            cellsSize.x = rt.rect.width;
            gridLayoutGroup.cellSize = cellsSize;
            StartLoadItem(itemName.ToString());
            load = true;
        }
    
        public override void StartLoadItem(string ItemName)
        {
            StartCoroutine(LoadItem(ItemName));
        }
        IEnumerator LoadItem(string itemName)
        {
            GameObject itemObj = Resources.Load<GameObject>(itemName.ToString());
			int unlockCount = Client.ModEndGame.UnlockCount;
            for (int i = 0; i < 50; i++)
            {
                // Row i of chapter 2 reads entry 100 + i.
                EndingData endingData = Client.ModEndGame.endingDataList[i+ Client.ModEndGame.SelectSection* 50];
                GameObject insObj = GameObject.Instantiate(itemObj);
                insObj.transform.SetParent(transform);
                insObj.transform.localScale = new Vector3(1, 1, 1);
                EndGameItem item = insObj.GetComponent<EndGameItem>();
                item.SetData(endingData);
                endGameItemList.Add(item);
            }
            // All rows exist before this single yield, so they are ready when StartLoadItem
            // returns.
            yield return 0;
        }

        public void ReloadData()
        {
          
            foreach (var item in endGameItemList)
            {
                // Uses each row's own itemIndex, so statuses refresh without changing which levels
                // are shown.
                item.ChangeStatu(Client.ModEndGame.endingDataList[item.itemIndex].statu);
            }
        }

        public void ChangeSection()
        {
            // Restoring the start position returns the grid to its first row before the rows are
            // rebound.
            transform.localPosition = originPos;
            for (int i = 0; i < 50; i++)
            {
                EndingData endingData = Client.ModEndGame.endingDataList[i+ Client.ModEndGame.SelectSection* 50];
                EndGameItem item = endGameItemList[i];
                item.SetData(endingData);
            }
        }
    }
}
