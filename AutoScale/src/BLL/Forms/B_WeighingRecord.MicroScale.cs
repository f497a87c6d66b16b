using System;
using System.Collections.Generic;
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// What the ElmeRen/Melvirix machines (SwitchScale, OnLineScale) record besides the weighings: the order's
    /// progress (t_WorkOrderPercent, one row per finished batch), the automatic scale checks (t_ScaleCheck), the
    /// completion label's data and the online manual scale's batch barcode.
    /// </summary>
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 记下一批完成(工单进度), 工单的已完成批次 FinishBatchNum 记为该批次
        /// </summary>
        public bool AddWorkOrderPercent(WorkOrderPercentModel m)
        {
            DB db = new DB();
            db.ExecuteNonQuery("insert into [t_WorkOrderPercent]([WorkOrderNo],[Batch],[IsValid],[IsStatistics],[CreateTime]) values(@WorkOrderNo,@Batch,@IsValid,@IsStatistics,@CreateTime)",
                db.CreateParameter("@WorkOrderNo", m.WorkOrderNo), db.CreateParameter("@Batch", m.Batch), db.CreateParameter("@IsValid", m.IsValid),
                db.CreateParameter("@IsStatistics", m.IsStatistics), db.CreateParameter("@CreateTime", DateTime.Now));
            db.ExecuteNonQuery("update [t_WorkOrder] set [FinishBatchNum]=@Batch where [WorkOrderNo]=@WorkOrderNo",
                db.CreateParameter("@Batch", m.Batch), db.CreateParameter("@WorkOrderNo", m.WorkOrderNo));
            return true;
        }

        /// <summary>
        /// 工单进度: one row per target batch of the order, IsValid 1 for a batch finished, 0 for one still to weigh.
        /// </summary>
        public DataSet GetWorkOrderPercent(WorkOrderPercentModel m)
        {
            DB db = new DB();
            object target = db.ExecuteScalar("select [TargetBatchNum] from [t_WorkOrder] where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@WorkOrderNo", m.WorkOrderNo));
            DataTable done = db.ExecuteDataTable("select distinct [Batch] from [t_WorkOrderPercent] where [WorkOrderNo]=@WorkOrderNo and [IsValid]=1", db.CreateParameter("@WorkOrderNo", m.WorkOrderNo));
            HashSet<int> batches = new HashSet<int>();
            foreach (DataRow r in done.Rows) batches.Add(Convert.ToInt32(r["Batch"]));
            DataTable dt = new DataTable();
            dt.Columns.Add("Batch", typeof(int));
            dt.Columns.Add("IsValid", typeof(int));
            int count = Math.Max(target == null || target == DBNull.Value ? 0 : Convert.ToInt32(target), batches.Count);
            for (int b = 1; b <= count; b++) dt.Rows.Add(b, batches.Contains(b) ? 1 : 0);
            foreach (int b in batches) if (b > count || b < 1) dt.Rows.Add(b, 1);
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// 称取速度: seconds between consecutive counted batches of the order since CreateTime (the machine's
        /// start), DiffDenseRank numbering them in time order.
        /// </summary>
        public DataSet GetWorkOrderSpeed(WorkOrderPercentModel m)
        {
            DB db = new DB();
            DataTable rows = db.ExecuteDataTable("select [CreateTime] from [t_WorkOrderPercent] where [WorkOrderNo]=@WorkOrderNo and [IsStatistics]=1 and [CreateTime]>=@CreateTime order by [CreateTime]",
                db.CreateParameter("@WorkOrderNo", m.WorkOrderNo), db.CreateParameter("@CreateTime", m.CreateTime));
            DataTable dt = new DataTable();
            dt.Columns.Add("diffSecond", typeof(decimal));
            dt.Columns.Add("DiffDenseRank", typeof(int));
            for (int i = 1; i < rows.Rows.Count; i++)
            {
                TimeSpan diff = Convert.ToDateTime(rows.Rows[i]["CreateTime"]) - Convert.ToDateTime(rows.Rows[i - 1]["CreateTime"]);
                dt.Rows.Add((decimal)diff.TotalSeconds, i);
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// 完工标签二维码的资料: 客户工单号(the order number), 配方名称, 产品编号
        /// </summary>
        public DataTable GetPrint2DBarcode(string WorkOrderNo, int Batch)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select w.[WorkOrderNo] as [CusWorkOrderNo],f.[FormulaName],w.[ProductNo] from [t_WorkOrder] w left join [t_Formula] f on f.[FormulaCode]=w.[FormulaCode] where w.[WorkOrderNo]=@WorkOrderNo",
                db.CreateParameter("@WorkOrderNo", WorkOrderNo));
        }

        /// <summary>
        /// 自动校秤记录: IsOK 为实重与标准重之差不超过允差
        /// </summary>
        public void SaveAutoCheckScaleRecord(List<AutoCalibrateScaleModel> list)
        {
            DB db = new DB();
            foreach (AutoCalibrateScaleModel m in list)
            {
                db.ExecuteNonQuery("insert into [t_AutoCheckScaleRecord]([ScaleNo],[StandardValue],[RealValue],[Tolerance],[IsOK],[CheckTime]) values(@ScaleNo,@StandardValue,@RealValue,@Tolerance,@IsOK,@CheckTime)",
                    db.CreateParameter("@ScaleNo", m.ScaleNo.ToString()), db.CreateParameter("@StandardValue", m.StandardValue),
                    db.CreateParameter("@RealValue", m.RealValue), db.CreateParameter("@Tolerance", m.Tolerance),
                    db.CreateParameter("@IsOK", Math.Abs(m.RealValue - m.StandardValue) <= m.Tolerance), db.CreateParameter("@CheckTime", m.EndTime));
            }
        }
    }
}
