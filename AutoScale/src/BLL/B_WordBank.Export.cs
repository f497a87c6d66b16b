/*
 * Builds the alarm table exported with a finished work order, sorted by alarm time.
 */
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL
{
    public partial class B_WordBank
    {
        /// <summary>
        /// 完工导出的报警记录: 工单的报警, 报警内容译成当前语言(AlarmMsg 为词码)
        /// </summary>
        public DataTable GetWorkOrderForExport_Alarm(string WorkOrderNo)
        {
            DB db = new DB();
            // The left join keeps alarms whose code has no text in the current language. Coalesce
            // then shows the stored AlarmMsg code itself.
            return db.ExecuteDataTable("select a.[WorkOrderNo],a.[Batch],a.[AlarmCode],coalesce(w.[LanguageText],a.[AlarmMsg]) as [AlarmMsg],a.[AlarmNote],a.[AlarmTime] from [t_AlarmLog] a "
                + "left join [t_SYS_WordCode] w on w.[Code]=a.[AlarmMsg] and w.[LanguageCode]=@Lang where a.[WorkOrderNo]=@WorkOrderNo order by a.[AlarmTime]",
                db.CreateParameter("@Lang", UserAuthority.Common.Mtd.Language), db.CreateParameter("@WorkOrderNo", WorkOrderNo));
        }
    }
}
