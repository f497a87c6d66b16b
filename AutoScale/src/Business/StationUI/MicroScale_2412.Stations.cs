/*
 * Shared state and helper routines for the MicroScale_2412 station control. Static scheduling
 * queues and handlers are common to every instance. The helpers read alarms and write
 * fool-proofing values to the PLC through FatekProtocol objects, save weighing records in the
 * background, and set the start/error/manual button layout. A write and its completion meet
 * through a bool flag: a routine clears the flag, issues the write and polls until the matching
 * WriteSeriesDataComplete handler sets the flag to true. Several routines log and swallow
 * exceptions, so a failure leaves only a log entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using DeviceService;
using Log = global::Common.Log;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// Members of MicroScale_2412 that its pieces use: enums, queues, the alarm read, batch records,
    /// fool-proofing and the button layout (as in MicroScale).
    /// </summary>
    public partial class MicroScale_2412 : UserControl
    {
        /// <summary>
        /// 各秤位在队列中的位置, 工站定值队列, 当前进入队列的定值
        /// </summary>
        public static int[] ScaleIndex;
        public static Queue<ScaleSchedulingNotify> qScaleSchedulingModels = new Queue<ScaleSchedulingNotify>();
        private ScaleSchedulingNotify ScaleModel;

        /// <summary>
        /// 通道号 "NO.01"… (InitScaleQueue_ChannelNO 填)
        /// </summary>
        private string[] strChannelNo;

        /// <summary>
        /// QueueChange 与 BatchComplete 的处理者
        /// </summary>
        private static QueueChangeEventArgs queueChangeHandler;
        /// <summary>
        /// Both handlers are static, so a subscriber attached through one instance is seen by all
        /// instances.
        /// </summary>
        private static BatchCompleteEventArgs batchCompleteHandler;

        /// <summary>
        /// 工单状态(表 t_WorkOrder 的 OrderState)
        /// </summary>
        enum WorkOrderState
        {
            未完工 = 1,
            进料称量中 = 2,
            /// <summary>
            /// Numeric values do not follow declaration order; a stored OrderState converts to a
            /// member by value, so 0 is 下料称量中 and 1 is 未完工.
            /// </summary>
            下料称量中 = 0
        }

        /// <summary>
        /// 实时读取的开关与计量标志状态
        /// </summary>
        static class SystemSetting
        {
            public static bool IsGetRTW;
            public static bool IsMeasurement = true;
            /// <summary>
            /// Pre-filled with 24 null entries, so indexes 0 to 23 can be assigned directly instead
            /// of added.
            /// </summary>
            public static List<string> listMeasurementStates = new List<string>(new string[24]);
        }

        /// <summary>
        /// 称重值的资料类型(双字)
        /// </summary>
        static class ConvertDisposeWeighing
        {
            public const string WeighingDataTypeStr = "DWord";
        }

        /// <summary>
        /// 读总报警点位组, 值交给 FpAlarm_ReadSeriesDataComplete
        /// </summary>
        private void txtAlarmCheck(Device RealTimeAlarm)
        {
            // A null device skips the read with no error or log entry; the values arrive later
            // through the completion handler, not from this call.
            if (RealTimeAlarm != null)
            {
                FpAlarm.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Data, RealTimeAlarm.IO_Address, RealTimeAlarm.Length);
            }
        }

        /// <summary>
        /// 批记录写入称重记录(后台)
        /// </summary>
        private void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            // Returns at once, and the caller gets no signal when the record is saved. An
            // exception in DoWork surfaces as args.Error in RunWorkerCompleted, where it is
            // logged, and the worker disposes itself there.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (send, args) => b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel);
            bw.RunWorkerCompleted += (send, args) =>
            {
                if (args.Error != null) Log.GetIns().WriteErrorLog(args.Error, Log.LogType.ERROR);
                bw.Dispose();
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// 将不是当前工单的工单状态变为判定完成
        /// </summary>
        private void UpdateRestWorkOrderNo()
        {
            try
            {
                // Any failure is logged and swallowed, so the caller carries on as if the update
                // succeeded.
                b_WorkOrder.UpdateWorkOrderState("", WorkOrderStateModel.State.completed);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 防呆条码写入 PLC, 3 秒内未确认则重写
        /// </summary>
        private void FoolProofing(string strValue)
        {
            try
            {
                // Clearing the flag before the write means only a completion that arrives after
                // this write can end the wait below.
                isFoolProofing = false;
                Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "FoolProofing").FirstOrDefault();
                FpFoolProofing.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteCoilOn, device.IO_Address, new string[] { strValue });
                // Polls every 100 ms for at most 30 rounds, about 3 seconds, and blocks the
                // calling thread meanwhile; it stops early once
                // FpFoolProofing_WriteSeriesDataComplete sets isFoolProofing.
                for (int i = 0; i * 100 < 3000 && !isFoolProofing; i++)
                {
                    Thread.Sleep(100);
                }
                if (!isFoolProofing)
                {
                    // Retries on a thread-pool task that clears the flag and writes the same value
                    // again; attempts repeat until a completion is seen.
                    Task.Run(() => FoolProofing(strValue));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        private void FpFoolProofing_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            isFoolProofing = true;
        }

        private void FpPCAlarmON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            isPCAlarmON = true;
        }

        private void FpPCAlarmOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            isPCAlarmOFF = true;
        }

        /// <summary>
        /// 只显示一个按钮: 0 错误, 1 启动, 2 人工处理; Error 状态总是显示错误按钮
        /// </summary>
        private void showButton(int isShowButton)
        {
            // This override runs before the range check, so in the Error state even an
            // out-of-range argument shows the error button.
            if (RunningState == StateMachine.Error)
            {
                isShowButton = 0;
            }
            if (isShowButton < 0 || isShowButton > 2) return;
            LayoutBody.Dispatcher.Invoke(() =>
            {
                for (int i = 0; i < 3; i++)
                {
                    // (isShowButton + 2) % 3 maps 0 to column 2, 1 to column 0 and 2 to column 1;
                    // that column gets width 1*, the others 0, so exactly one button is visible.
                    // Dispatcher.Invoke lets worker threads call this.
                    LayoutBody.ColumnDefinitions[i].Width = new GridLength(i == (isShowButton + 2) % 3 ? 1 : 0, GridUnitType.Star);
                }
            });
        }
    }
}
