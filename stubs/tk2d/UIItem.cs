// Stand-in for 2D Toolkit: tk2dUIItem, a touchable item whose events the game hooks, and the touch it reports.
using System;
using UnityEngine;

public struct tk2dUITouch
{
	public Vector2 position;

	internal tk2dUITouch(Vector2 position)
	{
		this.position = position;
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;

	bool isPressed;
	tk2dUITouch touch;

	// The touch that pressed the item last, in screen pixels.
	public tk2dUITouch Touch
	{
		get { return touch; }
	}

	// What a host calls for input, in place of tk2dUIManager's raycasts ---------------------------

	// A tap on the item: press then release over it (OnDown, then OnUp, OnClick, OnRelease). Only an
	// active, enabled item takes it; returns whether it did.
	public bool SimulateClick()
	{
		if (!SimulatePress())
		{
			return false;
		}
		SimulateRelease(true);
		return true;
	}

	// The start of a hold: OnDown.
	public bool SimulatePress()
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return false;
		}
		touch = new tk2dUITouch(ScreenPositionOfItem());
		isPressed = true;
		if (OnDown != null)
		{
			OnDown();
		}
		return true;
	}

	// The end of a hold: OnUp, then OnClick when the finger is still over the item, then OnRelease.
	public void SimulateRelease(bool overItem)
	{
		if (!isPressed)
		{
			return;
		}
		isPressed = false;
		if (OnUp != null)
		{
			OnUp();
		}
		if (overItem && OnClick != null)
		{
			OnClick();
		}
		if (OnRelease != null)
		{
			OnRelease();
		}
	}

	Vector2 ScreenPositionOfItem()
	{
		Camera cam = Camera.main;
		if (cam == null)
		{
			return Vector2.zero;
		}
		Vector3 p = cam.WorldToScreenPoint(transform.position);
		return new Vector2(p.x, p.y);
	}
}
