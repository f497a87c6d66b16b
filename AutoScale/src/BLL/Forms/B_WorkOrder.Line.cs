using System;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工单: 计量线(CustomScale 的线控件)取工单、改参数与写状态
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 待计量工单的各溜槽配方行(kg), 未完工(状态 1)的先续做, 其次是状态为 OrderState 的工单, 按建立时间.
        /// 列名即 CustomScale 的 FormulaDetailModel: WorkOrderNo, ProductNo, FormulaNo, Batch, CurrentBatch 与 StartBatch(下一个要做的批次:
        /// 已完成批次 FinishBatchNum + 1, 线上第一桶即此批次; 在此加 1, 列仍是 INT),
        /// ConduitNo/BucketNo("NO.01"), MaterialNo, MaterialName, SetValue, Speed2, Speed3, Drop, Inch, Tolerance
        /// </summary>
        public DataSet GetWorkOrder(int OrderState)
        {
            DB db = new DB();
            DataTable dt = db.ExecuteDataTable("select w.[WorkOrderNo],w.[ProductNo],w.[FormulaCode] as [FormulaNo],w.[TargetBatchNum] as [Batch],w.[FinishBatchNum] as [CurrentBatch],"
                + "w.[FinishBatchNum] as [StartBatch],p.[ChannelNo],p.[MaterialNo],m.[PartName] as [MaterialName],p.[MaterialWeight] as [SetValue],p.[Speed2],p.[Speed3],p.[DropDiff] as [Drop],p.[Inching] as [Inch],p.[Tolerance] "
                + "from [t_WorkOrder] w inner join [t_WorkOrderParameter] p on p.[WorkOrderNo]=w.[WorkOrderNo] left join [t_Parts] m on m.[PartNo]=p.[MaterialNo] where w.[OrderState]=1 or w.[OrderState]=@OrderState "
                + "order by w.[OrderState] desc,w.[CreateTime],w.[WorkOrderNo],p.[ChannelNo]", db.CreateParameter("@OrderState", OrderState));
            foreach (DataRow dr in dt.Rows)
            {
                dr["CurrentBatch"] = Convert.ToInt32(dr["CurrentBatch"]) + 1;
                dr["StartBatch"] = dr["CurrentBatch"];
            }
            AddConduitNo(dt);
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// 工单改过的称量参数(kg): ChannelNo("NO.01"), Speed2, Speed3, Drop, Inch, Tolerance
        /// </summary>
        public DataSet GetWorkOrderUpdateParameter(string WorkOrderNo)
        {
            DB db = new DB();
            DataTable dt = db.ExecuteDataTable("select [ChannelNo],[Speed2],[Speed3],[DropDiff] as [Drop],[Inching] as [Inch],[Tolerance] from [t_WorkOrderParameter] where [WorkOrderNo]=@WorkOrderNo order by [ChannelNo]",
                db.CreateParameter("@WorkOrderNo", WorkOrderNo));
            AddConduitNo(dt);
            dt.Columns["ChannelNo"].ColumnName = "ConduitSerialNo";
            dt.Columns["ConduitNo"].ColumnName = "ChannelNo";
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// 溜槽号(表中 1, 2...)写成线上的料桶号 "NO.01", "NO.02"...: 列 ConduitNo 与 BucketNo
        /// </summary>
        static void AddConduitNo(DataTable dt)
        {
            dt.Columns.Add("ConduitNo", typeof(string));
            dt.Columns.Add("BucketNo", typeof(string));
            foreach (DataRow dr in dt.Rows)
            {
                dr["ConduitNo"] = "NO." + Convert.ToInt32(dr["ChannelNo"]).ToString("00");
                dr["BucketNo"] = dr["ConduitNo"];
            }
        }

        /// <summary>
        /// 写工单状态(0 新, 1 未完工, 2 计量中, 3 完工); 开始与完工时记下时间; true when the order was found
        /// </summary>
        public bool UpdateWorkOrderState(string WorkOrderNo, int OrderState)
        {
            DB db = new DB();
            return db.ExecuteNonQuery("update [t_WorkOrder] set [OrderState]=@OrderState,[UpdateTime]=@Now,"
                + "[StartTime]=case when @OrderState=2 and [StartTime] is null then @Now else [StartTime] end,"
                + "[FinishTime]=case when @OrderState=3 then @Now else [FinishTime] end where [WorkOrderNo]=@WorkOrderNo",
                db.CreateParameter("@OrderState", OrderState), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@WorkOrderNo", WorkOrderNo)) > 0;
        }
    }
}
