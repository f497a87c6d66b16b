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
            DB db = new DB();
            DateTime now = DateTime.Now;
            int sort = 0;
            foreach (FormulaDetail f in model.listFormulaDetails)
            {
                sort++;
                db.ExecuteNonQuery("insert into [t_WeighingRecord]([WorkOrderNo],[Batch],[ChannelNo],[ChannelNo_Sort],[MaterialNo],[MaterialName],[SetValue],[WeighingValue],[IsError],[IsOutside],[Barcode],[WeighingTime]) "
                    + "values(@WorkOrderNo,@Batch,@ChannelNo,@ChannelNo_Sort,@MaterialNo,@MaterialName,@SetValue,@WeighingValue,0,1,@Barcode,@WeighingTime)",
                    db.CreateParameter("@WorkOrderNo", model.WorkOrderNo), db.CreateParameter("@Batch", model.CurrentBatch), db.CreateParameter("@ChannelNo", f.BucketNO),
                    db.CreateParameter("@ChannelNo_Sort", sort), db.CreateParameter("@MaterialNo", f.MaterialNO), db.CreateParameter("@MaterialName", f.MaterialName),
                    db.CreateParameter("@SetValue", f.SetValue), db.CreateParameter("@WeighingValue", f.WeighingValue), db.CreateParameter("@Barcode", model.Barcode),
                    db.CreateParameter("@WeighingTime", now));
            }
            db.ExecuteNonQuery("update [t_WorkOrder] set [FinishBatchNum]=@Batch,[FinishWeight]=[FinishWeight]+@Weight,[UpdateTime]=@UpdateTime where [WorkOrderNo]=@WorkOrderNo",
                db.CreateParameter("@Batch", model.CurrentBatch), db.CreateParameter("@Weight", model.listFormulaDetails.Sum(f => f.WeighingValue)),
                db.CreateParameter("@UpdateTime", now), db.CreateParameter("@WorkOrderNo", model.WorkOrderNo));
        }

        /// <summary>
        /// 实时出料: 称好的原料倒入下料口(料桶 ChannelNo), 料桶库存增加, 记下其原料
        /// </summary>
        public void AddRealTimeWeighingRecord(WorkOrderModel model)
        {
            DB db = new DB();
            DateTime now = DateTime.Now;
            db.ExecuteNonQuery("update [t_Bucket] set [Qty]=[Qty]+@Qty,[PartNo]=@PartNo,[EditTime]=@EditTime where [BucketNo]=@BucketNo",
                db.CreateParameter("@Qty", model.WeighingValue), db.CreateParameter("@PartNo", model.MaterialNo), db.CreateParameter("@EditTime", now), db.CreateParameter("@BucketNo", model.ChannelNo));
        }
    }
}
