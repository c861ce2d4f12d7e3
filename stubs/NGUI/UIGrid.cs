// Stand-in for NGUI's UIGrid and UITable (NGUI not available here).
using System.Collections.Generic;
using UnityEngine;

// Lays out its (active) children in cells of cellWidth x cellHeight, maxPerLine per line (0: one line),
// on Start, on Reposition(), or on the next Update after repositionNow is set.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow = false;

	protected virtual void Start() { Reposition(); }

	protected virtual void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		int x = 0, y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

// Lays out its (active) children in a table of `columns` columns (0: one row), each column as wide
// and each row as tall as its largest child widget (size times scale), plus padding around each cell.
public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;
	public bool repositionNow = false;

	protected virtual void Start() { Reposition(); }

	protected virtual void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	static Vector2 SizeOf(Transform t)
	{
		UIWidget w = t.GetComponent<UIWidget>();
		if (w == null) return Vector2.zero;
		return new Vector2(w.width * t.localScale.x, w.height * t.localScale.y);
	}

	public virtual void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
		int rows = (list.Count + cols - 1) / cols;
		float[] colW = new float[cols], rowH = new float[Mathf.Max(1, rows)];
		for (int i = 0; i < list.Count; ++i)
		{
			Vector2 s = SizeOf(list[i]);
			colW[i % cols] = Mathf.Max(colW[i % cols], s.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], s.y);
		}
		float top = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float left = 0f;
			for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
			{
				Transform t = list[r * cols + c];
				Vector2 s = SizeOf(t);
				t.localPosition = new Vector3(left + padding.x + s.x * 0.5f, -(top + padding.y + s.y * 0.5f), t.localPosition.z);
				left += colW[c] + padding.x * 2f;
			}
			top += rowH[r] + padding.y * 2f;
		}
	}
}
