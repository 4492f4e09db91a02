/*
 * Holds the game's UI panels in GameUIStorage and gives typed access to each by a fixed index.
 * Intialization calls UIAwake on every panel, and Begin calls UIStart on every panel.
 */
using UnityEngine;

public class UIMgr : AdvanceManager
{

    /// <summary>
    /// Each constant is a panel's index in GameUIStorage, so the array assigned to this component
    /// must hold the panels in this order.
    /// </summary>
    public const int UITOPMGR = 0;
    public const int UITIMER = 1;
    public const int UIOPTIONMGR = 2;
    public const int UISIDEDATA = 3;
    public const int UIRESULT = 4;
	

    public GameUIBase[] GameUIStorage;

    public override void Intialization ()
    {
        for (int i = 0; i < GameUIStorage.Length; i++) {
            GameUIStorage [i].UIAwake ();
        }
	
    }

    public override void Begin ()
    {
        for (int i = 0; i < GameUIStorage.Length; i++) {
            GameUIStorage [i].UIStart ();
        }
    }

    public UITeamDataComponentsMgr TopDataMgr {
        get {
            // The cast throws InvalidCastException if the panel at that index is a different
            // GameUIBase subclass, and so do the casts in the getters below.
            return (UITeamDataComponentsMgr)GameUIStorage [UITOPMGR];
        }
        private set {
	
        }
    }

    public UITimerMgr TimerMgr {
        get {
            return (UITimerMgr)GameUIStorage [UITIMER];
        }
        private set {
	
        }
    }

    public UIOptionDataMgr OptionDataMgr {
        get {
            return (UIOptionDataMgr)GameUIStorage [UIOPTIONMGR];
        }
        private set {
			
        }
    }

    public UISideDataMgr SideDataMgr {
        get {
            return (UISideDataMgr)GameUIStorage [UISIDEDATA];
        }
        private set {

        }
    }

    public UIResultMgr ResultMgr {
        get {
            return (UIResultMgr)GameUIStorage [UIRESULT];
        }
        private set {
			
        }
    }

}
