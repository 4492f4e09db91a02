/*
 * Runs login as a small state machine in mLoginState. The login button calls LocalLoginEvent: in
 * state None it loads user data, and in state CreateUser it sends the typed nickname. After each
 * InhouseServer call, ServerEvent runs synchronously and dispatches on the state. An empty
 * nickname opens the create window and moves to CreateUser. An existing nickname moves to
 * LoginLocal, logs in, and routes to the tutorial opener or Home.
 */
using UnityEngine;

public class LoginMgr : AdvanceManager 
{
    private LoginState mLoginState;

	public GameObject ThisPanel;

    //create user window
    public GameObject CreateNickWindow;

    //bottom login button
    public GameObject LoginBtnObj;

    public TweenPosition LoginBtnTp;
    public UILabel LoginBtnLabel;

    public UILabel CreateNickLabel;

	public LoginMgr() : base(){}

    public override void Intialization()
    {
    }

    public override void Begin()
    {
        CreateNickWindow.SetActive(false);
        ClosePanel(false);
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        // The state is reset on every open, so a reopened panel starts again from None.
        mLoginState = LoginState.None;
        UIManager.Instance.NoticeMgr().OpenPanel(true);

        // The button tween runs from its current position to 100 units lower, and it plays when
        // the create window appears.
        LoginBtnTp.from = LoginBtnTp.transform.localPosition;
        LoginBtnTp.to = LoginBtnTp.transform.localPosition - (Vector3.up * 100f);

        if(isOpenAnim)
        {
            ThisPanel.SetActive(true);
        }
        else
        {
            ThisPanel.SetActive(true);
        }
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        // ClosePanel(true) leaves the panel active; LoginLocalDone hides ThisPanel directly before
        // calling it.
        if(isCloseAnim)
        {
        }
        else
        {
            ThisPanel.SetActive(false);
        }
    }


    public void OnLoginBtn()
    {
        LoginBtnObj.SetActive(true);
    }

    public void LocalLoginEvent()
    {
        Singleton<SoundManager>.Instance.PlayBtnSound(); 

        // In the LoginLocal or CreateLocalUserDone states, the button does nothing.
        switch(mLoginState)
        {
        case LoginState.None:
            LoginToServer();
            break;
        case LoginState.CreateUser:
            CreateNickState();
            break;
       }
    }

	private void ServerEvent()
	{
        switch(mLoginState)
        {
        case LoginState.None:
            LoginInitDone();
            break;
        case LoginState.CreateUser:
            CreateNickDone();
            break;
        case LoginState.LoginLocal:
            LoginLocalDone();
            break;
        }
	}



	//like a Login in UI base
    private void LoginToServer()
    {
        Singleton<InhouseServer>.Instance.LoadUserData();

        ServerEvent(); //Simulate server event
    }

    private void CreateNickState()
    {
        //SendNick to Server
        //NickName is taken at this time
        Singleton<InhouseServer>.Instance.CreateNewUser(CreateNickLabel.text);

        ServerEvent();
    }

	private void LoginInitDone()
	{
        //if nick is BL, CreateNic, if nick from data, junk to game
        if (string.IsNullOrEmpty(Singleton<AppMgr>.Instance.Account.UserData.Nickname))
        {
            CreateNickWindow.SetActive(true);
            LoginBtnTp.enabled = true;
            LoginBtnTp.PlayForward();
            LoginBtnLabel.text = "Create";
            mLoginState = LoginState.CreateUser;
        }
        else
        {
            // The state must change before ServerEvent, so that it dispatches to LoginLocalDone
            // and not back here.
            mLoginState = LoginState.LoginLocal;
            LoginBtnObj.SetActive(false);

            Singleton<InhouseServer>.Instance.Login();

            ServerEvent();
        }
	}

    //nick create Done
    private void CreateNickDone()
    {
        ThisPanel.SetActive(false);
        CreateNickWindow.SetActive(false);
        LoginBtnObj.SetActive(false);
        // CreateLocalUserDone has no case in either switch, so later presses and events do
        // nothing.
        mLoginState = LoginState.CreateLocalUserDone;

        //select return
        UIManager.Instance.SetUIState(DataType.UIState.SelectClubData);
    }

    //local login (nick is exist) save local data
    private void LoginLocalDone()
    {
        // The data slot is always forced to 0 before the club check.
        UIManager.Instance.CurDataSlotNum = 0;
        ThisPanel.SetActive(false);
        CreateNickWindow.SetActive(false);
        LoginBtnObj.SetActive(false);
        UIManager.Instance.NoticeMgr().ClosePanel(true);
        
        // The tutorial opener is chosen when slot 0's club has no players or still has tutorial
        // packs (Decks[0] above 0); otherwise the UI goes Home.
        if((Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].playerStorage.Count == 0) || 
        	Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].Decks[0] > 0) //Tutorial need
        {
            UIManager.Instance.SetUIState(DataType.UIState.TutoCardOpen);
        }
        else
        {
            UIManager.Instance.SetUIState(DataType.UIState.Home);
        }


		ClosePanel(true);
    }
}
