/// <summary>
/// Patch states TABLE, LAN, Atlas and PDat, with fixed, non-consecutive values.
/// </summary>
public enum patchState
{
    TABLE = 1,
    LAN = 2,
    Atlas = 5,
    PDat = 7
}
