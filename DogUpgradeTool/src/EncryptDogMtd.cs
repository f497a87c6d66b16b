/*
 * Gates use of the program on checks made through WinSoftEncrypt.EncryptDogAPI and wraps its
 * remote upgrade calls. The boolean EncryptDogCheck first runs the data-file comparison of the int
 * overload on feature 1. It then asks GetExpDateDays for the days left on feature 2 and turns
 * statuses and day counts into a blocking result or a warning. Each status-returning method
 * creates its own EncryptDogAPI, logs in, and reads the outcome from that object's
 * EncryptDogStatus property. It logs out any session object it got before returning, so no session
 * is shared between calls, and any exception becomes UnknownStatus.
 */
using System;

namespace DogUpgradeTool
{
    public class EncryptDogMtd
    {
        /// <summary>
        /// Returns false when use must be blocked, with msg set. Returns true otherwise, sometimes
        /// with a warning in msg. Checks run in order: feature 1 with data file 1, then the expiry
        /// of feature 2. Results: 0 days or fewer blocks; 1–10 days always warns; 11–30 warns only when
        /// isSysRunCheck is set; any other value passes with msg left unchanged.
        /// </summary>
        public static bool EncryptDogCheck(bool isSysRunCheck, ref string msg)
        {
            try
            {
                WinSoftEncrypt.EncryptDogAPI edg = new WinSoftEncrypt.EncryptDogAPI();
                WinSoftEncrypt.EncryptDogStatus status = new WinSoftEncrypt.EncryptDogStatus();
                //Check Feature File 
                status = EncryptDogMtd.EncryptDogCheck(1, 1);
                // The int overload returns a non-OK status both for API failures and for a failed
                // data comparison, so a mismatch arrives here as UnknownStatus and is translated
                // by its enum name.
                if (status != WinSoftEncrypt.EncryptDogStatus.StatusOK)
                {
                    msg = WinSoftEncrypt.EncryptDogMessage.GetLanguageMessageText(status.ToString());
                    return false;
                }

                //Check Expire Day
                int expDay = -1;
                // expDay starts at -1 so that, if GetExpDateDays returns a passing status without
                // assigning it, the value falls into the blocking branch below.
                status = EncryptDogMtd.GetExpDateDays(2, ref expDay);
                if (status != WinSoftEncrypt.EncryptDogStatus.StatusOK)
                {
                    // Clock-rollback and expiry statuses get fixed texts; any other status is
                    // translated by its enum name, as in the feature check above.
                    switch (status)
                    {
                        case WinSoftEncrypt.EncryptDogStatus.Hasp_W32_ClockRolledBack:
                            msg = "电脑系统时间被非法篡改，导致单机系统无法正常运行";
                            break;
                        case WinSoftEncrypt.EncryptDogStatus.Hasp_EXPIRED:
                            msg = "系统已过期，请与我司售服联系处理";
                            break;
                        default:
                            msg = WinSoftEncrypt.EncryptDogMessage.GetLanguageMessageText(status.ToString());
                            break;
                    }
                    return false;
                }

                if (expDay <= 0)
                {
                    msg = "系统已过期，请与我司售服联系处理";
                    return false;
                }
                else if (expDay > 0 && expDay <= 10)
                {
                    msg = string.Format("系统还有{0}天过期，请及时与我司售服联系处理", expDay.ToString());
                    return true;
                }
                else if (expDay > 10 && expDay <= 30 && isSysRunCheck)
                {
                    msg = string.Format("系统还有{0}天过期，请与我司售服联系处理", expDay.ToString());
                    return true;
                }
                else
                    return true;
            }
            catch
            {
                // The called methods catch their own exceptions, so anything rethrown here comes
                // from this method's own steps, such as the message lookup or string.Format.
                throw;
            }
        }

        /// <summary>
        /// Logs in to FeatureID and verifies data file DataFileID by a two-way comparison with the
        /// fixed string pEncData: encrypting the file's contents must give pEncData, and decrypting
        /// pEncData must give the file's contents. It returns the API status, or UnknownStatus on a
        /// mismatch or exception.
        /// </summary>
        public static WinSoftEncrypt.EncryptDogStatus EncryptDogCheck(int FeatureID, int DataFileID)
        {
            WinSoftEncrypt.EncryptDogStatus status = new WinSoftEncrypt.EncryptDogStatus();
            WinSoftEncrypt.EncryptDogAPI edg = new WinSoftEncrypt.EncryptDogAPI();
            try
            {
                string pEncData = "pzyJnDox4r665MVNI8ZTdg==";
                string readData = string.Empty;
                string encData = string.Empty;
                string decData = string.Empty;

                edg.EncryptDog = edg.Login(FeatureID);

                // If any of these three tests fails, the data check is skipped and whatever status
                // the API object holds is returned.
                if (edg.EncryptDogStatus == WinSoftEncrypt.EncryptDogStatus.StatusOK && edg.EncryptDog != null && edg.EncryptDog.IsLoggedIn())
                {
                    decData = edg.DecryptData(edg.EncryptDog, pEncData);
                    readData = edg.ReadDataFile(edg.EncryptDog, DataFileID);
                    // Encryption is skipped when the read left a non-OK status or blank text, so
                    // encData stays empty and the comparison below fails.
                    if (edg.EncryptDogStatus == WinSoftEncrypt.EncryptDogStatus.StatusOK && !string.IsNullOrWhiteSpace(readData))
                        encData = edg.EncryptData(edg.EncryptDog, readData);
                    // Either inequality marks the result UnknownStatus; a null readData throws on
                    // Equals instead and reaches the catch, which gives the same status.
                    if (!encData.Equals(pEncData) || !readData.Equals(decData))
                        edg.EncryptDogStatus = WinSoftEncrypt.EncryptDogStatus.UnknownStatus;
                }

                status = edg.EncryptDogStatus;
                // Logout runs on the normal and exception paths alike, whenever a session object
                // was obtained.
                if (edg.EncryptDog != null)
                    edg.Logout(edg.EncryptDog);
            }
            catch (Exception)
            {
                if (edg.EncryptDog != null)
                    edg.Logout(edg.EncryptDog);
                status = WinSoftEncrypt.EncryptDogStatus.UnknownStatus;
            }
            return status;
        }

