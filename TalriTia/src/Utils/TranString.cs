/*
 * Builds a sealed SecureString from a plain string one character at a time. An empty string gives
 * an empty read-only SecureString, and null throws in the foreach.
 */
using System.Security;

namespace TalriTia.Utils
{
    public static class TranString
    {
        /// <summary>
        /// SqlCredential 은 읽기 전용 SecureString 만 받는다
        /// </summary>
        public static SecureString convertToSecureString(string text)
        {
            SecureString secureString = new SecureString();
            foreach (char c in text)
            {
                secureString.AppendChar(c);
            }
            secureString.MakeReadOnly();
            return secureString;
        }
    }
}
