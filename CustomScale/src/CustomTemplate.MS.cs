using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using Common;
using CustomScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.PropertyUI;
using ManualPC = AutoScale.Model.ManualPC;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;
using LogType = Common.Log.LogType;
using OnLineManualScaleType = AutoScale.Business.StationUI.OnLineManual.MicroScale_2412PCMS.OnLineManualScaleType;

namespace CustomScale
{
    /// <summary>
    /// The online manual scale (MS) beside the line, as part 010's SwitchScale/OnLineScale run it for the ElmeRen
    /// line; the line window with the manual station (AutoMachine_MS) wires it to ManualScalePCMS. With
    /// OnLineManualScaleType 2 or more a batch's out-of-bucket materials (rows without a conduit; with MSBucket the
    /// "MT." conduits) are weighed by hand: type 3 queues the batch for the manual scale when it enters the line,
    /// type 2 when the line has finished it. Whichever half finishes first waits in its list; when the other comes,
    /// the completion label is printed and the manual weights are saved as the batch's outside records.
    /// </summary>
    public partial class CustomTemplate
    {
        public event Action<ManualPC.WorkOrderModel> MSGetWorkOrderDetailEvent;
        public event Action MSStartWeighingEvent;
        public delegate void MSWorkOrderBatchChangeEventArgs();
        public event MSWorkOrderBatchChangeEventArgs MSWorkOrderBatchChangeEvent;
        public delegate void MSResetEventArgs(object obj);
        public event MSResetEventArgs MSResetEvent;
        public delegate void WorkOrderBarcodePrintArgs(string WorkOrderNo);
        public event WorkOrderBarcodePrintArgs WorkOrderBarcodePrintEvent;

        /// <summary>线上称完、等待手工磅重量的批次</summary>
        public List<WorkOrderCompletionBarcodeModel> listWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();
        /// <summary>手工磅称完、等待线上完成的批次</summary>
        public List<WorkOrderCompletionBarcodeModel> listMSWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();
        /// <summary>手工磅计量队列, 队首为正在称量的批次</summary>
        public Queue<WorkBatch> QueueMSWorkBatchs = new Queue<WorkBatch>();
        public ObservableCollection<MS_WorkOrderNotify> listWorkOrderNotifys = new ObservableCollection<MS_WorkOrderNotify>();
        public ObservableCollection<MS_WorkOrderNotify> listMSWorkOrderNotifys = new ObservableCollection<MS_WorkOrderNotify>();

        /// <summary>当前工单的桶外料</summary>
        List<ManualPC.FormulaDetail> listOutBucketFormulas = new List<ManualPC.FormulaDetail>();

        /// <summary>GetWorkOrder: the current order's out-of-bucket materials, with their bounds (set value ± tolerance).</summary>
        void MSGetOutBucketFormulas(List<FormulaDetailModel> rows)
        {
            listOutBucketFormulas = rows.Where(r => systemSetting.MSBucket ? (r.ConduitNo ?? "").StartsWith("MT.") : string.IsNullOrEmpty(r.ConduitNo))
                .Select(r => new ManualPC.FormulaDetail { MaterialNO = r.MaterialNo, MaterialName = r.MaterialName, BucketNO = r.ConduitNo, SetValue = r.SetValue, Tolerance = r.Tolerance,
                    OverproofUp = r.SetValue + r.Tolerance, OverproofDown = r.SetValue - r.Tolerance }).ToList();
        }

        /// <summary>UpdateEndQueue: the batch entering the line takes its own copy of the order's out-of-bucket materials; type 3 weighs them now.</summary>
        void MSBatchIntoLine(WorkBatch queueWorkBatch)
        {
            queueWorkBatch.listOutBucketFormulas = listOutBucketFormulas.Select(f => new ManualPC.FormulaDetail { MaterialNO = f.MaterialNO, MaterialName = f.MaterialName,
                BucketNO = f.BucketNO, SetValue = f.SetValue, Tolerance = f.Tolerance, OverproofUp = f.OverproofUp, OverproofDown = f.OverproofDown }).ToList();
            if (systemSetting.OnLineManualScaleType == OnLineManualScaleType.BatchStartMetering && queueWorkBatch.listOutBucketFormulas.Count > 0)
            {
                QueueMSWorkBatchs.Enqueue(queueWorkBatch);
                MSScaleMetering();
            }
        }

