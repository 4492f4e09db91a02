/*
 * Shows the in-game playback speed on a label, mapping the timeline's speed index to one of four
 * multiplier texts.
 */
using UnityEngine;

public class UIOptionDataMgr : GameUIBase
{
    #region - UI倈鍮戞菤 轅ｋ┤? -

    public UILabel timesLabel;

    /// <summary>
    /// Indexed by speed index: 0 shows x1 and 3 shows x8. An index outside 0–3 throws.
    /// </summary>
    private string[] gameSpdOption = new[] {"x1", "x2", "x4", "x8"};
    #endregion

    #region - 釉밴컧??源낅７ -

    public void SetBasicData(int weatherType, int gameSpd)
    {
        SetGameSpdOption(gameSpd);
    }

    public void ChangeGameSpeed()
    {
        SoundManager.Instance.PlayBtnSound();
        GamePlayer.Instance.TimelineMgr.SetPlaySpeed();
        SetGameSpdOption(GamePlayer.Instance.TimelineMgr.GetPlaySpeed());
    }

    public void SetGameSpdOption(int gameSpd)
    {
        timesLabel.text = gameSpdOption[gameSpd];
    }

    public void PauseBtn()
    {
    }

    #endregion
}
