/*
 * Extension helpers on GameObject for finding children by name, removing or spawning children, and
 * reading or writing Transform, RectTransform and color values. Name lookups go through
 * Transform.Find, which matches direct children (or a slash-separated path) and gives null when
 * nothing matches, so the finders return null for an absent name instead of throwing. The
 * recursive finders add a depth-first walk over the children and return the first hit. The setters
 * fetch the needed component on each call; the Transform-based ones also accept a cached Transform
 * so that lookup can be skipped.
 */
using System;
using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// Non-generic form for callers that hold a System.Type; it returns the first component of that
	/// type on the named direct child, or null when either the child or the component is missing.
	/// </summary>
	public static Component GetComponentInNamedChildren(this GameObject parent, string childName, Type type)
	{
		Transform child = parent.transform.Find(childName);
		if (child != null)
		{
			return child.GetComponent(type);
		}
		return null;
	}

	public static T GetComponentInNamedChildren<T>(this GameObject parent, string childName) where T : Component
	{
		Transform child = parent.transform.Find(childName);
		if (child != null)
		{
			return child.GetComponent<T>();
		}
		return null;
	}

	public static GameObject GetNamedChildren(this GameObject parent, string childName)
	{
		Transform child = parent.transform.Find(childName);
		if (child != null)
		{
			return child.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Direct children are checked first, then each child's subtree in sibling order, so a shallow
	/// match beats a deeper one and an earlier subtree beats a later one; for A with children B
	/// (holding X) and X, the X directly under A is returned.
	/// </summary>
	public static GameObject GetNamedChildrenRecursively(this GameObject parent, string childName)
	{
		Transform child = parent.transform.Find(childName);
		if (child != null)
		{
			return child.gameObject;
		}
		foreach (Transform item in parent.transform)
		{
			GameObject namedChildrenRecursively = item.gameObject.GetNamedChildrenRecursively(childName);
			if (namedChildrenRecursively != null)
			{
				return namedChildrenRecursively;
			}
		}
		return null;
	}

	/// <summary>
	/// The search stops at the first object with the given name, so if that object lacks T the
	/// result is null even when a deeper object of the same name has one.
	/// </summary>
	public static T GetComponentInNamedChildrenRecursively<T>(this GameObject parent, string childName) where T : Component
	{
		Transform child = parent.transform.Find(childName);
		if (child != null)
		{
			return child.gameObject.GetComponent<T>();
		}
		foreach (Transform item in parent.transform)
		{
			GameObject namedChildrenRecursively = item.gameObject.GetNamedChildrenRecursively(childName);
			if (namedChildrenRecursively != null)
			{
				return namedChildrenRecursively.GetComponent<T>();
			}
		}
		return null;
	}

	public static void RemoveAllChildrenImmediate(this GameObject parent)
	{
		// DestroyImmediate removes a child from the hierarchy at once, so the loop always destroys
		// child 0 and re-reads childCount until it reaches zero; three children mean three passes.
		for (int i = parent.transform.childCount; i > 0; i = parent.transform.childCount)
		{
			UnityEngine.Object.DestroyImmediate(parent.transform.GetChild(0).gameObject);
		}
	}

	public static void RemoveAllChildrenImmediate(this GameObject parent, string name)
	{
		// Walking from the last index down keeps the indices of the children not yet visited
		// stable when one is destroyed immediately.
		for (int i = parent.transform.childCount - 1; i >= 0; i--)
		{
			if (parent.transform.GetChild(i).name == name)
			{
				UnityEngine.Object.DestroyImmediate(parent.transform.GetChild(i).gameObject);
			}
		}
	}

	/// <summary>
	/// Destroy with a delay leaves the children in place until the delay passes (at least until the
	/// end of the frame), so childCount does not shrink during the loop; a time of 0 removes them
	/// after the current frame.
	/// </summary>
	public static void RemoveAllChildren(this GameObject parent, float time)
	{
		for (int i = parent.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(parent.transform.GetChild(i).gameObject, time);
		}
	}

	public static void RemoveFromParentImmediate(this GameObject parent)
	{
		// The object passed as parent is itself destroyed at once, together with its whole
		// subtree.
		UnityEngine.Object.DestroyImmediate(parent);
	}

	/// <summary>
	/// The copy is reparented with its world position kept, then its local scale is reset to one so
	/// it does not keep a compensating scale from the reparent; without a non-empty name it keeps
	/// the name Instantiate gave it.
	/// </summary>
	public static GameObject SpawnChildFromTemplate(this GameObject parent, GameObject template, string name = null)
	{
		GameObject child = UnityEngine.Object.Instantiate(template);
		child.transform.SetParent(parent.transform);
		child.transform.localScale = Vector3.one;
		if (!string.IsNullOrEmpty(name))
		{
			child.name = name;
		}
		return child;
	}

	/// <summary>
	/// Returns the direct children only, in sibling order; an object with no children gives an
	/// empty array.
	/// </summary>
	public static GameObject[] GetAllChildren(this GameObject parent)
	{
		Transform transform = parent.transform;
		int childCount = transform.childCount;
		GameObject[] children = new GameObject[childCount];
		for (int i = 0; i < childCount; i++)
		{
			children[i] = transform.GetChild(i).gameObject;
		}
		return children;
	}

	/// <summary>
	/// Same walk into a newly made list; whatever list the caller's variable held is replaced, not
	/// appended to.
	/// </summary>
	public static void GetAllChildren(this GameObject parent, out System.Collections.Generic.List<GameObject> result)
	{
		Transform transform = parent.transform;
		int childCount = transform.childCount;
		result = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < childCount; i++)
		{
			result.Add(transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Unlike Transform.Find, this collects every direct child whose name matches exactly and
	/// case-sensitively, not just the first.
	/// </summary>
	public static GameObject[] GetAllChildren(this GameObject parent, string name)
	{
		Transform transform = parent.transform;
		System.Collections.Generic.List<GameObject> list = new System.Collections.Generic.List<GameObject>();
		int childCount = transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			GameObject child = transform.GetChild(i).gameObject;
			if (child.name.Equals(name))
			{
				list.Add(child);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// The RT helpers write anchoredPosition, the pivot's offset from the anchors, not world
	/// position; the object must carry a RectTransform.
	/// </summary>
	public static void SetPositionRT(this GameObject parent, Vector2 newPos)
	{
		parent.GetComponent<RectTransform>().anchoredPosition = newPos;
	}

	public static void SetPositionRT(this GameObject parent, float x, float y)
	{
		parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
	}

	/// <summary>
	/// Only x changes; the current y is read back and written unchanged.
	/// </summary>
	public static void SetPositionX_RT(this GameObject parent, float x)
	{
		RectTransform rectTransform = parent.GetComponent<RectTransform>();
		rectTransform.anchoredPosition = new Vector2(x, rectTransform.anchoredPosition.y);
	}

	public static void SetPositionY_RT(this GameObject parent, float y)
	{
		RectTransform rectTransform = parent.GetComponent<RectTransform>();
		rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, y);
	}

	public static Vector2 GetPositionRT(this GameObject parent)
	{
		return parent.GetComponent<RectTransform>().anchoredPosition;
	}

	/// <summary>
	/// sizeDelta is the size relative to the anchors, so it equals the visible size only when the
	/// anchors coincide; with stretched anchors a sizeDelta of (0,0) fills the parent.
	/// </summary>
	public static void SetSizeRT(this GameObject parent, Vector2 newSize)
	{
		parent.GetComponent<RectTransform>().sizeDelta = newSize;
	}

	public static void SetSizeRT(this GameObject parent, float x, float y)
	{
		parent.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
	}

	public static void SetSizeX_RT(this GameObject parent, float x)
	{
		RectTransform rectTransform = parent.GetComponent<RectTransform>();
		rectTransform.sizeDelta = new Vector2(x, rectTransform.sizeDelta.y);
	}

	public static void SetSizeY_RT(this GameObject parent, float y)
	{
		RectTransform rectTransform = parent.GetComponent<RectTransform>();
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, y);
	}

	public static Vector2 GetSizeRT(this GameObject parent)
	{
		return parent.GetComponent<RectTransform>().sizeDelta;
	}

	/// <summary>
	/// isLocal picks localPosition, relative to the parent, over world position; passing
	/// cachedTransform saves the component lookup on each call.
	/// </summary>
	public static void SetPosition(this GameObject parent, Vector3 newPos, bool isLocal = false, Transform cachedTransform = null)
	{
		if (cachedTransform == null)
		{
			cachedTransform = parent.GetComponent<Transform>();
		}
		if (!isLocal)
		{
			cachedTransform.position = newPos;
		}
		else
		{
			cachedTransform.localPosition = newPos;
		}
	}

	public static void SetScale(this GameObject parent, Vector3 newScale, Transform cachedTransform = null)
	{
		if (cachedTransform == null)
		{
			cachedTransform = parent.GetComponent<Transform>();
		}
		cachedTransform.localScale = newScale;
	}

	/// <summary>
	/// This overload always writes world position.
	/// </summary>
	public static void SetPosition(this GameObject parent, float x, float y, float z)
	{
		parent.GetComponent<Transform>().position = new Vector3(x, y, z);
	}

	public static Vector3 GetPosition(this GameObject parent, bool isLocal = false, Transform cachedTransform = null)
	{
		if (cachedTransform == null)
		{
			cachedTransform = parent.GetComponent<Transform>();
		}
		if (!isLocal)
		{
			return cachedTransform.position;
		}
		return cachedTransform.localPosition;
	}

	/// <summary>
	/// Returns local scale, not the world lossyScale.
	/// </summary>
	public static Vector3 GetScale(this GameObject parent, Transform cachedTransform = null)
	{
		if (cachedTransform == null)
		{
			cachedTransform = parent.GetComponent<Transform>();
		}
		return cachedTransform.localScale;
	}

	/// <summary>
	/// Reads and writes world rotation, not localRotation.
	/// </summary>
	public static void SetRotation(this GameObject parent, Quaternion rotation)
	{
		parent.GetComponent<Transform>().rotation = rotation;
	}

	public static Quaternion GetRotation(this GameObject parent)
	{
		return parent.GetComponent<Transform>().rotation;
	}

	/// <summary>
	/// The extension target plays no part; only the given material's color changes, and if that
	/// material is shared every renderer using it changes too.
	/// </summary>
	public static void SetColor(this GameObject parent, Color newColor, Material material)
	{
		material.color = newColor;
	}

	public static void SetColor(this GameObject parent, float r, float g, float b, float a, Material material)
	{
		material.color = new Color(r, g, b, a);
	}

	public static Color GetColor(this GameObject parent, Material material)
	{
		return material.color;
	}

	/// <summary>
	/// These overloads color a UnityEngine.UI.Image on the object; the component overload defaults
	/// alpha to 1.
	/// </summary>
	public static void SetColor(this GameObject parent, Color newColor)
	{
		parent.GetComponent<UnityEngine.UI.Image>().color = newColor;
	}

	public static void SetColor(this GameObject parent, float r, float g, float b, float a = 1f)
	{
		parent.GetComponent<UnityEngine.UI.Image>().color = new Color(r, g, b, a);
	}

	public static Color GetColor(this GameObject parent)
	{
		return parent.GetComponent<UnityEngine.UI.Image>().color;
	}

	/// <summary>
	/// The SR variants do the same on a SpriteRenderer.
	/// </summary>
	public static void SetColorSR(this GameObject parent, Color newColor)
	{
		parent.GetComponent<SpriteRenderer>().color = newColor;
	}

	public static void SetColorSR(this GameObject parent, float r, float g, float b, float a = 1f)
	{
		parent.GetComponent<SpriteRenderer>().color = new Color(r, g, b, a);
	}

	public static Color GetColorSR(this GameObject parent)
	{
		return parent.GetComponent<SpriteRenderer>().color;
	}
}
