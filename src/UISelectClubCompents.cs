/*
 * Drives the club selection screen. Init shows a large default icon for league 100. Refresh fills
 * the small icon slots one at a time, and NonActiveNonSprite then hides the unused slots.
 * SelectClub updates the name label and the big icon, and DecideClub creates club data with the
 * chosen index and starts play.
 */
using UnityEngine;

public class UISelectClubCompents : MonoBehaviour
{
    public UISprite BigClubIcon;
    public UIGrid IconGrids;
    public UISprite[] ClubIconSpriteList;
    public UIButton SelectBtn;
    public UILabel SelectClubNameLabel;
    private int selectClubIdx;
    /// <summary>
    /// Init shows this league's "_300" icon and also uses it as the starting selectClubIdx.
    /// </summary>
    private int selectLeagueIdx = 100;

    public void Init()
    {
        BigClubIcon.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetClubAtlas(selectLeagueIdx);
        BigClubIcon.spriteName = selectLeagueIdx.ToString() + "_300";
        selectClubIdx = selectLeagueIdx;
        BigClubIcon.MakePixelPerfect();
    }
        
    public void Refresh(int leagueIdx , int slotNum , int idx)
    {
        ClubIconSpriteList[slotNum].transform.parent.gameObject.SetActive(true);
        // The slot's parent object is renamed to the club index as text, the same string form that
        // SelectClub parses.
        ClubIconSpriteList[slotNum].transform.parent.name = idx.ToString();
        ClubIconSpriteList[slotNum].atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetClubAtlas(leagueIdx);
        ClubIconSpriteList[slotNum].spriteName = idx.ToString() + "_50";
        
    }

    public void NonActiveNonSprite(int lastIdx)
    {
        // Hides every slot after lastIdx, so with 8 slots and lastIdx 3, slots 4 through 7 are
        // turned off.
        for (int i = lastIdx + 1; i < ClubIconSpriteList.Length; i++)
        {
            ClubIconSpriteList[i].transform.parent.gameObject.SetActive(false);
        }
        
        
    }

    public void SelectClub(string idx)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();
        // The big icon's sprite name is built from the string idx itself, while the name label and
        // atlas use the parsed int.
        selectClubIdx = int.Parse(idx);
        SelectClubNameLabel.text = Singleton<AppMgr>.Instance.Parse.GetClubNameFromidx((short)selectClubIdx);
        BigClubIcon.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetClubAtlasFromClubIdx(selectClubIdx);
        BigClubIcon.spriteName = idx + "_300";
        BigClubIcon.MakePixelPerfect();
    }

    public void DecideClub()
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();
        // The button is hidden before the club is created, so it cannot be pressed a second time.
        SelectBtn.gameObject.SetActive(false);
        Singleton<InhouseServer>.Instance.CreateClubData(0, selectClubIdx);
        ServerSendDone();
        
    }

    void ServerSendDone()
    {
        UIManager.Instance.SelectClubMgr().StartClubPlay(0);
    }

}
