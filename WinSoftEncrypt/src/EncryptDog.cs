namespace WinSoftEncrypt
{
    /// <summary>
    /// 加密狗登录句柄：EncryptDogAPI.Login 返回，登录成功时 IsLoggedIn 为 true，Logout 后为 false
    /// </summary>
    public class EncryptDog
    {
        internal int FeatureID;
        internal int Handle;
        internal bool LoggedIn;

        public bool IsLoggedIn()
        {
            return LoggedIn;
        }
    }
}
