// A small working replacement of NGUI's UIGrid and UICenterOnClick, written for this project from
// the calls the game makes.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;

	// Places the active children one cell apart: rightwards, or downwards when vertical.
	public void Reposition()
	{
		List<Transform> items = new List<Transform>();
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf)
				items.Add(t);
		if (sorted)
			items.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < items.Count; i++)
		{
			float z = items[i].localPosition.z;
			items[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * i, 0f, z)
				: new Vector3(0f, -cellHeight * i, z);
		}
	}
}

// On a grid item: a click shifts the item's grid so the item sits at the centre of the grid's parent.
public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		Transform grid = transform.parent;
		if (grid == null)
			return;
		Vector3 offset = grid.localRotation * Vector3.Scale(grid.localScale, transform.localPosition);
		grid.localPosition = new Vector3(-offset.x, -offset.y, grid.localPosition.z);
	}
}
