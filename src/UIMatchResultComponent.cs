/*
 * Fills one match result row with the match number, the team names, a score such as "3 - 1", and
 * win and loss icons.
 */
using UnityEngine;

public class UIMatchResultComponent : MonoBehaviour 
{

	public UISprite mRedWinIcon;
	public UISprite mBlueWinIcon;
	public UILabel mMatchCntLabel;
	public UILabel mRedTeamLabel;
	public UILabel mBlueTeamLabel;
	public UILabel mScoreLabel;

	public void SetComponent(int matchIdx, string redTeam, string blueTeam, short redScore, short blueScore, short whosWin)
	{
		mMatchCntLabel.text = matchIdx.ToString();
		mRedTeamLabel.text = redTeam;
		mBlueTeamLabel.text = blueTeam;
		mScoreLabel.text = redScore.ToString() + " - " +  blueScore.ToString();

		// Any whosWin other than DataType.TeamType.RED gives the "w" icon to blue.
		if(whosWin == DataType.TeamType.RED)
		{
			mRedWinIcon.spriteName = "w";
			mBlueWinIcon.spriteName = "l";
		}
		else
		{
			mRedWinIcon.spriteName = "l";
			mBlueWinIcon.spriteName = "w";
		}

	}
}
