using System;

namespace TalriTia.Utils
{
    /// <summary>
    /// 암호화된 DB 로그인 정보 복호화.
    /// 이 프로젝트는 숨겨진 로그인 정보를 복호화하지 않습니다: Decrypt 는 항상 NotSupportedException.
    /// </summary>
    public class Cryption
    {
        public Cryption(string key)
        {
        }

        public string Decrypt(string encrypted)
        {
            throw new NotSupportedException("DB 로그인 정보는 암호화되어 있으며 이 빌드에서는 복호화하지 않습니다. (The DB login is hidden and is not decrypted in this build.)");
        }
    }
}
