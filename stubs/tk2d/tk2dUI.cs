// Replacement for 2D Toolkit's UI classes that the game calls: items the host presses and releases, toggle
// buttons and buttons. Written from the game's calls.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnRelease;
	public event Action OnClick;

	bool Usable { get { return enabled && gameObject.activeInHierarchy; } }

	public void Press()
	{
		if (Usable && OnDown != null) OnDown();
	}

	public void Release()
	{
		if (!Usable) return;
		if (OnRelease != null) OnRelease();
		// Every usable release also clicks; tk2d clicks only when the release is over the item.
		if (OnClick != null) OnClick();
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public tk2dUIItem uiItem;
	public GameObject onStateGO;
	public GameObject offStateGO;
	public event Action<tk2dUIToggleButton> OnToggle;
	bool isOn;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			bool changed = isOn != value;
			isOn = value;
			onStateGO.SetActive(isOn);
			offStateGO.SetActive(!isOn);
			if (changed && OnToggle != null) OnToggle(this);
		}
	}

	void OnEnable() { uiItem.OnClick += Flip; }
	void OnDisable() { uiItem.OnClick -= Flip; }
	void Flip() { IsOn = !IsOn; }
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandler(tk2dButton source);
	public event ButtonHandler ButtonDownEvent;
	public event ButtonHandler ButtonUpEvent;
	public GameObject targetObject;
	public string messageName = "";

	public void Press()
	{
		if (enabled && ButtonDownEvent != null) ButtonDownEvent(this);
	}

	public void Release()
	{
		if (!enabled) return;
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (targetObject != null) targetObject.SendMessage(messageName);
	}
}

public class tk2dUIManager : MonoBehaviour
{
}
