/*
 * Writes weighing records for the online manual scale and tracks completion-label printing per
 * batch. Single records go through AddWeighingRecord and InsertRealTimeWeighingRecord, which other
 * parts of the class share. GetPrintBarcodeWO groups unprinted rows of t_WeighingRecord by work
 * order and batch. UpdateCompletionBarcode then marks the whole batch printed, so it drops out of
 * that list.
 */
using System;
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 在线手工磅(OnLineManual): 微机一批一笔称量记录, 手工磅的实时记录, 以及各批完工条码的列印状态
    /// (t_WeighingRecord.PrintState 0 待列印, 1 已列印; BatchWeight 为列印时含手工料的批次总重)
    /// </summary>
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 记下一笔称量记录(工单、批次、通道、原料、重量、条码)
        /// </summary>
        public bool WriteWeighingRecord(WeighingRecordModel m)
        {
            // Wraps the one model into a batch model with only the scale list. IsOutside stays
            // false, so the result is always true.
            return AddWeighingRecord(new WorkOrderCompletionBarcodeModel() { WorkOrderNo = m.WorkOrderNo, Batch = m.Batch, Barcode = m.BarcodeNo,
                listWeighingRecordModels = new System.Collections.Generic.List<WeighingRecordModel>() { m } });
        }

        /// <summary>
        /// 在线手工磅确认一种原料的实时记录(通道 "0" 为手工磅)
        /// </summary>
        public void AddOnlineManualRealTimeWeighingRecord(WeighingRecordModel model)
        {
            // Unlike AddRealTimeWeighingRecord, no bucket stock is deducted here.
            InsertRealTimeWeighingRecord(new DB(), model);
        }

        /// <summary>
        /// 一笔实时记录(t_RealTimeWeighingRecord, 时间为现在); 回传写入的行数
        /// </summary>
        static int InsertRealTimeWeighingRecord(DB db, WeighingRecordModel model)
        {
            // WeighingTime is the moment of the insert, not a time carried by the model.
            return db.ExecuteNonQuery("insert into [t_RealTimeWeighingRecord]([WorkOrderNo],[Batch],[ChannelNo],[MaterialNo],[WeighingValue],[WeighingTime]) values(@WorkOrderNo,@Batch,@ChannelNo,@MaterialNo,@WeighingValue,@WeighingTime)",
                db.CreateParameter("@WorkOrderNo", model.WorkOrderNo), db.CreateParameter("@Batch", model.Batch), db.CreateParameter("@ChannelNo", model.ChannelNo),
                db.CreateParameter("@MaterialNo", model.MaterialNo), db.CreateParameter("@WeighingValue", model.WeighingValue), db.CreateParameter("@WeighingTime", DateTime.Now));
        }

        /// <summary>
        /// 待列印完工条码的批次, 最早记下的在前; WorkOrderNo 为空时不限工单.
        /// 列: WorkOrderNo, ProductNo, TargetBatchNum, FinishBatchNum, PrintBatch, BatchWeight, Barcode
        /// </summary>
        public DataTable GetPrintBarcodeWO(string WorkOrderNo)
        {
            // A batch stays in this list while any of its rows has PrintState 0.
            DB db = new DB();
            // BatchWeight sums every row of the batch, including outside rows. Barcode is the
            // largest among them. A work order missing from t_WorkOrder is dropped by the inner
            // join. A NULL TargetBatchNum is shown as 0.
            return db.ExecuteDataTable("select r.[WorkOrderNo],w.[ProductNo],coalesce(w.[TargetBatchNum],0) as [TargetBatchNum],w.[FinishBatchNum],r.[Batch] as [PrintBatch],"
                + "sum(r.[WeighingValue]) as [BatchWeight],max(r.[Barcode]) as [Barcode] from [t_WeighingRecord] r inner join [t_WorkOrder] w on w.[WorkOrderNo]=r.[WorkOrderNo] "
                + "where r.[PrintState]=0 and (@WorkOrderNo='' or r.[WorkOrderNo]=@WorkOrderNo) "
                + "group by r.[WorkOrderNo],w.[ProductNo],w.[TargetBatchNum],w.[FinishBatchNum],r.[Batch] order by min(r.[WeighingTime]),r.[Batch]",
                db.CreateParameter("@WorkOrderNo", WorkOrderNo ?? ""));
        }

        /// <summary>
        /// 完工条码已列印: 记下批次总重与条码
        /// </summary>
        public void UpdateCompletionBarcode(string WorkOrderNo, int Batch, decimal BatchWeight, string Barcode)
        {
            // Marks every row of the batch, scale and outside alike.
            DB db = new DB();
            // Each row gets the batch total and barcode, so the batch no longer matches
            // PrintState=0.
            db.ExecuteNonQuery("update [t_WeighingRecord] set [PrintState]=1,[BatchWeight]=@BatchWeight,[Barcode]=@Barcode where [WorkOrderNo]=@WorkOrderNo and [Batch]=@Batch",
                db.CreateParameter("@BatchWeight", BatchWeight), db.CreateParameter("@Barcode", Barcode),
                db.CreateParameter("@WorkOrderNo", WorkOrderNo), db.CreateParameter("@Batch", Batch));
        }
    }
}