        /// <summary>
        /// Sets expDay to whole days from the date of GetDogTime to the feature's expiry date. The
        /// key time is cut to its date first. An expiry at midnight three days ahead therefore
        /// gives 3 at any hour, where the untruncated time would give 2, because TimeSpan.Days
        /// drops the partial day.
        /// </summary>
        public static WinSoftEncrypt.EncryptDogStatus GetExpDateDays(int FeatureID, ref int expDay)
        {
            // status keeps the enum's zero value unless a branch assigns it; both the success path
            // and a blank expiry date return it unchanged, and the blank case leaves expDay
            // untouched.
            WinSoftEncrypt.EncryptDogStatus status = new WinSoftEncrypt.EncryptDogStatus();
            WinSoftEncrypt.EncryptDogAPI edg = new WinSoftEncrypt.EncryptDogAPI();
            try
            {
                edg.EncryptDog = edg.Login(FeatureID);

                if (edg.EncryptDog != null && edg.EncryptDog.IsLoggedIn())
                {
                    string expDate = edg.GetDogFeatureDate(edg.EncryptDog);
                    if (!string.IsNullOrWhiteSpace(expDate))
                    {
                        string sysDate = edg.GetDogTime(edg.EncryptDog);
                        if (edg.EncryptDogStatus == WinSoftEncrypt.EncryptDogStatus.StatusOK && !string.IsNullOrWhiteSpace(sysDate))
                        {
                            // Convert.ToDateTime parses with the current culture; an unparseable
                            // string throws and ends as UnknownStatus.
                            DateTime dtExpDate = Convert.ToDateTime(expDate);
                            DateTime dtSysDate = Convert.ToDateTime(Convert.ToDateTime(sysDate).ToString("yyyy-MM-dd"));
                            TimeSpan ts = dtExpDate - dtSysDate;
                            expDay = ts.Days;
                        }
                        else
                            status = edg.EncryptDogStatus;
                    }
                }
                else
                    status = edg.EncryptDogStatus;

                if (edg.EncryptDog != null)
                    edg.Logout(edg.EncryptDog);
            }
            catch
            {
                if (edg.EncryptDog != null)
                    edg.Logout(edg.EncryptDog);
                status = WinSoftEncrypt.EncryptDogStatus.UnknownStatus;
            }

            return status;
        }

        #region 远程升级路线

        /// <summary>
        /// Logs in with LoginDefault and returns GetDogUpdateFile's string through c2vInfo, which
        /// stays unchanged when login fails, together with the API status.
        /// </summary>
        public static WinSoftEncrypt.EncryptDogStatus GetUpgradeRequestFile(ref string c2vInfo)
        {
            WinSoftEncrypt.EncryptDogStatus status = new WinSoftEncrypt.EncryptDogStatus();
            WinSoftEncrypt.EncryptDogAPI edg = new WinSoftEncrypt.EncryptDogAPI();
            try
            {
                edg.EncryptDog = edg.LoginDefault();

                if (edg.EncryptDog != null && edg.EncryptDog.IsLoggedIn())
                {
                    c2vInfo = edg.GetDogUpdateFile();
                    status = edg.EncryptDogStatus;
                }
                else
                    status = edg.EncryptDogStatus;

                if (edg.EncryptDog != null)
                    edg.Logout(edg.EncryptDog);
            }
            catch
            {

                if (edg.EncryptDog != null)
                    edg.Logout(edg.EncryptDog);
                status = WinSoftEncrypt.EncryptDogStatus.UnknownStatus;
            }
            return status;
        }

        /// <summary>
        /// Logs in with LoginDefault and passes v2cInfo to DogUpdate; only the resulting API status
        /// is returned.
        /// </summary>
        public static WinSoftEncrypt.EncryptDogStatus DogUpgrade(string v2cInfo)
        {
            WinSoftEncrypt.EncryptDogStatus status = new WinSoftEncrypt.EncryptDogStatus();
            WinSoftEncrypt.EncryptDogAPI edg = new WinSoftEncrypt.EncryptDogAPI();
            try
            {
                edg.EncryptDog = edg.LoginDefault();

                if (edg.EncryptDog != null && edg.EncryptDog.IsLoggedIn())
                {
                    string upgDes = edg.DogUpdate(v2cInfo);
                    status = edg.EncryptDogStatus;
                }
                else
                    status = edg.EncryptDogStatus;

                if (edg.EncryptDog != null)
                    edg.Logout(edg.EncryptDog);
            }
            catch
            {
                if (edg.EncryptDog != null)
                    edg.Logout(edg.EncryptDog);
                status = WinSoftEncrypt.EncryptDogStatus.UnknownStatus;
            }
            return status;
        }

        #endregion
    }
}
