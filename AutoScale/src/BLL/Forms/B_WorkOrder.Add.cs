/*
 * Creates work orders and reads their formula data. AddWorkOrder derives the next daily number
 * from the largest existing one and loads the formula's bucket entries. InsertWorkOrder writes the
 * header and one parameter row per bucket; AddWorkOrders in the host-import code reuses it. The
 * read methods convert stored kilograms to grams by multiplying by 1000.
 */
using System;
using System.Data;
using System.Linq;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工单: 下单与工单配方
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 配方(GUID)的原料: MachineCode, BucketNo, MaterialNo, PartName, MaterialWeight(g)
        /// </summary>
        public DataTable GetFormulaEntry(string FormulaGUID)
        {
            DB db = new DB();
            // The left join keeps entries whose material is missing from t_Parts, with PartName
            // NULL. MaterialWeight 0.25 kg shows as 250 g.
            return db.ExecuteDataTable("select e.[MachineCode],e.[BucketNo],e.[MaterialNo],p.[PartName],e.[MaterialWeight]*1000 as [MaterialWeight] from [t_FormulaEntry] e left join [t_Parts] p on p.[PartNo]=e.[MaterialNo] "
                + "where e.[MFormulaGUID]=@GUID order by e.[BucketNo]", db.CreateParameter("@GUID", FormulaGUID));
        }

        /// <summary>
        /// 配方(按配方编号)中至少有一个放在料桶里由微磅称的原料
        /// </summary>
        public bool OneMicroMaterialatLeast(string FormulaCode)
        {
            DB db = new DB();
            // Only non-empty BucketNo counts. Entries with NULL or '' BucketNo are outside
            // materials.
            return db.ExecuteDataTable("select e.[EntryID] from [t_FormulaEntry] e inner join [t_Formula] f on f.[GUID]=e.[MFormulaGUID] where f.[FormulaCode]=@FormulaCode and e.[BucketNo] is not null and e.[BucketNo]<>''",
                db.CreateParameter("@FormulaCode", FormulaCode)).Rows.Count > 0;
        }

        /// <summary>
        /// 新增工单: 工单号为工单日期 yyyyMMdd 加当日流水号(001... 接当日最大的号), 目标批次=订单批次;
        /// 配方各料桶的参数抄入工单参数(溜槽号取料桶号中的数字)
        /// </summary>
        public void AddWorkOrder(WorkOrderModel m)
        {
            DB db = new DB();
            // Numbers are based on the order's form date (FormDate2), not on today.
            string prefix = m.FormDate2.ToString("yyyyMMdd");
            // The largest number with this date prefix. Being text, it compares correctly while
            // the suffix stays three digits.
            object last = db.ExecuteScalar("select max([WorkOrderNo]) from [t_WorkOrder] where [WorkOrderNo] like @prefix", db.CreateParameter("@prefix", prefix + "%"));
            // The suffix after the 8 date characters plus 1. With prefix+"007" present, seq is 8.
            // When none exists it is 1.
            int seq = last == null || last == DBNull.Value ? 1 : int.Parse(last.ToString().Substring(8)) + 1;
            // Written back into m so InsertWorkOrder and the caller both see the new number.
            m.WorkOrderNo = prefix + seq.ToString("000");
            // Weights and parameters are copied in kg as stored. Rows with BucketNo NULL or '' are
            // left out, so outside materials get no parameter row.
            InsertWorkOrder(db, m, db.ExecuteDataTable("select [BucketNo],[MaterialNo],[MaterialWeight],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance] from [t_FormulaEntry] where [MFormulaGUID]=@GUID and [BucketNo]<>''",
                db.CreateParameter("@GUID", m.FormulaGUID)));
        }

        /// <summary>
        /// 写工单 m(id 接最大的号, 状态 0, 目标批次=订单批次)及其工单参数: entries 一行一料桶, 列 BucketNo, MaterialNo, MaterialWeight,
        /// Speed2, Speed3, Inching, DropDiff, Tolerance(kg; 溜槽号取料桶号中的数字)
        /// </summary>
        static void InsertWorkOrder(DB db, WorkOrderModel m, DataTable entries)
        {
            // max(id)+1, or 1 for an empty table. It is stored in m.id for the caller.
            int id = Convert.ToInt32(db.ExecuteScalar("select coalesce(max([id]),0) from [t_WorkOrder]")) + 1;
            m.id = id;
            // FormulaCode and ProductNo both take m.ProductNo. TargetBatchNum and OrderBatchNum
            // both take m.OrderBatchNum. OrderState starts at 0 and CreateTime equals UpdateTime.
            db.ExecuteNonQuery("insert into [t_WorkOrder]([id],[WorkOrderNo],[FormulaCode],[TargetBatchNum],[FormDate],[ProductNo],[FormulaGUID],[OrderBatchNum],[OrderWeight],[MachineID],[MachineCode],[OrderState],[CreateTime],[UpdateTime]) "
                + "values(@id,@WorkOrderNo,@ProductNo,@OrderBatchNum,@FormDate,@ProductNo,@FormulaGUID,@OrderBatchNum,@OrderWeight,@MachineID,@MachineCode,0,@Now,@Now)",
                db.CreateParameter("@id", id), db.CreateParameter("@WorkOrderNo", m.WorkOrderNo), db.CreateParameter("@ProductNo", m.ProductNo),
                db.CreateParameter("@OrderBatchNum", m.OrderBatchNum), db.CreateParameter("@FormDate", m.FormDate2), db.CreateParameter("@FormulaGUID", m.FormulaGUID),
                db.CreateParameter("@OrderWeight", m.OrderWeight), db.CreateParameter("@MachineID", m.MachineID), db.CreateParameter("@MachineCode", m.MachineCode),
                db.CreateParameter("@Now", DateTime.Now));
            // entries must carry the eight columns read below. Both AddWorkOrder's query and
            // AddWorkOrders' built table have them.
            foreach (DataRow dr in entries.Rows)
            {
                // The channel is the digits of BucketNo: "NO.01" gives "01" and then 1. A BucketNo
                // with no digits makes int.Parse("") throw FormatException, after the header row
                // is already written.
                db.ExecuteNonQuery("insert into [t_WorkOrderParameter]([WorkOrderNo],[ChannelNo],[MaterialNo],[MaterialWeight],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance]) "
                    + "values(@WorkOrderNo,@ChannelNo,@MaterialNo,@MaterialWeight,@Speed2,@Speed3,@Inching,@DropDiff,@Tolerance)",
                    db.CreateParameter("@WorkOrderNo", m.WorkOrderNo), db.CreateParameter("@ChannelNo", int.Parse(new string(dr["BucketNo"].ToString().Where(char.IsDigit).ToArray()))),
                    db.CreateParameter("@MaterialNo", dr["MaterialNo"]), db.CreateParameter("@MaterialWeight", dr["MaterialWeight"]),
                    db.CreateParameter("@Speed2", dr["Speed2"]), db.CreateParameter("@Speed3", dr["Speed3"]), db.CreateParameter("@Inching", dr["Inching"]),
                    db.CreateParameter("@DropDiff", dr["DropDiff"]), db.CreateParameter("@Tolerance", dr["Tolerance"]));
            }
        }

        /// <summary>
        /// 最近新增的工单号
        /// </summary>
        public string GetWorkOrderNo()
        {
            // The newest order by id, not by number. An empty table returns string.Empty.
            DataTable dt = new DB().ExecuteDataTable("select [WorkOrderNo] from [t_WorkOrder] where [id]=(select max([id]) from [t_WorkOrder])");
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : string.Empty;
        }

        /// <summary>
        /// 工单各溜槽的配方参数, 以 g 显示: ChannelNo, MaterialNo, MaterialWeight, Speed2, Speed3, Inching, DropDiff, Tolerance
        /// </summary>
        public DataTable GetWorkOrderFormula(string WorkOrderNo)
        {
            DB db = new DB();
            // Every weight and parameter is multiplied by 1000, so kg are shown as g.
            return db.ExecuteDataTable("select [ChannelNo],[MaterialNo],[MaterialWeight]*1000 as [MaterialWeight],[Speed2]*1000 as [Speed2],[Speed3]*1000 as [Speed3],[Inching]*1000 as [Inching],"
                + "[DropDiff]*1000 as [DropDiff],[Tolerance]*1000 as [Tolerance] from [t_WorkOrderParameter] where [WorkOrderNo]=@WorkOrderNo order by [ChannelNo]", db.CreateParameter("@WorkOrderNo", WorkOrderNo));
        }
    }
}
