using System;
using CustomScale.Business.PropertyUI;
using UserAuthority.dbHelper;

namespace CustomScale.Business.Common
{
    /// <summary>
    /// Database side of the all-in-one line control's alarms (CustomTemplateCopy.AddAlarm).
    /// </summary>
    public class DataBaseBack
    {
        /// <summary>
        /// Records an alarm of a scale (ScaleNo -1: the feeding station) in the alarm log
        /// (t_AlarmLog): AlarmCode the alarm's number, AlarmMsg its name, with the scale, bucket,
        /// machine type and line; the line's alarm view <paramref name="alarm"/> shows it already
        /// and is left as it is.
        /// </summary>
        public void UpdateAlarmRecord(int ScaleNo, int BucketNo, string AlarmNo, AlarmNotify alarm, string AlarmName, string AlarmNote, string MachineType, string LineNO)
        {
            DB db = new DB();
            db.ExecuteNonQuery("insert into [t_AlarmLog]([AlarmCode],[AlarmMsg],[AlarmNote],[ScaleNo],[BucketNo],[MachineType],[LineNO],[AlarmTime]) "
                + "values(@AlarmCode,@AlarmMsg,@AlarmNote,@ScaleNo,@BucketNo,@MachineType,@LineNO,@AlarmTime)",
                db.CreateParameter("@AlarmCode", AlarmNo), db.CreateParameter("@AlarmMsg", AlarmName), db.CreateParameter("@AlarmNote", AlarmNote),
                db.CreateParameter("@ScaleNo", ScaleNo), db.CreateParameter("@BucketNo", BucketNo), db.CreateParameter("@MachineType", MachineType),
                db.CreateParameter("@LineNO", LineNO), db.CreateParameter("@AlarmTime", DateTime.Now));
        }
    }
}
