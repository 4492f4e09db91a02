/*
 * Sets a team member row's role icon (a sprite named by the role number), nickname and value, and
 * resets its health bar to full.
 */
using UnityEngine;

public class UIMemberComponents : MonoBehaviour 
{
	public UISprite roleIcon;
	public UILabel nickLabel;
	public UILabel valLabel;
	public UIProgressBar healthProgressBar;
	public void SetMemberObject(short roleVal, string nick, int val)
	{
		this.roleIcon.spriteName = roleVal.ToString();
		this.nickLabel.text = nick;
		this.valLabel.text = val.ToString();
		this.healthProgressBar.value = 1.0f;
	}
}
