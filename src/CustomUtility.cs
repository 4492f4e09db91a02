using System;

public static class CustomUtility
{
    public static class CustomUniqueID
    {
        // MD5 of the nickname and a fresh Guid, so two users with one nickname still differ.
        public static string GetUniqueID(string nickname)
        {
            return CryptMessage.DataSecurity.GetMD5(CryptMessage.DataSecurity.GetPackingAuthString(nickname) + Guid.NewGuid().ToString());
        }
    }

    public static class CustomMath
    {
        // A uniform int in [0, max).
        public static int RandomPercent(int max)
        {
            return UnityEngine.Random.Range(0, max);
        }
    }
}
