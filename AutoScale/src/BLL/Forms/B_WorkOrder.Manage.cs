/*
 * Maintains work orders after creation: listing, deleting, changing target batches, finishing, CSV
 * import and run order. Most checks read OrderState through State, which returns -1 for an unknown
 * number. The lists put IsJump orders first, then sort by Sort and WorkOrderNo, and
 * SaveWorkOrderSort writes that Sort. ImportWorkOrder creates each order through AddWorkOrder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工单维护(frm_WorkOrder 及其查询、改批次、排序的窗口): 状态 0 新, 1 未完工, 2 计量中, 3 完工
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 工单列表(重量以 g; 工厂模式专机以 kg): 预设为未完工的全部工单; 查询时按产品(含)、工单日期区间与所选状态
        /// </summary>
        public DataTable GetWorkOrder(string ProductNo, DateTime? DateF, DateTime? DateT, List<string> States, bool isDefaultLoad)
        {
            DB db = new DB();
            // A null ProductNo becomes '', which disables the product filter. Missing dates widen
            // the range to open ends.
            List<DbParameter> ps = new List<DbParameter>() { db.CreateParameter("@Unit", B_BatchReport.Unit), db.CreateParameter("@ProductNo", ProductNo ?? ""),
                db.CreateParameter("@ProductLike", "%" + ProductNo + "%"), db.CreateParameter("@From", DateF ?? new DateTime(1900, 1, 1)), db.CreateParameter("@To", DateT ?? new DateTime(9999, 12, 31)) };
            // The default load ignores every filter and shows all orders that are not finished
            // (state 3).
            string where = isDefaultLoad ? "[OrderState]<>3" : "(@ProductNo='' or [ProductNo] like @ProductLike) and [FormDate] between @From and @To";
            // Each state gets its own parameter. {"0","2"} adds "[OrderState] in
            // (@State0,@State1)". A non-numeric state throws in int.Parse. With no states, no
            // state filter is added.
            if (!isDefaultLoad && States != null && States.Count > 0)
            {
                List<string> names = new List<string>();
                for (int i = 0; i < States.Count; i++)
                {
                    names.Add("@State" + i);
                    ps.Add(db.CreateParameter("@State" + i, int.Parse(States[i])));
                }
                where += " and [OrderState] in (" + string.Join(",", names) + ")";
            }
            // Weights are multiplied by B_BatchReport.Unit. Jumped orders come first, then Sort,
            // then number.
            return db.ExecuteDataTable("select [id],[WorkOrderNo],[MachineCode],[FormDate],[ProductNo],[OrderBatchNum],[TargetBatchNum],[OrderWeight]*@Unit as [OrderWeight],[FinishBatchNum],"
                + "[FinishWeight]*@Unit as [FinishWeight],[RejectsWeight]*@Unit as [RejectsWeight],[StartTime],[FinishTime],[OrderState],[CreateTime],[UpdateTime],[MachineID] "
                + "from [t_WorkOrder] where " + where + " order by [IsJump] desc,[Sort],[WorkOrderNo]", ps.ToArray());
        }

        /// <summary>
        /// OrderState of the order. -1 when the number is not found or the state is NULL.
        /// </summary>
        int State(string WorkOrderNo)
        {
            DB db = new DB();
            object s = db.ExecuteScalar("select [OrderState] from [t_WorkOrder] where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@WorkOrderNo", WorkOrderNo));
            return s == null || s == DBNull.Value ? -1 : Convert.ToInt32(s);
        }

        /// <summary>
        /// 只有未生产(新, 无称量记录)的工单可删
        /// </summary>
        public bool CanBeDeleteWorkOrder(string WorkOrderNo)
        {
            DB db = new DB();
            // State 0 and no weighing rows. An unknown number gives -1 and so false.
            return State(WorkOrderNo) == 0 && Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_WeighingRecord] where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@WorkOrderNo", WorkOrderNo))) == 0;
        }

        public void DeleteWorkOrder(string WorkOrderNo)
        {
            DB db = new DB();
            // Parameter rows are removed before the header row.
            db.ExecuteNonQuery("delete from [t_WorkOrderParameter] where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@WorkOrderNo", WorkOrderNo));
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@WorkOrderNo", WorkOrderNo));
        }

        /// <summary>
        /// 改目标批次: 3 已完工不可改, 2 生产中(未完工或计量中), 1 未生产
        /// </summary>
        public int CanBeModifyTargetBatchNum(WorkOrderModel m)
        {
            DB db = new DB();
            object s = db.ExecuteScalar("select [OrderState] from [t_WorkOrder] where [id]=@id", db.CreateParameter("@id", m.id));
            // A missing order or NULL state is treated as 0. Results: 3 gives 3, 0 gives 1, and 1
            // or 2 gives 2.
            int state = s == null || s == DBNull.Value ? 0 : Convert.ToInt32(s);
            return state == 3 ? 3 : state == 0 ? 1 : 2;
        }

        /// <summary>
        /// 新目标批次须大于已完工批次
        /// </summary>
        public bool isTargetBatchNumOK(WorkOrderModel m)
        {
            DB db = new DB();
            // NULL or missing FinishBatchNum counts as 0.
            object f = db.ExecuteScalar("select [FinishBatchNum] from [t_WorkOrder] where [id]=@id", db.CreateParameter("@id", m.id));
            // Strictly greater: with 5 finished batches the target must be at least 6.
            return m.TargetBatchNum > (f == null || f == DBNull.Value ? 0 : Convert.ToInt32(f));
        }

        /// <summary>
        /// Changes only TargetBatchNum and UpdateTime, found by id.
        /// </summary>
        public void UpdateWorkOrder(WorkOrderModel m)
        {
            DB db = new DB();
            db.ExecuteNonQuery("update [t_WorkOrder] set [TargetBatchNum]=@TargetBatchNum,[UpdateTime]=@Now where [id]=@id",
                db.CreateParameter("@TargetBatchNum", m.TargetBatchNum), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@id", m.id));
        }

        /// <summary>
        /// Stores FinishBatchNum as given, found by WorkOrderNo.
        /// </summary>
        public void UpdateFinishBatchNum(WorkOrderModel m)
        {
            DB db = new DB();
            db.ExecuteNonQuery("update [t_WorkOrder] set [FinishBatchNum]=@FinishBatchNum,[UpdateTime]=@Now where [WorkOrderNo]=@WorkOrderNo",
                db.CreateParameter("@FinishBatchNum", m.FinishBatchNum), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@WorkOrderNo", m.WorkOrderNo));
        }

        /// <summary>
        /// 未完工的工单可结案
        /// </summary>
        public bool CanBeEndWorkOrder(string WorkOrderNo)
        {
            int s = State(WorkOrderNo);
            // Existing and not finished: states 0, 1 and 2 pass, and -1 and 3 fail.
            return s >= 0 && s != 3;
        }

        /// <summary>
        /// Uses the same rule as CanBeEndWorkOrder.
        /// </summary>
        public bool CanBeEndSWSWorkOrder(string WorkOrderNo)
        {
            return CanBeEndWorkOrder(WorkOrderNo);
        }

        public void EndWorkOrder(string WorkOrderNo)
        {
            // Passes state 3 for the order.
            UpdateWorkOrderState(WorkOrderNo, 3);
        }

        /// <summary>
        /// 由 CSV(列 FormDate, ProductNo(配方编号), OrderBatchNum)新增工单, 返回新增数; 配方不存在的行略过
        /// </summary>
        public int ImportWorkOrder(DataTable dt)
        {
            DB db = new DB();
            int n = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // ProductNo in the CSV is the formula code. Surrounding spaces are trimmed.
                DataTable f = db.ExecuteDataTable("select [GUID],[MaterialTotalWeight] from [t_Formula] where [FormulaCode]=@Code", db.CreateParameter("@Code", dr["ProductNo"].ToString().Trim()));
                // A row whose formula is missing is skipped and not counted.
                if (f.Rows.Count == 0) continue;
                // A bad date or batch count throws, which stops the import. Orders added from
                // earlier rows stay.
                WorkOrderModel m = new WorkOrderModel { FormDate2 = DateTime.Parse(dr["FormDate"].ToString()), ProductNo = dr["ProductNo"].ToString().Trim(),
                    FormulaGUID = f.Rows[0]["GUID"].ToString(), OrderBatchNum = int.Parse(dr["OrderBatchNum"].ToString()),
                    MachineID = int.Parse(global::Common.Mtd.MachineID), MachineCode = int.Parse(global::Common.Mtd.MachineID) };
                // Order weight is batches times the formula's total weight: 4 batches at 12.5
                // gives 50. A NULL total gives 0.
                m.OrderWeight = m.OrderBatchNum * (f.Rows[0]["MaterialTotalWeight"] == DBNull.Value ? 0 : Convert.ToDecimal(f.Rows[0]["MaterialTotalWeight"]));
                // Each call numbers the order under its own form date, so rows sharing a date get
                // consecutive numbers.
                AddWorkOrder(m);
                n++;
            }
            return n;
        }

        /// <summary>
        /// 未完工工单的计量顺序: WorkOrderNo, ProductNo, TargetBatchNum, OrderState, Sort
        /// </summary>
        public DataTable GetWorkOrderSort()
        {
            // Same filter and order as the default GetWorkOrder load.
            return new DB().ExecuteDataTable("select [WorkOrderNo],[ProductNo],[TargetBatchNum],[OrderState],[Sort] from [t_WorkOrder] where [OrderState]<>3 order by [IsJump] desc,[Sort],[WorkOrderNo]");
        }

        /// <summary>
        /// 依序存计量顺序(Sort 1, 2...)
        /// </summary>
        public void SaveWorkOrderSort(List<string> WorkOrderNos)
        {
            DB db = new DB();
            // Sort follows list position starting at 1. Orders missing from the list keep their
            // old Sort.
            for (int i = 0; i < WorkOrderNos.Count; i++)
                db.ExecuteNonQuery("update [t_WorkOrder] set [Sort]=@Sort where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@Sort", i + 1), db.CreateParameter("@WorkOrderNo", WorkOrderNos[i]));
        }
    }
}
