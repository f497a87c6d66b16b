/*
 * Formats exception reports and message lists into timestamped blocks and appends them to daily
 * log files through FilesOperation. The public Write methods build the text, and the private
 * WriteLog overloads pick the folder: the root path, a subfolder for the log type, an optional
 * extra folder, then a folder for year and month, with one file per day. Every method catches its
 * own exceptions, so a failed log write never reaches the caller. GetIns() hands out one shared
 * instance on the default root, while GetIns(path) builds a new instance on each call.
 */
using System;
using System.Text;
using System.Collections;
namespace Operation
{
    /// <summary>
    /// 模块名称:日志
    /// 模块功能:打印日志操作
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Only System, Error and SqlError map to their own subfolder in WriteLog. EX, READ and
        /// Info write straight into the month folder under the root.
        /// </summary>
        public enum LogType
        {
            System = 0,
            Error = 10,
            EX = 30, READ = 40, Info = 50,
            SqlError = 20
        }
        private Object lockHelper = new Object();
        /// <summary>
        /// Shared instance built with the default root; the Rs232 and TCP clients log through it.
        /// </summary>
        private static Log _instance = new Log();
        public static Log GetIns()
        {
            return _instance;
        }

        public static Log GetIns(string strLogPath)
        {
            // Not cached: every call builds a separate Log bound to strLogPath.
            return new Log(strLogPath);
        }
        public Log()
            : this(AppDomain.CurrentDomain.BaseDirectory + "DeviceService\\Driver\\")
        {
        }
        private string LogPath = AppDomain.CurrentDomain.BaseDirectory + "DeviceService\\Driver\\";
        /// <summary>
        /// 重载构造函数，构造函数是一个特殊的成员函数，函数名与类名相同，用于在创建类型对象时对对象进行初始化。
        /// </summary>
        /// <param name="strLogPath">保存日志文件的路径</param>
        public Log(string strLogPath)
        {
            // Overrides the field initializer, so the root is whatever string is passed, used as
            // is.
            LogPath = strLogPath;
        }
        /// <summary>
        /// 写入日志 按月/日形式保存日志
        /// </summary>
        /// <param name="LogStr">日志内容字符串</param>
        /// <param name="logType">日志类型</param>
        private void WriteLog(string LogStr, LogType logType)
        {
            try
            {
                string FilesPath = LogPath;//根路径

                if (logType == LogType.System)
                {
                    FilesPath += "\\Log\\System\\";
                }
                else if (logType == LogType.Error)
                {
                    FilesPath += "\\Log\\Error\\";
                }
                else if (logType == LogType.SqlError)
                {
                    FilesPath += "\\Log\\SqlError\\";
                }

                // The month folder name is six digits, year then month, so files roll into a new
                // folder each month. The file name below is the full date, giving one file per
                // day.
                FilesPath += DateTime.Now.ToString("yyyyMM") + "\\";

                string FilesName = DateTime.Now.ToString("yyyy-MM-dd") + ".log";
                FilesOperation fo = new FilesOperation();
                // The bool result is dropped, so the caller cannot tell whether the text reached
                // disk.
                fo.SaveFile(FilesPath, FilesName, LogStr);
            }
            catch
            { }
        }
        /// <summary>
        /// 带日志类型 写入日志 按月/日/日志类型形式保存日志
        /// </summary>
        /// <param name="LogStr">日志内容字符串</param> 
        /// <param name="logType">日志类型</param>
        /// <param name="LogFileName">日志文件名</param>
        /// <param name="LogFilePath">日志存放路径</param>
        private void WriteLog(string LogStr, LogType logType, string LogFileName, string LogFilePath = null)
        {
            try
            {
                string FilesPath = LogPath;//根路径

                if (logType == LogType.System)
                {
                    // LogFilePath becomes an extra folder below the type folder only in these
                    // three branches. For EX, READ and Info it is not used.
                    FilesPath += "\\Log\\System\\" + ((LogFilePath == null) ? "" : LogFilePath + "\\");
                }
                else if (logType == LogType.Error)
                {
                    FilesPath += "\\Log\\Error\\" + ((LogFilePath == null) ? "" : LogFilePath + "\\");
                }
                else if (logType == LogType.SqlError)
                {
                    FilesPath += "\\Log\\SqlError\\" + ((LogFilePath == null) ? "" : LogFilePath + "\\");
                }

                FilesPath += DateTime.Now.ToString("yyyyMM") + "\\";
                // The file name is LogFileName, an underscore and the date, so several named logs
                // can share one month folder.
                string FilesName = LogFileName + "_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
                FilesOperation FilesOp = new FilesOperation();
                FilesOp.SaveFile(FilesPath, FilesName, LogStr);
            }
            catch
            { }
        }

