/*
 * Draws pulsing markers on the board at the squares a selected piece can move to. PutTip hides
 * every existing marker, then walks the destination list and reuses pooled Image objects by
 * position, creating more from the "TipPoint" prefab only when the list is longer than the pool.
 * Each marker is placed by converting the square index to column and row, tinted by the local
 * player's colour, and given an endless fade tween. ClosePutTip stops those tweens and restores
 * full opacity so the pool can be reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace UI
{
    public class TipListManager : MonoBehaviour
    {
        public static TipListManager instance;

        List<Image> tipList = new List<Image>();

        GameObject tipObject;
        void Awake()
        {
            instance = this;
            // The prefab is loaded once here. PutTip and CreateNewTip depend on Awake having run
            // first.
            tipObject = Resources.Load<GameObject>("TipPoint");
        }

        public void PutTip(List<int> dests)
        {
            //把所有隐藏
            ClosePutTip();
            int i = 0;
            foreach (var dest in dests)
            {
                int col = PieceSelectManager.instance.FILE_X(dest);
                int row = PieceSelectManager.instance.RANK_Y(dest);
                i++;
                Image img;
                // The counter i is one-based, so the pool grows by one exactly when i passes its
                // size. With 3 pooled markers, the 4th destination creates one and the first three
                // are reused.
                if (i > tipList.Count)
                {
                    img = CreateNewTip();
                    img.sprite = AtlasManager.GetSprite("Atlas_Menu", "tip");
                    tipList.Add(img);
                }
                else
                {
                    img = tipList[i - 1];
                }

                img.color = GameClient.Client.ModPlayer.localPlayer.ChessColor == GameClient.ServerInfoData.REDCHESS ? Color.white : Color.black;
                // The offset is relative to column and row 2. Column 5 lands 3 cell widths right,
                // and row 4 lands 2 cell heights down, because y is negated.
                img.rectTransform.anchoredPosition = new Vector2(PieceManager.instance.cellWidth * (col - 3 + 1), -1 * PieceManager.instance.cellHight * (row - 3 + 1));
                img.gameObject.SetActive(true);
                // Fades towards 0.1 alpha over 1.5 seconds and back, forever, until ClosePutTip
                // kills it.
                img.DOFade(0.1f, 1.5f).SetLoops(-1, LoopType.Yoyo);
            }


        }

        public Image CreateNewTip()
        {
            Image img = GameObject.Instantiate(tipObject).GetComponent<Image>();
            var imgTran = img.transform as RectTransform;
            // The new marker is parented to this object and its position and scale are reset, so
            // the parenting does not change its size.
            imgTran.SetParent(transform);
            imgTran.anchoredPosition = Vector2.zero;
            imgTran.localScale = new Vector3(1, 1, 1);
            return img;
        }
        public void ClosePutTip()
        {
            foreach (var item in tipList)
            {
                item.gameObject.SetActive(false);
                // The loop tween is killed first. Then a zero-length fade sets alpha back to 1,
                // and SetAutoKill(false) keeps that tween alive after it completes.
                item.DOKill(false);
                item.DOFade(1f, 0f).SetAutoKill(false);
            }
        }

    }

}
