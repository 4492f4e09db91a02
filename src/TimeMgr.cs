/*
 * Tracks seven UTC deadlines for the current club: a recurring stamina refill and six shop packs,
 * three for gold and three for stamina, each with a cooldown. Intialization loads each deadline
 * from the club's saved strings. UpdateMgr then refreshes remaining times, refills stamina and
 * clears expired pack cooldowns. PurchasePack starts a cooldown and remembers the pack so
 * UnityAdFinish can credit its reward when an ad ends. SaveChargeTime writes every deadline back
 * as invariant-culture text.
 */
using UnityEngine;
using System;
using System.Globalization;
using static DataMgr;

public class TimeMgr : AdvanceNativeManager
{
    /// <summary>
    /// Slot indices into both arrays: 0 is the stamina refill, 1–3 are the gold packs and 4–6 the
    /// stamina packs. The check loops rely on each group being contiguous.
    /// </summary>
    public const int TIME_STAMINACHARGE = 0;
    public const int TIME_GOLD1CHARGE = 1;
    public const int TIME_GOLD2CHARGE = 2;
    public const int TIME_GOLD3CHARGE = 3;
    public const int TIME_STA1CHARGE = 4;
    public const int TIME_STA2CHARGE = 5;
    public const int TIME_STA3CHARGE = 6;

    /// <summary>
    /// One deadline per slot in UTC; for slots 1–6, DateTime.MinValue means no cooldown is running.
    /// The arrays are static, so they are shared by every instance, while isInit is per instance.
    /// </summary>
    private static DateTime[] mChargeType;
    /// <summary>
    /// Remaining time per slot, refreshed only by the Check methods. It keeps its last value,
    /// possibly negative, once a cooldown ends or while stamina is 20 or more.
    /// </summary>
    private static TimeSpan[] mTimeInterval;
    /// <summary>
    /// Slot of the pack whose ad is pending. Value 0 matches no case in UnityAdFinish, so after
    /// resetting to it a later ad end credits nothing.
    /// </summary>
    private int mPurchaseIdx = 0;
    private bool isInit = false;

    public override void Intialization()
    {
        // Guard keeps a second call from reallocating the arrays, which would drop the loaded
        // deadlines, and from subscribing UnityAdFinish again.
        if (isInit == false)
        {
            mChargeType = new DateTime[7];
            mTimeInterval = new TimeSpan[7];

            // Passed by ref so that an empty saved string is replaced in the club record with the
            // default chosen in InitializeTime.
            InitializeTime(TIME_STAMINACHARGE, ref AppMgr.Instance.Account.CurrentClub().LastChargeTime);

            InitializeTime(TIME_GOLD1CHARGE, ref AppMgr.Instance.Account.CurrentClub().Gold1ChargeTime);
            InitializeTime(TIME_GOLD2CHARGE, ref AppMgr.Instance.Account.CurrentClub().Gold2ChargeTime);
            InitializeTime(TIME_GOLD3CHARGE, ref AppMgr.Instance.Account.CurrentClub().Gold3ChargeTime);

            InitializeTime(TIME_STA1CHARGE, ref AppMgr.Instance.Account.CurrentClub().Sta1ChargeTime);
            InitializeTime(TIME_STA2CHARGE, ref AppMgr.Instance.Account.CurrentClub().Sta2ChargeTime);
            InitializeTime(TIME_STA3CHARGE, ref AppMgr.Instance.Account.CurrentClub().Sta3ChargeTime);

            AppMgr.Instance.UnityAds.UnityAdsFinished += UnityAdFinish;

            isInit = true;
        }
    }

    public override void Begin()
    {
    }

    public override void UpdateMgr()
    {
        if (isInit == true)
        {
            CheckChargeTime();
            CheckGoldChargeTime();
            CheckStaminaCashChargeTime();
        }
    }