        /// <summary>
        /// AddWeighingRecord: the line has finished a batch. false when the manual scale has no share in it (the line
        /// saves and prints alone); else the in-bucket records are saved, and the batch either meets the manual weights
        /// already waiting or waits for them (type 2 queues it for the manual scale now).
        /// </summary>
        bool MSAutoScaleBatchComplete(WorkOrderCompletionBarcodeModel model, WorkBatch batch)
        {
            if (systemSetting.OnLineManualScaleType < OnLineManualScaleType.BatchCompleteMetering || batch == null || batch.listOutBucketFormulas == null || batch.listOutBucketFormulas.Count == 0)
                return false;
            try
            {
                b_WeighingRecord.AddWeighingRecord(model, false);
                // the oldest waiting manual result of the same order, lowest batch first
                var msModel = listMSWorkOrderCompletionBarcodeModels.Where(w => w.WorkOrderNo == model.WorkOrderNo).OrderBy(o => o.Batch).FirstOrDefault();
                if (msModel != null)
                {
                    model.listOutsideWeighingRecordModels = msModel.listOutsideWeighingRecordModels.Where(r => r.WeighingValue > 0).Select(r => new WeighingRecordModel { Batch = model.Batch,
                        MaterialNo = r.MaterialNo, MaterialName = r.MaterialName, ChannelNo = r.ChannelNo, ChannelNo_Sort = r.ChannelNo_Sort, SetValue = r.SetValue, WeighingValue = r.WeighingValue }).ToList();
                    MSBatchDone(model, batch);
                    listMSWorkOrderCompletionBarcodeModels.Remove(msModel);
                    listMSWorkOrderNotifys.Remove(listMSWorkOrderNotifys.FirstOrDefault(w => w.WorkOrderNo == msModel.WorkOrderNo && w.Batch == msModel.Batch));
                }
                else
                {
                    listWorkOrderCompletionBarcodeModels.Add(model);
                    listWorkOrderNotifys.Add(new MS_WorkOrderNotify { WorkOrderNo = model.WorkOrderNo, Batch = model.Batch });
                    // type 3 queued the batch when it entered the line
                    if (systemSetting.OnLineManualScaleType == OnLineManualScaleType.BatchCompleteMetering && batch.isWeighing)
                    {
                        QueueMSWorkBatchs.Enqueue(batch);
                        doMSWorkOrderBatchChangeEvent();
                        MSScaleMetering();
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.MSScale);
            }
            return true;
        }

        /// <summary>Both halves are in: label, the outside records, and the order state by the line's own rule (AddWeighingRecord).</summary>
        void MSBatchDone(WorkOrderCompletionBarcodeModel model, WorkBatch batch)
        {
            PrintBarcode(model);
            // the in-bucket records are saved already: only the outside ones are written now
            model.listWeighingRecordModels = new List<WeighingRecordModel>();
            b_WeighingRecord.AddWeighingRecord(model, true);
            if (batch.FinishBatch <= batch.CurrentBatch)
                UpdateWorkOrderState(batch.WorkOrderNo, batch.isComplete ? 3 : (batch.FinishBatch >= batch.Batch ? 3 : 1));
        }

        /// <summary>
        /// Sends the head of the manual queue to the manual scale (order details, then the start on a worker thread),
        /// unless it is already being weighed.
        /// </summary>
        void MSScaleMetering()
        {
            if (QueueMSWorkBatchs.Count == 0)
                return;
            WorkBatch w = QueueMSWorkBatchs.Peek();
            if (w.listOutBucketFormulas == null || w.listOutBucketFormulas.Count == 0 || w.listOutBucketFormulas.Any(m => m.MaterialMeteringState == ManualPC.MaterialMeteringStateEnum.Metering))
                return;
            w.listOutBucketFormulas.ForEach(m => m.MaterialMeteringState = ManualPC.MaterialMeteringStateEnum.Metering);
            ManualPC.WorkOrderModel wom = new ManualPC.WorkOrderModel { WorkOrderNo = w.WorkOrderNo, FormulaNo = w.FormulaNo, Batch = w.Batch, CurrentBatch = w.CurrentBatch };
            foreach (var m in w.listOutBucketFormulas)
            {
                // the manual scale takes the product number as the formula
                wom.listFormulaDetails.Add(new ManualPC.FormulaDetail { WorkOrderNo = w.WorkOrderNo, FormulaNo = w.ProductNo, Batch = w.Batch, CurrentBatch = w.CurrentBatch, MaterialNO = m.MaterialNO,
                    MaterialName = m.MaterialName, BucketNO = m.BucketNO, SetValue = m.SetValue, Tolerance = m.Tolerance, OverproofUp = m.OverproofUp, OverproofDown = m.OverproofDown });
            }
            if (MSGetWorkOrderDetailEvent != null) MSGetWorkOrderDetailEvent(wom);
            System.Threading.ThreadPool.QueueUserWorkItem(o => { if (MSStartWeighingEvent != null) MSStartWeighingEvent(); });
        }

        /// <summary>
        /// The manual scale has weighed the head of its queue (results come in queue order). The batch meets the line's
        /// half if that is waiting, else its result waits; then the next queued batch is started.
        /// </summary>
        public void MSScaleBatchComplete(ManualPC.WorkOrderModel wom)
        {
            try
            {
                WorkBatch msBatch = QueueMSWorkBatchs.Dequeue();
                if (!string.IsNullOrWhiteSpace(msBatch.WorkOrderNo))
                {
                    var lineModel = listWorkOrderCompletionBarcodeModels.Where(w => w.WorkOrderNo == msBatch.WorkOrderNo).OrderBy(o => o.Batch).FirstOrDefault();
                    if (lineModel != null)
                    {
                        lineModel.listOutsideWeighingRecordModels = wom.listFormulaDetails.Where(f => f.WeighingValue > 0).Select(f => new WeighingRecordModel { Batch = lineModel.Batch,
                            MaterialNo = f.MaterialNO, MaterialName = f.MaterialName, ChannelNo = "", SetValue = f.SetValue, WeighingValue = f.WeighingValue }).ToList();
                        MSBatchDone(lineModel, msBatch);
                        doMSWorkOrderBatchChangeEvent();
                        listWorkOrderCompletionBarcodeModels.Remove(lineModel);
                        listWorkOrderNotifys.Remove(listWorkOrderNotifys.FirstOrDefault(w => w.WorkOrderNo == lineModel.WorkOrderNo && w.Batch == lineModel.Batch));
                    }
                    else
                    {
                        // every out-of-bucket material is kept, weighed or not
                        listMSWorkOrderCompletionBarcodeModels.Add(new WorkOrderCompletionBarcodeModel { WorkOrderNo = msBatch.WorkOrderNo, ProductNo = msBatch.ProductNo, Batch = msBatch.CurrentBatch,
                            listWeighingRecordModels = new List<WeighingRecordModel>(),
                            listOutsideWeighingRecordModels = msBatch.listOutBucketFormulas.Select(f => new WeighingRecordModel { Batch = msBatch.CurrentBatch, MaterialNo = f.MaterialNO,
                                MaterialName = f.MaterialName, ChannelNo = f.BucketNO, SetValue = f.SetValue,
                                WeighingValue = wom.listFormulaDetails.Where(d => d.MaterialNO == f.MaterialNO).Select(d => d.WeighingValue).LastOrDefault() }).ToList() });
                        listMSWorkOrderNotifys.Add(new MS_WorkOrderNotify { WorkOrderNo = msBatch.WorkOrderNo, Batch = msBatch.CurrentBatch });
                    }
                }
                MSScaleMetering();
                doMSWorkOrderBatchChangeEvent();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.MSScale);
            }
        }

