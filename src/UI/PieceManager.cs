/*
 * Creates, hides and restores Piece objects for the main playing board. Awake takes the board
 * sprite's size from the parent Image and splits it into width/10 by height/11 cells, which both
 * CreatePiece and DetectionClickPoint use. Captured pieces are deactivated and pushed onto
 * deathPieceList, and UndoPiece brings back the most recent one, so undos must happen in reverse
 * capture order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game;
using DG.Tweening;
using GameClient;
using UI;

namespace UI
{
    /// <summary>
    /// 棋子管理
    /// </summary>
    public class PieceManager : MonoBehaviour
    {
        public static PieceManager instance;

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

        public Stack<Piece> deathPieceList = new Stack<Piece>();

        void Awake()
        {
            var img = GetComponentInParent<Image>();
            instance = this;
            // Cell sizes come from the sprite's pixel rect, not the RectTransform, so placement
            // assumes the board is shown at that size.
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
            piece.PieceId = newPieceId;
            piece.sqIndex = sq;
            var rt = (RectTransform)piece.transform;
            rt.SetParent(transform);
            // x and y are CChess coordinates; subtracting 3 and adding 1 leaves a one-cell margin.
            // For example, with cellWidth 90, x = 3 gives 90. y grows downward, hence the negative
            // sign.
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
            // The piece is kept, not destroyed, so UndoPiece can bring it back.
            deathPieceList.Push(piece);
        }

        /// <summary>
        /// 悔棋撤回旗子
        /// </summary>
        public Piece UndoPiece(int dest, int pc)
        {
            // Requires at least one removed piece, since Stack.Pop throws on an empty stack. The
            // piece is not repositioned here, so the caller must place it.
            var piece = deathPieceList.Pop();
            piece.gameObject.SetActive(true);
            piece.sqIndex = dest;
            // The sprite is reloaded only when the restored piece's code differs from the
            // requested one.
            if (piece.PieceId != pc)
            {
                piece.PieceId = pc;
            }
            pieceList.Add(piece);
            return piece;
        }

        public void RemoveAllPiece()
        {
            // Destroys both active and captured pieces, then empties both lists.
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
            // Uses the same formula as CreatePiece, so callers can move a piece to a square's
            // position.
            var a = new Vector2((x - 3 + 1) * cellWidth, -1 * (y - 3 + 1) * cellHight);
            return a;
        }
    }
}