    /// <summary>
    /// Credits the pack chosen by the last PurchasePack, adding the cash shop table's Items value
    /// for that pack's key to gold or stamina. int.Parse throws if that cell is not an integer.
    /// </summary>
    void UnityAdFinish()
    {
        if (isInit == true)
        {
            switch (mPurchaseIdx)
            {
                case TIME_GOLD1CHARGE:
                    AppMgr.Instance.Account.CurrentClub().Gold += int.Parse(Tables.CashShopTable["G1"]["Items"]);
                    break;
                case TIME_GOLD2CHARGE:
                    AppMgr.Instance.Account.CurrentClub().Gold += int.Parse(Tables.CashShopTable["G2"]["Items"]);
                    break;
                case TIME_GOLD3CHARGE:
                    AppMgr.Instance.Account.CurrentClub().Gold += int.Parse(Tables.CashShopTable["G3"]["Items"]);
                    break;
                case TIME_STA1CHARGE:
                    AppMgr.Instance.Account.CurrentClub().Stamina += int.Parse(Tables.CashShopTable["S1"]["Items"]);
                    break;
                case TIME_STA2CHARGE:
                    AppMgr.Instance.Account.CurrentClub().Stamina += int.Parse(Tables.CashShopTable["S2"]["Items"]);
                    break;
                case TIME_STA3CHARGE:
                    AppMgr.Instance.Account.CurrentClub().Stamina += int.Parse(Tables.CashShopTable["S3"]["Items"]);
                    break;
            }

            mPurchaseIdx = 0;
        }

        // Runs whether or not the manager is initialized, so the top bar refreshes on every ad
        // end.
        UIManager.Instance.TopMgr().RefreshTopUserInfo();
    }

    /// <summary>
    /// Null or empty text means there is no saved deadline. The stamina slot then starts a fresh
    /// 8-minute wait from now, and pack slots start idle at MinValue.
    /// </summary>
    void InitializeTime(int typeIdx, ref string dateData)
    {
        if (string.IsNullOrEmpty(dateData))
        {
            if(typeIdx == TIME_STAMINACHARGE)
            { 
                mChargeType[typeIdx] = DateTime.UtcNow.AddMinutes(8);
            }
            else
            {
                mChargeType[typeIdx] = DateTime.MinValue;
            }
            dateData = mChargeType[typeIdx].ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            // Parses the culture-independent text that DateTime.ToString produces elsewhere in this
            // class.
            mChargeType[typeIdx] = DateTime.Parse(dateData, CultureInfo.InvariantCulture);
        }
    }

    public TimeSpan GetStaminaChargeTime()
    {
        // Can be stale, because CheckChargeTime updates it only while stamina is under 20; it
        // indexes the array without checking isInit.
        return mTimeInterval[TIME_STAMINACHARGE];
    }

    /// <summary>
    /// type must be 0–6. There is no isInit check, so a call before Intialization hits an
    /// unallocated array.
    /// </summary>
    public TimeSpan GetPackTime(int type)
    {
        return mTimeInterval[type];
    }

