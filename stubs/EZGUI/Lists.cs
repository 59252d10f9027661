// Replacement of the EZGUI plug-in: scroll lists (UIScrollList, UIListItemContainer).
using System.Collections.Generic;
using UnityEngine;

/// <summary>An ordered list of item objects held under the list's transform. Nothing is laid out or clipped.</summary>
public class UIScrollList : MonoBehaviour
{
	readonly List<GameObject> m_items = new List<GameObject>();

	public int Count
	{
		get { return m_items.Count; }
	}

	public void AddItem(GameObject item)
	{
		if (item == null) return;
		item.transform.parent = transform;
		m_items.Add(item);
	}

	/// <summary>Takes the item out of the list; destroys it when destroy is true. A bad index is ignored.</summary>
	public void RemoveItem(int index, bool destroy)
	{
		if (index < 0 || index >= m_items.Count) return;
		GameObject item = m_items[index];
		m_items.RemoveAt(index);
		if (item == null) return;
		item.transform.parent = null;
		if (destroy) Destroy(item);
	}

	public void ClearList(bool destroy)
	{
		while (m_items.Count > 0) RemoveItem(m_items.Count - 1, destroy);
	}

	// Nothing is laid out, so there is no scroll position to move.
	public void ScrollToItem(int index, float scrollTime)
	{
	}

	public void UpdateCamera()
	{
		// Nothing is drawn here, so there is no list camera or clipping to refresh.
	}
}

/// <summary>A list item that holds other controls as its children.</summary>
public class UIListItemContainer : MonoBehaviour
{
	public void MakeChild(GameObject obj)
	{
		if (obj != null) obj.transform.parent = transform;
	}
}
