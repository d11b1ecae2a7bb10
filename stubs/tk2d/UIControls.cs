// Stand-in for 2D Toolkit: the UI controls (scrollable area, toggle buttons and their group, progress bar, layout).
using System;
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	// The object that holds the content and moves when the area scrolls.
	public GameObject contentContainer;
	public bool allowSwipeScrolling = true;

	float contentLength;
	float visibleAreaLength = 1f;
	float value;

	// How long the content is along the scroll axis, in world units.
	public float ContentLength
	{
		get { return contentLength; }
		set
		{
			contentLength = value;
			Value = this.value;
		}
	}

	// The scroll position, 0 at the start of the content and 1 at its end; setting it moves the content.
	public float Value
	{
		get { return value; }
		set
		{
			this.value = Mathf.Clamp01(value);
			if (contentContainer == null)
			{
				return;
			}
			float offset = this.value * Mathf.Max(0f, contentLength - visibleAreaLength);
			Vector3 p = contentContainer.transform.localPosition;
			p.y = offset;
			contentContainer.transform.localPosition = p;
		}
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	// The item whose click toggles the button.
	public tk2dUIItem uiItem;

	internal tk2dUIToggleButtonGroup group;

	void OnEnable()
	{
		if (uiItem != null)
		{
			uiItem.OnClick += ButtonClicked;
		}
	}

	void OnDisable()
	{
		if (uiItem != null)
		{
			uiItem.OnClick -= ButtonClicked;
		}
	}

	// A button in a group is selected by its click.
	void ButtonClicked()
	{
		if (group != null)
		{
			group.Select(this);
		}
	}
}

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	[SerializeField]
	tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
	[SerializeField]
	int selectedIndex;

	public event Action<tk2dUIToggleButtonGroup> OnChange;

	// A host that builds the group in place of a scene sets the buttons here.
	public tk2dUIToggleButton[] ToggleBtns
	{
		get { return toggleBtns; }
		set
		{
			toggleBtns = value;
			Awake();
		}
	}

	// Setting it fires OnChange when it changed.
	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (selectedIndex == value)
			{
				return;
			}
			selectedIndex = value;
			if (OnChange != null)
			{
				OnChange(this);
			}
		}
	}

	void Awake()
	{
		for (int i = 0; i < toggleBtns.Length; i++)
		{
			if (toggleBtns[i] != null)
			{
				toggleBtns[i].group = this;
			}
		}
	}

	internal void Select(tk2dUIToggleButton button)
	{
		int index = Array.IndexOf(toggleBtns, button);
		if (index >= 0)
		{
			SelectedIndex = index;
		}
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	// The bar that grows with the value.
	public tk2dSlicedSprite slicedSpriteBar;

	float percent;

	// 0 to 1.
	public float Value
	{
		get { return percent; }
		set { percent = Mathf.Clamp01(value); }
	}
}

public class tk2dUILayout : MonoBehaviour
{
	// The corners of the layout's box, in the layout's own units.
	Vector3 bMin = new Vector3(0f, -1f, 0f);
	Vector3 bMax = new Vector3(1f, 0f, 0f);

	// The lowest corner of the box, in world units.
	public Vector3 GetMinBounds()
	{
		return transform.TransformPoint(Vector3.Min(bMin, bMax));
	}

	// The highest corner of the box, in world units.
	public Vector3 GetMaxBounds()
	{
		return transform.TransformPoint(Vector3.Max(bMin, bMax));
	}
}
