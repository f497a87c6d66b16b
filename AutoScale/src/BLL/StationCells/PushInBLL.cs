/*
 * Keeps one packing-state row per unit name and work order: an update is tried first, and a row is
 * inserted only when the update changed nothing.
 */
using System;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.StationCells
{
    /// <summary>
    /// 装箱状态(t_PackingState): 每个称量单元(srName)与工单一笔, 记下最近的状态与来源
    /// (MicroScalePCMS: 1 已称量, 2 批次完成, 4 完工的最后一次称量)
    /// </summary>
    public static class PushInBLL
    {
        public static void UpdatePackingState(string srName, int PackingState, string WorkOrderId, string Source)
        {
            DB db = new DB();
            // Null names and work orders are stored as empty text, so null and "" share one row.
            // Example: a first call with state 1 inserts; a later call with state 2 for the same
            // pair overwrites the state, source and time.
            if (db.ExecuteNonQuery("update [t_PackingState] set [PackingState]=@PackingState,[Source]=@Source,[UpdateTime]=@Now where [srName]=@srName and [WorkOrderId]=@WorkOrderId",
                db.CreateParameter("@PackingState", PackingState), db.CreateParameter("@Source", Source), db.CreateParameter("@Now", DateTime.Now),
                db.CreateParameter("@srName", srName ?? ""), db.CreateParameter("@WorkOrderId", WorkOrderId ?? "")) == 0)
            {
                db.ExecuteNonQuery("insert into [t_PackingState]([srName],[WorkOrderId],[PackingState],[Source],[UpdateTime]) values(@srName,@WorkOrderId,@PackingState,@Source,@Now)",
                    db.CreateParameter("@srName", srName ?? ""), db.CreateParameter("@WorkOrderId", WorkOrderId ?? ""),
                    db.CreateParameter("@PackingState", PackingState), db.CreateParameter("@Source", Source), db.CreateParameter("@Now", DateTime.Now));
            }
        }
    }
}
