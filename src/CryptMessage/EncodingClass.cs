using UnityEngine;
using System.Text;

namespace CryptMessage
{
    public static class EncodingClass
    {
        public static string Base64Encoding(string text, Encoding oEncoding = null)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            if (oEncoding == null)
            {
                oEncoding = Encoding.UTF8;
            }
            string text2 = text.Trim().Replace(" ", "+");
            if (text2.Length % 4 > 0)
            {
                text2 = text2.PadRight(text2.Length + 4 - text2.Length % 4, '=');
            }
            return System.Convert.ToBase64String(oEncoding.GetBytes(text));
        }

        public static string Base64Decoding(string text, Encoding oEncoding = null)
        {
            if (string.IsNullOrEmpty(text) || text.Contains(" "))
            {
                return string.Empty;
            }
            if (oEncoding == null)
            {
                oEncoding = Encoding.UTF8;
            }
            byte[] array = System.Convert.FromBase64String(text);
            return oEncoding.GetString(array);
        }
    }
}
