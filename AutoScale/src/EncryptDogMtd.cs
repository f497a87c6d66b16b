
/*
 * Wraps a dongle checker from AutoScaleEncryptDogMtd and turns its events into the EncryptDogState
 * flag, log entries and message boxes. The constructor subscribes six handlers. The login-failure
 * and expiry handlers set the flag false, and the pass and factory-test handlers set it true.
 * Static flags on RealTimeSoftDogNotify are shared across calls and decide whether a login failure
 * ends the process during initial load or shows a dialog only once afterwards. AppEncryptDogCheck
 * and WORunEncryptDogCheck skip the checker when the machine fingerprint is listed in NBCodes;
 * otherwise they call AutoScaleEncryptDogCheck, and the flag then holds whatever the handlers last
 * set. The handlers and query methods catch exceptions and show the exception message in a message
 * box.
 */
using System;
using System.Windows;
using System.Collections;
using static AutoScale.Business.Common.SystemClass.RealTimeSoftDogValue;

using System.Threading.Tasks;
using AutoScale.Business.Common.SystemClass;

using Common;
using System.Linq;
using System.ServiceProcess;
using AutoScale.Model;

namespace AutoScale
{
    public class EncryptDogMtd
    {
        #region
        /// <summary>
        /// Created once in the constructor; every check, expiry query and factory-test query goes
        /// through this instance.
        /// </summary>
        private AutoScaleEncryptDogMtd.AutoScaleEncrypt autoScaleEncrypt;

        /// <summary>
        /// Reusable log buffer; each write clears it first so that only the current message is
        /// passed to WriteReadmeLog.
        /// </summary>
        private ArrayList arrLog = new ArrayList();
        /// <summary>
        /// Log file name passed to every WriteReadmeLog call in this class.
        /// </summary>
        private string logFileName = "EncryptDogLog";
        #endregion

