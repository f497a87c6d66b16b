/*
 * Writes text logs under LogPath. The path is Log\<type name>\<yyyyMM>\[fileName_]yyyy-MM-dd.log.
 * Every public method funnels into the private WriteLog. The WriteErrorLog overloads turn an
 * exception into a block of timestamped lines. The WriteReadmeLog overloads give each message its
 * own line, all with one timestamp. All writes share one static lock and one shared instance from
 * GetIns. Any failure while building or writing an entry is swallowed, so logging never throws
 * into the caller, except for the List<string> overloads when they are passed a null list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Common
{
    /// <summary>
    /// 日志类: 日志写入程序目录下 Log\日志类型\yyyyMM\yyyy-MM-dd.log
    /// </summary>
    public partial class Log
    {
        /// <summary>
        /// The single shared instance, created when the class is first used; GetIns hands out this
        /// object, so callers never need to construct Log themselves.
        /// </summary>
        private static Log _instance = new Log();

        /// <summary>
        /// Static, so every Log call in the process takes the same lock; appends from different
        /// threads never interleave inside one file.
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// 日志根目录
        /// </summary>
        public static string LogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        /// <summary>
        /// 日志类型(决定日志子目录)
        /// </summary>
        public enum LogType
        {
            /// <summary>
            /// Each member's name, through ToString, becomes a folder name under LogPath, so
            /// renaming or removing a member moves or orphans its log folder; members whose names
            /// differ only in case, such as Error and error, may end up in the same folder on a
            /// case-insensitive file system.
            /// </summary>
            A,
            ALL,
            ALLStep,
            ANALYSIS,
            AUTOMATION,
            AUTOSCALE,
            Abnormal,
            Accurate,
            Action,
            AppDebug,
            AppException,
            Application,
            Auto,
            AutoLog,
            AutoScalerInfoSave,
            B,
            BARCODELOG,
            BARCODE_JUDGEMENT,
            BTN_DeleteWorkOrderElmeRenModels,
            BUSINESS,
            Barcode,
            BarcodeScan,
            BarcodeScaner,
            Business,
            BusinessProcessing,
            ButtonClick,
            CHSingleActuator,
            CKXJ,
            COMMUNICATE,
            CUSTOM,
            Code,
            Command,
            Common,
            Communication,
            CommunicationData,
            Complete,
            D,
            DAL,
            DATABASE,
            DATASAVE,
            DEBUG,
            DEVICEEXCEPTION,
            DEVICESERVICE,
            DLLToSet,
            DSFAB,
            DataAccess,
            DataBase,
            DataBaseOperation,
            DataContractLog,
            DataUpload,
            DbFail,
            DbsqlLog,
            Debug,
            DebugLog,
            Debugging,
            Device,
            DeviceError,
            DeviceLog,
            ERROR,
            EVENT,
            EXCEPTION,
            Electric,
            Error,
            ErrorInfoSave,
            ErrorLog,
            ErrorOther,
            ErrorSql,
            Error_15_WebService请求响应,
            Error_5_报警信息,
            Exce,
            Exception,
            ExceptionLog,
            ExceptionMsgType,
            FAIL,
            FILE,
            FN,
            FORM,
            FTXTLOG,
            FUNCTIONLIST_EVENT,
            F_Log,
            Fatal,
            File,
            File2,
            File4,
            File5,
            FileSystem,
            FillActionDetail,
            FillScaleCommunication,
            FillScaleError,
            Flag,
            FlagOfMeasurement,
            FlowLog,
            ForQb,
            FormulaDownload,
            FpDownLoadUp,
            FpDownOFF,
            From上上倒,
            From账本下载,
            General,
            GetPathDB,
            GetWeighingInformation,
            GoOn,
            HandleException,
            INFO,
            IO,
            Info,
            Interface,
            Intf,
            LADDER,
            LOCAL,
            LOG_EXCEPT,
            LOG_STATUS,
            LOG_TYPE_ErrorFile,
            LOG_TYPE_OtherReadmeFile,
            LOG_TYPE_PLCReadmeFile,
            LOG_TYPE_ReadmeFile,
            Lite,
            LiveBindErrorLog,
            Log,
            LogError,
            LogErrorType,
            LogFile,
            LogManual,
            LogSystemType,
            Loginfo,
            MAINLOG,
            MSScale,
            MS_Error,
            MS_MachineState,
            MachineLog,
            MachineUI,
            Main,
            Manual,
            ManualScaling,
            Melvirix_AutoScale_Log,
            Message,
            MessageLog,
            MicroScale,
            MicroScaleHistory,
            MoreFile,
            MoreFileThread,
            NEXTMEASUREMENTFLAG,
            NORMAL,
            Normal,
            NormalData,
            NormalLog,
            Notice,
            OPC,
            OnLineMicroScale,
            OnlyWrite,
            Operate,
            OperateReadme,
            OperateWrite,
            Operation,
            OperationLog,
            Other,
            OtherGUI,
            PCManualScale,
            PLC,
            PLCComplete,
            PLCError,
            PLCRW,
            PLCToPC,
            PLC_CONNECT,
            PLC交互,
            PROCESS,
            Procudec,
            ProofingRecord,
            READ,
            REMOTE,
            RPC,
            Read,
            ReadmeC,
            ReadmeInfoSave,
            ReadmeLOg,
            ReadmeLog,
            RealDataLog,
            Receive,
            Record,
            SASEErrorLogType,
            SI_BatchExe,
            SQLError,
            SYSTEM,
            S_ERROR,
            Scale,
            ScaleReadme,
            ScaleRecord,
            Schedule,
            SiXianLog,
            StartUp,
            StateMachine,
            Station,
            StationError,
            StationOnline,
            SysExceLog,
            SysLog,
            System,
            SystemCacheLog,
            SystemInformation,
            SystemLog,
            SystemReadmeLog,
            SystemRunLog,
            SystemStartLog,
            TRACELOG,
            Task,
            Test,
            TheLog,
            Trace,
            TrackingLog,
            Type10_ExceptionMessage,
            Type20_Business,
            Type30_ReadData,
            Type50_SendDataToThirdParty,
            UNIT,
            Undefined,
            Unusual,
            UserInterface,
            VBLog,
            ValueChange,
            Vibrate,
            ViewModelErrorLog,
            Visit,
            WARN,
            WARNING,
            WEIGHING,
            WORKORDER,
            WRITE,
            WRITE2,
            Warn,
            Warning,
            WeighDiagnose,
            WeighLog,
            Weighing,
            WeighingCompleteLog,
            WeighingErrorLog,
            WeighingOneLogTxt,
            WorkLog,
            WorkOrder,
            debug,
            errByApplicationProgram,
            error,
            normal,
            readme,
            scaleService,
            scalesetting,
            system,
            wrtByMicroScale,
            wrtfoolProofing,
            业务,
            信息,
            其他,
            创建设备报错,
            后台实时数据日志,
            实时信息,
            展示层,
            异常日志,
            微秤,
            手动称量,
            手动称量PLC交互信息,
            打印日志,
            批次码装,
            操作记录,
            数据,
            数据库,
            数据库异常,
            日志,
            消息日志,
            称重记录,
            称量机配方时上传数据,
            窗体关闭日志,
            第一阶段,
            系统,
            系统信息,
            系统日志,
            荣烨WMS系统接口日志,
            设备逻辑线程,
            通讯日志,
            错误,
            错误日志
        }

        /// <summary>
        /// Returns the instance created in the static initializer; every call gets the same object.
        /// </summary>
        public static Log GetIns()
        {
            return _instance;
        }

        /// <summary>
        /// 追加写入日志文件; 文件名为空时按日期命名, 否则为 文件名_日期.log
        /// </summary>
        private void WriteLog(string logStr, LogType logType, string fileName)
        {
            // Every exception, such as one from a bad path or a locked file, is swallowed here, so
            // a failed write loses the entry silently.
            try
            {
                // The time is read once, so the month folder and the day file name always agree,
                // even when a write happens exactly at midnight.
                DateTime dtNow = DateTime.Now;
                // For LogType.System this gives LogPath\System\yyyyMM, one folder per calendar
                // month.
                string dir = Path.Combine(LogPath, logType.ToString(), dtNow.ToString("yyyyMM"));
                // With fileName "EncryptDogLog" the file is EncryptDogLog_yyyy-MM-dd.log; a null
                // or empty fileName gives just yyyy-MM-dd.log, so one day's file is shared by all
                // unnamed writers of that type.
                string name = (string.IsNullOrEmpty(fileName) ? "" : fileName + "_") + dtNow.ToString("yyyy-MM-dd") + ".log";
                lock (lockObj)
                {
                    // Called on every write; it does nothing when the folder already exists and
                    // creates the new month folder on the first write of a month.
                    Directory.CreateDirectory(dir);
                    // Appends the text and creates the file if it is missing; the text already
                    // ends in a line break, so consecutive entries stay on separate lines.
                    File.AppendAllText(Path.Combine(dir, name), logStr, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The milliseconds follow a colon rather than a dot, giving entries like [yyyy-MM-dd
        /// HH:mm:ss:fff] followed by a space.
        /// </summary>
        private static string TimeStr()
        {
            return "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + "] ";
        }

        /// <summary>
        /// 记录错误日志
        /// </summary>
        public void WriteErrorLog(Exception ex)
        {
            // Exceptions without an explicit type go to the Error folder, in the unnamed daily
            // file.
            WriteErrorLog(ex, LogType.Error);
        }

        /// <summary>
        /// 记录错误日志
        /// </summary>
        public void WriteErrorLog(Exception ex, LogType logType)
        {
            // A null fileName makes WriteLog use the plain date file name.
            WriteErrorLog(ex, logType, null);
        }

        /// <summary>
        /// 记录错误日志(写入 文件名_日期.log)
        /// </summary>
        public void WriteErrorLog(Exception ex, LogType logType, string fileName)
        {
            // A null ex throws on its first use below; the catch swallows that, so nothing is
            // written.
            try
            {
                // The timestamp is taken once, so every line of the block carries the same time.
                string time = TimeStr();
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("----------------------------------");
                // GetBaseException walks down to the innermost exception; when there is no inner
                // exception, these two lines repeat the outer message and stack trace written
                // below.
                builder.AppendLine(time + " Error Msg：" + ex.GetBaseException().Message);
                builder.AppendLine(time + " Stack：" + ex.GetBaseException().StackTrace);
                builder.AppendLine(time + ex.Message);
                builder.AppendLine(time + ex.Source);
                builder.AppendLine(time + ex.StackTrace);
                WriteLog(builder.ToString(), logType, fileName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 记录日志(ReadmeLog)
        /// </summary>
        public void WriteReadmeLog(ArrayList arrMsg)
        {
            // Messages without an explicit type go to the ReadmeLog folder.
            WriteReadmeLog(arrMsg, LogType.ReadmeLog, null);
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        public void WriteReadmeLog(ArrayList arrMsg, LogType logType)
        {
            WriteReadmeLog(arrMsg, logType, null);
        }

        /// <summary>
        /// 记录日志(写入 文件名_日期.log)
        /// </summary>
        public void WriteReadmeLog(ArrayList arrMsg, LogType logType, string fileName)
        {
            try
            {
                // The whole batch shares one timestamp, taken before the loop.
                string time = TimeStr();
                StringBuilder builder = new StringBuilder();
                // A null arrMsg throws here and is swallowed. An empty list writes an empty
                // string, which still creates the day's file.
                foreach (object msg in arrMsg)
                {
                    // A null element adds only the timestamp, because string concatenation treats
                    // null as empty.
                    builder.AppendLine(time + msg);
                }
                WriteLog(builder.ToString(), logType, fileName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        public void WriteReadmeLog(List<string> listMsg, LogType logType)
        {
            // This overload is not inside a try, so a null listMsg throws ArgumentNullException
            // from the ArrayList constructor straight to the caller.
            WriteReadmeLog(new ArrayList(listMsg), logType, null);
        }

        /// <summary>
        /// 记录日志(写入 文件名_日期.log)
        /// </summary>
        public void WriteReadmeLog(List<string> listMsg, LogType logType, string fileName)
        {
            // The list is copied into an ArrayList, so the logger works from a snapshot; later
            // changes to the caller's list do not reach it.
            WriteReadmeLog(new ArrayList(listMsg), logType, fileName);
        }
    }
}
