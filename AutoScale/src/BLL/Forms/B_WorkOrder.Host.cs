/*
 * Imports work orders received from the host computer. The import can first find material numbers
 * missing from t_Parts, check for a bucket material and check for an existing order number.
 * AddWorkOrders then builds an entries table in the same shape AddWorkOrder reads from formulas
 * and hands it to InsertWorkOrder. Finally it stores the host's customer fields on the new order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工单: 上位机(MES)工单的导入(frm_HostComputerWorkOrder)
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 原料基本资料(t_Parts)中没有的料号
        /// </summary>
        public ArrayList GetNotExistMaterial(List<WorkOrderModel> list)
        {
            // One count query per line, so a material on several lines is checked, and listed,
            // once per line.
            DB db = new DB();
            ArrayList missing = new ArrayList();
            foreach (WorkOrderModel m in list)
                if (Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_Parts] where [PartNo]=@PartNo", db.CreateParameter("@PartNo", m.MaterialNo))) == 0)
                    missing.Add(m.MaterialNo);
            return missing;
        }

        /// <summary>
        /// 至少一种原料放在料桶里(由微磅称)
        /// </summary>
        public bool CheckFormulaEntry(List<WorkOrderModel> list)
        {
            // An empty list gives false.
            return list.Any(m => !string.IsNullOrEmpty(m.BucketNo));
        }

        /// <summary>
        /// True when any t_WorkOrder row already uses this number.
        /// </summary>
        public bool isWorkOrderExisting(string WorkOrderNo)
        {
            DB db = new DB();
            return Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_WorkOrder] where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@WorkOrderNo", WorkOrderNo))) > 0;
        }

        /// <summary>
        /// 以上位机的工单号新增工单(目标批次=订单批次), 各料桶原料的重量与参数(kg)写入工单参数(溜槽号取料桶号中的数字)
        /// </summary>
        public void AddWorkOrders(WorkOrderModel m, List<WorkOrderModel> lines)
        {
            DB db = new DB();
            DataTable entries = new DataTable();
            // Same eight columns that InsertWorkOrder reads from each row.
            foreach (string c in new[] { "BucketNo", "MaterialNo", "MaterialWeight", "Speed2", "Speed3", "Inching", "DropDiff", "Tolerance" })
                entries.Columns.Add(c, typeof(object));
            // Null lines and lines without a BucketNo are skipped, so outside materials get no
            // parameter row.
            foreach (WorkOrderModel l in lines.Where(x => x != null && !string.IsNullOrEmpty(x.BucketNo)))
                entries.Rows.Add(l.BucketNo, l.MaterialNo, l.MaterialWeight, l.Speed2, l.Speed3, l.Inching, l.DropDiff, l.Tolerance);
            // m.WorkOrderNo is used as given, not numbered by date. The update below matches on
            // it.
            InsertWorkOrder(db, m, entries);
            db.ExecuteNonQuery("update [t_WorkOrder] set [CUSID]=@CUSID,[CUSMachinePro]=@CUSMachinePro,[CusWorkOrderNo]=@CusWorkOrderNo where [WorkOrderNo]=@WorkOrderNo",
                db.CreateParameter("@CUSID", m.CUSID), db.CreateParameter("@CUSMachinePro", m.CUSMachinePro), db.CreateParameter("@CusWorkOrderNo", m.CusWorkOrderNo),
                db.CreateParameter("@WorkOrderNo", m.WorkOrderNo));
        }
    }
}
