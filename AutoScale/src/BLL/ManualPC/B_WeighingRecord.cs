/*
 * Connects the PC manual scale to the shared record code. A finished batch is mapped into the
 * Manual weighing-record call, and each real-time weight is added to the stock of its bucket.
 */
using System;
using System.Linq;
using AutoScale.Model.ManualPC;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.ManualPC
{
    /// <summary>
    /// PC手工秤的称量记录(表 t_WeighingRecord, IsOutside 1: 手工称量; 重量 kg)
    /// </summary>
    public class B_WeighingRecord
    {
        /// <summary>
        /// 一批次完成: 每个原料一笔记录(批次 = CurrentBatch, 通道 = 料桶), 工单记下已完成批次与累计重量
        /// </summary>
        public void AddWeighingRecord(WorkOrderModel model)
        {
            // BucketNO becomes ChannelNo and list order is kept, so the ChannelNo_Sort written for
            // each record follows listFormulaDetails.
            new AutoScale.BLL.Manual.B_WeighingRecord().AddWeighingRecord(new AutoScale.Model.WorkOrderCompletionBarcodeModel() { WorkOrderNo = model.WorkOrderNo,
                CurrentBatch = model.CurrentBatch, Barcode = model.Barcode, listWeighingRecordModels = model.listFormulaDetails.Select(f => new AutoScale.Model.WeighingRecordModel() {
                    ChannelNo = f.BucketNO, MaterialNo = f.MaterialNO, MaterialName = f.MaterialName, SetValue = f.SetValue, WeighingValue = f.WeighingValue }).ToList() });
        }

        /// <summary>
        /// 实时出料: 称好的原料倒入下料口(料桶 ChannelNo), 料桶库存增加, 记下其原料
        /// </summary>
        public void AddRealTimeWeighingRecord(WorkOrderModel model)
        {
            DB db = new DB();
            DateTime now = DateTime.Now;
            // Adds to the stock, where the Manual real-time method subtracts, and overwrites
            // PartNo with this material. Example: Qty 2.0 and WeighingValue 0.5 give 2.5.
            db.ExecuteNonQuery("update [t_Bucket] set [Qty]=[Qty]+@Qty,[PartNo]=@PartNo,[EditTime]=@EditTime where [BucketNo]=@BucketNo",
                db.CreateParameter("@Qty", model.WeighingValue), db.CreateParameter("@PartNo", model.MaterialNo), db.CreateParameter("@EditTime", now), db.CreateParameter("@BucketNo", model.ChannelNo));
        }
    }
}
