/*
 * Sends manual weighings through the same recording methods as the line.
 */
using System.Collections.Generic;
using AutoScale.Model;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 称量记录: 旧版手动模式窗口(ManualMode)的手动称重, 记在固定工单 "ManualWeighed" 下
    /// </summary>
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 手动称重的实时记录(kg), 与计量线的实时记录相同: 并从该料桶存量中扣除
        /// </summary>
        public void AddManualRealTimeWeighingRecord(WeighingRecordModel model)
        {
            // Adds nothing of its own, so manual records follow the line's real-time path.
            AddRealTimeWeighingRecord(model);
        }

        /// <summary>
        /// 手动称重的称量记录: 一笔, 工单号与批次取自记录本身, 无条码
        /// </summary>
        public void AddManualWeighingRecord(WeighingRecordModel model)
        {
            // Wraps the single record as a one-record batch so AddWeighingRecord stores it.
            WorkOrderCompletionBarcodeModel wocb = new WorkOrderCompletionBarcodeModel();
            wocb.WorkOrderNo = model.WorkOrderNo;
            wocb.Batch = model.Batch;
            // The barcode is an empty string, not null.
            wocb.Barcode = "";
            wocb.listWeighingRecordModels = new List<WeighingRecordModel>() { model };
            AddWeighingRecord(wocb);
        }
    }
}
