/*
 * A shared logger that turns messages or exceptions into timestamped text blocks and saves them
 * under date-based folders below the application base directory. The public WriteErrorLog and
 * WriteReadmeLog methods build a block framed by dashed separator lines. They pass it to a private
 * WriteLog overload. WriteLog picks a subfolder from the log type, adds a year-month folder and a
 * per-day file name, and hands the text to FilesOperation.SaveFile with UTF-8 encoding. Every
 * method catches and discards all exceptions, so a failed log write is silent to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Diagnostics;

namespace NorteFen.Log
{
    /// <summary>
    /// 日志类
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Built once when the class is first used; it is the instance that GetIns hands out.
        /// </summary>
        private static Log _instance = new Log();

        /// <summary>
        /// 路径
        /// </summary>
        string LogPath = AppDomain.CurrentDomain.BaseDirectory + "DeviceService\\";

        /// <summary>
        /// Values are spaced by ten. WriteLog sends System and Error under the Log folder and the
        /// other three under Readme. A value outside these five matches no case, so its files land
        /// directly in the year-month folder under LogPath.
        /// </summary>
        public enum LogType
        {
            /// <summary>
            /// 系统日志
            /// </summary>
            System = 0,

            /// <summary>
            /// 错误日志
            /// </summary>
            Error = 10,

            /// <summary>
            /// PLC日志
            /// </summary>
            PlcLog = 20,

            /// <summary>
            /// 报警日志
            /// </summary>
            PlcAlarm = 30,

            /// <summary>
            /// 握手日志
            /// </summary>
            Handshake = 40
        }

        /// <summary>
        /// Returns the shared instance, so every caller using it writes through the same LogPath.
        /// </summary>
        public static Log GetIns()
        {
            return _instance;
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="LogStr">日志内容</param>
        /// <param name="logType">日志类型</param>
        void WriteLog(string LogStr, LogType logType)
        {
            // Any failure in building the path or saving the file is swallowed, so the entry is
            // lost without notice.
            try
            {
                string LogName = LogPath;

                switch (logType)
                {
                    case LogType.System:
                        LogName += "Log\\System\\";
                        break;
                    case LogType.Error:
                        LogName += "Log\\Error\\";
                        break;
                    case LogType.PlcLog:
                        LogName += "Readme\\PLCLog\\";
                        break;
                    case LogType.PlcAlarm:
                        LogName += "Readme\\PlcAlarm\\";
                        break;
                    case LogType.Handshake:
                        LogName += "Readme\\Handshake\\";
                        break;
                }

                // The folder is named with a four-digit year and two-digit month, and the file
                // with year-month-day. All entries of one day share a file, and each month starts
                // a new folder.
                LogName = LogName + DateTime.Now.ToString("yyyyMM") + "\\";
                string LogFileName = DateTime.Now.ToString("yyyy-MM-dd") + ".log";

                // A new FilesOperation is made for every write; it receives the folder, file name,
                // text and encoding name.
                FilesOperation FO = new FilesOperation();
                FO.SaveFile(LogName, LogFileName, LogStr, "UTF-8");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="LogStr">日志内容</param>
        /// <param name="logType">日志类型</param>
        /// <param name="LogFileName">日志文件名</param>
        void WriteLog(string LogStr, LogType logType, string LogFileName)
        {
            try
            {
                string LogName = LogPath;

                switch (logType)
                {
                    case LogType.System:
                        LogName += "Log\\System\\";
                        break;
                    case LogType.Error:
                        LogName += "Log\\Error\\";
                        break;
                    case LogType.PlcLog:
                        LogName += "Readme\\PLCLog\\";
                        break;
                    case LogType.PlcAlarm:
                        LogName += "Readme\\PlcAlarm\\";
                        break;
                    case LogType.Handshake:
                        LogName += "Readme\\Handshake\\";
                        break;
                }

                LogName = LogName + DateTime.Now.ToString("yyyyMM") + "\\";
                // The caller's name is joined to the day with an underscore, so a name like Line1
                // gives Line1_ followed by the yyyy-MM-dd date and .log, kept apart from the
                // default daily file.
                LogFileName = LogFileName + "_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";

                FilesOperation FO = new FilesOperation();
                FO.SaveFile(LogName, LogFileName, LogStr, "UTF-8");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="logType">错误类型</param>
        public void WriteErrorLog(Exception ex, LogType logType)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                // Milliseconds are padded to three digits after a trailing colon, so 7 ms is
                // written as 007 at the end of the bracketed time.
                string TimeStr = "[" + dtNow.ToString("yyyy-MM-dd HH:mm:ss:") + dtNow.Millisecond.ToString().PadLeft(3, '0') + "] ";

                string LogStr;
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("----------------------------------");
                // GetBaseException gives the innermost exception. Its message and stack come
                // first, then the outer exception's own message, source and stack. For an
                // exception with no inner one, the same message therefore appears twice.
                builder.AppendFormat("{0} Error Msg：{1}", TimeStr, ex.GetBaseException().Message);
                builder.AppendLine();
                builder.AppendFormat("{0} Stack：{1}", TimeStr, ex.GetBaseException().StackTrace);
                builder.AppendLine();
                // The log type is written by its enum name, such as Error.
                builder.AppendFormat("{0} Ect：{1}", TimeStr, logType);
                builder.AppendLine();
                builder.AppendFormat("{0} {1}", TimeStr, ex.Message.ToString());
                builder.AppendLine();
                builder.AppendFormat("{0} {1}", TimeStr, ex.Source);
                builder.AppendLine();
                builder.AppendFormat("{0} {1}", TimeStr, ex.StackTrace);
                builder.AppendLine();
                builder.AppendLine("----------------------------------");
                LogStr = builder.ToString();

                // Goes to the default daily file of the folder chosen by logType, so an error
                // block is stored wherever the caller's type points, not only under Error.
                WriteLog(LogStr, logType);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="logType">错误类型</param>
        /// <param name="FunctionFlag">方法标记</param>
        public void WriteErrorLog(Exception ex, LogType logType, string FunctionFlag)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                string TimeStr = "[" + dtNow.ToString("yyyy-MM-dd HH:mm:ss:") + dtNow.Millisecond.ToString().PadLeft(3, '0') + "] ";

                string LogStr;
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("----------------------------------");
                builder.AppendFormat("{0} Error Msg：{1}", TimeStr, ex.GetBaseException().Message);
                builder.AppendLine();
                builder.AppendFormat("{0} Stack：{1}", TimeStr, ex.GetBaseException().StackTrace);
                builder.AppendLine();
                builder.AppendFormat("{0} Ect：{1}", TimeStr, logType);
                builder.AppendLine();
                builder.AppendFormat("{0} {1}", TimeStr, ex.Message.ToString());
                builder.AppendLine();
                builder.AppendFormat("{0} {1}", TimeStr, ex.Source);
                builder.AppendLine();
                builder.AppendFormat("{0} {1}", TimeStr, ex.StackTrace);
                builder.AppendLine();
                // The flag is the last line before the closing separator; a null flag leaves only
                // the timestamp on that line.
                builder.AppendFormat("{0} FunctionFlag {1}", TimeStr, FunctionFlag);
                builder.AppendLine();
                builder.AppendLine("----------------------------------");
                LogStr = builder.ToString();

                // FunctionFlag affects only the text, not the file, so these blocks share the
                // daily file with other entries of the same type.
                WriteLog(LogStr, logType);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="arrMsg">记录消息</param>
        /// <param name="logType">类型</param>
        public void WriteReadmeLog(ArrayList arrMsg, LogType logType)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                // One timestamp is taken for the whole block, so every message line shows the same
                // time.
                string TimeStr = "[" + dtNow.ToString("yyyy-MM-dd HH:mm:ss:") + dtNow.Millisecond.ToString().PadLeft(3, '0') + "] ";

                string LogStr;
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("----------------------------------");
                // Each element is written through its string form on its own line. A null element
                // leaves just the timestamp, and an empty list writes only the two separator
                // lines. A null list throws inside the try, so nothing is written.
                foreach (object msg in arrMsg)
                {
                    builder.AppendFormat("{0} {1}", TimeStr, msg);
                    builder.AppendLine();
                }
                builder.AppendLine("----------------------------------");
                LogStr = builder.ToString();

                WriteLog(LogStr, logType);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="arrMsg">记录消息</param>
        /// <param name="logType">类型</param>
        /// <param name="LogFileName">日志名</param>
        public void WriteReadmeLog(ArrayList arrMsg, LogType logType, string LogFileName)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                string TimeStr = "[" + dtNow.ToString("yyyy-MM-dd HH:mm:ss:") + dtNow.Millisecond.ToString().PadLeft(3, '0') + "] ";

                string LogStr;
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("----------------------------------");
                foreach (object msg in arrMsg)
                {
                    builder.AppendFormat("{0} {1}", TimeStr, msg);
                    builder.AppendLine();
                }
                builder.AppendLine("----------------------------------");
                LogStr = builder.ToString();

                // Uses the named-file overload, so these lines go to the caller's prefixed daily
                // file instead of the default one.
                WriteLog(LogStr, logType, LogFileName);
            }
            catch (Exception)
            {
            }
        }
    }
}
