/*
 * Writes one alarm row to t_AlarmLog from an AlarmModel, stamped with the local time.
 */
using System;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 报警记录(表 t_AlarmLog: AlarmCode 报警类别, AlarmMsg 报警文字的字码)
    /// </summary>
    public class B_Alarm
    {
        /// <summary>
        /// 记一笔报警(时间为现在)
        /// </summary>
        public bool AddAlarm(AlarmModel m)
        {
            DB db = new DB();
            // Returns true when the insert affected at least one row.
            return db.ExecuteNonQuery("insert into [t_AlarmLog]([AlarmCode],[AlarmMsg],[AlarmNote],[AlarmGroup],[WorkOrderNo],[Batch],[AlarmTime]) values(@AlarmCode,@AlarmMsg,@AlarmNote,@AlarmGroup,@WorkOrderNo,@Batch,@AlarmTime)",
                db.CreateParameter("@AlarmCode", m.AlarmCode), db.CreateParameter("@AlarmMsg", m.AlarmMsg), db.CreateParameter("@AlarmNote", m.AlarmNote),
                db.CreateParameter("@AlarmGroup", m.AlarmGroup), db.CreateParameter("@WorkOrderNo", m.WorkOrderNo), db.CreateParameter("@Batch", m.Batch),
                db.CreateParameter("@AlarmTime", DateTime.Now)) > 0;
        }
    }
}