        /// <summary>A completion label reprinted at the manual station: printed, and the batch's weight and barcode stored (the batch is then printed).</summary>
        public bool PrintCompleteBarcode(ManualPC.WorkOrderModel wom)
        {
            try
            {
                if (wom != null)
                {
                    PrintBarcode(new WorkOrderCompletionBarcodeModel { WorkOrderNo = wom.WorkOrderNo, Batch = wom.CurrentBatch, ProductNo = wom.ProductNo, Barcode = wom.Barcode,
                        listWeighingRecordModels = new List<WeighingRecordModel> { new WeighingRecordModel { WeighingValue = wom.WeighingValue } } });
                    b_WeighingRecord.UpdateCompletionBarcode(wom.WorkOrderNo, wom.CurrentBatch, wom.WeighingValue, wom.Barcode);
                }
                return true;
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.MSScale);
            }
            return false;
        }

        /// <summary>
        /// Before a start with the manual scale on: an order with completion labels not yet printed is offered to the
        /// operator (end it, print its labels at the manual station, or start weighing); the start waits for that choice.
        /// </summary>
        bool MSWorkOrderStartCheck()
        {
            if (systemSetting.OnLineManualScaleType < OnLineManualScaleType.BatchCompleteMetering)
                return true;
            bool isWOS = true;
            try
            {
                DataTable dt = b_WeighingRecord.GetPrintBarcodeWO("");
                if (dt != null && dt.Rows.Count > 0)
                {
                    string sWorkOrderNo = dt.Rows[0]["WorkOrderNo"].ToString();
                    bool isWorkOrderEnd = Convert.ToInt32(dt.Rows[0]["FinishBatchNum"].ToString()) >= Convert.ToInt32(dt.Rows[0]["TargetBatchNum"].ToString());
                    if (!string.IsNullOrWhiteSpace(sWorkOrderNo))
                    {
                        Application.Current.Dispatcher.Invoke(new Action(delegate
                        {
                            var msg = new ElmeRen.MicroScale.Business.CustomScale.OnLineMSMsg("ALARM", string.Format(Application.Current.FindResource("A0039").ToString(), sWorkOrderNo), false, isWorkOrderEnd);
                            msg.WorkOrderEndEvent += delegate
                            {
                                B_WorkOrder w1 = new B_WorkOrder();
                                if (w1.CanBeEndWorkOrder(sWorkOrderNo) == false)
                                    MessageBox.Show(Application.Current.FindResource("A0040").ToString());
                                else
                                {
                                    w1.EndWorkOrder(sWorkOrderNo);
                                    AutoScale.BLL.B_MainForm.RefreshWorkOrderList();
                                    if (WorkOrderBarcodePrintEvent != null) WorkOrderBarcodePrintEvent(sWorkOrderNo);
                                }
                            };
                            msg.WorkOrderStartEvent += delegate
                            {
                                if (GetWorkOrder())
                                {
                                    MState = SystemEnum.RunningState.Ready;
                                    ON_VO_SystemRun();
                                }
                            };
                            msg.WorkOrderPrintBarcodeEvent += delegate { if (WorkOrderBarcodePrintEvent != null) WorkOrderBarcodePrintEvent(sWorkOrderNo); };
                            msg.ShowDialog();
                        }));
                        isWOS = false;
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.MSScale);
                MessageBox.Show(ee.Message);
            }
            return isWOS;
        }

        void doMSWorkOrderBatchChangeEvent()
        {
            if (MSWorkOrderBatchChangeEvent != null) MSWorkOrderBatchChangeEvent();
        }

        void doMSResetEvent(object obj)
        {
            if (MSResetEvent != null) MSResetEvent(obj);
        }
    }
}
