/*
 * Declares callback signatures for cell visibility, scrolling and snapping, and the data source
 * interface a scroller asks for its cell count, the size of a cell by data index, and the view for
 * a given data index and cell index.
 */
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
	public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);
	public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);

	public interface IEnhancedScrollerDelegate
	{
		int GetNumberOfCells(EnhancedScroller scroller);
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}
}
