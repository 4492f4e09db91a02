/*
 * Shows one scheduled match with its number as the title and the red and blue clubs' icons. Each
 * icon's atlas is looked up from its club index, and its sprite name is the index plus "_50".
 */
using UnityEngine;

public class UIScheduleMatchComponents : MonoBehaviour {
    public UILabel mMatchTitleLabel;
    public UISprite mRedSideIcon;
    public UISprite mBlueideIcon;

    public void SetComponents(int matchCnt, short redClubIdx, short blueClubIdx)
    {
        mMatchTitleLabel.text = "Match " + matchCnt;

        mRedSideIcon.atlas = AppMgr.Instance.ResourceMgr.GetClubAtlasFromClubIdx(redClubIdx);
        mRedSideIcon.spriteName = redClubIdx.ToString() + "_50";
        mBlueideIcon.atlas = AppMgr.Instance.ResourceMgr.GetClubAtlasFromClubIdx(blueClubIdx);
        mBlueideIcon.spriteName = blueClubIdx.ToString() + "_50";
    }
}
