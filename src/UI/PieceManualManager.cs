using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Holds the same piece store as PieceManager but serves the manual replay board. Pieces are
    /// created with their click handler removed, and undo restores a captured piece without
    /// changing its code. Cell sizes come from the parent Image's sprite, as width/10 and
    /// height/11. Captured pieces are kept inactive on a stack, so ManualBoardManager's backward
    /// steps restore them in reverse capture order.
    /// </summary>
    public class PieceManualManager : MonoBehaviour
    {
        public static PieceManualManager instance;
        [HideInInspector]
        public GameObject pieceObject;
        [HideInInspector]
        public float rtWidth;
        [HideInInspector]
        public float rtHight;
        [HideInInspector]
        public float cellWidth;
        [HideInInspector]
        public float cellHight;

        ///  Position 这个是记录棋盘位置的棋子
        [HideInInspector]
        public List<Piece> pieceList = new List<Piece>();
        /// <summary>
        /// 吃掉的棋子
        /// </summary>
        public Stack<Piece> deathPieceList = new Stack<Piece>();

        void Awake()
        {
            var img = GetComponentInParent<Image>();
            instance = this;
            rtWidth = img.sprite.rect.width;
            rtHight = img.sprite.rect.height;
            cellWidth = rtWidth / 10f;
            cellHight = rtHight / 11f;
            pieceObject = Resources.Load<GameObject>("Piece");
        }

        // Use this for initialization
        void Start()
        {

        }

        public Piece CreatePiece(int x, int y, int sq, int newPieceId)
        {
            Piece piece = GameObject.Instantiate(pieceObject).GetComponent<Piece>();
            // Called right after Instantiate, so the handler removal runs before the new piece's
            // Start.
            piece.DisablePieceButton();
            piece.PieceId = newPieceId;
            piece.sqIndex = sq;
            var rt = (RectTransform)piece.transform;
            rt.SetParent(transform);
            // Same placement as PieceManager: CChess coordinates shifted by 3, plus one cell of
            // margin, with y pointing down.
            rt.anchoredPosition = new Vector2(cellWidth * (x - 3 + 1), -1 * cellHight * (y - 3 + 1));
            rt.localScale = new Vector3(1, 1, 1);
            pieceList.Add(piece);
            return piece;
        }

        /// <summary>
        /// 移除旗子
        /// </summary>
        /// <param name="piece"></param>
        public void RemovePiece(Piece piece)
        {
            pieceList.Remove(piece);
            piece.gameObject.SetActive(false);
            deathPieceList.Push(piece);

            Debug.Log("移除目标点的旗子 " + piece.PieceId + "  count  = " + deathPieceList.Count);
        }

        /// <summary>
        /// 悔棋撤回旗子
        /// </summary>
        public Piece UndoPiece(int dest, int pc)
        {
            // An empty stack logs an error and returns null instead of throwing, so callers must
            // handle a null piece.
            if (deathPieceList.Count <= 0)
            {
                Debug.LogError("没棋可悔了");
                return null;
            }
            // Unlike PieceManager.UndoPiece, the piece code is never reassigned, so the restored
            // piece keeps the sprite it had when it was removed.
            var piece = deathPieceList.Pop();
            Debug.Log("UndoPiece " + piece.PieceId + "  count  = " + deathPieceList.Count);
            piece.gameObject.SetActive(true);
            piece.sqIndex = dest;
            pieceList.Add(piece);
            return piece;
        }

        public void RemoveAllPiece()
        {
            // Destroys both on-board and captured pieces so a restarted level starts with no
            // leftovers.
            foreach (var item in pieceList)
            {
                GameObject.Destroy(item.gameObject);
            }
            foreach (var item in deathPieceList)
            {
                GameObject.Destroy(item.gameObject);
            }
            deathPieceList.Clear();
            pieceList.Clear();
        }

        public Vector2 GetXYPosition(int x, int y)
        {
            // Inverse of the click mapping in DetectionClickPoint, using this board's own cell
            // sizes.
            var a = new Vector2((x - 3 + 1) * cellWidth, -1 * (y - 3 + 1) * cellHight);
            return a;
        }
    }
}
