/*
 * Downloads the notice text each time the panel opens and fills the notice, note and event labels.
 * NotiDownloaded clears the dictionary and skips the first line. It splits each remaining line at
 * its first comma into a key and a value. RenderNotiAndNote then hides the loaders and reads six
 * fixed keys: NotiText, NoteText, NotiSender, NoteSender, NotiTime and NoteTime. If any of them is
 * missing, a KeyNotFoundException is thrown.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoticeMgr : AdvanceManager 
{
    Dictionary<string, string> notiAndNoteDic;

    public GameObject NotiObject;
    public GameObject NoteObject;
    public GameObject EventObject;

	public GameObject mNoti_indicateLoader;
	public GameObject mNote_indicateLoader;
	public GameObject mEvent_indicateLoader;
    
    public UILabel Noti_Context;
    public UILabel Note_Context;
    public UILabel Event_Context;

    public UILabel Noti_Sender;
    public UILabel Note_Sender;

    public UILabel Noti_Time;
    public UILabel Note_Time;


    public NoticeMgr() : base(){}

    public override void Intialization()
    {
        notiAndNoteDic = new Dictionary<string, string>();
    }
    
    public override void Begin()
    {
    }
    
    public override void OpenPanel(bool isOpenAnim)
    {
        NotiObject.SetActive(true);
        NoteObject.SetActive(true);
        EventObject.SetActive(true);

        // A failed download leaves the loaders showing.
        UnityPatchSystem notiDownloader = new UnityPatchSystem();
        notiDownloader.WWWSuccessEvent += NotiDownloaded;
        // The download runs as a coroutine on this component, with type 0 passed back to the
        // success callback.
        StartCoroutine(notiDownloader.DownloadFromWWW(0, NetworkConstant.NotiURL));

        if(isOpenAnim)
        {
        }

    }
    
    public override void ClosePanel(bool isCloseAnim)
    {
        NotiObject.SetActive(false);
        NoteObject.SetActive(false);
        EventObject.SetActive(false);

        if(isCloseAnim)
        {
        }
    }

    // Each "key,value" line after the header is one notice field.
    private void NotiDownloaded(int type, WWW data)
    {
        notiAndNoteDic.Clear();
        // Splitting on \r and \n separately, with empty entries removed, handles both CRLF and LF
        // line ends and skips blank lines.
        string[] lines = data.text.Split(new string[] { "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int k = 1; k < lines.Length; k++)
        {
            // With a limit of 2, later commas stay in the value, so "NotiText,Hi, all" gives the
            // value "Hi, all". Every line needs at least one comma, because keyVal[1] is read.
            string[] keyVal = lines[k].Split(new char[] { ',' }, 2);
            AddToDic(keyVal[0], keyVal[1]);
        }
        RenderNotiAndNote();
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so each key may be added only once per download;
    /// NotiDownloaded clears the dictionary first.
    /// </summary>
    public void AddToDic(string key, string val)
    {
        notiAndNoteDic.Add(key, val);
    }

    public void RenderNotiAndNote()
    {
		mNoti_indicateLoader.SetActive(false);
	    mNote_indicateLoader.SetActive(false);
    	mEvent_indicateLoader.SetActive(false);	
	    
		Noti_Context.text = notiAndNoteDic["NotiText"];
        Note_Context.text = notiAndNoteDic["NoteText"];

        Noti_Sender.text = notiAndNoteDic["NotiSender"];
        Note_Sender.text = notiAndNoteDic["NoteSender"];

        Noti_Time.text = notiAndNoteDic["NotiTime"];
        Note_Time.text = notiAndNoteDic["NoteTime"];

        // Event text is always cleared; no key fills it.
        Event_Context.text = string.Empty;

    }
}
