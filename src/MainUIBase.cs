/*
 * Forwards Unity's Awake and Start to the UIBase hooks and caches this object's TweenPosition and
 * TweenAlpha, which are null if absent.
 */
using UnityEngine;

public class MainUIBase : UIBase 
{
	protected TweenPosition mThisTp = null;
	protected TweenAlpha mThisTa = null;

	void Awake()
	{
		UIAwake();
	}

	void Start()
	{
		UIStart();
	}
	
	public override void UIAwake()
	{
		mThisTp = GetComponent<TweenPosition>();
		mThisTa = GetComponent<TweenAlpha>();
	}
	
	public override void OpenPanel()
	{
	}
	
	public override void ClosePanel()
	{
	}
}
