/*
 * Records what a manual weighing station has weighed. Real-time weights are subtracted from bucket
 * stock one entry at a time. A finished batch becomes one record per channel, followed by an
 * update of the order's finished batch and total weight; the order queries read that batch back as
 * FinishBatchNum + 1 to choose the next batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Manual
{
    /// <summary>
    /// 手动称重站的称量记录(表 t_WeighingRecord, IsOutside 1: 手动称量; 重量 kg)
    /// </summary>
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 实时出料: 各通道(料桶)称出的原料从其库存扣除
        /// </summary>
        public void AddRealTimeWeighingRecord(List<WeighingRecordModel> list)
        {
            DB db = new DB();
            // Each entry's WeighingValue is taken from the bucket whose BucketNo equals its
            // ChannelNo. Qty may go below 0, and an unknown bucket number changes no row.
            foreach (WeighingRecordModel m in list)
                db.ExecuteNonQuery("update [t_Bucket] set [Qty]=[Qty]-@Qty,[EditTime]=@EditTime where [BucketNo]=@BucketNo",
                    db.CreateParameter("@Qty", m.WeighingValue), db.CreateParameter("@EditTime", DateTime.Now), db.CreateParameter("@BucketNo", m.ChannelNo));
        }

        /// <summary>
        /// 一批次完成: 每个通道一笔记录(批次 = CurrentBatch), 工单记下已完成批次与累计重量
        /// </summary>
        public void AddWeighingRecord(WorkOrderCompletionBarcodeModel model)
        {
            DB db = new DB();
            DateTime now = DateTime.Now;
            // Counts 1, 2, 3 in list order, so ChannelNo_Sort follows the order of
            // listWeighingRecordModels, not the channel numbers.
            int sort = 0;
            foreach (WeighingRecordModel m in model.listWeighingRecordModels)
            {
                sort++;
                db.ExecuteNonQuery("insert into [t_WeighingRecord]([WorkOrderNo],[Batch],[ChannelNo],[ChannelNo_Sort],[MaterialNo],[MaterialName],[SetValue],[WeighingValue],[IsError],[IsOutside],[Barcode],[WeighingTime]) "
                    + "values(@WorkOrderNo,@Batch,@ChannelNo,@ChannelNo_Sort,@MaterialNo,@MaterialName,@SetValue,@WeighingValue,0,1,@Barcode,@WeighingTime)",
                    db.CreateParameter("@WorkOrderNo", model.WorkOrderNo), db.CreateParameter("@Batch", model.CurrentBatch), db.CreateParameter("@ChannelNo", m.ChannelNo),
                    db.CreateParameter("@ChannelNo_Sort", sort), db.CreateParameter("@MaterialNo", m.MaterialNo), db.CreateParameter("@MaterialName", m.MaterialName),
                    db.CreateParameter("@SetValue", m.SetValue), db.CreateParameter("@WeighingValue", m.WeighingValue), db.CreateParameter("@Barcode", model.Barcode),
                    db.CreateParameter("@WeighingTime", now));
            }
            // FinishBatchNum is set to CurrentBatch rather than incremented, while FinishWeight
            // grows by the batch total. Example: CurrentBatch 3 with weights 1.2, 0.5 and 0.3 sets
            // FinishBatchNum to 3 and adds 2.0, and the order queries then offer batch 4. An empty
            // list still sets the batch and adds 0.
            db.ExecuteNonQuery("update [t_WorkOrder] set [FinishBatchNum]=@Batch,[FinishWeight]=[FinishWeight]+@Weight,[UpdateTime]=@UpdateTime where [WorkOrderNo]=@WorkOrderNo",
                db.CreateParameter("@Batch", model.CurrentBatch), db.CreateParameter("@Weight", model.listWeighingRecordModels.Sum(m => m.WeighingValue)),
                db.CreateParameter("@UpdateTime", now), db.CreateParameter("@WorkOrderNo", model.WorkOrderNo));
        }
    }
}
