using System;
using System.Text;
using System.Security.Cryptography;

namespace CryptMessage
{
    public static class DataSecurity
    {        
        /* <summary>
         *   패킹 인증을 위하여 입력된 문자열을 변형하여 리턴한다.
         *</summary>
         */
        public static string GetPackingAuthString(string id)
        {
            return PackingAuthString(id);
        }

        /* <summary>
         *   입력된 문자열을 MD5로 변환하여 리턴한다.
         *</summary>
         */
        public static string GetMD5(string text)
        {
            return ReturnMD5(text);
        }

        /* <summary>
         *   입력된 문자열을 Sha1로 변환하여 리턴한다.
         *</summary>
         */
        public static string GetSha1(string text)
        {
            return ReturnSha1(text);
        }

        /* <summary>
         *   패킹 쿼리문의 문자열 구성을 커스텀하게 바꾸고 리턴한다.
         *</summary>
         */
        static string PackingAuthString(string id)
        {
            string src;

            String pre = "MOBA";
            String post = "FM";

            // For example, id "42" becomes "MOBA42FM".
            src = pre + id + post;

            return src;
        }

        /* <summary>
         *   입력된 문자열을 MD5로 변환하여 리턴한다.
         *</summary>
         */
        static string ReturnMD5(string text)
        {
            byte[] temp = Encoding.UTF8.GetBytes(text);
            byte[] hashData = new MD5CryptoServiceProvider().ComputeHash(temp);
            StringBuilder returnValue = new StringBuilder();
            for (int i = 0; i < hashData.Length; i++)
            {
                // "X2" then ToLower gives two lowercase hex digits per byte, so the result is
                // always 32 characters.
                returnValue.Append(hashData[i].ToString("X2").ToLower());
            }
            return returnValue.ToString();
        }

        static string ReturnSha1(string text)
        {
            byte[] src;


            src = new byte[text.Length];

            for (int i = 0; i < text.Length; i++)
            {
                src[i] = (byte)text[i];
            }

            SHA1 newShaObject = new SHA1CryptoServiceProvider();

            // Encoding.ASCII turns each non-ASCII character into '?' before hashing. The result is
            // 40 lowercase hex characters.
            byte[] hashData = newShaObject.ComputeHash(Encoding.ASCII.GetBytes(text));
            newShaObject.Dispose();
            StringBuilder returnValue = new StringBuilder();
            foreach (byte tmpByte in hashData)
            {
                returnValue.Append(tmpByte.ToString("X2").ToLower());
            }


            return returnValue.ToString();

        }

        /* <summary>
         *   패킹 쿼리문에 필요로 하는 인증키 정보를 MD5와 Sha1을 이용하여 변환하여 리턴한다.
         *</summary>
         */
        static string PackingCode(string id)
        {
            // The id is wrapped, MD5 gives 32 hex characters, and SHA-1 of that text gives 40. The
            // MD5 hex is pure ASCII, so the ASCII step loses nothing.
            return GetSha1(GetMD5(GetPackingAuthString(id)));
        }
    }
}
