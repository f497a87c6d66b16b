/*
 * Serves the report screens: each public method passes one SQL query and a time window to Range,
 * which runs it with @From, @To and the current language code and returns the rows. Every filter
 * takes From inclusive and To exclusive, so back-to-back windows such as one day then the next
 * never count a record twice. Some queries list raw rows; others group weighing records by work
 * order, material or calendar day and total their kilogram values.
 */
using System;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 报表查询(报表统计菜单的各查询画面): 取 From(含) 至 To(不含) 之间的记录, 重量以 kg 存
    /// </summary>
    public class B_Reports
    {
        private DataTable Range(string sql, DateTime From, DateTime To)
        {
            DB db = new DB();
            return db.ExecuteDataTable(sql, db.CreateParameter("@From", From), db.CreateParameter("@To", To), db.CreateParameter("@LanguageCode", UserAuthority.Common.Mtd.Language));
        }

        /// <summary>
        /// 报警日志(AlarmMsg 为字码, 取当前语言的文字)
        /// </summary>
        public DataTable GetErrorLog(DateTime From, DateTime To)
        {
            // The left join keeps alarms that have no translation, and coalesce then falls back to
            // the stored code in AlarmMsg, so a missing text never empties the column.
            return Range("select a.[AlarmTime],a.[AlarmCode],coalesce(w.[LanguageText],a.[AlarmMsg]) as [AlarmMsg],a.[AlarmNote],a.[AlarmGroup],a.[WorkOrderNo],a.[Batch] from [t_AlarmLog] a "
                + "left join [t_SYS_WordCode] w on w.[Code]=a.[AlarmMsg] and w.[LanguageCode]=@LanguageCode where a.[AlarmTime]>=@From and a.[AlarmTime]<@To order by a.[AlarmTime]", From, To);
        }

        /// <summary>
        /// 库存调整记录(AdjustFlag -1 减少 1 增加)
        /// </summary>
        public DataTable GetBucketStockAdjust(DateTime From, DateTime To)
        {
            return Range("select [AdjustTime],[BucketNo],[PartNo],[Qty],[AdjustFlag],[Operator] from [t_BucketStockAdjust] where [AdjustTime]>=@From and [AdjustTime]<@To order by [AdjustTime]", From, To);
        }

        /// <summary>
        /// 工单成本: 每工单的批数、设定用料、实际用料与差额
        /// </summary>
        public DataTable GetWorkOrderCost(DateTime From, DateTime To)
        {
            // Rows are grouped per work order and BatchNum counts distinct batch values. DiffValue
            // is actual minus set, e.g. set 10 kg and weighed 10.2 kg give 0.2; a negative value
            // means less was used than set.
            return Range("select [WorkOrderNo],count(distinct [Batch]) as [BatchNum],sum([SetValue]) as [SetValue],sum([WeighingValue]) as [WeighingValue],sum([WeighingValue])-sum([SetValue]) as [DiffValue] "
                + "from [t_WeighingRecord] where [WeighingTime]>=@From and [WeighingTime]<@To group by [WorkOrderNo] order by [WorkOrderNo]", From, To);
        }

        /// <summary>
        /// 原料条码入桶记录
        /// </summary>
        public DataTable GetBucketStockIn(DateTime From, DateTime To)
        {
            return Range("select [ScanTime],[Barcode],[BucketNo],[Operator] from [t_BucketBarcode] where [ScanTime]>=@From and [ScanTime]<@To order by [ScanTime]", From, To);
        }

        /// <summary>
        /// 物料消耗: 每物料的称量次数与用量合计
        /// </summary>
        public DataTable GetMaterialConsumption(DateTime From, DateTime To)
        {
            // max picks a single MaterialName per MaterialNo, so a number recorded under several
            // names still yields one row.
            return Range("select [MaterialNo],max([MaterialName]) as [MaterialName],count(*) as [Times],sum([WeighingValue]) as [WeighingValue] "
                + "from [t_WeighingRecord] where [WeighingTime]>=@From and [WeighingTime]<@To group by [MaterialNo] order by [MaterialNo]", From, To);
        }

        /// <summary>
        /// This shared prefix ends inside the where clause, so callers append further conditions
        /// starting with " and " and then their own order by.
        /// </summary>
        private const string Weighing = "select [WeighingTime],[WorkOrderNo],[Batch],[ChannelNo],[MaterialNo],[MaterialName],[SetValue],[WeighingValue],[Barcode] from [t_WeighingRecord] where [WeighingTime]>=@From and [WeighingTime]<@To";

        /// <summary>
        /// 手工称料记录(料桶外人工称量, IsOutside 1)
        /// </summary>
        public DataTable GetManualWeighing(DateTime From, DateTime To)
        {
            return Range(Weighing + " and [IsOutside]=1 order by [WeighingTime]", From, To);
        }

        /// <summary>
        /// 带条码的称量记录
        /// </summary>
        public DataTable GetWeighingBarcode(DateTime From, DateTime To)
        {
            // Rows with a null Barcode are dropped too, because a comparison with null is never
            // true in SQL.
            return Range(Weighing + " and [Barcode]<>'' order by [WeighingTime]", From, To);
        }

        /// <summary>
        /// 生产统计: 每日的工单数与称量合计
        /// </summary>
        public DataTable GetProductionStatistics(DateTime From, DateTime To)
        {
            // cast to date drops the time of day, so all weighings on one calendar day form one
            // row; days with no records produce no row.
            return Range("select cast([WeighingTime] as date) as [ProductionDate],count(distinct [WorkOrderNo]) as [WorkOrderNum],sum([WeighingValue]) as [WeighingValue] "
                + "from [t_WeighingRecord] where [WeighingTime]>=@From and [WeighingTime]<@To group by cast([WeighingTime] as date) order by cast([WeighingTime] as date)", From, To);
        }

        public DataTable GetOperationLog(DateTime From, DateTime To)
        {
            return Range("select [OperatingTime],[Operator],[OperatingForm],[OperatingType],[OperatingObject],[Field],[OldValue],[NewValue] from [t_OperationLog] where [OperatingTime]>=@From and [OperatingTime]<@To order by [OperatingTime]", From, To);
        }

        public DataTable GetInterfaceLog(DateTime From, DateTime To)
        {
            return Range("select [LogTime],[InterfaceName],[WorkOrderNo],[IsSuccess],[RequestData],[ResponseData] from [t_MFG_InterfaceLog] where [LogTime]>=@From and [LogTime]<@To order by [LogTime]", From, To);
        }

        /// <summary>
        /// 空桶校秤记录
        /// </summary>
        public DataTable GetEmptyBucketCheckScale(DateTime From, DateTime To)
        {
            // Filters on StartTime only, so a check that began inside the window is listed even if
            // it ended after To; checks that start at the same time are ordered by scale.
            return Range("select [ScaleNo],[StandardValue],[RealValue],[Tolerance],[StartTime],[EndTime] from [t_ScaleCheck] where [StartTime]>=@From and [StartTime]<@To order by [StartTime],[ScaleNo]", From, To);
        }

        /// <summary>
        /// 自动校秤记录
        /// </summary>
        public DataTable GetAutoCheckScale(DateTime From, DateTime To)
        {
            // Rows with the same CheckTime are ordered by scale number.
            return Range("select [ScaleNo],[StandardValue],[RealValue],[Tolerance],[IsOK],[CheckTime] from [t_AutoCheckScaleRecord] where [CheckTime]>=@From and [CheckTime]<@To order by [CheckTime],[ScaleNo]", From, To);
        }
    }
}
