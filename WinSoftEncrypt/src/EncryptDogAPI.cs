namespace WinSoftEncrypt
{
    /// <summary>
    /// <para>====================================================================</para>
    /// <para>加密狗操作类（登录、加解密、读数据文件、到期日、远程升级）</para>
    /// <para>====================================================================</para>
    /// Every call leaves the dongle's answer in EncryptDogStatus; a call that fails returns an
    /// empty string. The dongle itself is reached through DogRuntime.
    /// </summary>
    public class EncryptDogAPI
    {
        /// <summary>
        /// 默认特征（远程升级时登录用）
        /// </summary>
        private const int DefaultFeatureID = 0;

        public EncryptDogAPI()
        {
            //读取 VendorCode、语言环境及提示信息
            new EncryptDogHelper();
        }

        /// <summary>
        /// 当前登录句柄
        /// </summary>
        public EncryptDog EncryptDog { get; set; }

        /// <summary>
        /// 最近一次操作的状态
        /// </summary>
        public EncryptDogStatus EncryptDogStatus { get; set; }

        /// <summary>
        /// 登录指定特征，返回句柄（登录失败时 IsLoggedIn 为 false）
        /// </summary>
        public EncryptDog Login(int FeatureID)
        {
            EncryptDog dog = new EncryptDog();
            dog.FeatureID = FeatureID;
            EncryptDogStatus = DogRuntime.Login(Mtd.VendorCode, FeatureID, out dog.Handle);
            dog.LoggedIn = EncryptDogStatus == EncryptDogStatus.StatusOK;
            return dog;
        }

        /// <summary>
        /// 登录默认特征
        /// </summary>
        public EncryptDog LoginDefault()
        {
            return Login(DefaultFeatureID);
        }

        /// <summary>
        /// 注销句柄；未登录的句柄不做处理
        /// </summary>
        public void Logout(EncryptDog dog)
        {
            if (dog.IsLoggedIn())
            {
                EncryptDogStatus = DogRuntime.Logout(dog.Handle);
                dog.LoggedIn = false;
            }
        }

        /// <summary>
        /// 用加密狗解密 Base64 密文
        /// </summary>
        public string DecryptData(EncryptDog dog, string data)
        {
            string result;
            EncryptDogStatus = DogRuntime.Decrypt(dog.Handle, data, out result);
            return Result(result);
        }

        /// <summary>
        /// 用加密狗加密，返回 Base64 密文
        /// </summary>
        public string EncryptData(EncryptDog dog, string data)
        {
            string result;
            EncryptDogStatus = DogRuntime.Encrypt(dog.Handle, data, out result);
            return Result(result);
        }

        /// <summary>
        /// 读取数据文件内容
        /// </summary>
        public string ReadDataFile(EncryptDog dog, int FileID)
        {
            string result;
            EncryptDogStatus = DogRuntime.ReadFile(dog.Handle, FileID, out result);
            return Result(result);
        }

        /// <summary>
        /// 登录特征的到期日（无到期日时为空）
        /// </summary>
        public string GetDogFeatureDate(EncryptDog dog)
        {
            string result;
            EncryptDogStatus = DogRuntime.GetFeatureExpiry(dog.Handle, out result);
            return Result(result);
        }

        /// <summary>
        /// 加密狗时钟时间
        /// </summary>
        public string GetDogTime(EncryptDog dog)
        {
            string result;
            EncryptDogStatus = DogRuntime.GetTime(dog.Handle, out result);
            return Result(result);
        }

        /// <summary>
        /// 当前登录加密狗的升级请求信息（c2v）
        /// </summary>
        public string GetDogUpdateFile()
        {
            string result;
            EncryptDogStatus = DogRuntime.GetUpdateInfo(EncryptDog.Handle, out result);
            return Result(result);
        }

        /// <summary>
        /// 应用许可升级信息（v2c），返回加密狗的回执
        /// </summary>
        public string DogUpdate(string v2cInfo)
        {
            string result;
            EncryptDogStatus = DogRuntime.Update(v2cInfo, out result);
            return Result(result);
        }

        private string Result(string result)
        {
            return EncryptDogStatus == EncryptDogStatus.StatusOK && result != null ? result : string.Empty;
        }
    }
}
