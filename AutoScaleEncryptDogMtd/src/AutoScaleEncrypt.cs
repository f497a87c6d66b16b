/*
 * Runs a license dongle check in stages and reports each outcome through events instead of return
 * values. AutoScaleEncryptDogCheck first verifies the dongle with an encrypt/decrypt round trip in
 * EncryptDogCheck, then reads a factory-test flag through CheckFactoryTest. With isSysRunCheck
 * true, it starts or closes the periodic timer and raises FactoryTestEvent. Otherwise it checks
 * the days left through GetExpDateDays, skipping this in factory-test mode, and raises
 * DogCheckPassEvent. The timer only raises DoTimerDogCheckEvent, so a subscriber must call
 * AutoScaleEncryptDogCheck itself. EncryptDogCheck reuses the shared dogAPI field, while the other
 * helpers create their own EncryptDogAPI per call.
 */
using System;
using System.Timers;
using WinSoftEncrypt;

namespace AutoScaleEncryptDogMtd
{
    public class AutoScaleEncrypt
    {
        /// <summary>
        /// Created disabled; it is started only when a system-run check finds factory-test mode.
        /// </summary>
        private Timer timeDogCheck = null;//加密狗定时检查

        public event AutoScaleEncryptEvents DogLoginFailEvent; //加密狗登录失败事件
        public event AutoScaleEncryptEvents FactoryTestEvent;//加密狗出厂测试事件
        public event AutoScaleEncryptEvents ExpDateCheckFailEvent;//加密狗检查失败事件
        public event AutoScaleEncryptEvents ExpDataPastEvent;//加密狗过期事件

        public event AutoScaleEncryptEvents DogCheckPassEvent; //加密狗检测通过

        public event AutoScaleEncryptEvents DoTimerDogCheckEvent; //启动定时检查加密狗


        private EncryptDogAPI dogAPI = new EncryptDogAPI();

        /// <summary>
        /// Interval is in minutes, and zero or negative falls back to 30, giving 60000 * 30 =
        /// 1,800,000 ms. The product is computed in int, so it stays positive only for Interval up
        /// to 35791.
        /// </summary>
        public AutoScaleEncrypt(int Interval = 30)
        {
            if (!(Interval > 0))
                Interval = 30;
            this.timeDogCheck = new Timer();
            this.timeDogCheck.Enabled = false;
            this.timeDogCheck.Interval = 60000 * Interval;
            this.timeDogCheck.Elapsed += new ElapsedEventHandler(DoAutoScaleEncryptDogCheck);
            // AutoReset makes Elapsed repeat every interval until the timer is stopped.
            this.timeDogCheck.AutoReset = true;
        }

