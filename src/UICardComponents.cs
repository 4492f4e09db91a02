/*
 * Shows a player card: ActiveCard turns the object on, fills the labels and club badge from the
 * player's index, then sets the face and replays its fade, while CloseCard only hides it.
 */
using UnityEngine;

public class UICardComponents : MonoBehaviour {

    public UISprite faceSprite;
    public TweenAlpha mFaceTa;
    public UISprite clubSprite;
    public UILabel seasonLabel;
    public UILabel abilityLabel;
    public UILabel nickLabel;
    public UILabel fullNameLabel;

    public void ActiveCard(string playerIdx)
    {
        gameObject.SetActive(true);
        fullNameLabel.text = AppMgr.Instance.Parse.GetPlayerFullName(playerIdx);
        seasonLabel.text = DataMgr.Tables.PlayerCardData[playerIdx].CardYear.ToString();
        nickLabel.text = DataMgr.Tables.PlayerCardData[playerIdx].Nickname.ToString();
        abilityLabel.text = AppMgr.Instance.CardParse.GetPlayerInnateAbility(playerIdx).ToString();        
        clubSprite.atlas = AppMgr.Instance.ResourceMgr.GetClubAtlasFromClubIdx(DataMgr.Tables.PlayerCardData[playerIdx].ClubIdx);
        // The club sprite name is the club index plus "_50", e.g. club 12 gives "12_50", taken
        // from the atlas picked above.
        clubSprite.spriteName = DataMgr.Tables.PlayerCardData[playerIdx].ClubIdx.ToString() + "_50";
        ActiveFace(AppMgr.Instance.Parse.GetFaceType(playerIdx));
    }

    public void CloseCard()
    {
        gameObject.SetActive(false);
    }

    void ActiveFace(short faceIdx)
    {
        faceSprite.atlas = AppMgr.Instance.ResourceMgr.GetFaceAtlasFromIdx(faceIdx);
        faceSprite.spriteName = faceIdx.ToString();

        // Rewinding first makes the fade restart from the beginning every time a card is shown.
        mFaceTa.ResetToBeginning();
        mFaceTa.PlayForward();
    }
}
