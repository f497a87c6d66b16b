/*
 * Coordinates the automatic scale with a manual scale for batches that also need out-of-bucket
 * weighing. When the automatic scale finishes a batch, ONO_AutoSacleBatchComplete uses
 * IsOutsideWeighing to choose between the base handling and AutoSacleBatchComplete.
 * AutoSacleBatchComplete saves the in-bucket records and then either merges with a parked manual
 * completion or parks itself through AddMSScaleSchedulingModelsOut. Manual work enters the
 * QueueMSWorkBatchs queue, MSScaleMetering sends the head batch to the manual scale, and
 * MSScaleBatchComplete dequeues it, pairs or parks it, and starts the next head. The queue, both
 * completion lists, their notify lists and the arrLog buffer are shared state that these methods
 * read and change in turn. WorkOrderStartCheck holds back a normal start while an order is flagged
 * for barcode printing, and PrintCompleteBarcode reprints a barcode with a corrected weight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Threading;
using System.Windows;

using Common;
using AutoScale.Model;
using AutoScale.BLL;
using System.ComponentModel;
using AutoScale.BLL.Forms;

using Melvirix.MicroScale.Business.CustomModel;
using Melvirix.MicroScale.Business.CustomScale;
using Melvirix.MicroScale.Business.Common.SystemManage.SystemClass;
using Melvirix.MicroScale.Business.PropertyUI;
using AutoScale.Model.ManualPC;
using ManualPC = AutoScale.Model.ManualPC;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;
using MS_WorkOrderNotify = ElmeRen.MicroScale.Business.PropertyUI.MS_WorkOrderNotify;
using PrintBarcode = ElmeRen.MicroScale.Business.Common.SystemManage.PrintBarcode;
using SystemSetting = ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass.SystemSetting;
using WorkBatch = ElmeRen.MicroScale.Business.CustomModel.WorkBatch;
using MaterialMeteringStateEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum.MaterialMeteringStateEnum;
using OnLineMSMsg = ElmeRen.MicroScale.Business.CustomScale.OnLineMSMsg;
using App = AutoScale.App;

namespace Melvirix.MicroScale.Business.CustomMachine
{
    /// <summary>
    /// Pairs two halves of one work-order batch: the automatic scale's in-bucket record and the
    /// manual scale's out-of-bucket record. Whichever half finishes first is parked in its own
    /// completion list. The other half's handler then finds it by work order, merges both, prints
    /// and saves.
    /// </summary>
    public class OnLineScale : LogicALay
    {
        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the default style keyed to this type rather
        /// than the base type's.
        /// </summary>
        static OnLineScale()    //用到方法时会调用此静态构造函数           
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OnLineScale), new FrameworkPropertyMetadata(typeof(OnLineScale)));
        }

        /// <summary>
        /// Shared log buffer. Each method clears it, appends its steps and writes it out as one
        /// entry. A callee clears it again, so callers write their own entry before calling another
        /// logging method.
        /// </summary>
        private ArrayList arrLog = new ArrayList();

        /// <summary>
        /// The setting object goes to the base class. The methods below read OnLineManualScaleType
        /// through the inherited systemSetting, so that is where the manual-scale type used for
        /// queueing and pairing comes from.
        /// </summary>
        public OnLineScale(SystemSetting systemSetting)
            : base(systemSetting)
        {
            try
            {
            }
            catch (Exception ex)
            {
                // Every method here except the restart handler catches all exceptions and only
                // writes them to the error log. Callers never see a failure, and any work done
                // before the throw is kept.
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 系统重启（点击开始后）之手工磅服务做初始化处理使用 【必须执行】    03/01
        /// </summary>
        protected override void OnS_SystemRestartComplete()
        {
            // Runs on every restart, so the manual scale service is reset before any batch is
            // queued.
            doMSResetEvent(null);
        }

        /// <summary>
        /// 校正后需添加计量项进计量队列          03/11
        /// </summary>
        /// <param name="queueWorkBatch"></param>
        protected override void ONO_AddMSScaleSchedulingModelsIn(WorkBatch queueWorkBatch)
        {
            try
            {
                //在线模式添加手工磅计量列队
                AddMSScaleSchedulingModelsIn(queueWorkBatch);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 自动磅秤批次结束时的处理逻辑(不执行手工化瓶处理相关动作)   03/09
        /// </summary>
        protected override void ONO_AutoSacleBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch QueueWorkBatch)
        {
            try
            {
                // Sets the isOutsideWeighing field that the next line reads, so it has to run
                // first. If it throws, the field keeps the value from the previous batch.
                IsOutsideWeighing(QueueWorkBatch);
                //非桶外料 【驱动磅物料计算比较多嘀条件】
                if (!isOutsideWeighing)
                {
                    // Batches with no out-of-bucket material take the base handling. Nothing is
                    // parked or paired for them.
                    base.ONO_AutoSacleBatchComplete(workOrderCompletionBarcodeModel, QueueWorkBatch);
                }
                else
                {
                    //在线模式批次完成处理
                    AutoSacleBatchComplete(QueueWorkBatch, workOrderCompletionBarcodeModel);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 判断该计量项是否包含桶外料的计量                         03/09
        /// 
        /// T3                                                      20191219
        /// 修改判断逻辑,当为T2/T3时，判断条件则有变化
        /// </summary>
        /// <param name="scaleStart"></param>
        public void IsOutsideWeighing(WorkBatch scaleStart)
        {
            try
            {
                //不包含桶外料
                if (systemSetting.OnLineManualScaleType <= 1 || scaleStart.listOutBucketFormulas == null || scaleStart.listOutBucketFormulas.Count <= 0)
                {
                    // Type 0 or 1 always gives false, whatever formulas the batch has. For type 2
                    // or above, a null or empty out-of-bucket list also gives false.
                    isOutsideWeighing = false;
                }
                else if (systemSetting.OnLineManualScaleType >= 2 && scaleStart.listOutBucketFormulas != null && scaleStart.listOutBucketFormulas.Count > 0)
                {
                    // For example, type 2 with two out-of-bucket formulas gives true. The result
                    // is stored in the inherited isOutsideWeighing field rather than returned, so
                    // the caller reads that field after this call.
                    isOutsideWeighing = true;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 在线模式自动磅批次完成后处理                 03/12
        /// </summary>
        /// <param name="scaleStart"></param>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        public void AutoSacleBatchComplete(WorkBatch scaleStart, WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // The in-bucket records are saved with the false flag before any pairing. They are
                // therefore stored whether or not the manual half has arrived, and the later save
                // with true only has to carry the out-of-bucket records.
                arrLog.Clear();
                arrLog.Add(string.Format("AutoSacleBatchComplete(); 工单：[{0}],批次：[{1}] 出桶", 
                    workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch));
                //保存桶内料称量记录
                b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel, false);
                AddWorkOrderPercent(scaleStart);
                arrLog.Add("保存桶内料称量记录");
                //判断此工单对应手工磅完工列表，有完工批次
                if (listMSWorkOrderCompletionBarcodeModels != null && listMSWorkOrderCompletionBarcodeModels.Count > 0)
                {
                    //取工单对应手工磅完工条码的完工批次
                    WorkOrderCompletionBarcodeModel msWorkOrderCompletionBarcodeModel = listMSWorkOrderCompletionBarcodeModels.Where
                        (w => w.WorkOrderNo == workOrderCompletionBarcodeModel.WorkOrderNo).OrderBy(o => o.Batch).FirstOrDefault();
                    // The lookup just above takes the parked manual completion with the lowest
                    // batch number for this work order. With batches 2 and 3 parked, batch 2 is
                    // paired even when the auto batch is 3. A null result means no manual half for
                    // this order is waiting yet.
                    if (msWorkOrderCompletionBarcodeModel != null)
                    {
                        arrLog.Add("判断此工单对应手工磅完工列表，有完工批次");
                        //获取桶外料的计量参数
                        workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                        WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                        // Only entries with a weight above zero are copied; zero entries are
                        // dropped. Batch is overwritten with the auto-scale batch so both halves
                        // save under the same number.
                        foreach (WeighingRecordModel item in msWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels)
                        {
                            if (item.WeighingValue > 0)
                            {
                                //复制桶外料称量记录
                                weighingRecordModel = new WeighingRecordModel();
                                weighingRecordModel.Batch = workOrderCompletionBarcodeModel.Batch;
                                weighingRecordModel.MaterialNo = item.MaterialNo;
                                weighingRecordModel.MaterialName = item.MaterialName;
                                weighingRecordModel.ChannelNo = item.ChannelNo;
                                weighingRecordModel.SetValue = item.SetValue;
                                weighingRecordModel.WeighingValue = item.WeighingValue;
                                weighingRecordModel.IsError = 0;
                                weighingRecordModel.ChannelNo_Sort = item.ChannelNo_Sort;  //201801  插入排序码
                                workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(weighingRecordModel);
                            }
                        }

                        //实际总重
                        double TotalActualValue = 0;
                        // Both sums are multiplied by 1000. For example, in-bucket 1.2 plus
                        // out-of-bucket 0.3 gives 1500.
                        TotalActualValue = (double)((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue)) * 1000) +
                            (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ? workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.WeighingValue) * 1000 : 0);
                        //完工条码列印
                        PrintBarcode(workOrderCompletionBarcodeModel);
                        // The barcode has already been printed from the merged model while
                        // listWeighingRecordModels still held the in-bucket records, so it
                        // reflects both halves. The list is emptied only after this point.
                        arrLog.Add("完工条码列印");
                        //桶外料称量交易记录

                        workOrderCompletionBarcodeModel.listWeighingRecordModels.Clear();
                        // Clear acts on the existing list object, so anything else holding that
                        // list also sees it empty. The save with true then receives only the
                        // out-of-bucket records, because the in-bucket ones were saved on entry.
                        workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                        b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel, true);
                        arrLog.Add("插入桶外料称量记录");
                        //修改工单状态

                        if (scaleStart.Batch == scaleStart.CurrentBatch)
                        {
                            // The order is set to state 3 only when Batch equals CurrentBatch, for
                            // example both 5. Any earlier batch leaves the order state unchanged.
                            bool state = b_WorkOrder.UpdateWorkOrderState(scaleStart.WorkOrderNo, 3);
                            arrLog.Add("更新工单状态-3");
                        }

                        //删除列表中所有此工单的手工磅完工条码
                        listMSWorkOrderCompletionBarcodeModels.Remove(msWorkOrderCompletionBarcodeModel);
                        //删除前台界面列表
                        MS_WorkOrderNotify msWorkOrderNotify = listMSWorkOrderNotifys.Where(w => w.WorkOrderNo == scaleStart.WorkOrderNo && w.Batch == scaleStart.CurrentBatch).FirstOrDefault();
                        // Only the one paired manual completion is removed. Other parked
                        // completions for the same order stay for later batches. The notify entry
                        // is matched on the auto batch's CurrentBatch, so if none matches, null is
                        // what gets passed to Remove.
                        listMSWorkOrderNotifys.Remove(msWorkOrderNotify);
                        arrLog.Add("移除手工磅前台界面列表");
                        // This entry is written only when every pairing step above has completed.
                        // If one of them throws, these log lines are lost and only the exception
                        // reaches the error log.
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                    }
                    else
                    {
                        // The log is written before the call because AddMSScaleSchedulingModelsOut
                        // clears arrLog.
                        arrLog.Add("判断此工单对应手工磅完工列表，没有完工批次，添加在线手工磅计量队列");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                        //如果没有相同工单手工磅的完工条码则添加至添加工单自动称的完工条码、添加到客户端列表
                        AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);
                    }
                }
                else
                {
                    arrLog.Add("判断当前工单对应手工磅完工列表为空");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                    //如果没有相同工单手工磅的完工条码则添加至添加工单自动称的完工条码、添加到客户端列表
                    AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 在线模式添加手工磅计量列队      03/11
        /// </summary>
        /// <param name="queueWorkBatch"></param>
        public void AddMSScaleSchedulingModelsIn(WorkBatch queueWorkBatch)
        {
            try
            {

                // arrLog is cleared on entry because it is shared, and whatever a previous method
                // left in it would otherwise be written again with this entry.
                arrLog.Clear();
                arrLog.Add(string.Format("AddMSScaleSchedulingModelsIn(); 工单：[{0}],批次：[{1}]进桶",queueWorkBatch.WorkOrderNo,queueWorkBatch.CurrentBatch));

                // Type 3 queues the manual weighing when the batch goes into the bucket (here).
                // Type 2 queues it when the batch leaves the bucket
                // (AddMSScaleSchedulingModelsOut). Other types never queue.
                if (systemSetting.OnLineManualScaleType == 3) 
                {
                    //配方包含手工磅料
                    if (queueWorkBatch.listOutBucketFormulas != null && queueWorkBatch.listOutBucketFormulas.Count > 0)
                    {
                        // MSScaleMetering only acts on the head of the queue. A batch added behind
                        // one already weighing waits until MSScaleBatchComplete dequeues the head.
                        QueueMSWorkBatchs.Enqueue(queueWorkBatch);

                        arrLog.Add(string.Format("配方包含手工磅料，添加手工磅计量队列，并通知手工磅开始计量", queueWorkBatch.WorkOrderNo, queueWorkBatch.CurrentBatch));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);

                        //通知手工磅开始计量
                        MSScaleMetering();
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 在线模式添加手工磅计量列队         03/09
        /// </summary>
        /// <param name="scaleStart"></param>
        public void AddMSScaleSchedulingModelsOut(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch scaleStart)
        {
            try
            {
                // The auto half is parked for every manual-scale type, before the type check
                // below. MSScaleBatchComplete later finds it by work order number when the manual
                // half finishes.
                arrLog.Clear();
                arrLog.Add(string.Format("AddMSScaleSchedulingModelsOut(); 工单：[{0}],批次：[{1}] 出桶", workOrderCompletionBarcodeModel.WorkOrderNo,workOrderCompletionBarcodeModel.Batch));
                arrLog.Add("添加自动磅工单完工列表");
                //如果没有相同工单手工磅的完工条码则添加至添加工单自动称的完工条码
                listWorkOrderCompletionBarcodeModels.Add(workOrderCompletionBarcodeModel);
                //添加至界面列表dataGridNotifys
                listWorkOrderNotifys.Add(new MS_WorkOrderNotify()
                {
                    WorkOrderNo = workOrderCompletionBarcodeModel.WorkOrderNo,
                    Batch = workOrderCompletionBarcodeModel.Batch
                });

                //在线模式包含桶外料
                if (systemSetting.OnLineManualScaleType == 2)
                {
                    // With isWeighing false the completion stays parked but no manual weighing is
                    // queued for it.
                    if (scaleStart.isWeighing)
                    {
                        //配方包含手工磅料
                        if (scaleStart.listOutBucketFormulas != null && scaleStart.listOutBucketFormulas.Count > 0)
                        {
                            arrLog.Add("配方包含手工磅料，添加手工磅计量队列，并通知手工磅开始计量");
                            // The log is written before enqueueing because MSScaleMetering clears
                            // arrLog on entry.
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);

                            QueueMSWorkBatchs.Enqueue(scaleStart);
                            // Unlike the type 3 path in AddMSScaleSchedulingModelsIn, this path
                            // raises the batch-change event between enqueueing and starting the
                            // meter.
                            doMSWorkOrderBatchChangeEvent();

                            //通知手工磅开始计量
                            MSScaleMetering();
                        }
                        else
                        {
                            //无需通知手工磅开始计量
                            arrLog.Add("配方不包含手工磅料，不添加手工磅计量队列");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                        }
                    }
                    else
                    {
                        arrLog.Add("scaleStart.isWeighing =false ,不添加手工磅计量队列");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 开始手工称的批次称量   03/09
        /// </summary>
        private void MSScaleMetering()
        {
            try
            {
                // Only the head of QueueMSWorkBatchs is considered. Batches further back are
                // started later, when MSScaleBatchComplete removes the head and calls this method
                // again.
                arrLog.Clear();
                arrLog.Add("MSScaleMetering(); 通知手工磅计量");

                if (QueueMSWorkBatchs != null && QueueMSWorkBatchs.Count > 0)
                {
                    // Peeks without removing. The head stays queued while it is weighed and is
                    // dequeued only in MSScaleBatchComplete.
                    WorkBatch queueWorkBatch = QueueMSWorkBatchs.ElementAt(0);
                    //配方包含手工磅料
                    if (queueWorkBatch.listOutBucketFormulas != null && queueWorkBatch.listOutBucketFormulas.Count > 0
                        && queueWorkBatch.listOutBucketFormulas.OrderBy(ob => ob.MaterialNo).Where(w => w.MaterialMeteringState == MaterialMeteringStateEnum.Metering).Count() == 0
                        )    /*前台并不清理ListOutMaterialStateNotify,导致批次变化，此值始终无法改变,队列中无法添加手工磅计量数据。*/
                        {
                            //修改状态
                            queueWorkBatch.listOutBucketFormulas.ForEach(w => w.MaterialMeteringState = MaterialMeteringStateEnum.Metering);
                            // The guard above lets weighing start only when no out-of-bucket
                            // material of the head batch is already Metering. Setting every
                            // material to Metering here is what turns a second call for the same
                            // head into the else branch, so a batch is sent to the manual scale
                            // once.
                            arrLog.Add(string.Format("修改手工磅工单[{0}]，批次[{1}]，原料计量状态为Metering", queueWorkBatch.WorkOrderNo, queueWorkBatch.CurrentBatch));

                            // A new manual-scale order model is built from the head batch. The
                            // header carries the work order, formula and both batch counters,
                            // which the manual side reports back in MSScaleBatchComplete.
                            ManualPC.WorkOrderModel workOrderModel = new ManualPC.WorkOrderModel();
                            workOrderModel.WorkOrderNo = queueWorkBatch.WorkOrderNo;
                            workOrderModel.FormulaNo = queueWorkBatch.FormulaNo;
                            workOrderModel.Batch = queueWorkBatch.Batch;
                            workOrderModel.CurrentBatch = queueWorkBatch.CurrentBatch;

                            // listFormulaDetails is cleared rather than assigned, so this relies
                            // on the new model already holding a list when it is created.
                            workOrderModel.listFormulaDetails.Clear();
                            // One detail is made per out-of-bucket formula, copying the set value,
                            // tolerance and over-limit bounds. BucketNO comes from ConduitNo, and
                            // StartBatch comes from the formula's own CurrentBatch.
                            foreach (FormulaDetailModel item in queueWorkBatch.listOutBucketFormulas)
                            {
                                ManualPC.FormulaDetail manualPCWorkOrderBatch = new ManualPC.FormulaDetail();
                                manualPCWorkOrderBatch.WorkOrderNo = queueWorkBatch.WorkOrderNo;
                                manualPCWorkOrderBatch.FormulaNo = queueWorkBatch.ProductNo;
                                manualPCWorkOrderBatch.Batch = queueWorkBatch.Batch;
                                manualPCWorkOrderBatch.CurrentBatch = queueWorkBatch.CurrentBatch;
                                manualPCWorkOrderBatch.MaterialNO = item.MaterialNo;
                                manualPCWorkOrderBatch.MaterialName = item.MaterialName;
                                manualPCWorkOrderBatch.BucketNO = item.ConduitNo;
                                manualPCWorkOrderBatch.SetValue = item.SetValue;
                                manualPCWorkOrderBatch.OverproofUp = item.OverproofUp;
                                manualPCWorkOrderBatch.OverproofDown = item.OverproofDown;
                                manualPCWorkOrderBatch.StartBatch = item.CurrentBatch;
                                manualPCWorkOrderBatch.Tolerance = item.Tolerance;
                                workOrderModel.listFormulaDetails.Add(manualPCWorkOrderBatch);
                            }
                            // The order detail is handed over before the background start signal
                            // below. The manual scale therefore receives what to weigh before it
                            // is told to begin.
                            arrLog.Add("通知在线手工磅获取生产内容");
                            //通知手工磅获取生产内容
                            doGetWorkOrderDetailEvent(workOrderModel);

                            // Runs the start-weighing event on a background thread, so this method
                            // returns without waiting for it.
                            BackgroundWorker worker = null;
                            try
                            {
                                worker = new BackgroundWorker();
                                worker.DoWork += (object send, DoWorkEventArgs args) =>
                                {
                                    //继电器开启
                                    doMSStartWeighingEvent();
                                };
                                worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                                {
                                    //释放资源
                                    worker.Dispose();
                                };
                                // RunWorkerAsync returns at once and the start event runs on a
                                // thread-pool thread. It may still be running when this method
                                // writes its final log entry and returns.
                                worker.RunWorkerAsync();
                            }
                            finally
                            {
                                if (worker != null)
                                {
                                    worker.Dispose();
                                }
                            }
                            arrLog.Add("通知手工磅计量执行开始");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                        }
                        else
                        {
                            // This branch is also taken when the head's materials are already
                            // Metering, not only when the head has no out-of-bucket formulas. So a
                            // repeat call while weighing is in progress lands here.
                            arrLog.Add("磅秤称量第一个队列，不包含手工磅料，无法计量");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                        }
                    }

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 手工磅批次计量完成事件处理
        ///      在线模式包含桶外料    03/12
        /// </summary>
        /// <param name="wom"></param>
        protected override void MSScaleBatchComplete(ManualPC.WorkOrderModel wom)
        {
            try
            {
                // The shared buffer is cleared before logging, so each completion starts its own
                // entry. Methods called later in this handler clear it again and log separately.
                arrLog.Clear();
                arrLog.Add(string.Format("MSScaleBatchComplete();手工磅工单[{0}],批次[{1}],计量结束", wom.WorkOrderNo, wom.CurrentBatch));

                // Completion is paired with the queue head, not looked up by wom.WorkOrderNo. The
                // manual scale must finish batches in the order they were queued. On an empty
                // queue Dequeue throws; the error is logged and no next batch is triggered.
                WorkBatch msScaleStart = QueueMSWorkBatchs.Dequeue();
                // A blank work order number skips both pairing and parking. The dequeued batch is
                // dropped, but the code below still meters the next head and raises the
                // batch-change event.
                if (!String.IsNullOrWhiteSpace(msScaleStart.WorkOrderNo))
                {
                    //判断此工单对应自动称完工列表，有完工批次
                    if (listWorkOrderCompletionBarcodeModels != null && listWorkOrderCompletionBarcodeModels.Count > 0)
                    {
                        //取工单对应自动称完工条码的完工批次
                        WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = listWorkOrderCompletionBarcodeModels.Where
                            (w => w.WorkOrderNo == msScaleStart.WorkOrderNo).OrderBy(o => o.Batch).FirstOrDefault();

                        // The lookup takes the parked auto completion with the lowest batch for
                        // this order. Null means the automatic scale has not finished this order's
                        // batch yet, so the manual results are parked instead.
                        if (workOrderCompletionBarcodeModel != null)
                        {
                            #region 在线模式包含桶外料 03/12  获取桶外料的计量参数
                            // The parked auto model still holds its in-bucket records in
                            // listWeighingRecordModels from when it was parked. The barcode
                            // printed below therefore shows both halves together.
                            workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();                           
                            foreach (ManualPC.FormulaDetail item in wom.listFormulaDetails)
                            {
                                // Same merge as AutoSacleBatchComplete, but weights come from the
                                // manual-scale details. ChannelNo is left empty.
                                if (item.WeighingValue > 0)
                                {
                                    //复制桶外料称量记录
                                    weighingRecordModel = new WeighingRecordModel();
                                    weighingRecordModel.Batch = workOrderCompletionBarcodeModel.Batch;
                                    weighingRecordModel.MaterialNo = item.MaterialNO;
                                    weighingRecordModel.MaterialName = item.MaterialName;
                                    weighingRecordModel.ChannelNo = "";
                                    weighingRecordModel.SetValue = item.SetValue;
                                    weighingRecordModel.WeighingValue = item.WeighingValue;
                                    weighingRecordModel.IsError = 0;
                                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(weighingRecordModel);
                                }
                            }
                            //实际总重
                            double TotalActualValue = 0;
                            TotalActualValue = (double)((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue)) * 1000) +
                                (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ? workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.WeighingValue) * 1000 : 0);
                            //完工条码列印
                            PrintBarcode(workOrderCompletionBarcodeModel);
                            arrLog.Add("完工条码列印");
                            //桶外料称量交易记录
                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Clear();
                            workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                            // Only the out-of-bucket records go into this save, with the true
                            // flag. The in-bucket records were stored when AutoSacleBatchComplete
                            // first ran for this batch.
                            b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel, true);
                            arrLog.Add("插入桶外料称量记录");
                            //修改工单状态
                            if (msScaleStart.Batch == msScaleStart.CurrentBatch)
                            {
                                // The order is marked state 3 only when the dequeued batch's Batch
                                // equals its CurrentBatch. An earlier batch in the order leaves
                                // the state unchanged.
                                bool state = b_WorkOrder.UpdateWorkOrderState(msScaleStart.WorkOrderNo, 3);
                                arrLog.Add("更新工单状态-3");
                            }
                            #endregion

                            //显示当前批次
                            doMSWorkOrderBatchChangeEvent();

                            //删除列表中所有此工单的自动磅完工条码
                            listWorkOrderCompletionBarcodeModels.Remove(workOrderCompletionBarcodeModel);
                            //删除前台界面列表
                            MS_WorkOrderNotify msWorkOrderNotify = listWorkOrderNotifys.Where(w => w.WorkOrderNo == msScaleStart.WorkOrderNo && w.Batch == msScaleStart.CurrentBatch).FirstOrDefault();
                            // The auto half was listed under its completion's Batch, and this
                            // match uses msScaleStart.CurrentBatch, so the entry is found only
                            // when both carry the same number. The batch-change event is raised
                            // once here and again at the end of the method.
                            listWorkOrderNotifys.Remove(msWorkOrderNotify);
                            arrLog.Add("移除手工磅前台界面列表");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                        }
                        else
                        {
                            // No auto half for this order is parked yet. The manual results are
                            // parked so that AutoSacleBatchComplete can merge them when the
                            // automatic scale finishes.
                            arrLog.Add("自动磅秤完工列表中无当前手工磅对应的工单，添加手工磅完工列表");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                            //如果没有相同工单自动磅的完工条码则添加至手工完工条码
                            AddMSWorkOrderCompletionBarcodeModels(wom, msScaleStart);
                        }
                    }
                    else
                    {
                        arrLog.Add("自动磅秤完工列表为空，添加手工磅完工列表");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                        //自动磅无计量信息，添加新完工条码
                        AddMSWorkOrderCompletionBarcodeModels(wom, msScaleStart);
                    }
                }
                else
                {
                    // Clearing here drops the entry line logged on entry to this method, so this
                    // log entry holds only the null-order message.
                    arrLog.Clear();
                    arrLog.Add("手工磅批次计量结束后,计量项工单号=null");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                }

                //发送触发计量信息
                if (QueueMSWorkBatchs != null && QueueMSWorkBatchs.Count > 0)
                {
                    // The next head is started only after the finished batch has been dequeued.
                    // Because of the Metering guard in MSScaleMetering, this call is what starts a
                    // batch that was waiting behind the previous head.
                    MSScaleMetering();
                }
                // Raised on every path, including when the dequeued item had no work order number.
                doMSWorkOrderBatchChangeEvent();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 修改完工条码重量(UI调用)      03/12
        /// </summary>
        /// <returns></returns>
        protected override bool PrintCompleteBarcode(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // Any other object type throws here; the error is logged and false is
                    // returned. A null obj still returns true.
                    ManualPC.WorkOrderModel wom = (ManualPC.WorkOrderModel)obj;
                    // A fresh completion model is built from the order the UI passes in. The
                    // parked completion lists are neither read nor changed by a reprint.
                    WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                    workOrderCompletionBarcodeModel.WorkOrderNo = wom.WorkOrderNo;
                    // The batch printed and updated is the order's CurrentBatch, the same value
                    // later passed to UpdateCompletionBarcode.
                    workOrderCompletionBarcodeModel.Batch = wom.CurrentBatch;
                    workOrderCompletionBarcodeModel.ProductNo = wom.ProductNo;
                    workOrderCompletionBarcodeModel.Barcode = wom.Barcode;
                    // The reprint carries a single record holding wom.WeighingValue, so the
                    // barcode shows that one weight rather than per-material records.
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                    WeighingRecordModel WeighingRecordModel = new WeighingRecordModel();

                    WeighingRecordModel.WeighingValue = wom.WeighingValue;
                    workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(WeighingRecordModel);

                    //重新打印
                    PrintBarcode(workOrderCompletionBarcodeModel);
                    // arrLog is cleared before each step, so the reprint and the database update
                    // are logged as two separate entries.
                    arrLog.Clear();
                    arrLog.Add("列印正确条码完成");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);

                    //修改打印状态
                    b_WeighingRecord.UpdateCompletionBarcode(wom.WorkOrderNo, wom.CurrentBatch, wom.WeighingValue, wom.Barcode);
                    // The weight and print-state update runs after the print. If printing throws,
                    // the update is skipped and false is returned.
                    arrLog.Clear();
                    arrLog.Add("更新完工批次重量和打印状态完成");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("WorkOrderModel 为空");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
                }
                return true;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
            // Reached only from the catch, so false always means an exception was logged.
            return false;
        }
  
        /// <summary>
        /// 添加手工磅工单完工列表          03/12
        /// </summary>
        /// <param name="wom"></param>
        /// <param name="msScaleStart"></param>
        private void AddMSWorkOrderCompletionBarcodeModels(ManualPC.WorkOrderModel wom, WorkBatch msScaleStart)
        {
            try
            {
                //复制实际值数据
                    foreach (ManualPC.FormulaDetail mItem in wom.listFormulaDetails)        // 同名物料实际值累计
                    {
                            // Each matching formula's ActualValue is assigned, not added to. If
                            // the manual details list one material twice, for example A at 1.5 and
                            // then A at 0.5, ActualValue ends at 0.5. These values are written
                            // into the dequeued batch's own formulas.
                            foreach (FormulaDetailModel tItem in msScaleStart.listOutBucketFormulas)
                            {
                                if (mItem.MaterialNO == tItem.MaterialNo)
                                {
                                    tItem.ActualValue = mItem.WeighingValue;
                                }
                            }
                    }

                //扫到以后发给客户端就要删除节剩余数据的  所以MS列表无数据
                //首先添加完工条码列表
                WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();    // 桶外料
                workOrderCompletionBarcodeModel.ProductNo = msScaleStart.ProductNo;
                workOrderCompletionBarcodeModel.WorkOrderNo = msScaleStart.WorkOrderNo;
                // Batch is taken from the manual batch's CurrentBatch. When AutoSacleBatchComplete
                // later merges these records, it overwrites their batch with its own, so pairing
                // depends on the work order number only.
                workOrderCompletionBarcodeModel.Batch = msScaleStart.CurrentBatch;
                
                //添加桶外料
                WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                // Every out-of-bucket material is recorded, zero weights included. The merge
                // paths, by contrast, drop entries whose weight is not above zero.
                if (msScaleStart.listOutBucketFormulas != null)
                {
                    weighingRecordModel = new WeighingRecordModel();

                    // 桶外料物料迭代
                    foreach (FormulaDetailModel item in msScaleStart.listOutBucketFormulas)
                    {
                        weighingRecordModel = new WeighingRecordModel();
                        weighingRecordModel.Batch = msScaleStart.CurrentBatch;
                        weighingRecordModel.MaterialNo = item.MaterialNo;
                        weighingRecordModel.MaterialName = item.MaterialName;
                        // This parked record takes ChannelNo from ConduitNo. When it is merged in
                        // AutoSacleBatchComplete, the channel is copied across as it stands here.
                        weighingRecordModel.ChannelNo = item.ConduitNo;
                        weighingRecordModel.SetValue = item.SetValue;
                        // The weight is the ActualValue set by the matching loop above. A formula
                        // with no matching manual detail keeps whatever ActualValue it already
                        // had.
                        weighingRecordModel.WeighingValue = item.ActualValue;       // 出桶出桶物料实际值
                        weighingRecordModel.IsError = 0;
                        workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(weighingRecordModel);
                    }
                }

                //添加桶内料称量交易记录
                listMSWorkOrderCompletionBarcodeModels.Add(workOrderCompletionBarcodeModel);
                //添加界面列表
                listMSWorkOrderNotifys.Add(new MS_WorkOrderNotify() { WorkOrderNo = msScaleStart.WorkOrderNo, Batch = msScaleStart.CurrentBatch });
                // Logged once the manual half is parked. The text is the same whichever of the two
                // branches in MSScaleBatchComplete led here.
                arrLog.Clear();
                arrLog.Add("手工磅批次计量结束后,微磅完工列表无数据");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OnLineMicroScale, MSStationName);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        

        /// <summary>
        /// 开始条件判断   03/12
        /// </summary>
        /// <returns></returns>
        protected override bool WorkOrderStartCheck()
        {
            // ret starts true. A null or empty table, or a blank order number, lets the normal
            // start go ahead.
            bool ret = true;
            try
            {
                OnLineMSMsg msg = null;
                string strMsg = string.Empty;
                string sWorkOrderNo = string.Empty;
                // Only the first returned row is checked; other orders awaiting printing are not
                // reported on this pass.
                DataTable dt = b_WeighingRecord.GetPrintBarcodeWO("");

                if (dt != null && dt.Rows.Count > 0)
                {
                    // The order number and batch counts come from the first returned row only.
                    sWorkOrderNo = dt.Rows[0]["WorkOrderNo"].ToString();
                    // A non-numeric batch count throws before the dialog opens. The error is shown
                    // and ret stays true, so the start check passes.
                    int TargetBatchNum = Convert.ToInt32(dt.Rows[0]["TargetBatchNum"].ToString());		//20130725 修改读取值与比较值的判断  
                    int FinishBatchNum = Convert.ToInt32(dt.Rows[0]["FinishBatchNum"].ToString());
                    // For example, 10 finished of a target of 10 gives true, which is passed to
                    // the dialog as the end-of-order flag.
                    bool isWorkOrderEnd = FinishBatchNum >= TargetBatchNum ? true : false;
                    // With a blank order number no dialog is shown and the start check passes.
                    if (!string.IsNullOrWhiteSpace(sWorkOrderNo))
                    {
                        // Invoke waits for the UI thread, and ShowDialog is modal. This method
                        // therefore returns only after the user has closed the dialog, and the
                        // handlers below run on the UI thread.
                        App.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            // A0039 and A0040 are resource keys looked up in the application
                            // resources. The first one is formatted with the order number, and
                            // isWorkOrderEnd is passed into the dialog.
                            msg = new OnLineMSMsg("ALARM", string.Format(App.Current.FindResource("A0039").ToString(), sWorkOrderNo), false, isWorkOrderEnd);
                            msg.WorkOrderEndEvent += () =>
                            {
                                //完工
                                B_WorkOrder wo = new B_WorkOrder();

                                // When the order cannot be ended, only the message is shown. The
                                // list refresh and barcode print below are skipped.
                                if (!wo.CanBeEndWorkOrder(sWorkOrderNo))
                                {
                                    strMsg = App.Current.FindResource("A0040").ToString();
                                    MessageBox.Show(strMsg);
                                    return;
                                }

                                wo.EndWorkOrder(sWorkOrderNo);

                                B_MainForm.RefreshWorkOrderList();
                                doWorkOrderBarcodePrintEvent(sWorkOrderNo);
                            };
                            //开始
                            msg.WorkOrderStartEvent += () =>
                            {
                                //启动工单
                                if (GetWorkOrder())
                                {
                                    // OnS_SystemRun is called only if GetWorkOrder returns true.
                                    // This happens from inside the dialog while
                                    // WorkOrderStartCheck is still waiting in Invoke, and
                                    // WorkOrderStartCheck still returns false afterwards.
                                    OnS_SystemRun();
                                }
                            };
                            //列印标签
                            msg.WorkOrderPrintBarcodeEvent += () =>
                            {
                                // Printing the order's barcode here neither ends nor starts the
                                // order. The dialog's outcome still leaves ret false.
                                doWorkOrderBarcodePrintEvent(sWorkOrderNo);
                            };
                            // The three handlers above are attached before ShowDialog, so each one
                            // is in place for any button the user can press while the dialog is
                            // modal.
                            msg.ShowDialog();
                        }));
                        // Any flagged order blocks the normal start, whichever dialog button was
                        // chosen.
                        ret = false;
                    }

                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
                // Unlike the other methods here, this catch both logs the error and shows it to
                // the user. ret keeps whatever value it had when the exception occurred.
                MessageBox.Show(ex.Message);
            }
            return ret;
        }
    }
}