        /// <summary>
        /// Elapsed handler that only raises DoTimerDogCheckEvent with an empty string and leaves
        /// the actual check to subscribers.
        /// </summary>
        public void DoAutoScaleEncryptDogCheck(object source, ElapsedEventArgs e)
        {
            if (DoTimerDogCheckEvent != null)
                DoTimerDogCheckEvent("");
        }
        /// <summary>
        /// isSysRunCheck selects the startup path (timer control plus FactoryTestEvent) or the
        /// routine path (expiry check plus pass event). Each path raises at most one outcome event.
        /// </summary>
        public void AutoScaleEncryptDogCheck(bool isSysRunCheck)
        {
            try
            {

                EncryptDogStatus encryDogStatus = EncryptDogStatus.StatusOK;
                // Feature 1 with data file 1 must verify. On any other status, DogLoginFailEvent
                // gets the status name and nothing further runs.
                encryDogStatus = EncryptDogCheck(1, 1);
                if (encryDogStatus != EncryptDogStatus.StatusOK)
                {
                    if (DogLoginFailEvent != null)
                    {
                        DogLoginFailEvent(encryDogStatus.ToString());
                    }
                    return;
                }

                // Logs in again on its own, and returns false on any failure, so an unreadable
                // flag counts as normal mode.
                bool isFactoryTest = CheckFactoryTest();
                if (isSysRunCheck)
                {
                    if (isFactoryTest)
                    {
                        // Factory-test dongles get periodic rechecks, while normal ones have the
                        // timer closed and stopped.
                        this.timeDogCheck.Start();
                    }
                    else
                    {
                        this.timeDogCheck.Close();
                        this.timeDogCheck.Stop();
                    }
                    // With no FactoryTestEvent subscriber, control reaches the end without raising
                    // any event.
                    if (FactoryTestEvent != null)
                    {
                        FactoryTestEvent(isFactoryTest);
                        return;
                    }
                }
                else
                {
                    if (!isFactoryTest)
                    {
                        // Starts at int.MaxValue because GetExpDateDays leaves it untouched and
                        // returns OK when the feature date is blank, so that case passes.
                        int Expday = int.MaxValue;
                        encryDogStatus = GetExpDateDays(2, ref Expday);
                        if (encryDogStatus != EncryptDogStatus.StatusOK)
                        {
                            if (ExpDateCheckFailEvent != null)
                            {
                                ExpDateCheckFailEvent(encryDogStatus.ToString());
                            }
                            return;
                        }
                        // Zero counts as expired: an expiry date equal to the dongle's date gives
                        // 0 days and raises ExpDataPastEvent(false).
                        if (Expday <= 0)
                        {
                            if (ExpDataPastEvent != null)
                            {
                                ExpDataPastEvent(false);
                            }
                            return;
                        }
                    }
                    if (DogCheckPassEvent != null)
                        DogCheckPassEvent(true);
                }
            }
            catch
            {
                // The helpers catch their own exceptions, so what reaches here comes from event
                // handlers or timer calls.
                throw;
            }

        }

        #region " 加密函数 "
        /// <summary>
        /// 检查加密锁是否通过验证
        /// </summary>
        /// <param name="FeatureID"></param>
        /// <param name="DataFileID"></param>
        /// <returns></returns>
        public EncryptDogStatus EncryptDogCheck(int FeatureID, int DataFileID)
        {
            EncryptDogStatus ret = EncryptDogStatus.StatusOK;
            try
            {
                // Known ciphertext: the dongle must decrypt it to the data file's content, and
                // re-encrypting that content must reproduce it exactly.
                string encryptTestString = "pzyJnDox4r665MVNI8ZTdg==";
                string encryptStr = string.Empty;
                string encryptReStr = string.Empty;
                string readStr = string.Empty;
                // Each API call overwrites dogAPI.EncryptDogStatus, so ret reflects the last call,
                // or UnknownStatus when the comparison fails.
                dogAPI.EncryptDog = dogAPI.Login(FeatureID);
                if (dogAPI.EncryptDogStatus == EncryptDogStatus.StatusOK && dogAPI.EncryptDog != null && dogAPI.EncryptDog.IsLoggedIn())
                {
                    encryptReStr = dogAPI.DecryptData(dogAPI.EncryptDog, encryptTestString);
                    readStr = dogAPI.ReadDataFile(dogAPI.EncryptDog, DataFileID);
                    if (dogAPI.EncryptDogStatus == EncryptDogStatus.StatusOK && !string.IsNullOrWhiteSpace(readStr))
                        encryptStr = dogAPI.EncryptData(dogAPI.EncryptDog, readStr);
                    // An empty or failed file read leaves encryptStr empty, so this comparison
                    // fails and UnknownStatus overrides any earlier status.
                    if (!encryptStr.Equals(encryptTestString) || !readStr.Equals(encryptReStr))
                        dogAPI.EncryptDogStatus = EncryptDogStatus.UnknownStatus;
                }
                ret = dogAPI.EncryptDogStatus;
                if (dogAPI.EncryptDog != null)
                    dogAPI.Logout(dogAPI.EncryptDog);
            }
            catch (Exception)
            {
                if (dogAPI.EncryptDog != null)
                    dogAPI.Logout(dogAPI.EncryptDog);
                ret = EncryptDogStatus.UnknownStatus;
            }
            return ret;
        }

