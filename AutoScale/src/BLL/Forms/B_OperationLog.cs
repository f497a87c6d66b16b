/*
 * Writes operation-log rows to t_OperationLog. The single-row method maps every model field to a
 * column. The batch method copies the operator, screen, type, object and time from a header onto
 * each detail entry and writes them one insert at a time, so a change to several fields becomes
 * several rows sharing the same header values.
 */
using System.Collections.Generic;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 操作日志(表 t_OperationLog)
    /// </summary>
    public class B_OperationLog
    {
        /// <summary>
        /// 记一笔操作
        /// </summary>
        public void AddOperationLog(OperationLog log)
        {
            DB db = new DB();
            // The model's OldValve property feeds the OldValue column.
            db.ExecuteNonQuery("insert into [t_OperationLog]([Operator],[OperatingForm],[OperatingType],[OperatingObject],[OperatingTime],[Field],[OldValue],[NewValue]) values(@Operator,@OperatingForm,@OperatingType,@OperatingObject,@OperatingTime,@Field,@OldValue,@NewValue)",
                db.CreateParameter("@Operator", log.Operator), db.CreateParameter("@OperatingForm", log.OperatingForm),
                db.CreateParameter("@OperatingType", log.OperatingType), db.CreateParameter("@OperatingObject", log.OperatingObject),
                db.CreateParameter("@OperatingTime", log.OperatingTime), db.CreateParameter("@Field", log.Field),
                db.CreateParameter("@OldValue", log.OldValve), db.CreateParameter("@NewValue", log.NewValue));
        }

        /// <summary>
        /// 一次操作的多个栏位: 每笔明细(Field, OldValve, NewValue)带上表头的操作者/画面/类型/对象/时间
        /// </summary>
        public void AddOperationLogs(List<OperationLog> list, OperationLog head)
        {
            // An empty list writes nothing, and the header's own Field, OldValve and NewValue are
            // never written.
            foreach (OperationLog item in list)
            {
                AddOperationLog(new OperationLog()
                {
                    Operator = head.Operator,
                    OperatingForm = head.OperatingForm,
                    OperatingType = head.OperatingType,
                    OperatingObject = head.OperatingObject,
                    OperatingTime = head.OperatingTime,
                    Field = item.Field,
                    OldValve = item.OldValve,
                    NewValue = item.NewValue
                });
            }
        }
    }
}
