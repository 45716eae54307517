/*
 * Turns a pointer click on the board image into a board square and passes it to
 * ChessBoardManager.ClickSquare. Awake finds the canvas and registers the click handler, Start
 * caches the RectTransform, and the handler converts the click using the cell sizes that
 * PieceManager derived from the board sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public class DetectionClickPoint : MonoBehaviour
    {
        private RectTransform rectTransform;
        private Canvas canvas;

        void Awake()
        {
            canvas = GameObject.Find("MenuUIManager").GetComponent<Canvas>();
            EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
        }

        void Start()
        {
            rectTransform = this.transform as RectTransform;
        }

        void OnPointerClick(GameObject gObj)
        {
            Vector2 localPoint;
            // The conversion uses the canvas's worldCamera, so the canvas found in Awake must be
            // the one that renders this board.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, Input.mousePosition, canvas.worldCamera, out localPoint))
            {
                // Local coordinates are centred on the rect, so adding half the width measures
                // from the left edge; the -1 undoes the one-cell margin used by
                // PieceManager.CreatePiece. For example, with width 900 and cellWidth 90, x = -360
                // gives (450 - 360) / 90 - 1 = 0. The y axis is flipped because ranks grow
                // downward.
                var x = Mathf.RoundToInt((PieceManager.instance.rtWidth * 0.5f + localPoint.x) / PieceManager.instance.cellWidth) - 1;
                var y = Mathf.RoundToInt((PieceManager.instance.rtHight * 0.5f - localPoint.y) / (PieceManager.instance.cellHight)) - 1;
                BoundCheck(ref x, ref y);
                // The +3 converts 0-based columns and rows to CChess coordinates, the same offset
                // PieceManager subtracts when placing pieces.
                ChessBoardManager.instance.ClickSquare(CChess.COORD_XY(x + 3, y + 3));
            }
        }

        void BoundCheck(ref int x, ref int y)
        {
            // Clicks outside the grid snap to the nearest edge square: files 0..8 and ranks 0..9.
            if (x < 0) x = 0; else if (x >= 9) x = 8;
            if (y < 0) y = 0; else if (y >= 10) y = 9;
        }
    }
}