        /// <summary>
        /// Static and independent of dogAPI. expDay is written only on success, as whole days from
        /// the dongle clock's date to the expiry date. For example, an expiry at midnight three
        /// days after the dongle's date gives 3.
        /// </summary>
        public static EncryptDogStatus GetExpDateDays(int FeatureID, ref int expDay)
        {
            EncryptDogStatus ret = EncryptDogStatus.StatusOK;
            EncryptDogAPI dogObj = new EncryptDogAPI();
            try
            {
                dogObj.EncryptDog = dogObj.Login(FeatureID);
                if (dogObj.EncryptDog != null && dogObj.EncryptDog.IsLoggedIn())
                {
                    string ExpDate = dogObj.GetDogFeatureDate(dogObj.EncryptDog);
                    if (!string.IsNullOrWhiteSpace(ExpDate))
                    {
                        string DogTime = dogObj.GetDogTime(dogObj.EncryptDog);
                        // A blank feature date skips this block, keeping ret OK and expDay
                        // unchanged.
                        if (dogObj.EncryptDogStatus == EncryptDogStatus.StatusOK && !string.IsNullOrWhiteSpace(DogTime))
                        {
                            DateTime dt_ExpDate = Convert.ToDateTime(ExpDate);
                            // Formatting to yyyy-MM-dd and parsing again drops the time of day
                            // from the dongle clock. Both strings are parsed with the current
                            // culture.
                            DateTime dt_DogTime = Convert.ToDateTime(Convert.ToDateTime(DogTime).ToString("yyyy-MM-dd"));
                            TimeSpan DateSpan = dt_ExpDate - dt_DogTime;
                            expDay = DateSpan.Days;
                        }
                        else
                            ret = dogObj.EncryptDogStatus;
                    }
                }
                else
                    ret = dogObj.EncryptDogStatus;
                if (dogObj.EncryptDog != null)
                    dogObj.Logout(dogObj.EncryptDog);
            }
            catch
            {
                if (dogObj.EncryptDog != null)
                    dogObj.Logout(dogObj.EncryptDog);
                ret = EncryptDogStatus.UnknownStatus;
            }
            return ret;
        }

        #region "出厂模式判断"
        /// <summary>
        /// 读取加密狗数据文件判断是否出厂测试模式
        /// </summary>
        /// <returns></returns>
        public bool CheckFactoryTest()
        {
            bool result = false;
            try
            {
                EncryptDogAPI dogObj = new EncryptDogAPI();
                // Reads feature 1, data file 2. Only the exact string "Y" means factory test, so
                // "y" or "Y " give false.
                dogObj.EncryptDog = dogObj.Login(1);
                if (dogObj.EncryptDogStatus == EncryptDogStatus.StatusOK && dogObj.EncryptDog != null && dogObj.EncryptDog.IsLoggedIn())
                {
                    string readStr = dogObj.ReadDataFile(dogObj.EncryptDog, 2);
                    if (dogObj.EncryptDogStatus == EncryptDogStatus.StatusOK && !string.IsNullOrWhiteSpace(readStr))
                    {
                        result = readStr == "Y";
                    }
                }
                if (dogObj.EncryptDog != null)
                    dogObj.Logout(dogObj.EncryptDog);
            }
            catch
            {
                result = false;
            }
            return result;
        }
        #endregion
        #endregion

        /// <summary>
        /// Returns the feature-2 date string, "1" when logged in but the date is blank, and "-1"
        /// when login fails. There is no try block, so API exceptions reach the caller.
        /// </summary>
        public string GetExpiryDate()
        {
            string strRes = "";
            EncryptDogAPI dogObj = new EncryptDogAPI();
            dogObj.EncryptDog = dogObj.Login(2);
            if (dogObj.EncryptDog != null && dogObj.EncryptDog.IsLoggedIn())
            {
                string ExpDate = dogObj.GetDogFeatureDate(dogObj.EncryptDog);
                if (!string.IsNullOrWhiteSpace(ExpDate))
                {
                    strRes = ExpDate;
                }
                else
                {
                    strRes = "1";
                }
            }
            else
            {
                strRes = "-1";
            }
            if (dogObj.EncryptDog != null)
                dogObj.Logout(dogObj.EncryptDog);
            return strRes;
        }

        /// <summary>
        /// Handlers get either a status name string or a bool, depending on which event fires.
        /// </summary>
        public delegate void AutoScaleEncryptEvents(object obj);
    }

}