        /// <summary>
        /// 加密狗配置
        /// </summary>
        public static string[] NBCodes = {
            "9E06C701-53C8-11CB-A96E-A19063A2AB9A",
            "9A7B-1C1D-BBF5-A91E-E30F-A924-A926-0735",//IPC硬盘
            "93BC-DFE2-EAEF-FBC3-E6FF-39D1-3B60-4F23",//IPC硬盘
            "DC01EC01-53C4-11CB-A8D0-F7974BA934DA",
            "EB3E-DBCB-8313-ED39-D323-793E-F1F5-9D78",
            "1777E581-54AD-11CB-B51C-B5A6F6E660BB",
            "4C4C4544-0034-5A10-8033-C6C04F5A5931",
            "39DE1481-5455-11CB-9F65-A979F9D5BEBE",

            "CD64CEE1-8F29-11DE-946C-818D8A02FDE3",
        };
        /// <summary>
        /// 构造函数
        /// </summary>
        public EncryptDogMtd()
        {
            autoScaleEncrypt = new AutoScaleEncryptDogMtd.AutoScaleEncrypt(30);
            autoScaleEncrypt.DogLoginFailEvent += new AutoScaleEncryptDogMtd.AutoScaleEncrypt.AutoScaleEncryptEvents(AutoScaleEncrypt_DogLoginFailEvent);
            autoScaleEncrypt.FactoryTestEvent += new AutoScaleEncryptDogMtd.AutoScaleEncrypt.AutoScaleEncryptEvents(AutoScaleEncrypt_FactoryTestEvent);

            autoScaleEncrypt.ExpDateCheckFailEvent += new AutoScaleEncryptDogMtd.AutoScaleEncrypt.AutoScaleEncryptEvents(AutoScaleEncrypt_ExpDateCheckFailEvent);
            autoScaleEncrypt.ExpDataPastEvent += new AutoScaleEncryptDogMtd.AutoScaleEncrypt.AutoScaleEncryptEvents(AutoScaleEncrypt_ExpDataPastEvent);
            autoScaleEncrypt.DogCheckPassEvent += new AutoScaleEncryptDogMtd.AutoScaleEncrypt.AutoScaleEncryptEvents(AutoScaleEncrypt_DogCheckPassEvent);
            // The timer event runs AppEncryptDogCheck, so periodic checks take the same
            // fingerprint shortcut as the startup check.
            autoScaleEncrypt.DoTimerDogCheckEvent += new AutoScaleEncryptDogMtd.AutoScaleEncrypt.AutoScaleEncryptEvents(AutoScaleEncrypt_DoTimerDogCheckEvent);
        }
        /// <summary>
        /// 登录未授权
        /// </summary>
        /// <param name="obj">授权状态</param>
        public void AutoScaleEncrypt_DogLoginFailEvent(object obj)
        {
            try
            {
                // The flag is set before any UI or logging so it already reads false if the
                // message box or the log write throws.
                this.EncryptDogState = false;

                // During initial load a login failure is fatal: after the message and log entry,
                // Environment.Exit(0) ends the process.
                if (RealTimeSoftDogNotify.isInitLoad)
                {
                    MessageBox.Show(Application.Current.FindResource("A0030").ToString(), "", MessageBoxButton.OK, MessageBoxImage.Hand);//未授权/加密狗未找到
                    arrLog.Clear();
                    arrLog.Add("加密狗登录验证失败,错误状态：" + obj.ToString());
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.System, logFileName);
                    Environment.Exit(0);
                }
                else
                {
                    // After startup, DogLoginFail acts as a latch: only the first failure logs and
                    // shows a dialog, and later ones return at once. Nothing in this class clears
                    // it.
                    if (RealTimeSoftDogNotify.DogLoginFail)
                    {
                        return;
                    }
                    else
                    {
                        RealTimeSoftDogNotify.DogLoginFail = true;
                        arrLog.Clear();
                        arrLog.Add("加密狗登录验证失败,错误状态：" + obj.ToString());
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.System, logFileName);
                        // Dispatcher.Invoke runs the dialog on the application's UI thread and
                        // blocks this handler until the modal dialog closes.
                        Application.Current.Dispatcher.Invoke(new Action(delegate
                        {
                            WMsgBoxDogFail msg = new WMsgBoxDogFail("", Application.Current.FindResource("A0030").ToString());
                            msg.ShowDialog();
                        }));
                    }
                }
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// 厂内测机状态
        /// </summary>
        /// <param name="obj">是否厂内测机</param>
        public void AutoScaleEncrypt_FactoryTestEvent(object obj)
        {
            try
            {
                this.EncryptDogState = true;

                // Convert.ToBoolean returns false for a null obj; a value that cannot be converted
                // throws and ends up in the catch block's message box.
                if (Convert.ToBoolean(obj))//厂内试机
                {
                    RealTimeSoftDogNotify.isSoftDogPicShow = true;
                    // The first factory-test report during initial load shows a plain message and
                    // clears isInitLoad. Because of this, later login failures show a dialog
                    // instead of exiting the process.
                    if (RealTimeSoftDogNotify.isInitLoad)
                    {
                        MessageBox.Show("厂内试机中", "", MessageBoxButton.OK, MessageBoxImage.Hand);//厂内试机中
                        RealTimeSoftDogNotify.isInitLoad = false;
                    }
                    else
                    {
                        // The dialog is shown from a task, so the event raiser is not blocked. The
                        // isMsgShow gate keeps repeated reports from opening more than one dialog.
                        Task t = new Task(new Action(() =>
                        {
                            if (!RealTimeSoftDogNotify.isMsgShow)
                            {
                                RealTimeSoftDogNotify.isMsgShow = true;
                                Application.Current.Dispatcher.Invoke(new Action(delegate
                                {
                                    WMsgBoxDog msgBox = new WMsgBoxDog("系统状态", "厂内试机中");
                                    msgBox.ShowDialog();
                                }));
                            }
                        }));
                        t.Start();
                    }
                }
                else
                {
                    // Leaving factory test clears isMsgShow, so the dialog can appear again the
                    // next time factory test is reported.
                    RealTimeSoftDogNotify.isSoftDogPicShow = false;
                    RealTimeSoftDogNotify.isMsgShow = false;
                }
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// 加密狗有效期检查失败
        /// </summary>
        /// <param name="obj">具体检查的错误状态</param>
        public void AutoScaleEncrypt_ExpDateCheckFailEvent(object obj)
        {
            try
            {
                // Logs the status passed by the checker and marks the state invalid without
                // showing any UI.
                arrLog.Clear();
                arrLog.Add("加密狗有效期验证失败,错误状态：" + obj.ToString());
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.System, logFileName);
                this.EncryptDogState = false;
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// 加密狗已过期
        /// </summary>
        /// <param name="obj">具体检查的错误状态</param>
        public void AutoScaleEncrypt_ExpDataPastEvent(object obj)
        {
            try
            {
                arrLog.Clear();
                // Logs fixed text only; obj is not included in the entry.
                arrLog.Add("加密狗有效期验证失败,已过期");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.System, logFileName);
                this.EncryptDogState = false;
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// 加密狗认证通过
        /// </summary>
        /// <param name="obj">未使用</param>
        public void AutoScaleEncrypt_DogCheckPassEvent(object obj)
        {
            try
            {
                this.EncryptDogState = true;
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// 定时检查加密狗状态
        /// </summary>
        /// <param name="obj"></param>
        public void AutoScaleEncrypt_DoTimerDogCheckEvent(object obj)
        {
            try
            {
                // Timer-driven recheck; exceptions are already caught inside AppEncryptDogCheck,
                // so this catch only sees failures raised outside it.
                this.AppEncryptDogCheck();
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// 加密狗有效期校验
        /// 为加密狗有效期成功验证标志
        /// </summary>
        public bool EncryptDogState
        {
            get;
            set;
        }
        /// <summary>
        /// 程序启动过程中加密狗检查
        /// </summary>
        public void AppEncryptDogCheck()
        {
            try
            {
                // An exact, case-sensitive match of the fingerprint against NBCodes returns
                // without touching EncryptDogState. If the flag was never set, it keeps its
                // default of false.
                if (NBCodes.Contains(Common.FingerPrint.GetUUID()))
                {
                    return;
                }

                // The startup path passes true and the work-order path passes false. The result
                // arrives only through the subscribed events.
                this.autoScaleEncrypt.AutoScaleEncryptDogCheck(true);
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// 工单启动时加密狗有效期验证
        /// </summary>
        public void WORunEncryptDogCheck()
        {
            try
            {
                // Unlike the startup check, a fingerprint match here also sets the flag true, so a
                // work order can start without the dongle.
                if (NBCodes.Contains(Common.FingerPrint.GetUUID()))
                {
                    EncryptDogState = true;
                    return;
                }
                this.autoScaleEncrypt.AutoScaleEncryptDogCheck(false);
                // Reads the flag as left by the handlers after the call and logs a work-order
                // start failure when it is false.
                if (!this.EncryptDogState)
                {
                    arrLog.Clear();
                    arrLog.Add("工单启动失败,加密狗已过期");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.System, logFileName);
                }
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// 获取到期日
        /// </summary>
        public string GetExpiryDate()
        {
            // Returns an empty string when the checker throws.
            string retValue = string.Empty;
            try
            {
                retValue = this.autoScaleEncrypt.GetExpiryDate();
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return retValue;
        }
        /// <summary>
        /// 获取厂内状态 
        /// </summary>
        public bool GetFactoryTest()
        {
            // Returns false when the checker throws.
            bool retValue = false;
            try
            {
                retValue = this.autoScaleEncrypt.CheckFactoryTest();
            }
            catch (Exception msg)
            {
                MessageBox.Show(msg.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return retValue;
        }
    }
}
