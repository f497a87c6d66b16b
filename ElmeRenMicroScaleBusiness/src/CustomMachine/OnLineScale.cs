/*
 * Coordinates an automatic scale with an online manual scale that weighs a batch's out-of-bucket
 * materials, so each batch's completion barcode and weighing records hold both results. Batches
 * that need the manual scale go into QueueMSWorkBatchs, either when feeding ends
 * (OnLineManualScaleType 3) or when the automatic batch completes (type 2), and MSScaleMetering
 * hands the queue head to the manual scale. Whichever side finishes a batch first parks a
 * completion model in its own list: listWorkOrderCompletionBarcodeModels for the automatic side,
 * listMSWorkOrderCompletionBarcodeModels for the manual side. The side that finishes second finds
 * that entry by work order number, then merges, prints, records and removes it.
 * MSScaleBatchComplete dequeues the finished head and starts the next queued batch, and
 * WorkOrderStartCheck stops a new start while the database still returns a work order to be
 * printed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.PropertyUI;
using ElmeRen.MicroScale.Business.CustomModel;
using AutoScale.BLL;
using AutoScale.Model;
using AutoScale.Model.ManualPC;
using Common;
using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.CustomScale;
using AutoScale.BLL.Forms;
using WorkOrderModel = AutoScale.Model.ManualPC.WorkOrderModel;
using MaterialMeteringStateEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum.MaterialMeteringStateEnum;

namespace ElmeRen.MicroScale.Business.CustomMachine
{
    /// <summary>
    /// 此类为磅秤逻辑
    /// </summary>
    public class OnLineScale : LogicALay
    {
        /// <summary>配方下载中(the manual-scale start waits while it is true; no file shows who sets it)</summary>
        protected bool isDownload;

        /// <summary>
        /// Registers OnLineScale as its own default style key, so WPF looks up a style keyed to
        /// this type rather than the base type's.
        /// </summary>
        static OnLineScale()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OnLineScale), new FrameworkPropertyMetadata(typeof(OnLineScale)));
        }

        #region 本地变量及属性

        /// <summary>
        /// Single log buffer shared by all methods here. Most of them call Clear before adding
        /// lines, so a caller writes its lines out before calling another method that would wipe
        /// them.
        /// </summary>
        ArrayList arrLog = new ArrayList();

        #endregion

        /// <summary>
        /// All settings go to the base class, and this class adds no setup of its own.
        /// </summary>
        public OnLineScale(SystemSetting systemSetting, ElmeRen.MicroScale.Business.Common.SystemManage.InertiaSetting InertiaSetting)
            : base(systemSetting, InertiaSetting)
        {

            try
            {
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        #region 自定义源码区

        protected override void OnS_SystemRestartComplete()
        {
            // Passes null as the argument of the manual-scale reset event once the base reports
            // that the restart is complete.
            doMSResetEvent(null);
        }

        /// <summary>
        /// 8、（输入）上料结束，完成磅之前各项工作处理
        /// </summary>
        protected override void ONO_AddMSScaleSchedulingModelsIn(WorkBatch queueWorkBatch)
        {
            try
            {
                // Only OnLineManualScaleType 3 acts at this point, queueing the batch for the
                // manual scale as soon as feeding ends.
                AddMSScaleSchedulingModelsIn(queueWorkBatch);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        /// <summary>
        /// 15、（输出1）当前磅完成对应的工单报完工处理，调用winform方法
        /// （输出2）当前工单批次所有计量完成
        /// </summary>
        protected override void ONO_AutoSacleBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch QueueWorkBatch)
        {
            try
            {
                // Must run first, because it sets the inherited isOutsideWeighing flag that the
                // next line reads.
                IsOutsideWeighing(QueueWorkBatch);
                if (isOutsideWeighing == false)
                {
                    // Batches with no manual-scale materials, or a type of 1 or less, keep the
                    // base completion handling.
                    base.ONO_AutoSacleBatchComplete(workOrderCompletionBarcodeModel, QueueWorkBatch);
                }
                else//扩展
                {
                    // Batches with out-of-bucket materials go through the pairing logic below
                    // instead of the base handling.
                    AutoSacleBatchComplete(QueueWorkBatch, workOrderCompletionBarcodeModel);//扩展出桶处理
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        /// <summary>
        /// 判断是否需要协同计量
        /// </summary>
        public void IsOutsideWeighing(WorkBatch scaleStart)
        {
            try
            {
                // Example: a type of 1 gives false whatever the formulas are. A type of 2 with
                // three out-bucket formula lines gives true. A type of 2 with a null or empty list
                // gives false. The first test short-circuits, so a type of 1 or less never reads
                // scaleStart.
                if (systemSetting.OnLineManualScaleType <= 1 || (scaleStart.listOutBucketFormulas == null
                || scaleStart.listOutBucketFormulas.Count <= 0))
                    isOutsideWeighing = false;
                else if (systemSetting.OnLineManualScaleType >= 2 && (scaleStart.listOutBucketFormulas != null
                && scaleStart.listOutBucketFormulas.Count > 0))
                    isOutsideWeighing = true;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        /// <summary>
        /// 15、（输出1）当前磅完成对应的工单报完工处理，调用winform方法
        /// （输出2）当前工单批次所有计量完成
        /// </summary>
        public void AutoSacleBatchComplete(WorkBatch scaleStart, WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // Resets the shared buffer for this batch's log entry.
                arrLog.Clear();
                arrLog.Add(string.Format("AutoSacleBatchComplete(); 工单：[{0}],批次：[{1}] 出桶", workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch));

                // The false argument here and the true argument later separate the two saves,
                // which the log lines mark as the in-bucket save and the out-of-bucket save.
                b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel, false);
                AddWorkOrderPercent(scaleStart);//按比例计算
                arrLog.Add("保存桶内料称量记录");

                // Looks for a batch the manual scale already finished and parked for this work
                // order. With no such batch, the automatic result is parked instead to wait for
                // the manual scale.
                if (listMSWorkOrderCompletionBarcodeModels != null && listMSWorkOrderCompletionBarcodeModels.Count > 0)
                {
                    // Matching uses only the work order number, and the lowest batch is taken.
                    // Example: if batches 2 and 3 of the same work order are parked, this
                    // automatic completion pairs with batch 2.
                    var modelW = listMSWorkOrderCompletionBarcodeModels.Where(w => w.WorkOrderNo == workOrderCompletionBarcodeModel.WorkOrderNo).OrderBy(o => o.Batch).FirstOrDefault();

                    if (modelW != null)
                    {
                        arrLog.Add("判断此工单对应手工磅完工列表，有完工批次");
                        // Any outside records already on the automatic model are replaced by the
                        // manual results copied below.
                        workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                        WeighingRecordModel WeighingRecordModelModel = new WeighingRecordModel();
                        foreach (WeighingRecordModel item in modelW.listOutsideWeighingRecordModels)
                        {
                            // Lines the manual scale left at zero or below are dropped and produce
                            // no record.
                            if (item.WeighingValue > 0)
                            {
                                WeighingRecordModelModel = new WeighingRecordModel();

                                // The batch number comes from the automatic model, not the parked
                                // manual model, so both halves are recorded under one batch.
                                WeighingRecordModelModel.Batch = workOrderCompletionBarcodeModel.Batch;
                                WeighingRecordModelModel.MaterialNo = item.MaterialNo;
                                WeighingRecordModelModel.MaterialName = item.MaterialName;
                                WeighingRecordModelModel.ChannelNo = item.ChannelNo;
                                WeighingRecordModelModel.SetValue = item.SetValue;
                                WeighingRecordModelModel.WeighingValue = item.WeighingValue;
                                WeighingRecordModelModel.IsError = 0;
                                WeighingRecordModelModel.ChannelNo_Sort = item.ChannelNo_Sort;
                                workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(WeighingRecordModelModel);
                            }
                        }

                        double WeighingValue = 0;
                        WeighingValue = (double)((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue)) * 1000) + (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ? workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.WeighingValue) * 1000 : 0);

                        // Printing happens while both the in-bucket and the outside lists are
                        // still filled, so the barcode call sees the combined batch.
                        PrintBarcode(workOrderCompletionBarcodeModel);
                        arrLog.Add("完工条码列印");
                        // The in-bucket list is emptied before the second save, so that call
                        // receives only the outside records. The in-bucket ones were already saved
                        // by the earlier call.
                        workOrderCompletionBarcodeModel.listWeighingRecordModels.Clear();
                        workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                        b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel, true);
                        arrLog.Add("插入桶外料称量记录");
                        // The work order is closed only when Batch equals CurrentBatch. It then
                        // gets state 3 if isComplete is set, otherwise 1.
                        if (scaleStart.Batch == scaleStart.CurrentBatch)//生产完成工单
                        {
                            UpdateWorkOrderState(scaleStart.WorkOrderNo, scaleStart.isComplete ? 3 : 1);
                            arrLog.Add("更新工单状态-3");
                        }

                        // Removes the paired manual entry and its notify row. If no notify row
                        // matches, Remove receives null, finds nothing and leaves the list
                        // unchanged.
                        listMSWorkOrderCompletionBarcodeModels.Remove(modelW);
                        var mS_WorkOrderNotify = listMSWorkOrderNotifys.Where(w => w.WorkOrderNo == scaleStart.WorkOrderNo && w.Batch == scaleStart.CurrentBatch).FirstOrDefault();
                        listMSWorkOrderNotifys.Remove(mS_WorkOrderNotify);
                        arrLog.Add("移除手工磅前台界面列表");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                    }
                    else
                    {
                        // The log is written before the call, because
                        // AddMSScaleSchedulingModelsOut clears the shared buffer.
                        arrLog.Add("判断此工单对应手工磅完工列表，没有完工批次，添加在线手工磅计量队列");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                        AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);
                    }
                }
                else
                {
                    arrLog.Add("判断当前工单对应手工磅完工列表为空");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                    AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        public void AddMSScaleSchedulingModelsIn(WorkBatch queueWorkBatch)
        {
            try
            {
                arrLog.Clear();
                arrLog.Add(string.Format("AddMSScaleSchedulingModelsIn(); 工单：[{0}],批次：[{1}]进桶", queueWorkBatch.WorkOrderNo, queueWorkBatch.CurrentBatch));

                // Only type 3 queues at feed end. Type 2 queues later, in
                // AddMSScaleSchedulingModelsOut.
                if (systemSetting.OnLineManualScaleType == 3)
                {
                    if (queueWorkBatch.listOutBucketFormulas != null && queueWorkBatch.listOutBucketFormulas.Count > 0)
                    {
                        // The batch joins the back of the queue. MSScaleMetering starts it only if
                        // it is at the head and nothing there is already being weighed; otherwise
                        // it waits for MSScaleBatchComplete.
                        QueueMSWorkBatchs.Enqueue(queueWorkBatch);
                        arrLog.Add(string.Format("配方包含手工磅料，添加手工磅计量队列，并通知手工磅开始计量", queueWorkBatch.WorkOrderNo, queueWorkBatch.CurrentBatch));
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);

                        MSScaleMetering();
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        public void AddMSScaleSchedulingModelsOut(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch scaleStart)
        {
            try
            {
                arrLog.Clear();
                arrLog.Add(string.Format("AddMSScaleSchedulingModelsOut(); 工单：[{0}],批次：[{1}] 出桶", workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch));
                arrLog.Add("添加自动磅工单完工列表");
                // Parks the automatic result with its notify row until the manual scale reports
                // the same work order in MSScaleBatchComplete.
                listWorkOrderCompletionBarcodeModels.Add(workOrderCompletionBarcodeModel);
                listWorkOrderNotifys.Add(new MS_WorkOrderNotify { WorkOrderNo = workOrderCompletionBarcodeModel.WorkOrderNo, Batch = workOrderCompletionBarcodeModel.Batch });

                // Under type 3 the batch was already queued at feed end, so this method only parks
                // the result. Under type 2 it also queues the batch and starts the manual scale.
                if (systemSetting.OnLineManualScaleType == 2)
                {
                    if (scaleStart.isWeighing)
                    {
                        if (scaleStart.listOutBucketFormulas != null && scaleStart.listOutBucketFormulas.Count > 0)
                        {
                            arrLog.Add("配方包含手工磅料，添加手工磅计量队列，并通知手工磅开始计量");
                            // The log is flushed before queueing, because MSScaleMetering clears
                            // the shared buffer.
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                            QueueMSWorkBatchs.Enqueue(scaleStart);
                            // Raises the batch-change event so the bound grid shows the newly
                            // queued batch before weighing starts.
                            doMSWorkOrderBatchChangeEvent();  //(微磅手工磅模式中)获取微磅计量配方的工单号，批次，进行动态绑定到DataGridView控件中
                            MSScaleMetering();
                        }
                        else
                        {
                            arrLog.Add("配方不包含手工磅料，不添加手工磅计量队列");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                        }
                    }
                    else
                    {
                        arrLog.Add("scaleStart.isWeighing =false ,不添加手工磅计量队列");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        /// <summary>
        /// 通知手工磅计量
        /// </summary>
        private void MSScaleMetering()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("MSScaleMetering(); 通知手工磅计量");

                if (QueueMSWorkBatchs != null && QueueMSWorkBatchs.Count > 0)
                {
                    // ElementAt(0) reads the head without removing it. The head leaves the queue
                    // only through the Dequeue in MSScaleBatchComplete.
                    var w = QueueMSWorkBatchs.ElementAt(0);
                    // Guard against restarting a head that is already being weighed. Example: the
                    // first call finds no Metering line and starts it. A second call during
                    // weighing counts at least one Metering line and falls to the else branch, so
                    // later batches wait. The OrderBy does not change the count.
                    if (w.listOutBucketFormulas != null && w.listOutBucketFormulas.Count > 0 && w.listOutBucketFormulas.OrderBy(ob => ob.MaterialNo).Where(m => m.MaterialMeteringState == MaterialMeteringStateEnum.Metering).Count() == 0)
                    {
                        // Marks every out-bucket line of the head as Metering, which is the state
                        // the guard above tests on later calls.
                        w.listOutBucketFormulas.ForEach(w1 => w1.MaterialMeteringState = MaterialMeteringStateEnum.Metering);
                        arrLog.Add(string.Format("修改手工磅工单[{0}]，批次[{1}]，原料计量状态为Metering", w.WorkOrderNo, w.CurrentBatch));
                        // Copies the head batch and its out-bucket lines into the model that the
                        // manual scale receives.
                        WorkOrderModel w2 = new WorkOrderModel();
                        w2.WorkOrderNo = w.WorkOrderNo;
                        w2.FormulaNo = w.FormulaNo;
                        w2.Batch = w.Batch;
                        w2.CurrentBatch = w.CurrentBatch;
                        w2.listFormulaDetails.Clear();
                        foreach (var item in w.listOutBucketFormulas)
                        {
                            FormulaDetail f = new FormulaDetail();
                            f.WorkOrderNo = w.WorkOrderNo;
                            f.FormulaNo = w.ProductNo;
                            f.Batch = w.Batch;
                            f.CurrentBatch = w.CurrentBatch;
                            f.MaterialNO = item.MaterialNo;
                            f.MaterialName = item.MaterialName;
                            f.BucketNO = item.ConduitNo;
                            f.SetValue = item.SetValue;
                            f.OverproofUp = item.OverproofUp;
                            f.OverproofDown = item.OverproofDown;
                            f.StartBatch = item.CurrentBatch;
                            f.Tolerance = item.Tolerance;
                            w2.listFormulaDetails.Add(f);
                        }

                        arrLog.Add("通知在线手工磅获取生产内容");
                        // The manual scale gets the production content before the start-weighing
                        // event is raised.
                        doGetWorkOrderDetailEvent(w2);

                        // The start-weighing event runs on a BackgroundWorker thread.
                        // RunWorkerAsync returns at once, so the following log is written without
                        // waiting for weighing.
                        using (BackgroundWorker bw = new BackgroundWorker())
                        {
                            bw.DoWork += delegate(object send, DoWorkEventArgs args)
                            {
                                doMSStartWeighingEvent();
                            };
                            bw.RunWorkerCompleted += (send, args) =>
                            {
                                bw.Dispose();
                            };
                            bw.RunWorkerAsync();
                        }
                        arrLog.Add("通知手工磅计量执行开始");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                    }
                    else
                    {
                        // Reached when the head has no out-bucket lines or is already being
                        // weighed, and in both cases nothing starts.
                        arrLog.Add("磅秤称量第一个队列，不包含手工磅料，无法计量");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        /// <summary>
        /// 手工磅批次计量结束
        /// </summary>
        protected override void MSScaleBatchComplete(AutoScale.Model.ManualPC.WorkOrderModel wom)
        {
            try
            {
                arrLog.Clear();
                arrLog.Add(string.Format("MSScaleBatchComplete();手工磅工单[{0}],批次[{1}],计量结束", wom.WorkOrderNo, wom.CurrentBatch));
                // Assumes the queue head is the batch that the manual scale just reported. Dequeue
                // on an empty queue throws InvalidOperationException, which the catch below logs,
                // and then no pairing and no next start happen.
                WorkBatch msScaleStart = QueueMSWorkBatchs.Dequeue();
                // A blank work order number skips pairing, but the code still goes on to start the
                // next queued batch.
                if (string.IsNullOrWhiteSpace(msScaleStart.WorkOrderNo) == false)
                {
                    //判断桶外磅完工队列是否有此配方数据
                    if (listWorkOrderCompletionBarcodeModels != null && listWorkOrderCompletionBarcodeModels.Count > 0)
                    {
                        // Same rule as the automatic side: matching uses the work order number
                        // only, and the lowest parked batch wins.
                        var modelA = listWorkOrderCompletionBarcodeModels.Where(w => w.WorkOrderNo == msScaleStart.WorkOrderNo).OrderBy(o => o.Batch).FirstOrDefault();

                        if (modelA != null)
                        {
                            modelA.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                            WeighingRecordModel WeighingRecordModelModel = new WeighingRecordModel();
                            // The weighed values come from the model the manual scale sends back,
                            // not from the queued batch's formula lines.
                            foreach (var item in wom.listFormulaDetails)
                            {
                                if (item.WeighingValue > 0)
                                {
                                    WeighingRecordModelModel = new WeighingRecordModel();

                                    WeighingRecordModelModel.Batch = modelA.Batch;
                                    WeighingRecordModelModel.MaterialNo = item.MaterialNO;
                                    WeighingRecordModelModel.MaterialName = item.MaterialName;
                                    // Manual-scale lines have no channel, so the channel stays
                                    // empty.
                                    WeighingRecordModelModel.ChannelNo = "";
                                    WeighingRecordModelModel.SetValue = item.SetValue;
                                    WeighingRecordModelModel.WeighingValue = item.WeighingValue;
                                    WeighingRecordModelModel.IsError = 0;
                                    modelA.listOutsideWeighingRecordModels.Add(WeighingRecordModelModel);
                                }
                            }

                            double WeighingValue = 0;
                            WeighingValue = (double)((modelA.listWeighingRecordModels == null ? 0 : modelA.listWeighingRecordModels.Sum(w => w.WeighingValue)) * 1000) + (double)(modelA.listOutsideWeighingRecordModels.Count > 0 ? modelA.listOutsideWeighingRecordModels.Sum(st => st.WeighingValue) * 1000 : 0);

                            // Prints while the automatic model still holds its in-bucket records,
                            // so the barcode covers both parts.
                            PrintBarcode(modelA);
                            arrLog.Add("完工条码列印");
                            //二次计量
                            modelA.listWeighingRecordModels.Clear();
                            modelA.listWeighingRecordModels = new List<WeighingRecordModel>();
                            b_WeighingRecord.AddWeighingRecord(modelA, true);
                            arrLog.Add("插入桶外料称量记录");
                            // Here the close test compares FinishBatch with CurrentBatch. The
                            // state is again 3 or 1 depending on isComplete.
                            if (msScaleStart.FinishBatch == msScaleStart.CurrentBatch)//生产完成工单
                            {
                                UpdateWorkOrderState(msScaleStart.WorkOrderNo, msScaleStart.isComplete ? 3 : 1);
                                arrLog.Add("更新工单状态-3");
                            }
                            doMSWorkOrderBatchChangeEvent();

                            // Removes the paired automatic entry and its notify row once the
                            // merged batch is saved.
                            listWorkOrderCompletionBarcodeModels.Remove(modelA);
                            var mS_WorkOrderNotify = listWorkOrderNotifys.Where(w => w.WorkOrderNo == msScaleStart.WorkOrderNo && w.Batch == msScaleStart.CurrentBatch).FirstOrDefault();
                            listWorkOrderNotifys.Remove(mS_WorkOrderNotify);
                            arrLog.Add("移除手工磅前台界面列表");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                        }
                        else
                        {
                            // The log is written before the call, because
                            // AddMSWorkOrderCompletionBarcodeModels clears the shared buffer.
                            arrLog.Add("自动磅秤完工列表中无当前手工磅对应的工单，添加手工磅完工列表");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                            AddMSWorkOrderCompletionBarcodeModels(wom, msScaleStart);
                        }
                    }
                    else
                    {
                        arrLog.Add("自动磅秤完工列表为空，添加手工磅完工列表");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                        AddMSWorkOrderCompletionBarcodeModels(wom, msScaleStart);
                    }
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("手工磅批次计量结束后,计量项工单号=null");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                }

                // Starts the next queued batch. Its lines are not yet Metering, so the guard in
                // MSScaleMetering lets it through.
                if (QueueMSWorkBatchs != null && QueueMSWorkBatchs.Count > 0)//还有计量计划
                {
                    MSScaleMetering();
                }
                // Raised on every completion, including when nothing was paired, so the bound grid
                // reflects the dequeue.
                doMSWorkOrderBatchChangeEvent();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        /// <summary>
        /// 列印完工条码
        /// <返回值：成功true成功，失败false/>
        /// </summary>
        protected override bool PrintCompleteBarcode(object obj)
        {
            try
            {
                // A null argument is only logged, and the method still returns true.
                if (obj != null)
                {
                    // An argument of another type throws InvalidCastException, which the catch
                    // turns into a false result.
                    var wom = (WorkOrderModel)obj;
                    WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                    workOrderCompletionBarcodeModel.WorkOrderNo = wom.WorkOrderNo;
                    workOrderCompletionBarcodeModel.Batch = wom.CurrentBatch;
                    workOrderCompletionBarcodeModel.ProductNo = wom.ProductNo;
                    workOrderCompletionBarcodeModel.Barcode = wom.Barcode;

                    // The barcode model carries one record that holds the total weight from the
                    // model, with no per-material lines.
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                    WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                    weighingRecordModel.WeighingValue = wom.WeighingValue;
                    workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);
                    PrintBarcode(workOrderCompletionBarcodeModel);
                    arrLog.Clear();
                    arrLog.Add("列印正确条码完成");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                    //更新完工批次重量和打印状态
                    b_WeighingRecord.UpdateCompletionBarcode(wom.WorkOrderNo, wom.CurrentBatch, wom.WeighingValue, wom.Barcode);
                    arrLog.Clear();
                    arrLog.Add("更新完工批次重量和打印状态完成");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("WorkOrderModel 为空");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
                }

                // True on the null path as well as the printed path. Only an exception leads to
                // false.
                return true;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
            return false;
        }

        /// <summary>
        /// 添加手工磅完工数据
        /// </summary>
        private void AddMSWorkOrderCompletionBarcodeModels(WorkOrderModel wom, WorkBatch msScaleStart)
        {
            try
            {
                //通过批次计量求出每一个物料实际称量值
                foreach (var item in wom.listFormulaDetails)
                {
                    // Copies each weighed value onto the queued formula line with the same
                    // material number. Lines with no match keep their previous ActualValue, and if
                    // several lines share a number, each of them is set.
                    foreach (var itemMS in msScaleStart.listOutBucketFormulas)
                    {
                        if (item.MaterialNO == itemMS.MaterialNo)
                        {
                            itemMS.ActualValue = item.WeighingValue;
                        }
                    }
                }

                // Builds the parked manual-side model with an empty in-bucket list, waiting for
                // the automatic side to fill and print it.
                WorkOrderCompletionBarcodeModel w = new WorkOrderCompletionBarcodeModel();
                w.listWeighingRecordModels = new List<WeighingRecordModel>();
                w.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                w.ProductNo = msScaleStart.ProductNo;
                w.WorkOrderNo = msScaleStart.WorkOrderNo;
                w.Batch = msScaleStart.CurrentBatch;
                if (msScaleStart.listOutBucketFormulas != null)
                {
                    WeighingRecordModel WeighingRecordModel = new WeighingRecordModel();
                    // One record is made per formula line, including lines whose ActualValue is
                    // zero. The pairing paths, by contrast, keep only positive values.
                    foreach (FormulaDetailModel item in msScaleStart.listOutBucketFormulas)
                    {
                        WeighingRecordModel = new WeighingRecordModel();
                        WeighingRecordModel.Batch = msScaleStart.CurrentBatch;
                        WeighingRecordModel.MaterialNo = item.MaterialNo;
                        WeighingRecordModel.MaterialName = item.MaterialName;
                        WeighingRecordModel.ChannelNo = item.ConduitNo;
                        WeighingRecordModel.SetValue = item.SetValue;
                        WeighingRecordModel.WeighingValue = item.ActualValue;
                        WeighingRecordModel.IsError = 0;
                        w.listOutsideWeighingRecordModels.Add(WeighingRecordModel);
                    }
                }
                // Parked for AutoSacleBatchComplete, which looks it up by work order number.
                listMSWorkOrderCompletionBarcodeModels.Add(w);
                listMSWorkOrderNotifys.Add(new MS_WorkOrderNotify { WorkOrderNo = msScaleStart.WorkOrderNo, Batch = msScaleStart.CurrentBatch });
                arrLog.Clear();
                arrLog.Add(string.Format("手工磅批次计量结束后,微磅完工列表无数据"));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ALLStep, MSStationName);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
            }
        }

        #region 工单开始前检查,有未完成的工单报完工
        /// <summary>
        /// 工单开始前进行通知，有未完成的工单报完工
        /// </summary>
        /// <returns></returns>
        protected override bool WorkOrderStartCheck()
        {
            // Stays true unless a pending work order is found, or an exception occurs before that.
            bool isWOS = true;

            try
            {
                string msg = string.Empty;
                string sWorkOrderNo = string.Empty;
                int TargetBatchNum, FinishBatchNum;

                // Only the first returned row is examined, and any further rows are ignored.
                DataTable dt = b_WeighingRecord.GetPrintBarcodeWO("");
                if (dt != null && dt.Rows.Count > 0)
                {
                    sWorkOrderNo = dt.Rows[0]["WorkOrderNo"].ToString();
                    // A non-numeric value here throws. The catch then shows the error and returns
                    // true, because isWOS was not yet changed.
                    TargetBatchNum = Convert.ToInt32(dt.Rows[0]["TargetBatchNum"].ToString());
                    FinishBatchNum = Convert.ToInt32(dt.Rows[0]["FinishBatchNum"].ToString());
                    // Example: 10 finished of 10 target gives true, and 8 of 10 gives false. The
                    // value is passed on to the dialog.
                    bool isWorkOrderEnd = FinishBatchNum >= TargetBatchNum ? true : false;

                    if (!string.IsNullOrWhiteSpace(sWorkOrderNo))
                    {
                        // Dispatcher.Invoke is synchronous, so the calling thread blocks while the
                        // modal dialog is open, and the handlers run on the UI thread.
                        Application.Current.Dispatcher.Invoke(
                            new Action(delegate
                        {
                            OnLineMSMsg onLineMSMsg = new OnLineMSMsg("ALARM", string.Format(Application.Current.FindResource("A0039").ToString(), sWorkOrderNo), false, isWorkOrderEnd);
                            onLineMSMsg.WorkOrderEndEvent += delegate
                            {
                                B_WorkOrder w1 = new B_WorkOrder();
                                // The work order is ended only when CanBeEndWorkOrder allows it.
                                // Otherwise resource text A0040 is shown and nothing changes.
                                if (w1.CanBeEndWorkOrder(sWorkOrderNo) == false)
                                {
                                    msg = Application.Current.FindResource("A0040").ToString();
                                    MessageBox.Show(msg);
                                }
                                else
                                {
                                    w1.EndWorkOrder(sWorkOrderNo);
                                    // After ending, the work order list is refreshed and the
                                    // barcode print event is raised for the ended order.
                                    B_MainForm.RefreshWorkOrderList(); //派工单，刷新前台．
                                    doWorkOrderBarcodePrintEvent(sWorkOrderNo);
                                }
                            };

                            //点击计量，开启计量
                            onLineMSMsg.WorkOrderStartEvent += delegate
                            {
                                // Starting from the dialog needs GetWorkOrder to return true and
                                // isDownload to be false. Otherwise the button does nothing.
                                if (GetWorkOrder() && isDownload == false)
                                {
                                    OnS_SystemRun();
                                }
                            };

                            //列印工单条码
                            onLineMSMsg.WorkOrderPrintBarcodeEvent += delegate
                            {
                                doWorkOrderBarcodePrintEvent(sWorkOrderNo);
                            };

                            onLineMSMsg.ShowDialog();
                            return;
                        }));

                        // Set only after the dialog closes. The caller then gets false, and any
                        // start happens through the dialog's start handler instead.
                        isWOS = false;
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.MSScale);
                // Shows the exception text to the operator in addition to the log. The method then
                // returns the unchanged true.
                MessageBox.Show(ex.Message);
            }

            return isWOS;
        }
        #endregion

        #endregion
    }
}
