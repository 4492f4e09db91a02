/*
 * Starts a league match. PlayRound checks contracts first, then stamina. With enough stamina,
 * PlayEffect spends the league cost, turns off touch and plays a rising "-cost" label. EffectDone
 * then calls InhouseServer.PlayLeague and loads the Play scene. alreadyPushPlay is reset only in
 * Intialization, so stamina is spent at most once per manager lifetime.
 */
using UnityEngine;

public class PlayMgr : AdvanceManager 
{
    public UICamera uiCam;
    public GameObject playBtnObject;
    public TweenPosition playEffectPos;
    public TweenAlpha playEffectAlpha;
    public UILabel staCutCnt;

    private bool alreadyPushPlay;

    public PlayMgr() : base(){}

    public override void Intialization()
    {
        alreadyPushPlay = false;
    }

    public override void Begin()
    {
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        
    }

    private void PlayEffect()
    {
        if(!alreadyPushPlay)
        {
            // Stamina is deducted before the animation and before the server call.
            Singleton<AppMgr>.Instance.Account.UseStamina(Singleton<AppMgr>.Instance.Account.GetLeagueStaminaCost());
            UIManager.Instance.TopMgr().RefreshStaminaInfo();
            
            // Touch is not turned back on here; the scene load follows in EffectDone.
            uiCam.useTouch = false;
            playBtnObject.SetActive(true);
            staCutCnt.text = "-" + Singleton<AppMgr>.Instance.Account.GetLeagueStaminaCost().ToString();
            playEffectPos.ResetToBeginning();
            playEffectAlpha.ResetToBeginning();
            playEffectPos.from = playBtnObject.transform.localPosition;
            // The label rises 100 units from the button's position while fading.
            playEffectPos.to = playBtnObject.transform.localPosition + (Vector3.up * 100);
            
            playEffectPos.enabled = true;
            playEffectAlpha.enabled = true;
            playEffectPos.PlayForward();
            playEffectAlpha.PlayForward();
            
            alreadyPushPlay = true;
        }
    }

    public void EffectDone()
    {
        this.EnoughStamina();
    }

    //Move to play
    public void PlayRound()
    {
        Singleton<SoundManager>.Instance.PlayBtnSound(); 
        
        // Players on expired contracts block play before stamina is checked.
        if (!Singleton<AppMgr>.Instance.Account.IsUnContractStartPlayer())
        {
            // Equal values are enough, so 5 stamina against a cost of 5 plays.
            if(Singleton<AppMgr>.Instance.Account.GetStamina() >= Singleton<AppMgr>.Instance.Account.GetLeagueStaminaCost())
            {
                PlayEffect();
            }
            else
            {
                NotEnoughStamina();
            }
        }
        else
        {
            NotContractStartPlayer();
        }
    }

    private void EnoughStamina()
    {
        Singleton<InhouseServer>.Instance.PlayLeague();

        UIManager.Instance.TopMgr().RefreshStartInfo();

        // The Play scene is loaded by name, which replaces the current scene.
        Application.LoadLevel("Play");
    }

    
    private void NotEnoughStamina()
    {
        UIManager.Instance.PopupMgr().PopupAlertWindow("Not enough stamina.");
    }

    private void NotContractStartPlayer()
    {
        UIManager.Instance.PopupMgr().PopupAlertWindow("The contract date is insufficient. \nPlease proceed with the contract");
    }
}
