/*
 * Backs the batch report screen. It lists work orders filtered by weighing time, then for each
 * order its completed batches. For each batch it gives the weighing records, alarms, material
 * trace and the order's formula parameters. Every query multiplies stored weights by Unit, so all
 * weights reach the screen in one unit. The later calls take the WorkOrderNo and Batch the screen
 * picked from earlier results, passed in a ReportsModel.
 */
using System;
using System.Data;
using System.Linq;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 批次报表(frm_Rpt_BatchReport): 区间内有称量的工单, 其完工批次, 一批次的称量、报警、原料追溯与工单配方.
    /// 重量以 g(工厂模式专机 FunctionType 3 / MachineType 99 以 kg)
    /// </summary>
    public class B_BatchReport
    {
        /// <summary>
        /// 显示重量相对 kg 的倍数: 1000(g), 工厂模式专机 1(kg)
        /// </summary>
        internal static decimal Unit
        {
            // A stored 2.5 shows as 2500, or stays 2.5 when FunctionType is 3 and MachineType is
            // 99.
            get { return global::Common.Mtd.FunctionType == 3 && global::Common.Mtd.MachineType == 99 ? 1m : 1000m; }
        }

        /// <summary>
        /// 配方编号的下拉: FormulaCode, 第一行空白(不按配方)
        /// </summary>
        public DataTable GetFormula()
        {
            DataTable dt = new DB().ExecuteDataTable("select distinct [FormulaCode] from [t_Formula] order by [FormulaCode]");
            // The blank row sits first, so the default choice is an empty FormulaCode, which
            // GetWorkOrder treats as no formula filter.
            DataRow dr = dt.NewRow();
            dr["FormulaCode"] = string.Empty;
            dt.Rows.InsertAt(dr, 0);
            return dt;
        }

        /// <summary>
        /// 区间内有称量记录的工单: WorkOrderNo, FormulaCode, FormulaName, FormDate, MaterialTotalWeight, OrderWeight, BatchWeight, OrderBatchNum, FinishBatchNum,
        /// StartTime, FinishTime, FormulaCreateTime
        /// </summary>
        public DataTable GetWorkOrder(ReportsModel model)
        {
            // DateFrom and DateTo are text read with DateTime.Parse, so a value it cannot parse
            // throws before the query runs.
            DB db = new DB();
            // A work order qualifies if any of its weighing records falls in the range, and
            // between includes both ends. BatchWeight, however, sums all of its records whatever
            // their date. An empty WorkOrderNo or FormulaCode turns that filter off. Otherwise
            // WorkOrderNo matches as a substring, so 12 finds WO0123.
            return db.ExecuteDataTable("select w.[WorkOrderNo],f.[FormulaCode],f.[FormulaName],w.[FormDate],f.[MaterialTotalWeight]*@Unit as [MaterialTotalWeight],w.[OrderWeight]*@Unit as [OrderWeight],"
                + "(select sum(r.[WeighingValue]) from [t_WeighingRecord] r where r.[WorkOrderNo]=w.[WorkOrderNo])*@Unit as [BatchWeight],w.[OrderBatchNum],w.[FinishBatchNum],w.[StartTime],w.[FinishTime],f.[CreateTime] as [FormulaCreateTime] "
                + "from [t_WorkOrder] w left join [t_Formula] f on f.[GUID]=w.[FormulaGUID] "
                + "where exists(select 1 from [t_WeighingRecord] r where r.[WorkOrderNo]=w.[WorkOrderNo] and r.[WeighingTime] between @From and @To) "
                + "and (@WorkOrderNo='' or w.[WorkOrderNo] like @WorkOrderLike) and (@FormulaCode='' or f.[FormulaCode]=@FormulaCode) order by w.[WorkOrderNo]",
                db.CreateParameter("@Unit", Unit), db.CreateParameter("@From", DateTime.Parse(model.DateFrom)), db.CreateParameter("@To", DateTime.Parse(model.DateTo)),
                db.CreateParameter("@WorkOrderNo", model.WorkOrderNo ?? ""), db.CreateParameter("@WorkOrderLike", "%" + model.WorkOrderNo + "%"), db.CreateParameter("@FormulaCode", model.FormulaCode ?? ""));
        }

        /// <summary>
        /// 一工单在区间内称完的批次: Batch, BatchWeight, Barcode, CreateTime(称量时间), op1(作业员, 称量记录不记, 空)
        /// </summary>
        public DataTable GetCompletedBatch(ReportsModel model)
        {
            DB db = new DB();
            // Rows are grouped per batch: BatchWeight is the batch's scaled total, CreateTime its
            // last weighing time, and Barcode the largest barcode text among its records.
            return db.ExecuteDataTable("select [Batch],sum([WeighingValue])*@Unit as [BatchWeight],max([Barcode]) as [Barcode],max([WeighingTime]) as [CreateTime],'' as [op1] from [t_WeighingRecord] "
                + "where [WorkOrderNo]=@WorkOrderNo and [WeighingTime] between @From and @To group by [Batch] order by [Batch]",
                db.CreateParameter("@Unit", Unit), db.CreateParameter("@WorkOrderNo", model.WorkOrderNo), db.CreateParameter("@From", DateTime.Parse(model.DateFrom)), db.CreateParameter("@To", DateTime.Parse(model.DateTo)));
        }

        /// <summary>
        /// 一批次的称量: MaterialNo, PartName, ChannelNo, WeighingValue, IsError, WeighTime
        /// </summary>
        public DataTable GetWeighingRecord(ReportsModel model)
        {
            DB db = new DB();
            // PartName falls back to the name stored in the record when the part is missing from
            // t_Parts. Rows are ordered by IsOutside, then ChannelNo_Sort.
            return db.ExecuteDataTable("select r.[MaterialNo],coalesce(p.[PartName],r.[MaterialName]) as [PartName],r.[ChannelNo],r.[WeighingValue]*@Unit as [WeighingValue],r.[IsError],r.[WeighingTime] as [WeighTime] "
                + "from [t_WeighingRecord] r left join [t_Parts] p on p.[PartNo]=r.[MaterialNo] where r.[WorkOrderNo]=@WorkOrderNo and r.[Batch]=@Batch order by r.[IsOutside],r.[ChannelNo_Sort]",
                db.CreateParameter("@Unit", Unit), db.CreateParameter("@WorkOrderNo", model.WorkOrderNo), db.CreateParameter("@Batch", model.Batch));
        }

        /// <summary>
        /// 一批次的报警: AlarmTime, AlarmCode, AlarmMsg
        /// </summary>
        public DataTable GetAlarmMsg(ReportsModel model)
        {
            DB db = new DB();
            // AlarmMsg is returned as the raw stored code here, not translated.
            return db.ExecuteDataTable("select [AlarmTime],[AlarmCode],[AlarmMsg] from [t_AlarmLog] where [WorkOrderNo]=@WorkOrderNo and [Batch]=@Batch order by [AlarmTime]",
                db.CreateParameter("@WorkOrderNo", model.WorkOrderNo), db.CreateParameter("@Batch", model.Batch));
        }

        /// <summary>
        /// 原料追溯: 该批各桶称量前最后扫入该桶的原料条码 MaterialNo, PartName, WeighingValue, Barcode, UnitBarcodeWeight, op1(入料人员), CreateTime(入料时间), ExpirationDate(入料时间加原料的有效天数)
        /// </summary>
        public DataTable GetTraceData(ReportsModel model)
        {
            DB db = new DB();
            // Records with IsOutside other than 0 are left out of the trace. UsefulLife is read
            // only to work out the expiry date.
            DataTable rec = db.ExecuteDataTable("select r.[MaterialNo],coalesce(p.[PartName],r.[MaterialName]) as [PartName],r.[WeighingValue]*@Unit as [WeighingValue],r.[ChannelNo],r.[WeighingTime],p.[UnitBarcodeWeight],p.[UsefulLife] "
                + "from [t_WeighingRecord] r left join [t_Parts] p on p.[PartNo]=r.[MaterialNo] where r.[WorkOrderNo]=@WorkOrderNo and r.[Batch]=@Batch and r.[IsOutside]=0 order by r.[ChannelNo_Sort]",
                db.CreateParameter("@Unit", Unit), db.CreateParameter("@WorkOrderNo", model.WorkOrderNo), db.CreateParameter("@Batch", model.Batch));
            DataTable dt = new DataTable();
            // Columns are typed object, except the two dates, which are DateTime. This lets DBNull
            // and mixed source types be copied in without conversion.
            foreach (string c in new[] { "MaterialNo", "PartName", "WeighingValue", "Barcode", "UnitBarcodeWeight", "op1", "CreateTime", "ExpirationDate" })
                dt.Columns.Add(c, c == "CreateTime" || c == "ExpirationDate" ? typeof(DateTime) : typeof(object));
            foreach (DataRow r in rec.Rows)
            {
                // ChannelNo is used as the bucket number. The newest scan at or before the
                // weighing time is taken, so a refill after the weighing does not show. This runs
                // one query per weighing record.
                DataTable scan = db.ExecuteDataTable("select [Barcode],[Operator],[ScanTime] from [t_BucketBarcode] where [BucketNo]=@BucketNo and [ScanTime]<=@Time order by [ScanTime] desc",
                    db.CreateParameter("@BucketNo", r["ChannelNo"]), db.CreateParameter("@Time", r["WeighingTime"]));
                // FirstOrDefault gives null when the bucket had no scan by then, which leaves
                // Barcode, op1, CreateTime and ExpirationDate empty.
                DataRow s = scan.Rows.Cast<DataRow>().FirstOrDefault();
                DataRow dr = dt.NewRow();
                dr["MaterialNo"] = r["MaterialNo"];
                dr["PartName"] = r["PartName"];
                dr["WeighingValue"] = r["WeighingValue"];
                dr["UnitBarcodeWeight"] = r["UnitBarcodeWeight"];
                if (s != null)
                {
                    dr["Barcode"] = s["Barcode"];
                    dr["op1"] = s["Operator"];
                    dr["CreateTime"] = s["ScanTime"];
                    // Expiry counts from the scan time, so a UsefulLife of 30 gives a date 30 days
                    // after the scan. With no UsefulLife the date stays empty.
                    if (r["UsefulLife"] != DBNull.Value)
                        dr["ExpirationDate"] = Convert.ToDateTime(s["ScanTime"]).AddDays(Convert.ToInt32(r["UsefulLife"]));
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 工单的配方参数: ChannelNo, MaterialNo, PartName, MaterialWeight, Speed2, Speed3, Inching, DropDiff, Tolerance
        /// </summary>
        public DataTable GetWorkOrderFormula(ReportsModel model)
        {
            DB db = new DB();
            // Every weight-like parameter is scaled by Unit, including the speeds, inching, drop
            // difference and tolerance. Rows follow ChannelNo.
            return db.ExecuteDataTable("select w.[ChannelNo],w.[MaterialNo],p.[PartName],w.[MaterialWeight]*@Unit as [MaterialWeight],w.[Speed2]*@Unit as [Speed2],w.[Speed3]*@Unit as [Speed3],"
                + "w.[Inching]*@Unit as [Inching],w.[DropDiff]*@Unit as [DropDiff],w.[Tolerance]*@Unit as [Tolerance] from [t_WorkOrderParameter] w left join [t_Parts] p on p.[PartNo]=w.[MaterialNo] "
                + "where w.[WorkOrderNo]=@WorkOrderNo order by w.[ChannelNo]", db.CreateParameter("@Unit", Unit), db.CreateParameter("@WorkOrderNo", model.WorkOrderNo));
        }
    }
}
