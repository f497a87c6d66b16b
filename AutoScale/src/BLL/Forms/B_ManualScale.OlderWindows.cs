/*
 * Supplies schedule and bucket data for the scale stations. Two queries list unfinished work
 * orders in production order, one for a single station and one for all stations. GetBucketsInfo
 * rebuilds the bucket list with shortened bucket numbers and integer machine IDs.
 */
using System;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 手动/自动秤站(ManualAutoScale(_OPC) 与旧版手动秤窗口)的工单排程与料桶
    /// </summary>
    public partial class B_ManualScale
    {
        /// <summary>
        /// 本站未完成的工单, 按生产顺序(计量中的优先, 再按插单与排程): 工单号、批次数(BatchNum)、状态(OrderState)
        /// </summary>
        public DataSet GetWorkOrderSchedule(string MachineID)
        {
            DB db = new DB();
            DataSet ds = new DataSet();
            // OrderState below 3 keeps unfinished orders. Higher states come first, then jumped-in
            // orders, then Sort, with WorkOrderNo breaking ties; the result is the DataSet's only
            // table.
            ds.Tables.Add(db.ExecuteDataTable("select [WorkOrderNo],[TargetBatchNum] as [BatchNum],[OrderState] from [t_WorkOrder] "
                + "where [MachineID]=@MachineID and [OrderState]<3 order by [OrderState] desc,[IsJump] desc,[Sort],[WorkOrderNo]", db.CreateParameter("@MachineID", MachineID)));
            return ds;
        }

        /// <summary>
        /// 各站未完成的工单(画面按站号 MachineID 与状态筛选): 工单号、批次数(BatchNum)、状态、站号, 按生产顺序
        /// </summary>
        public DataTable GetWOSchedule()
        {
            DB db = new DB();
            // Same filter and order as GetWorkOrderSchedule, but sorted by MachineID first.
            return db.ExecuteDataTable("select [WorkOrderNo],[TargetBatchNum] as [BatchNum],[OrderState],[MachineID] from [t_WorkOrder] "
                + "where [OrderState]<3 order by [MachineID],[OrderState] desc,[IsJump] desc,[Sort],[WorkOrderNo]");
        }

        /// <summary>
        /// 各料桶: 桶号(料桶号点后的数字, 如 NO.01 为 "1")、站号 MachineID(整数)、物料、库存(kg)、
        /// 下料方式 IOValue(t_IO_Config 中 IOGroup 为 BucketType、IOName 为料桶号的值, "1" 螺旋, 其它皮带)
        /// </summary>
        public DataTable GetBucketsInfo()
        {
            DB db = new DB();
            // The left join keeps buckets with no BucketType entry; their IOValue is null.
            DataTable rows = db.ExecuteDataTable("select b.[BucketNo],b.[MachineID],b.[PartNo],b.[Qty],c.[IOValue] from [t_Bucket] b "
                + "left join [t_IO_Config] c on c.[IOGroup]='BucketType' and c.[IOName]=b.[BucketNo] order by b.[BucketNo]");
            // A new typed table is built because the bucket number is shortened and MachineID gets
            // an int column.
            DataTable dt = new DataTable();
            dt.Columns.Add("BucketNo", typeof(string));
            dt.Columns.Add("MachineID", typeof(int));
            dt.Columns.Add("PartNo", typeof(string));
            dt.Columns.Add("Qty", typeof(decimal));
            dt.Columns.Add("IOValue", typeof(string));
            foreach (DataRow r in rows.Rows)
            {
                string no = r["BucketNo"].ToString();
                int n, machine;
                // The text after the last dot is parsed: "NO.01" gives "1". "A3" has no dot, so
                // the whole text is tried, fails and stays "A3". A MachineID that is not an
                // integer becomes DBNull.
                dt.Rows.Add(int.TryParse(no.Substring(no.LastIndexOf('.') + 1), out n) ? n.ToString() : no,
                    int.TryParse(r["MachineID"].ToString(), out machine) ? (object)machine : DBNull.Value, r["PartNo"], r["Qty"], r["IOValue"]);
            }
            return dt;
        }
    }
}
