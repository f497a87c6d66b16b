/*
 * Helpers for the older machine and manual-scale windows. They read bucket info through
 * B_ManualScale, record manual-scale barcode scans, map a scanned barcode to its bucket and build
 * the work order schedule. Bucket numbers here are a prefix, NO. or MS., followed by the barcode's
 * last two characters.
 */
using System;
using System.Data;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.BLL
{
    /// <summary>
    /// 主界面: 旧版机台与手动秤窗口的料桶
    /// </summary>
    public partial class B_MainForm
    {
        /// <summary>
        /// 各料桶的桶号、站号、物料、库存与下料方式(同 B_ManualScale.GetBucketsInfo)
        /// </summary>
        public DataTable GetBucketsInfo()
        {
            return new B_ManualScale().GetBucketsInfo();
        }

        /// <summary>
        /// 手动称重站料桶(MS.xx, 桶号取条码末两位)扫入的物料条码, 操作员为当前用户
        /// </summary>
        public void AddBarcodeToBucketForManualScale(string Barcode)
        {
            // Goes through the shared static insert with prefix MS., so a barcode ending in 12 is
            // filed under MS.12.
            AddBarcodeToBucket(Barcode, "MS.", UserAuthority.Common.Mtd.UserName);
        }

        /// <summary>
        /// 扫入的物料条码属于哪个料桶: 桶号取条码末两位, 计量线的料桶(NO.xx)优先, 再找线旁手工秤的料桶(MS.xx); 都没有回 "0"
        /// </summary>
        public string GetBarcodeBucketNo(string Barcode)
        {
            // A barcode shorter than two characters has no tail to match, so it maps to no bucket.
            if (Barcode.Length < 2)
                return "0";
            string tail = Barcode.Substring(Barcode.Length - 2);
            UserAuthority.dbHelper.DB db = new UserAuthority.dbHelper.DB();
            // max() picks NO.xx over MS.xx when both exist, because N sorts after M. When neither
            // exists the aggregate returns NULL, which becomes "0".
            object bucketNo = db.ExecuteScalar("select max([BucketNo]) from [t_Bucket] where [BucketNo]=@No or [BucketNo]=@MS",
                db.CreateParameter("@No", "NO." + tail), db.CreateParameter("@MS", "MS." + tail));
            return bucketNo == null || bucketNo == DBNull.Value ? "0" : bucketNo.ToString();
        }

        /// <summary>
        /// 工单排程表(FT0CT0MT0): 最近完成的 Finished 张工单(最早的在前), 接着未完成的工单按生产顺序, 共至多 Count 行;
        /// 列 WorkOrderNo、BatchNum(批次数)、FormulaCode、OrderState
        /// </summary>
        public DataTable GetWorkOrderList(int Finished, int Count)
        {
            UserAuthority.dbHelper.DB db = new UserAuthority.dbHelper.DB();
            const string columns = "select [WorkOrderNo],[TargetBatchNum] as [BatchNum],[FormulaCode],[OrderState] from [t_WorkOrder] ";
            // Finished orders are sorted newest first, so the first rows are the most recent.
            DataTable finished = db.ExecuteDataTable(columns + "where [OrderState]=3 order by [FinishTime] desc,[WorkOrderNo] desc");
            // Open orders are sorted by OrderState descending, then rows with IsJump set, then
            // Sort, then WorkOrderNo.
            DataTable open = db.ExecuteDataTable(columns + "where [OrderState]<3 order by [OrderState] desc,[IsJump] desc,[Sort],[WorkOrderNo]");
            // Clone copies only the schema, so the finished and open rows share one column layout.
            DataTable dt = finished.Clone();
            // Walks the newest Finished rows backwards, so they come out oldest first. For
            // example, Finished 2 over finished rows A (newest), B, C imports B and then A. A
            // Finished of zero or less adds none.
            for (int i = Math.Min(Finished, finished.Rows.Count) - 1; i >= 0; i--)
                dt.ImportRow(finished.Rows[i]);
            // Open orders only fill the room left up to Count. When the finished rows already
            // reach Count, no open order is added.
            for (int i = 0; i < open.Rows.Count && dt.Rows.Count < Count; i++)
                dt.ImportRow(open.Rows[i]);
            return dt;
        }
    }
}