    /// <summary>
    /// Records type for UnityAdFinish, sets the cooldown end to now plus the table's Time value in
    /// minutes, and saves it to the club. It must run before the ad ends so the matching reward is
    /// credited; a type outside 1–6 changes only mPurchaseIdx.
    /// </summary>
    public void PurchasePack(int type)
    {
        if (isInit == true)
        {
            mPurchaseIdx = type;

            switch (mPurchaseIdx)
            {
                case TIME_GOLD1CHARGE:
                    mChargeType[type] = DateTime.UtcNow.AddMinutes(int.Parse(Tables.CashShopTable["G1"]["Time"]));
                    AppMgr.Instance.Account.CurrentClub().Gold1ChargeTime = mChargeType[type].ToString(CultureInfo.InvariantCulture);
                    break;
                case TIME_GOLD2CHARGE:
                    mChargeType[type] = DateTime.UtcNow.AddMinutes(int.Parse(Tables.CashShopTable["G2"]["Time"]));
                    AppMgr.Instance.Account.CurrentClub().Gold2ChargeTime = mChargeType[type].ToString(CultureInfo.InvariantCulture);
                    break;
                case TIME_GOLD3CHARGE:
                    mChargeType[type] = DateTime.UtcNow.AddMinutes(int.Parse(Tables.CashShopTable["G3"]["Time"]));
                    AppMgr.Instance.Account.CurrentClub().Gold3ChargeTime = mChargeType[type].ToString(CultureInfo.InvariantCulture);
                    break;
                case TIME_STA1CHARGE:
                    mChargeType[type] = DateTime.UtcNow.AddMinutes(int.Parse(Tables.CashShopTable["S1"]["Time"]));
                    AppMgr.Instance.Account.CurrentClub().Sta1ChargeTime = mChargeType[type].ToString(CultureInfo.InvariantCulture);
                    break;
                case TIME_STA2CHARGE:
                    mChargeType[type] = DateTime.UtcNow.AddMinutes(int.Parse(Tables.CashShopTable["S2"]["Time"]));
                    AppMgr.Instance.Account.CurrentClub().Sta2ChargeTime = mChargeType[type].ToString(CultureInfo.InvariantCulture);
                    break;
                case TIME_STA3CHARGE:
                    mChargeType[type] = DateTime.UtcNow.AddMinutes(int.Parse(Tables.CashShopTable["S3"]["Time"]));
                    AppMgr.Instance.Account.CurrentClub().Sta3ChargeTime = mChargeType[type].ToString(CultureInfo.InvariantCulture);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Writes all seven deadlines, including MinValue for idle packs, in the invariant format that
    /// InitializeTime parses back.
    /// </summary>
    public void SaveChargeTime()
    {
        if (isInit == true)
        {
            AppMgr.Instance.Account.CurrentClub().LastChargeTime = mChargeType[TIME_STAMINACHARGE].ToString(CultureInfo.InvariantCulture);

            AppMgr.Instance.Account.CurrentClub().Gold1ChargeTime = mChargeType[TIME_GOLD1CHARGE].ToString(CultureInfo.InvariantCulture);
            AppMgr.Instance.Account.CurrentClub().Gold2ChargeTime = mChargeType[TIME_GOLD2CHARGE].ToString(CultureInfo.InvariantCulture);
            AppMgr.Instance.Account.CurrentClub().Gold3ChargeTime = mChargeType[TIME_GOLD3CHARGE].ToString(CultureInfo.InvariantCulture);

            AppMgr.Instance.Account.CurrentClub().Sta1ChargeTime = mChargeType[TIME_STA1CHARGE].ToString(CultureInfo.InvariantCulture);
            AppMgr.Instance.Account.CurrentClub().Sta2ChargeTime = mChargeType[TIME_STA2CHARGE].ToString(CultureInfo.InvariantCulture);
            AppMgr.Instance.Account.CurrentClub().Sta3ChargeTime = mChargeType[TIME_STA3CHARGE].ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// True while a deadline is set. For pack slots this stays true until a later UpdateMgr clears
    /// the expired cooldown.
    /// </summary>
    public bool IsCharging(int type)
    {
        if(mChargeType[type] != DateTime.MinValue)
        {
            return true;
        }
        return false;
    }

    void CheckChargeTime()
    {
        // The refill runs only below 20 stamina and the deadline is not moved otherwise, so a
        // deadline that passed meanwhile is credited as soon as stamina drops below 20.
        if (AppMgr.Instance.Account.CurrentClub().Stamina < 20)
        {
            mTimeInterval[TIME_STAMINACHARGE] = mChargeType[TIME_STAMINACHARGE] - System.DateTime.UtcNow;
            if (mTimeInterval[TIME_STAMINACHARGE].Ticks < 0)
            {
                // Counts the whole extra 8-minute periods missed. For example, 20 minutes overdue
                // gives 20 / 8 = 2, so 1 + 2 = 3 stamina are charged; the 4 leftover minutes are
                // dropped because the next deadline restarts at now + 8.
                int divValue = (int)(Math.Abs(mTimeInterval[TIME_STAMINACHARGE].TotalMinutes) / 8.0);
                mChargeType[TIME_STAMINACHARGE] = DateTime.UtcNow.AddMinutes(8);

                AppMgr.Instance.Account.ChargeStamina(1 + divValue);
            }
        }
    }

    void CheckGoldChargeTime()
    {
        // Gold pack slots 1–3: an expired cooldown is reset to MinValue, which makes IsCharging
        // return false.
        for(int i = TIME_GOLD1CHARGE; i <= TIME_GOLD3CHARGE; i++)
        {
            if (mChargeType[i] != DateTime.MinValue)
            {
                mTimeInterval[i] = mChargeType[i] - System.DateTime.UtcNow;
                if (mTimeInterval[i].Ticks < 0)
                {
                    mChargeType[i] = DateTime.MinValue;
                }
            }
        }
    }

    void CheckStaminaCashChargeTime()
    {
        // Same handling for the stamina pack slots 4–6.
        for (int i = TIME_STA1CHARGE; i <= TIME_STA3CHARGE; i++)
        {
            if (mChargeType[i] != DateTime.MinValue)
            {
                mTimeInterval[i] = mChargeType[i] - System.DateTime.UtcNow;
                if (mTimeInterval[i].Ticks < 0)
                {
                    mChargeType[i] = DateTime.MinValue;
                }
            }
        }
    }
}
