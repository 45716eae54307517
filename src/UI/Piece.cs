/*
 * Defines the UI piece component, which holds a piece code and a square index. It shows the
 * matching sprite from the "Atlas_Menu" atlas and forwards clicks to ChessBoardManager.ClickSquare
 * with its square. PiecePoint is a plain x/y pair held through PPoint.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class PiecePoint
    {
        public int x;
        public int y;
        public PiecePoint(int _x, int _y)
        {
            x = _x;
            y = _y;
        }
    }

    public class Piece : MonoBehaviour
    {
        private Image pieceSprite;//当前棋子
        private PiecePoint _pPoint;  //地图坐标点
        public int pieceId;
        /// <summary>
        /// The square passed to ChessBoardManager on click; the managers set it when creating or
        /// restoring a piece.
        /// </summary>
        public int sqIndex;
        [HideInInspector]
        public RectTransform rt;

        void Awake()
        {

        }

        // Use this for initialization
        void Start()
        {
            pieceSprite = GetComponent<Image>();
            rt = this.transform as RectTransform;
            // The click handler is attached in Start and removed by DisablePieceButton.
            EventTriggerListener.GetListener(gameObject).onPointerClick += OnPointerClickn;
        }

        private void OnPointerClickn(GameObject gObj)
        {
            ChessBoardManager.instance.ClickSquare(sqIndex);
        }

        //获取棋子位置
        public Vector2 ChessPosition
        {
            get
            {
                // Reads the live transform each time instead of the rt field, which is set only in
                // Start.
                var rect = this.transform as RectTransform;
                return rect.anchoredPosition;
            }
        }

        //获取当前棋子
        public Image PieceSprite
        {
            get { return pieceSprite; }
        }

        //当前棋子位置
        public PiecePoint PPoint
        {
            set { _pPoint = value; }
            get { return _pPoint; }
        }


        //设置当前棋子
        public int PieceId
        {
            get { return pieceId; }
            // Setting through the property swaps the sprite immediately, while writing the public
            // pieceId field directly does not.
            set
            {
                pieceId = value;
                SetPieceImange(pieceId);
            }
        }

        //设置棋子图片
        private void SetPieceImange(int pId)
        {
            // PieceId can be assigned before Start runs, for example by CreatePiece right after
            // Instantiate, so the Image is fetched here if not yet cached.
            if (pieceSprite == null)
            {
                pieceSprite = GetComponent<Image>();
            }
            // Codes that match no case, such as NONE, leave the current sprite unchanged.
            switch ((NewPieceType)pId)
            {
                case NewPieceType.B_KING:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Bking");
                    break;
                case NewPieceType.B_BISHOP:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Bbishop");
                    break;
                case NewPieceType.B_ELEPHANT:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Belephant");
                    break;
                case NewPieceType.B_HORSE:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Bhorse");
                    break;
                case NewPieceType.B_CAR:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Bcar");
                    break;
                case NewPieceType.B_CANNON:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Bcannon");
                    break;
                case NewPieceType.B_PAWN:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Bpawn");
                    break;

                case NewPieceType.R_KING:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Rking");
                    break;
                case NewPieceType.R_BISHOP:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Rbishop");
                    break;
                case NewPieceType.R_ELEPHANT:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Relephant");
                    break;
                case NewPieceType.R_HORSE:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Rhorse");
                    break;
                case NewPieceType.R_CAR:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Rcar");
                    break;
                case NewPieceType.R_CANNON:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Rcannon");
                    break;
                case NewPieceType.R_PAWN:
                    pieceSprite.sprite = AtlasManager.GetSprite("Atlas_Menu", "Rpawn");
                    break;
            }
        }

        public void DisablePieceButton()
        {
            // Removes the handler that Start adds.
            EventTriggerListener.GetListener(gameObject).onPointerClick -= OnPointerClickn;
        }
    }
}
