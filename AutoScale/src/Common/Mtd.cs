/*
 * Holds process-wide settings as static fields that are filled at startup and then read and
 * written directly by other code. Alongside them are small helpers for deleting old logs, running
 * shell commands without a window, checking for a running process, and validating input strings.
 * UserName and filePathWordBank take their values from UserAuthority.Common.Mtd. The instance
 * helpers keep no state, so callers create a new Mtd, as DoExitWindows does internally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>
    /// 全局设置(启动时由配置文件读入)与通用方法
    /// </summary>
    public class Mtd
    {
        #region 配置
        public static string BU_Code;
        public static string MachineID;
        public static decimal BucketLowGaugeValue;
        public static int MachineType;
        public static int FunctionType;
        public static string Language;
        public static string BarcodeCheckingType;
        public static bool MESExist;
        public static bool FormulaNeedVerify;
        public static bool AllowDeleteFormula;
        public static bool FoolProofing;
        public static bool CompletionBarcodeUpload;
        public static int CommType;
        public static int OnLineManualScaleType;
        public static bool ISOpenCHM;
        // 多语言词库 (alarm help: ucMachineAlarm loads it from the word-bank XML on first use)
        public static System.Data.DataTable dtMultiLanguageWordBank;
        /// <summary>
        /// Copied once when Mtd's static fields are initialised, so later changes to the
        /// UserAuthority value are not seen here, unlike UserName, which reads through on every
        /// access.
        /// </summary>
        public static string filePathWordBank = UserAuthority.Common.Mtd.filePathWordBank;
        public static string ImportPath;
        public static bool IntegratedDbMode;
        public static string EmptyBucketCheckScaleMode;
        public static bool UseModbusInterface;
        public static bool SysSecurityMode;
        public static bool IsUseFinger;
        public static bool IsFingerLogin;
        public static bool ShowFormulaName;
        public static bool isAutoCheckScale;
        public static decimal AutoCheckScaleTolerance;
        public static bool IsCE;
        public static bool DatabaseConnectionOK;
        // 登录用户: 登录(B_User.Login)所设的 UserAuthority.Common.Mtd.UserName
        public static string UserName { get { return UserAuthority.Common.Mtd.UserName; } }
        /// <summary>
        /// 打印 CSV 输出目录(空时为程序目录下 OutputPrintCsv, 见 ConfigJudge.GetOutputPrintCsvPath)
        /// </summary>
        public static string OutputPrintCsvPath;
        /// <summary>
        /// 工厂代码为此值且生成条码时, 打印二维码
        /// </summary>
        public const string FactoryCode2DBarcode = "LANTEBEX";
        #endregion

        #region 手动秤配置(ManualScaleConfig: 料桶-料桶数-卸料锁-进料锁-秤类型-通讯方式)
        public static string ManualScaleConfig;
        public static bool MSBucket;
        public static int MSBucketNum;
        public static bool MSDischargeLock;
        public static bool MSEntryLock;
        public static int MSScaleType;
        public static int MSCommunicationType;
        #endregion

        #region 命令(CmdExecute)
        /// <summary>
        /// These strings run through CmdExecute, so cmd.exe expands %USERPROFILE% and its built-in
        /// start command is available.
        /// </summary>
        public const string CloseExplorer = "taskkill /f /im explorer.exe";
        public const string OpenExplorer = "start explorer.exe";
        public const string OpenFile = "start explorer.exe " + "\"%USERPROFILE%\"";
        public const string NetConnections = "start ncpa.cpl";
        #endregion

        /// <summary>
        /// 日志保留天数
        /// </summary>
        private const int LogKeepDays = 30;

        public enum ExitWindows
        {
            LogOff,
            ShutDown,
            POWEROFF
        }

        /// <summary>
        /// 删除日志目录下超过保留天数的日志文件
        /// </summary>
        public void ClearLogs()
        {
            try
            {
                if (!Directory.Exists(Log.LogPath))
                    return;
                // The search is recursive, and age is judged by last write time: with the 30-day
                // limit, a log last written 31 days ago is deleted. Any failure stops the sweep
                // and is logged rather than thrown.
                foreach (string file in Directory.GetFiles(Log.LogPath, "*.log", SearchOption.AllDirectories))
                {
                    if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-LogKeepDays))
                        File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 以命令行执行命令(不显示窗口)
        /// </summary>
        public void CmdExecute(string command)
        {
            ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c " + command);
            info.CreateNoWindow = true;
            info.UseShellExecute = false;
            // Process.Start returns without waiting for the command to finish.
            Process.Start(info);
        }

        /// <summary>
        /// 注销/关机/断电
        /// </summary>
        public static void DoExitWindows(ExitWindows exitWindows)
        {
            // The array is indexed by the enum value, so its order must match ExitWindows: LogOff
            // 0, ShutDown 1, POWEROFF 2.
            string[] commands = { "shutdown -l", "shutdown -s -t 0", "shutdown -p" };
            new Mtd().CmdExecute(commands[(int)exitWindows]);
        }

        /// <summary>
        /// 进程是否存在
        /// </summary>
        public bool IsExistProcess(string processName)
        {
            return Process.GetProcessesByName(processName).Length > 0;
        }

        /// <summary>
        /// 非负数(整数或小数), 如 5、5.25
        /// </summary>
        public bool isFloat(string validateString)
        {
            // Accepts 5 and 5.25 but rejects .5, 5., -1 and an empty string. The input must not be
            // null, because Trim is called on it.
            return Regex.IsMatch(validateString.Trim(), "^\\d+(\\.\\d+)?$");
        }

        /// <summary>
        /// 正整数
        /// </summary>
        public bool isPosNum(string validateString)
        {
            // Requires digits with at least one non-zero digit: 007 passes, while 0 and an empty
            // string fail.
            return Regex.IsMatch(validateString.Trim(), "^[0-9]*[1-9][0-9]*$");
        }

        /// <summary>
        /// 只能包含字母、数字、中线和下划线且必须以字母或数字开头
        /// </summary>
        public bool isRegularWords(string validateString)
        {
            // Unlike the other checks, the input is not trimmed, so a leading space fails.
            return Regex.IsMatch(validateString, "^[A-Za-z0-9][A-Za-z0-9_-]*$");
        }
    }
}
