/*
 * Runs the manual-weighing screen's actions and the signal timing behind them. Button handlers log
 * the press and then call the measuring, stopping and formula-writing routines, or raise
 * FormualToChoose. ManualMeasuringFlagStateOFF saves one manual weighing on a BackgroundWorker and
 * then raises MaterialStockChange. ManualMeasuringSignalCountdown waits a given delay off the
 * calling thread and then calls the routine for the chosen signal with false. Barcode handlers
 * pass their events on, or reload material stock. The handlers share the arrLog field and read the
 * open winManualMode window.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;

using Common;
using AutoScale.Model;

using CustomScale.Business.Common.SystemManage;
using AutoScale.BLL;
using System.Windows;
using CustomScale.Business.CustomModel;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.Common;
using DeviceService;
using CustomScale.Business.PropertyUI;


namespace CustomScale
{
    public partial class CustomTemplateCopy : Control
    {
        #region ManualShow

        /// <summary>
        /// Signature for manual-screen button actions; the single argument is untyped, and the
        /// handlers below never read it.
        /// </summary>
        public delegate void ButtonActionEventArgs(object obj);


        /// <summary>
        /// 停止计量按钮事件
        /// </summary>
        private void winManualMode_StopWeighing(object obj)
        {
            // Each handler assigns a new list to the shared arrLog field before logging, so the
            // log call receives only this one message.
            arrLog = new ArrayList();
            arrLog.Add("按下停止计量按钮");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Common, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));

            // ManualMeasuringSignalCountdown calls the same routine with false for
            // ManualStopWeighing once its delay ends; here it is called with true.
            StopWeighing(true);
        }

        private void winManualMode_MeasurementStart(object obj)
        {
            arrLog = new ArrayList();
            arrLog.Add("按下计量开始按钮");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Common, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));


            // The countdown's StartTheManualMeasurement case calls this routine with false; the
            // button calls it with true.
            MeasurementStart(true);
        }

        private void winManualMode_ParameterSave(FormulaDetailModel FormulaDetailModel, object obj)
        {
            arrLog = new ArrayList();
            arrLog.Add("按下参数保存按钮");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Common, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));


            // The formula model chosen on the window goes straight to ONFormulaWrite; the
            // countdown's DownloadManualFormulaSignal case later calls
            // OnFormulaManualWriteComplete(false).
            ONFormulaWrite(FormulaDetailModel);
        }

        private void winManualMode_FormulaToChoose(object obj)
        {
            arrLog = new ArrayList();
            arrLog.Add("按下配方选择按钮");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Common, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));


            //进入 手动计量页面配方选择页面
            if (FormualToChoose != null)
            {
                // The event is raised with null and only when a handler is attached; the button's
                // own argument is not passed on.
                FormualToChoose(null);
            }
        }

        /// <summary>
        /// 手动计量配方写入完成，手动计量标志位写OFF信号，然后 计量数据写入手动称量记录表
        /// </summary>
        /// <param name="dItemValues"></param>
        private void ManualMeasuringFlagStateOFF(Dictionary<int, double> dItemValues)
        {
            #region  多线程 把手动计量写OFF 信号 数据录入录入称量记录表 写阻塞消息队列

            // When no manual window is open, nothing runs at all, not even the MaterialStockChange
            // notification.
            if (winManualMode != null)
            {
                try
                {
                    using (var ThreadWeighingRecord = new BackgroundWorker())
                    {
                        ThreadWeighingRecord.DoWork += (send, args) =>
                        {
                            try
                            {
                                // An empty dictionary saves nothing, but RunWorkerCompleted still
                                // raises MaterialStockChange.
                                if (dItemValues.Count > 0)
                                {
                                    arrLog = new ArrayList();
                                    // Logs both the window's conduit serial number and the first
                                    // dictionary key, so a skipped save can be traced to a
                                    // mismatch.
                                    arrLog.Add(string.Format("手动计量，开始保存数据，管道号{0},计量管道号{1}", winManualMode.ConduitSerialNo, dItemValues.Keys.FirstOrDefault()));
                                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Common, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));

                                    // Only the first key is compared. For example, {3: 0.25} with
                                    // ConduitSerialNo 3 saves a record, while {5: 0.25} saves
                                    // nothing. Further entries are never read.
                                    if (dItemValues.Keys.FirstOrDefault() == winManualMode.ConduitSerialNo)
                                    {
                                        // The window receives the value times 1000, while the
                                        // record below stores it unscaled; 0.25 reaches
                                        // WeighingComplete as 250 and is saved as 0.25m.
                                        winManualMode.WeighingComplete(dItemValues[winManualMode.ConduitSerialNo] * 1000);

                                        WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                                        workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                                        workOrderCompletionBarcodeModel.ProductNo = winManualMode.FormulaNo;
                                        // Manual weighings all use the fixed work order
                                        // "ManualWeighed", batch 1 and an empty barcode, because
                                        // they belong to no real work order.
                                        workOrderCompletionBarcodeModel.WorkOrderNo = "ManualWeighed";
                                        workOrderCompletionBarcodeModel.Barcode = "";
                                        workOrderCompletionBarcodeModel.Batch = 1;
                                        workOrderCompletionBarcodeModel.OperatorID = systemSetting.OperatorID;

                                        WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                                        weighingRecordModel.WorkOrderNo = "ManualWeighed";
                                        weighingRecordModel.Batch = 1;
                                        weighingRecordModel.ChannelNo = winManualMode.ConduitNo;
                                        weighingRecordModel.MaterialNo = winManualMode.MaterialNo;
                                        weighingRecordModel.WeighingValue = (decimal)dItemValues[winManualMode.ConduitSerialNo];
                                        workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);

                                        // The same record goes to the real-time list and, wrapped
                                        // in the completion model, to the weighing record store;
                                        // the null is passed as the second argument.
                                        AddRealTimeWeighingRecord(weighingRecordModel);
                                        AddWeighingRecord(workOrderCompletionBarcodeModel, null);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors inside DoWork are logged here, so RunWorkerCompleted
                                // always runs with no error and raises MaterialStockChange even when saving failed.
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Task);
                            }
                        };
                        // MaterialStockChange is raised after every save attempt, whether it succeeded, failed or
                        // saved nothing.
                        ThreadWeighingRecord.RunWorkerCompleted += (send, args) =>
                        {
                            if (MaterialStockChange != null)
                            {
                                MaterialStockChange(null);
                            }
                            ThreadWeighingRecord.Dispose();
                        };
                        // Returns at once; the save and the MaterialStockChange notification
                        // happen later, after this method has exited.
                        ThreadWeighingRecord.RunWorkerAsync();
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Common);
                }
            }

            #endregion
        }
        #endregion

        #region 工单 队列 参数读取 手动写值线程

        /// <summary>
        /// Waits times milliseconds on a worker thread, then calls the routine for
        /// ManualMeasuringSignal with false. The caller is not blocked.
        /// </summary>
        private void ManualMeasuringSignalCountdown(int times, ManualMeasuringSignal ManualMeasuringSignal)
        {
            #region 倒计时后写OFF信号，线程
            {
                try
                {
                    using (var ThreadWriteQueue = new BackgroundWorker())
                    {
                        ThreadWriteQueue.DoWork += (send, args) =>
                        {
                            try
                            {
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("{0} 开始倒计时", ManualMeasuringSignal.ToString()));
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Common, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));

                                // Sleeping here keeps the delay off the caller's thread.
                                // BackgroundWorker raises RunWorkerCompleted afterwards on the
                                // synchronization context captured when RunWorkerAsync was called.
                                Thread.Sleep(times);

                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Common);
                            }
                        };
                        // This runs even if the sleep threw, because DoWork catches its own
                        // errors; the off call therefore still happens.
                        ThreadWriteQueue.RunWorkerCompleted += (send, args) =>
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("{0}毫秒秒倒计时到，开始OFF 信号", times));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Common, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));

                            // Each known signal maps to one routine called with false; for
                            // example, MachineUpAndDown leads to PlatformUpDown(false). Any other
                            // value is only logged.
                            switch (ManualMeasuringSignal)
                            {
                                case ManualMeasuringSignal.DownloadManualFormulaSignal:
                                    {
                                        OnFormulaManualWriteComplete(false);
                                    }
                                    break;
                                case ManualMeasuringSignal.MachineUpAndDown:
                                    {
                                        PlatformUpDown(false);
                                    }
                                    break;
                                case ManualMeasuringSignal.ManualMobileChainConveyor:
                                    {
                                        ConveyorJogStop(false);
                                    }
                                    break;
                                case ManualMeasuringSignal.StartTheManualMeasurement:
                                    {
                                        MeasurementStart(false);
                                    }
                                    break;
                                case ManualMeasuringSignal.ManualStopWeighing:
                                    {
                                        StopWeighing(false);
                                    }
                                    break;
                            }

                            ThreadWriteQueue.Dispose();
                        };
                        ThreadWriteQueue.RunWorkerAsync();
                    }

                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Common);
                }
            }
            #endregion
        }

        #endregion

        #region 扫描条码


        private void BarcodeScanning_BucketNOTimerEnd(Dictionary<string, int> dicValue)
        {
            // Forwards the dictionary unchanged; any exception here reaches the raiser of the
            // event.
            OnBucketNOTimerEnd(dicValue);
        }

        private void BarcodeScanning_ScanBarcodeOKTimerEnd(Dictionary<string, int> dicValue)
        {
            OnScanBarcodeOKTimerEnd(dicValue);
        }

        /// <summary>
        /// The bucket number and object are ignored; any completed barcode addition reloads
        /// material stock with false.
        /// </summary>
        private void BarcodeScanning_AddBarcodeComplete(int BucketNO, object obj)
        {
            GetMaterialStock(false);
        }

        private void BarcodeScanning_ScanBarcodeComplete(int BucketNO, object obj)
        {
            try
            {
                // Exceptions from the scan handling are logged and not rethrown, unlike the other
                // barcode forwarders, so a failed scan does not propagate to the scanning
                // component.
                OnScanBarcodeComplete(BucketNO, obj);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Common);
            }
        }



        #endregion

        #region 原料库存改变 和 工单批次改变 从数据库读出 填到界面上面

        /// <summary>
        /// 原料库存改变触发  业务层，然后从数据库读出  填到界面上面
        /// </summary>
        public delegate void MaterialStockChangeEventArgs(object obj);
        /// <summary>
        /// 工单批次改变触发  业务层，然后从数据库读出  填到界面上面
        /// </summary>
        /// <param name="workOrderNo"></param>
        /// <param name="Batch"></param>

        public delegate void WorkOrderBatchChangeEventArgs(string workOrderNo, int Batch);
        /// <summary>
        /// 工单状态改变触发  业务层，然后从数据库读出  填到界面上面
        /// </summary>
        /// <param name="obj"></param>
        public delegate void WorkOrderStateChangeEventArgs(object obj);
        #endregion
    }

}