        /// <summary>
        /// 打印错误日志 带Exception类型
        /// </summary>
        /// <param name="logType">日志类型</param>
        public void WriteErrorLog(Exception ex, LogType logType)
        {
            try
            {
                DateTime currenttime = DateTime.Now;
                // The millisecond count is appended unpadded: 7 ms gives ...:7] rather than
                // ...:007].
                string strDateTime = "[" + currenttime.ToString("yyyy-MM-dd HH:mm:ss:") + currenttime.Millisecond.ToString() + "] ";
                StringBuilder strb = new StringBuilder();
                strb.AppendLine("----------------------------------");
                // GetBaseException walks InnerException to the innermost cause, so the first two
                // lines report the root error and the last three report the outer exception. For
                // an exception with no inner one, both halves repeat the same message and stack.
                strb.AppendFormat("{0} Error Msg：{1}", strDateTime, ex.GetBaseException().Message);
                strb.AppendLine();
                strb.AppendFormat("{0} Stack：{1}", strDateTime, ex.GetBaseException().StackTrace);
                strb.AppendLine();
                // logType is formatted by its enum name, such as Error.
                strb.AppendFormat("{0} Ect：{1}", strDateTime, logType);
                strb.AppendLine();
                strb.AppendFormat("{0} {1}", strDateTime, ex.Message.ToString());
                strb.AppendLine();
                strb.AppendFormat("{0} {1}", strDateTime, ex.Source);
                strb.AppendLine();
                strb.AppendFormat("{0} {1}", strDateTime, ex.StackTrace);
                strb.AppendLine();
                strb.AppendLine("----------------------------------");
                WriteLog(strb.ToString(), logType);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 打印错误日志 带Exception类型,日志文件名
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="LogFileName">日志文件名</param>
        /// <param name="LogFilePath">日志存放路径</param>
        public void WriteErrorLog(Exception ex, LogType logType, string LogFileName, string LogFilePath = null)
        {
            try
            {
                DateTime currenttime = DateTime.Now;
                string strDateTime = "[" + currenttime.ToString("yyyy-MM-dd HH:mm:ss:") + currenttime.Millisecond.ToString() + "] ";
                StringBuilder strb = new StringBuilder();
                strb.AppendLine("----------------------------------");
                strb.AppendFormat("{0} Error Msg：{1}", strDateTime, ex.GetBaseException().Message);
                strb.AppendLine();
                strb.AppendFormat("{0} Stack：{1}", strDateTime, ex.GetBaseException().StackTrace);
                strb.AppendLine();
                strb.AppendFormat("{0} Ect：{1}", strDateTime, logType);
                strb.AppendLine();
                strb.AppendFormat("{0} {1}", strDateTime, ex.Message.ToString());
                strb.AppendLine();
                strb.AppendFormat("{0} {1}", strDateTime, ex.Source);
                strb.AppendLine();
                strb.AppendFormat("{0} {1}", strDateTime, ex.StackTrace);
                strb.AppendLine();
                strb.AppendLine("----------------------------------");
                // Same block as the two-argument overload, routed to the named file and the
                // optional folder.
                WriteLog(strb.ToString(), logType, LogFileName, LogFilePath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ArrayList类型  打印日志
        /// </summary>
        /// <param name="logType">日志类型</param>
        public void WriteReadmeLog(ArrayList arrMsg, LogType logType)
        {
            try
            {
                DateTime currenttime = DateTime.Now;
                string strDateTime = "[" + currenttime.ToString("yyyy-MM-dd HH:mm:ss:") + currenttime.Millisecond.ToString() + "] ";
                StringBuilder strb = new StringBuilder();
                strb.AppendLine("----------------------------------");
                // Each item goes on its own line with the same timestamp. An empty list yields
                // just the two separator lines, and a null list throws and is swallowed.
                foreach (var item in arrMsg)
                {
                    strb.AppendFormat("{0} {1}", strDateTime, item);
                    strb.AppendLine();
                }
                strb.AppendLine("----------------------------------");
                WriteLog(strb.ToString(), logType);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ArrayList类型  打印日志
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="LogFileName">日志文件名</param>
        /// <param name="LogFilePath">日志存放路径</param>
        public void WriteReadmeLog(ArrayList arrMsg, LogType logType, string LogFileName, string LogFilePath = null)
        {
            try
            {
                DateTime currenttime = DateTime.Now;
                string strDateTime = "[" + currenttime.ToString("yyyy-MM-dd HH:mm:ss:") + currenttime.Millisecond.ToString() + "] ";
                StringBuilder strb = new StringBuilder();
                strb.AppendLine("----------------------------------");
                foreach (var item in arrMsg)
                {
                    strb.AppendFormat("{0} {1}", strDateTime, item);
                    strb.AppendLine();
                }
                strb.AppendLine("----------------------------------");
                // Same layout as the two-argument overload, written to the named file.
                WriteLog(strb.ToString(), logType, LogFileName, LogFilePath);
            }
            catch (Exception)
            {
            }
        }
    }
}
