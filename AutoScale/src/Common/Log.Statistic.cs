using System.Collections;

namespace Common
{
    public partial class Log
    {
        /// <summary>
        /// 记录统计日志: like WriteReadmeLog, into Statistic_文件名_日期.log of the log type's folder
        /// </summary>
        public void WriteStatiscLog(ArrayList arrMsg, LogType logType, string fileName)
        {
            WriteReadmeLog(arrMsg, logType, "Statistic" + fileName);
        }
    }
}
