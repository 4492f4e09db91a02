/*
 * Converts text to and from Base64, using UTF-8 when no encoding is passed. Both directions return
 * an empty string for null or empty input.
 */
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
            return System.Convert.ToBase64String(oEncoding.GetBytes(text));
        }

        public static string Base64Decoding(string text, Encoding oEncoding = null)
        {
            // Any space makes the input be treated as invalid and yields an empty string; other
            // malformed input reaches Convert.FromBase64String, which throws FormatException.
            if (string.IsNullOrEmpty(text) || text.Contains(" "))
            {
                return string.Empty;
            }
            if (oEncoding == null)
            {
                oEncoding = Encoding.UTF8;
            }
            byte[] bytes = System.Convert.FromBase64String(text);
            return oEncoding.GetString(bytes);
        }
    }
}
