/*
 * Carries one work order row with its number, date, product, formula, batch counts, weight and
 * machine, plus the customer's own order fields, and a single set of material parameters. The
 * class has the same name as AutoScale.Model.ManualPC.WorkOrderModel, so code that uses both types
 * must qualify them by namespace.
 */
using System;

namespace AutoScale.Model
{
    /// <summary>
    /// 工单(表 t_WorkOrder 的一笔); 上位机导入时也带一行原料参数
    /// </summary>
    public class WorkOrderModel
    {
        public long id { get; set; }
        public string WorkOrderNo { get; set; }
        /// <summary>
        /// 工单日期
        /// </summary>
        public DateTime FormDate2 { get; set; }
        public string ProductNo { get; set; }
        public string FormulaGUID { get; set; }
        /// <summary>
        /// 订单批次
        /// </summary>
        public int OrderBatchNum { get; set; }
        /// <summary>
        /// 目标批次(未改时为空)
        /// </summary>
        public int? TargetBatchNum { get; set; }
        /// <summary>
        /// 已完成批次
        /// </summary>
        public int FinishBatchNum { get; set; }
        public decimal OrderWeight { get; set; }
        public int MachineID { get; set; }
        public int MachineCode { get; set; }

        // 上位机(客户)工单
        public int CUSID { get; set; }
        public string CUSMachinePro { get; set; }
        public string CusWorkOrderNo { get; set; }

        // 原料参数
        public string MaterialNo { get; set; }
        /// <summary>
        /// These fields hold one material only, so one object cannot carry the parameters of
        /// several materials at once.
        /// </summary>
        public decimal MaterialWeight { get; set; }
        public string BucketNo { get; set; }
        public decimal Tolerance { get; set; }
        public decimal Speed2 { get; set; }
        public decimal Speed3 { get; set; }
        public decimal DropDiff { get; set; }
        public decimal Inching { get; set; }
    }
}
