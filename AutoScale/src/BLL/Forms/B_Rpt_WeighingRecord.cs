/*
 * Lists weighing records for the report screens, filtered by a time window and by optional work
 * order and formula code fragments. Query joins the record table to work orders and formulas
 * through BatchFrom and binds the filter values, while each caller supplies its select list and
 * its grouping or ordering tail. GetWeighingRecord2 then pivots the rows into one line per batch
 * with a column per material, whereas GetPrintBarcode lets SQL group and total each batch.
 */
using System;
using System.Data;
using System.Linq;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 称量记录报表(t_WeighingRecord, kg; 报表以 g 显示)与条码补印的批次清单
    /// </summary>
    public class B_Rpt_WeighingRecord
    {
        /// <summary>
        /// between includes both ends. An empty work order or formula code switches its condition
        /// off; otherwise the code is matched as a substring.
        /// </summary>
        const string BatchFrom = " from [t_WeighingRecord] r left join [t_WorkOrder] w on w.[WorkOrderNo]=r.[WorkOrderNo] left join [t_Formula] f on f.[GUID]=w.[FormulaGUID] "
            + "where r.[WeighingTime] between @From and @To and (@WorkOrderNo='' or r.[WorkOrderNo] like @WorkOrderLike) and (@FormulaCode='' or f.[FormulaCode] like @FormulaLike) ";

        static DataTable Query(string select, string tail, string WorkOrderNo, DateTime From, DateTime To, string FormulaCode)
        {
            DB db = new DB();
            // A null filter becomes "" for the on/off test, and "%" + null + "%" gives "%%"; a
            // filter of WO1, for example, is matched with like "%WO1%". @Unit is bound on every
            // query, though only GetPrintBarcode's select uses it.
            return db.ExecuteDataTable(select + BatchFrom + tail, db.CreateParameter("@From", From), db.CreateParameter("@To", To),
                db.CreateParameter("@WorkOrderNo", WorkOrderNo ?? ""), db.CreateParameter("@WorkOrderLike", "%" + WorkOrderNo + "%"),
                db.CreateParameter("@FormulaCode", FormulaCode ?? ""), db.CreateParameter("@FormulaLike", "%" + FormulaCode + "%"), db.CreateParameter("@Unit", B_BatchReport.Unit));
        }

        /// <summary>
        /// 区间内的称量记录, 一批一行: 表 0 各原料的 MaterialNo, ChannelNo; 表 1 WorkOrderNo, FormulaCode, Batch, WeighTime,
        /// EPN(该批第一笔称量异常的原料, 无则空), 各原料一列(列名为料号, g), Total(g)
        /// </summary>
        public DataSet GetWeighingRecord2(string WorkOrderNo, DateTime From, DateTime To, string FormulaCode)
        {
            DataTable rec = Query("select r.[WorkOrderNo],f.[FormulaCode],r.[Batch],r.[ChannelNo],r.[MaterialNo],r.[WeighingValue]*1000 as [Weight],r.[IsError],r.[WeighingTime]",
                "order by r.[WorkOrderNo],r.[Batch],r.[IsOutside],r.[ChannelNo_Sort]", WorkOrderNo, From, To, FormulaCode);
            DataTable unit = new DataTable("Unit");
            unit.Columns.Add("MaterialNo");
            unit.Columns.Add("ChannelNo");
            DataTable rpt = new DataTable("WeighingRecord");
            foreach (string c in new[] { "WorkOrderNo", "FormulaCode", "Batch", "WeighTime", "EPN" })
                rpt.Columns.Add(c);
            // Adds one gram column per distinct material in the order first met, and records each
            // material in the unit table with the channel of its first row.
            foreach (DataRow r in rec.Rows)
            {
                string m = r["MaterialNo"].ToString();
                if (rpt.Columns.Contains(m)) continue;
                unit.Rows.Add(m, r["ChannelNo"]);
                rpt.Columns.Add(m, typeof(decimal)).DefaultValue = 0m;
            }
            rpt.Columns.Add("Total", typeof(decimal)).DefaultValue = 0m;
            // The separator keeps keys apart where plain joining would not, e.g. order A1 batch 2
            // versus order A batch 12. Groups come out in first-appearance order, which follows
            // the query's sort.
            foreach (var batch in rec.Rows.Cast<DataRow>().GroupBy(r => r["WorkOrderNo"] + "\n" + r["Batch"]))
            {
                DataRow first = batch.First(), dr = rpt.NewRow();
                dr["WorkOrderNo"] = first["WorkOrderNo"];
                dr["FormulaCode"] = first["FormulaCode"];
                dr["Batch"] = first["Batch"];
                // The batch time is the time of its latest weighing.
                dr["WeighTime"] = batch.Max(r => Convert.ToDateTime(r["WeighingTime"])).ToString("yyyy-MM-dd HH:mm:ss");
                // EPN names the first flagged material in sort order, and a null flag counts as no
                // error.
                DataRow err = batch.FirstOrDefault(r => r["IsError"] != DBNull.Value && Convert.ToInt32(r["IsError"]) != 0);
                dr["EPN"] = err == null ? "" : err["MaterialNo"].ToString();
                foreach (DataRow r in batch)
                {
                    // A null weight adds 0, and several rows of the same material within a batch
                    // are summed into its column.
                    decimal w = r["Weight"] == DBNull.Value ? 0 : Convert.ToDecimal(r["Weight"]);
                    dr[r["MaterialNo"].ToString()] = (decimal)dr[r["MaterialNo"].ToString()] + w;
                    dr["Total"] = (decimal)dr["Total"] + w;
                }
                rpt.Rows.Add(dr);
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(unit);
            ds.Tables.Add(rpt);
            return ds;
        }

        /// <summary>
        /// 条码补印: 区间内称过的批次(一批一条码) WorkOrderNo, Batch, FormulaNo, FormulaName, BatchWeight(g, 见 B_BatchReport.Unit), WeighingTime, Barcode, ProductNo
        /// </summary>
        public DataTable GetPrintBarcode(string WorkOrderNo, DateTime? From, DateTime? To, string FormulaCode)
        {
            // Grouping includes Barcode and ProductNo, so a batch carrying two distinct barcodes
            // gives two rows.
            return Query("select r.[WorkOrderNo],r.[Batch],f.[FormulaCode] as [FormulaNo],f.[FormulaName],sum(r.[WeighingValue])*@Unit as [BatchWeight],max(r.[WeighingTime]) as [WeighingTime],r.[Barcode],w.[ProductNo]",
                "group by r.[WorkOrderNo],r.[Batch],f.[FormulaCode],f.[FormulaName],r.[Barcode],w.[ProductNo] order by r.[WorkOrderNo],r.[Batch]",
                WorkOrderNo, From ?? new DateTime(1900, 1, 1), To ?? new DateTime(9999, 12, 31), FormulaCode);
        }
    }
}
