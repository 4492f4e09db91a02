/*
 * Shows the sprite from eventTypeSprite at the given event type index on the attached
 * SpriteRenderer.
 */
using UnityEngine;

public class UIEventAnchor : MonoBehaviour
{
	public SpriteRenderer mRender;
	
	public Sprite[] eventTypeSprite;	// 0 : grass, 1 : wolf, 2 : campfire, 3 : dragon, 4 : baron
	
	public void SetEvent(int eventType)
	{
		mRender.sprite = eventTypeSprite[eventType];
	}
}
