/*
 * Keeps a scale-control screen in step with its weighing controller. It decides the next measuring
 * flag for the first scale position and writes that flag to the link selected by
 * systemSetting.CommType. It also copies real-time handshake, bucket, channel-weight and alarm
 * values into the bound notify objects. RemoveStartAddEnd rotates the batch queue and then calls
 * ONJudgeNextMeasuringFlag with the fresh tail batch, which either fills that batch through
 * UpdateEndQueue or marks it as an empty barrel. Per-bucket and per-channel values are reached by
 * reflection, using property names built from a two-digit number. Many hooks are empty virtual
 * methods for derived screens to override.
 */
using System;
using System.Collections.Generic; 
using System.Linq; 
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Reflection;
using Common;
using CustomScale.Business.Common;
using CustomScale.Business.CustomScale;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.CustomModel;
using CustomScale.Business.Common.SystemManage.SystemClass;
using System.Windows.Threading;
using CustomScale.Business.PropertyUI;

namespace CustomScale
{
    public partial class CustomTemplateCopy : System.Windows.Controls.Control
    {
        #region 计量方法

        #region 判断下一次计量旗标

        /// <summary>
        /// 判断下一次计量旗标
        /// </summary>
        /// <param name="queueWorkBatch">当前批次</param>
        protected virtual void ONJudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            // Chooses the next flag from two things: whether a work order is loaded and how far
            // its batches have run. It then refreshes the schedule and sets the order's measuring
            // status from the flag. Next it logs the batch handed in, and last it pushes the flag
            // to the controller. Any exception is logged and the remaining steps are skipped. In
            // that case the flag may already be changed in memory but never written to the
            // controller.
            try
            {
                // arrLog is a shared field, and each log entry replaces it with a new list. The
                // value written by an earlier log is therefore not kept.
                arrLog = new ArrayList();
                arrLog.Add("判断下一次计量旗标");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.normal, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                // A null order and an order with an empty number are treated the same, as "no
                // order to produce".
                if (CurrentWorkOrder == null || CurrentWorkOrder.WorkOrderNo == "")
                {
                    //进入空桶且没有工单需要生产，停止运行
                    if (CurrentMeasuringFlag == NextMeasuringEnum.IntoTheEmptyBarrels || CurrentMeasuringFlag == NextMeasuringEnum.SameFormulaNotIntoBarrel)
                    {
                        // With continuous production off, no new order is fetched. The code falls
                        // through to the queue check below, so the run winds down to
                        // MeasurementEnd once the queue drains.
                        bool boolGetWorkOrder = false;
                        //连续生产开启才会判断
                        if (systemSetting.ContinuousProduction) boolGetWorkOrder = GetWorkOrder();
                        if (boolGetWorkOrder)
                        {
                            #region 跳桶
                            // After GetWorkOrder reports success, the code reads CurrentWorkOrder
                            // as the newly fetched order.
                            if(CurrentWorkOrder.IsJump)
                            {
                                // A jump order whose number already appears in the queue is not
                                // queued a second time. The order object is disposed, and the line
                                // keeps filling without a new barrel.
                                if (QueueWorkBatchs.Where(won => won.WorkOrderNo == CurrentWorkOrder.WorkOrderNo).Count() > 0)
                                {
                                    CurrentWorkOrder.Dispose();
                                    CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                                    QueueChange("", 0);
                                }
                                else
                                {
                                    // A newly fetched order is appended with true, while the
                                    // batch-continuation paths below pass false. In both cases a
                                    // different-formula barrel follows.
                                    UpdateEndQueue(queueWorkBatch, true);
                                    CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                                }
                            }
                            else
                            {
                                UpdateEndQueue(queueWorkBatch, true);
                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                            #endregion
                        }
                        else
                        {
                            //当前队列中如果没有进料桶和空桶，显示计量结束，否则继续注粉
                            if (QueueWorkBatchs.Where(w => (w.isWeighing == true || w.isEmptyBarrel == true)).Count() == 0)
                            { 
                                // No barrel is being weighed and none is empty, so nothing is left
                                // to fill. The machine goes IDLE and the flag becomes
                                // MeasurementEnd.
                                MState = RunningState.IDLE;
                                CurrentMeasuringFlag = NextMeasuringEnum.MeasurementEnd; 
                                QueueChange("",0); 
                            }
                            else
                            {
                                // Barrels still in the queue keep being filled, and no new barrel
                                // enters.
                                CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                                QueueChange("",0);
                            }
                        }
                    }
                    else //进入空桶且没有工单需要生产
                    {
                        // Any other current flag moves to empty barrels first. A later call,
                        // seeing IntoTheEmptyBarrels, then tries to fetch an order or end the run.
                        // So running out of orders takes at least two calls to reach
                        // MeasurementEnd.
                        CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                        QueueChange("", 0);
                    }
                }
                else
                {
                    // Batches are counted up to FinishBatch inclusive. With CurrentBatch 3 and
                    // FinishBatch 5, the count goes to 4 and a barrel is queued. When CurrentBatch
                    // is already 5, the else branch sends empty barrels.
                    if (CurrentWorkOrder.CurrentBatch < CurrentWorkOrder.FinishBatch)
                    {
                        CurrentWorkOrder.CurrentBatch = CurrentWorkOrder.CurrentBatch + 1;
                        if (CurrentWorkOrder.isUpdateFormula)
                        {
                            // If reloading the formula fails, the batch is not queued. The step
                            // falls back to empty barrels and CurrentBatch is set back to its
                            // previous value.
                            bool boolUpdateFormula = UpdateFormulaDetail(CurrentWorkOrder.WorkOrderNo);
                            if (boolUpdateFormula)
                            {
                                // Clearing isUpdateFormula means later batches of this order reuse
                                // the reloaded formula and take the same-formula path, unless the
                                // flag is set again.
                                CurrentWorkOrder.isUpdateFormula = false;
                                UpdateEndQueue(queueWorkBatch, false);
                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                            else
                            {
                                CurrentWorkOrder.CurrentBatch = CurrentWorkOrder.CurrentBatch - 1;
                                CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                                QueueChange("", 0);
                            }
                        }
                        else
                        {
                            // After a failure barrel, the next barrel is flagged as
                            // different-formula even though the order is unchanged. A normal
                            // continuation is flagged same-formula.
                            if (CurrentWorkOrder.IsFailureBarrel)
                            {
                                UpdateEndQueue(queueWorkBatch, false);
                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                            else
                            {
                                UpdateEndQueue(queueWorkBatch, false);
                                CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaIntoBarrel;
                            }
                        }
                        // Reset on every path of this branch, the formula-reload path included. A
                        // failure mark therefore affects only the next barrel.
                        CurrentWorkOrder.IsFailureBarrel = false;


                    }
                    else
                    {
                        // The order is finished. The batch handed in is marked as an empty barrel
                        // instead of being filled from the order, and the order object is
                        // disposed.
                        CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                        queueWorkBatch.isEmptyBarrel = true;
                        CurrentWorkOrder.Dispose();
                        QueueChange("", 0);
                    }
                }

                // Empty here; derived screens override it to redraw batch progress after the flag
                // is decided.
                ONRefreshWorkOrderBatchSchedule();

                arrLog = new ArrayList();
                arrLog.Add(string.Format("判断下一次计量旗标:{0}", TypeHelper.GetIns().GetDescription(CurrentMeasuringFlag)));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.normal, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                #region 更新工单状态
                // The flag sets the order's measuring status. Different-formula barrels wait for a
                // formula download, while empty or same-formula barrels count as measuring. Flags
                // outside these cases leave the status unchanged.
                switch (CurrentMeasuringFlag)
                {
                    case NextMeasuringEnum.SameFormulaIntoBarrel:
                    case NextMeasuringEnum.IntoTheEmptyBarrels:
                    case NextMeasuringEnum.SameFormulaNotIntoBarrel:
                        CurrentWorkOrder.WorkOrderMeasuring = WorkOrderMeasuring.Measuring;
                        break;
                    case NextMeasuringEnum.DifferentFormulaIntoBarrel:
                        CurrentWorkOrder.WorkOrderMeasuring = WorkOrderMeasuring.WaitDownLoadFormula;
                        break;
                    case NextMeasuringEnum.MeasuringDefault:
                    case NextMeasuringEnum.MeasurementEnd:
                        CurrentWorkOrder.WorkOrderMeasuring = WorkOrderMeasuring.IDEL;
                        break;
                }
                #endregion

                arrLog = new ArrayList();
                // Logged after the queue update above. This records what the batch handed in holds
                // once the branch has run.
                arrLog.Add(string.Format("第一称位下一批次工单号{0},下一批次号{1}", queueWorkBatch.WorkOrderNo, queueWorkBatch.CurrentBatch));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.normal, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                #region 写入跳转
                // CommType picks the controller link: 0 uses velrinixScale, 1 uses opcScale, and 2 uses
                // subScale. Any other value writes nothing. A missing link object is skipped
                // silently.
                if (systemSetting.CommType == 0)//永宏版
                {
                    if (velrinixScale != null)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("永宏版开始写入");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.normal, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
                        velrinixScale.NextMeasuringFlagWrite(CurrentMeasuringFlag);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.NextMeasuringFlagWrite(CurrentMeasuringFlag);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.NextMeasuringFlagWrite(CurrentMeasuringFlag);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Errors do not propagate to the caller. The calling event, such as
                // RemoveStartAddEnd, continues as if the step had succeeded.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }

        /// <summary>
        /// 移除队列第一个，添加最后一个
        /// </summary>
        private void RemoveStartAddEnd()
        {
            // Keeps the queue length constant: one batch leaves the head and one new batch joins
            // the tail. The flag is then judged for that new tail batch.
            try
            {
                // The dequeued batch is not used further; removing it is what advances the queue.
                WorkBatch tb = new WorkBatch();
                tb = QueueWorkBatchs.Dequeue();
                WorkBatch t = new WorkBatch();
                // The new tail starts as not weighing. ONJudgeNextMeasuringFlag then queues it for
                // the order or marks it as an empty barrel.
                t.isWeighing = false;
                QueueWorkBatchs.Enqueue(t);

                arrLog = new ArrayList();
                arrLog.Add("移除队列第一个，添加最后一个");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.debug);

                // Passes the same instance that is already enqueued. Changes the judge makes to
                // it, such as isEmptyBarrel, are visible through the queue.
                ONJudgeNextMeasuringFlag(t);

            }
            catch (Exception ex)
            {
                // If the dequeue or the judge throws, the error is logged here and the queue may
                // be left part-way through the rotation.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
            
        }

        #endregion

        /// <summary>
        /// Empty hook called by ONJudgeNextMeasuringFlag after each flag decision.
        /// </summary>
        protected virtual void ONRefreshWorkOrderBatchSchedule()
        {

        }

        /// <summary>
        /// 计量标记
        /// </summary>
        /// <param name="MeasuringFlag"></param>
        /// <param name="BucketNo"></param>
        /// <param name="obj"></param>
        protected virtual void OnMeasuringFlagChange(bool MeasuringFlag, int BucketNo, Object obj)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("桶号{0},计量标记{1}", BucketNo, MeasuringFlag.ToString()));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.normal, TypeHelper.GetIns().GetDescription(LogTypeEnum.FlagOfMeasurement));

                if (MeasuringFlag)
                {
                    #region 计量标记打开
                    // The line number is fixed at 1, so this screen reports a single production
                    // line.
                    this.MeasuringFlagStateON(1, BucketNo);
                    #endregion
                }
                else
                {
                    //更新计量中的桶工单编号
                    UpdateMeasuringBucketWorkOrderNo("", BucketNo);
                    // Same CommType selection as the flag write. A link object that is null is
                    // skipped, so no read is requested.
                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.MeasuringBucketWeighingRead(BucketNo);
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        if (opcScale != null)
                        {
                            opcScale.MeasuringBucketWeighingRead(BucketNo);
                        }
                    }
                    else if (systemSetting.CommType == 2)
                    {
                        if (subScale != null)
                        {
                            subScale.MeasuringBucketWeighingRead(BucketNo);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }

        /// <summary>
        /// 计量标记关闭
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValues"></param>
        protected virtual void MeasuringFlagStateOFF(int LineNO, Dictionary<int, double> dicValues)
        {
        }

        /// <summary>
        /// 计量标记打开
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="BucketNo"></param>
        protected virtual void MeasuringFlagStateON(int LineNO, int BucketNo)
        {
        }

        /// <summary>
        /// 更新计量中的桶工单编号
        /// </summary>
        /// <param name="workOrderNo"></param>
        /// <param name="BucketNO"></param>
        protected void UpdateMeasuringBucketWorkOrderNo(string workOrderNo, int BucketNO)
        {
            // A bucket number of 7 looks up BucketRealTimeValueNotify_NO_07, and 12 looks up
            // NO_12. The {0:00} format pads to at least two digits, so 100 would look up NO_100.
            try
            {
                // Buckets are located by a property named "BucketRealTimeValueNotify_NO_" plus the
                // two-digit number on the notify object. A number with no matching property is ignored.
                Type t = bucketRealValueNotify.GetType();
                PropertyInfo[] ps = t.GetProperties();
                if (ps != null && ps.Count() > 0)
                {
                    PropertyInfo p = ps.FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", BucketNO));
                    if (p != null)
                    {

                        object value = p.GetValue(bucketRealValueNotify, null);
                        // A property whose value is null or is not a BucketRealTimeValueNotify
                        // throws here, and the error is caught and logged below.
                        BucketRealTimeValueNotify bucketRealTimeNotify = (BucketRealTimeValueNotify)value;
                        bucketRealTimeNotify.WorkOrderNO = workOrderNo;

                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }
        #endregion

        #region 报警

        /// <summary>
        /// Empty hook for per-bucket measuring alarms; derived screens supply the handling.
        /// </summary>
        protected virtual void OnMeasuringAlarm(CustomScale.Business.Common.SystemManage.SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo)
        {


        }
        /// <summary>
        /// 报警
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo"></param>
        protected virtual void OnAlarm(CustomScale.Business.Common.SystemManage.SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            // Only raised alarms are passed to AddAlarm. A false flag (alarm cleared) is ignored
            // here.
            if (AlarmFlag)
            {
                AddAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, obj);
            }
        }

        #endregion

        #region 秤实时数据


        /// <summary>
        /// 实时刷新秤的通道
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="measuringScaleRealValue"></param>
        protected virtual void ONRefreshMeasuringScaleRealValue(int ScaleNo, MeasuringScaleRealValueNotify measuringScaleRealValue)
        { 

        }

        #endregion

        #region 称位空间数据
        /// <summary>
        /// 称1位信息
        /// </summary>
        protected virtual void ONGetScale2Weighing()
        {
            // Each call appends another entry titled "1" with isSetComplete false. Repeated calls
            // add more entries rather than reusing one.
            try
            {
                listDataUpLoads.Add(new GetDataCompleteModel() { Title="1", isSetComplete= false });
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }



        #endregion

        #region 秤通道实时值
        /// <summary>
        /// 权重实时
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValue"></param>
        protected virtual void OnScaleValueRealTime(int LineNO, Dictionary<int, double> dicValue)
        {
            // Copies channel weights from the controller into the bound notify objects. A
            // dictionary holding {3: 12.5} sets MeasuringScaleRealValue_NO_03.ScaleRealValue to
            // 12.5m.
            try
            {
                // Each key N updates a property named "MeasuringScaleRealValue_NO_" plus N in two
                // digits. Keys with no matching property are skipped.
                Type t = MeasuringRealValue.GetType();
                foreach (int key in dicValue.Keys)
                {
                    PropertyInfo p = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("MeasuringScaleRealValue_NO_{0:00}", key));
                    if (p != null)
                    {
                        object value = p.GetValue(MeasuringRealValue, null);
                        MeasuringScaleRealValueNotify measuringScaleRealValue = (MeasuringScaleRealValueNotify)value;
                        // The explicit double-to-decimal conversion throws OverflowException for
                        // NaN, infinity or values outside decimal range. The catch then ends the
                        // loop, so later keys in the same dictionary are not applied.
                        measuringScaleRealValue.ScaleRealValue = (decimal)dicValue[key];
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }
        #endregion

        #region 握手数据
        /// <summary>
        /// 握手数据
        /// </summary>
        /// <param name="dicValue"></param>
        private void HandshakeRealTime(Dictionary<int, bool> dicValue)
        {
            // Handles keys 1 and 2 (formula-download Start and Request) and keys 6 and 7
            // (data-upload Start and Request). Keys 51, 55, 56, 70 and 71 go to pause, auto,
            // manual, platform up and platform down. Other keys are left to OnHandshakeRealTime.
            try
            {
                foreach (int b in dicValue.Keys)
                {
                    switch (b)
                    {

                        //  H_DownLoadFormula
                        case 1://开始                                   
                            // Only CommType 0 and 1 have handshake objects here. With any other
                            // CommType, keys 1, 2, 6 and 7 change nothing.
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null && velrinixScale.H_DownLoadFormula != null)
                                {
                                    velrinixScale.H_DownLoadFormula.Start = dicValue[b];
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {
                                if (opcScale != null && opcScale.IPLCRepuestHandshakeFormula != null)
                                {
                                    opcScale.IPLCRepuestHandshakeFormula.Start = dicValue[b];
                                }
                            }
                            break;
                        case 2://请求
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null && velrinixScale.H_DownLoadFormula != null)
                                {
                                    velrinixScale.H_DownLoadFormula.Request = dicValue[b];
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {
                                if (opcScale != null && opcScale.IPLCRepuestHandshakeFormula != null)
                                {
                                    opcScale.IPLCRepuestHandshakeFormula.Request = dicValue[b];
                                }
                            }
                            break;
                        // H_DataUpLoad
                        case 6://开始
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null && velrinixScale.H_DataUpLoad != null)
                                {
                                    velrinixScale.H_DataUpLoad.Start = dicValue[b];
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {
                                if (opcScale != null && opcScale.IPLCRepuestHandshakeDataUpload != null)
                                {
                                    opcScale.IPLCRepuestHandshakeDataUpload.Start = dicValue[b];
                                }
                            }
                            break;
                        case 7://请求
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null && velrinixScale.H_DataUpLoad != null)
                                {
                                    velrinixScale.H_DataUpLoad.Request = dicValue[b];
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {
                                if (opcScale != null && opcScale.IPLCRepuestHandshakeDataUpload != null)
                                {
                                    opcScale.IPLCRepuestHandshakeDataUpload.Request = dicValue[b];
                                }
                            }

                            break;
                        // The machine-state keys are applied whatever CommType is set.
                        case 51://按键暂停状态
                            MachineParametersNotify.Pause = dicValue[b];
                            break;
                        case 55://自动
                            MachineParametersNotify.Auto = dicValue[b];
                            break;
                        case 56://手动
                            MachineParametersNotify.Manual = dicValue[b];
                            break;
                        case 70://台面Up
                            MachineParametersNotify.PlatformUp = dicValue[b];
                            break;
                        case 71://台面Down
                            MachineParametersNotify.PlatformDn = dicValue[b];
                            break;
                    }



                }

                // Called with the whole dictionary after the switch, so handled keys are also seen
                // by the hook. Its keys 1001 to 1024 carry the bucket lock bits.
                OnHandshakeRealTime(1, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }

        /// <summary>
        /// 握手数据
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValue"></param>
        protected virtual void OnHandshakeRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            // Only keys 1001 to 1024 are acted on here; all other keys fall through the switch
            // unchanged.
            try
            {
                Type t = bucketRealValueNotify.GetType();
                foreach (int key in dicValue.Keys)
                {
                    switch (key)
                    {
                        // Keys 1001 to 1024 are bucket lock bits. The property of the bucket
                        // number (key minus 1000), such as BucketRealTimeValueNotify_NO_01, is
                        // looked up, and if none exists the key is skipped.
                        case 1001:
                        case 1002:
                        case 1003:
                        case 1004:
                        case 1005:
                        case 1006:
                        case 1007:
                        case 1008:
                        case 1009:
                        case 1010:
                        case 1011:
                        case 1012:
                        case 1013:
                        case 1014:
                        case 1015:
                        case 1016:
                        case 1017:
                        case 1018:
                        case 1019:
                        case 1020:
                        case 1021:
                        case 1022:
                        case 1023:
                        case 1024:
                            PropertyInfo p = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", key - 1000));
                            if (p != null)
                            {
                                object value = p.GetValue(bucketRealValueNotify, null);
                                BucketRealTimeValueNotify bucketRealTimeNotify = (BucketRealTimeValueNotify)value;
                                // Sets only the lock state. The bucket's measuring flag and type
                                // are updated by OnMeasurementRealTime.
                                bucketRealTimeNotify.BucketNoLock = dicValue[key];
                            }
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }

        #endregion

        #region 桶实时数据
        /// <summary>
        /// 计量 桶数据
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValue"></param>
        protected virtual void OnMeasurementRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            // Both key ranges update the same bucket objects. A dictionary holding 105 and 5 sets
            // MeasuringFlag and BucketType on BucketRealTimeValueNotify_NO_05. Keys outside 1 to
            // 24 and 101 to 124 are ignored.
            try
            {
                Type t = bucketRealValueNotify.GetType();
                foreach (int key in dicValue.Keys)
                {
                    switch (key)
                    {
                        // Keys 101 to 124 are measuring flags and keys 1 to 24 are bucket types.
                        // Measuring flags go to the bucket number's property (key minus 100, such
                        // as BucketRealTimeValueNotify_NO_01); bucket types use the raw key as the
                        // property suffix, so they resolve only where matching BucketN properties
                        // exist.
                        case 101:
                        case 102:
                        case 103:
                        case 104:
                        case 105:
                        case 106:
                        case 107:
                        case 108:
                        case 109:
                        case 110:
                        case 111:
                        case 112:
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:
                        case 118:
                        case 119:
                        case 120:
                        case 121:
                        case 122:
                        case 123:
                        case 124:
                            PropertyInfo p = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", key - 100));
                            if (p != null)
                            {
                                object value = p.GetValue(bucketRealValueNotify, null);
                                BucketRealTimeValueNotify bucketRealTimeNotify = (BucketRealTimeValueNotify)value;
                                // Only the flag value is stored here. The work order number of a
                                // bucket is set separately through
                                // UpdateMeasuringBucketWorkOrderNo.
                                bucketRealTimeNotify.MeasuringFlag = dicValue[key];
                            }
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            PropertyInfo _p = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", key));
                            if (_p != null)
                            {
                                object value = _p.GetValue(bucketRealValueNotify, null);
                                BucketRealTimeValueNotify bucketRealTimeNotify = (BucketRealTimeValueNotify)value;
                                bucketRealTimeNotify.BucketType = dicValue[key];
                            }
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }

        #endregion

        #region 报警数据
        /// <summary>
        /// 报警
        /// </summary>
        /// <param name="dicValue"></param>
        private void AlarmRealTime(Dictionary<int, bool> dicValue)
        {
            // Keys 1001 to 1015 each map to one alarm field of MachineAlarm_NO_01, the single
            // machine handled here. Other keys are not stored, but they still reach
            // OnAlarmRealTime.
            try
            {
                foreach (int b in dicValue.Keys)
                {
                    switch (b)
                    {
                        // Values are copied as they are, so a false value clears the matching
                        // alarm field as well as a true value setting it.
                        case 1001:
                            Alarm.MachineAlarm_NO_01.EmergencyStop = dicValue[b];
                            break;
                        case 1002:
                            Alarm.MachineAlarm_NO_01.AbnormalLifting = dicValue[b];
                            break;
                        case 1003:
                            Alarm.MachineAlarm_NO_01.TotalWeightOverproof = dicValue[b];
                            break;
                        case 1004:
                            Alarm.MachineAlarm_NO_01.PLC_Communication_PLC = dicValue[b];
                            break;
                        case 1005:
                            Alarm.MachineAlarm_NO_01.MotorOverload = dicValue[b];
                            break;
                        case 1006:
                            Alarm.MachineAlarm_NO_01.BarrelInsufficient = dicValue[b];
                            break;
                        case 1007:
                            Alarm.MachineAlarm_NO_01.BarrelDischarge = dicValue[b];
                            break;
                        case 1008:
                            Alarm.MachineAlarm_NO_01.DeliveryLocation = dicValue[b];
                            break;
                        case 1009:
                            Alarm.MachineAlarm_NO_01.ManualIllegal = dicValue[b];
                            break;
                        case 1010:
                            Alarm.MachineAlarm_NO_01.FailureBarrel = dicValue[b];
                            break;
                        case 1011:
                            Alarm.MachineAlarm_NO_01.ConveyorOverload = dicValue[b];
                            break;
                        case 1012:
                            Alarm.MachineAlarm_NO_01.RollerConveyorOverload = dicValue[b];
                            break;
                        case 1013:
                            Alarm.MachineAlarm_NO_01.AbnormalRollerConveyorOverload = dicValue[b];
                            break;
                        case 1014:
                            Alarm.MachineAlarm_NO_01.TroubleshootingPushRodCylinder = dicValue[b];
                            break;
                        case 1015:
                            Alarm.MachineAlarm_NO_01.StackingTimeout = dicValue[b];
                            break;
                        
                    }


                }
                OnAlarmRealTime(1, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.error);
            }
        }
        #endregion

    }
}
