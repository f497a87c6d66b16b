// Stand-in for the licence dongle and its runtime library (the USB key EncryptDogAPI talks to).
// No dongle is ever attached here: every call answers Hasp_NOT_FOUND and hands back no data,
// whatever vendor code, feature, file or licence text it is given. The licence check stays in force.
namespace WinSoftEncrypt
{
    internal static class DogRuntime
    {
        /// <summary>
        /// Looks for a dongle that holds the feature for this vendor code: none is attached.
        /// </summary>
        public static EncryptDogStatus Login(string vendorCode, int featureID, out int handle)
        {
            handle = 0;
            return EncryptDogStatus.Hasp_NOT_FOUND;
        }

        public static EncryptDogStatus Logout(int handle)
        {
            return EncryptDogStatus.Hasp_NOT_FOUND;
        }

        public static EncryptDogStatus Decrypt(int handle, string data, out string result)
        {
            return NotFound(out result);
        }

        public static EncryptDogStatus Encrypt(int handle, string data, out string result)
        {
            return NotFound(out result);
        }

        public static EncryptDogStatus ReadFile(int handle, int fileID, out string result)
        {
            return NotFound(out result);
        }

        public static EncryptDogStatus GetFeatureExpiry(int handle, out string result)
        {
            return NotFound(out result);
        }

        public static EncryptDogStatus GetTime(int handle, out string result)
        {
            return NotFound(out result);
        }

        public static EncryptDogStatus GetUpdateInfo(int handle, out string result)
        {
            return NotFound(out result);
        }

        public static EncryptDogStatus Update(string v2cInfo, out string result)
        {
            return NotFound(out result);
        }

        private static EncryptDogStatus NotFound(out string result)
        {
            result = string.Empty;
            return EncryptDogStatus.Hasp_NOT_FOUND;
        }
    }
}
