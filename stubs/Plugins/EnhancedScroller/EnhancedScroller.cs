// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller): the scroller asks its
// IEnhancedScrollerDelegate (in src) for the number of cells, their sizes and their views, keeps the
// views as its children stacked from the top, and shifts the stack by ScrollPosition. Views made from
// a prefab are put aside on each ReloadData and handed out again by GetCellView.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public class EnhancedScrollerCellView : MonoBehaviour
	{
	}

	public class EnhancedScroller : MonoBehaviour
	{
		public enum CellViewPositionEnum { Before }

		public IEnhancedScrollerDelegate Delegate { get; set; }

		// The views shown, by data index; the views free for reuse; the prefab of every view made.
		readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();
		readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
		readonly Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView> prefabOf = new Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView>();
		float scrollPosition;

		public float ScrollPosition
		{
			get { return scrollPosition; }
			set
			{
				scrollPosition = value;
				for (int i = 0; i < cells.Count; i++)
					((RectTransform)cells[i].transform).anchoredPosition = new Vector2(0, scrollPosition - GetScrollPositionForDataIndex(i, CellViewPositionEnum.Before));
			}
		}

		// scrollPositionFactor: 0 shows the top of the list, 1 its end.
		public void ReloadData(float scrollPositionFactor = 0)
		{
			foreach (EnhancedScrollerCellView cell in cells)
				cell.gameObject.SetActive(false);
			recycled.AddRange(cells);
			cells.Clear();
			int count = Delegate.GetNumberOfCells(this);
			for (int i = 0; i < count; i++)
				cells.Add(Delegate.GetCellView(this, i, i));
			ScrollPosition = scrollPositionFactor * GetScrollPositionForDataIndex(count, CellViewPositionEnum.Before);
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			EnhancedScrollerCellView view = recycled.Find(v => prefabOf[v] == cellPrefab);
			if (view != null)
			{
				recycled.Remove(view);
			}
			else
			{
				view = Instantiate(cellPrefab.gameObject).GetComponent<EnhancedScrollerCellView>();
				view.transform.SetParent(transform);
				prefabOf[view] = cellPrefab;
			}
			view.gameObject.SetActive(true);
			return view;
		}

		// The top of the cell: the sizes of the cells before it added up.
		public float GetScrollPositionForDataIndex(int dataIndex, CellViewPositionEnum insertPosition)
		{
			float position = 0;
			for (int i = 0; i < dataIndex; i++)
				position += Delegate.GetCellViewSize(this, i);
			return position;
		}

		public void JumpToDataIndex(int dataIndex, CellViewPositionEnum insertPosition)
		{
			ScrollPosition = GetScrollPositionForDataIndex(dataIndex, insertPosition);
		}
	}
}
