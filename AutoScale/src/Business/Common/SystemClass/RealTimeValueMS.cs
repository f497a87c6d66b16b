/*
 * Static state bound by the manual weighing station: manual weighing parameters, live weight,
 * alarms, weighing errors, auto/manual mode, metering progress, and current and historical manual
 * work orders. Its methods follow the same work-order logic as RealTimeValue but act on
 * MicroScalePCMS. UpdateWorkOrderBatch advances the head command's batch and completion and copies
 * them to matching scheduling entries. GetWorkOrderNo maps a barrel to its feeding port's work
 * order, and UpdateWorkOrderParameter flags the head command for a formula update. Exceptions are
 * logged, not rethrown.
 */
using AutoScale.Business.PropertyUI;
using AutoScale.Business.StationUI;
using AutoScale.Business.StationUI.OnLineManual;
using Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace AutoScale.Business.Common.SystemClass
{
    /// <summary>
    ///仅专用于手动称量的工位属性绑定
    /// </summary>
    public class RealTimeValueMS
    {
        /// <summary>
        /// 手动称量时的参数对象
        /// </summary>
        public static CustomModel.ManualWeightingParameter manualWeightingParameter = new CustomModel.ManualWeightingParameter();

        /// <summary>
        /// 实时称重
        /// </summary>
        public static MSRealTimeWeighingNotify RealTimeWeighing = new MSRealTimeWeighingNotify();
        /// <summary>
        /// 机械报警实时值
        /// </summary>
        public static AlarmNotifyMS MachineAlarm = new AlarmNotifyMS();
        /// <summary>
        /// 称重异常实时值
        /// </summary>
        public static ObservableCollection<WeighingErrorNotify> listWeighingErrorNotifys = new ObservableCollection<WeighingErrorNotify>();
        /// <summary>
        /// 自动手动启停
        /// </summary>
        public static AutoNotify AutoManualNotify = new AutoNotify();
        /// <summary> 
        ///手动称量进度
        /// </summary>
        public static MSWorkOrderMeteringNotify msWorkOrderMeteringNotify = new MSWorkOrderMeteringNotify();
        /// <summary>
        /// 手动称量的工单
        /// </summary>
        public static ObservableCollection<MSWorkOrderNotify> listWorkOrderNotifys = new ObservableCollection<MSWorkOrderNotify>();
        /// <summary>
        /// 手动称量历史的工单
        /// </summary>
        public static ObservableCollection<MSWorkOrderNotify> listMSWorkOrderNotifys = new ObservableCollection<MSWorkOrderNotify>();



        public static int CurrentBatch = 0;
        public static string CurrentWorkOrderNo = "";
        public static string PrintBarcodeWorkOrderNo = "";
        /// <summary>
        /// Holds StateMachine.Error until other code assigns a state.
        /// </summary>
        public static StateMachine runningState = StateMachine.Error;

        /// <summary>
        /// Returns nothing, so callers cannot tell whether the update applied. It applies only when
        /// the first command in MicroScalePCMS.listWorkCommandModels has this work order and its
        /// CurrentBatch does not exceed Batch.
        /// </summary>
        public static void UpdateWorkOrderBatch(string WorkOrderNo, int Batch, bool isComplete)
        {
            try
            {
                if (MicroScalePCMS.listWorkCommandModels.Count > 0)
                {
                    if (WorkOrderNo == MicroScalePCMS.listWorkCommandModels[0].WorkOrderNo)
                    {
                        if (MicroScalePCMS.listWorkCommandModels[0].CurrentBatch <= Batch)
                        {
                            // With stored Batch 4, a report of batch 2 keeps the caller's
                            // isComplete, while a report of 4 or more marks the command complete.
                            // Either way Batch becomes the reported value.
                            if (MicroScalePCMS.listWorkCommandModels[0].Batch > Batch)
                            {
                                MicroScalePCMS.listWorkCommandModels[0].isComplete = isComplete;
                            }
                            else
                            {
                                MicroScalePCMS.listWorkCommandModels[0].isComplete = true;
                            }
                            MicroScalePCMS.listWorkCommandModels[0].Batch = Batch;
                            // Updates every scheduling entry with this work order, copying the
                            // head command's completion rather than the caller's flag.
                            for (int i = 0; i < MicroScalePCMS.qScaleSchedulingModels.Count; i++)
                            {
                                if (MicroScalePCMS.qScaleSchedulingModels.ElementAt(i).WorkOrderNo == WorkOrderNo)
                                {
                                    MicroScalePCMS.qScaleSchedulingModels.ElementAt(i).Batch = Batch;
                                    MicroScalePCMS.qScaleSchedulingModels.ElementAt(i).isComplete = MicroScalePCMS.listWorkCommandModels[0].isComplete;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Command);
            }
        }
        /// <summary>
        /// 获取投料口的工单号码
        /// </summary>
        /// <param name="BarrelNo">料桶号码</param>
        /// <returns>工单号码</returns>
        public static string GetWorkOrderNo(int BarrelNo)
        {
            try
            {
                // Accepts barrels 1 to 20 only, giving feeding ports 1 to 10.
                if (BarrelNo > 20 || BarrelNo <= 0)
                    return "";
                // Rounds up so that pairs of barrels share a port: barrels 3 and 4 both give port
                // 2.
                int feedingPort = (int)Math.Ceiling((double)BarrelNo / 2);

                if (MicroScalePCMS.qScaleSchedulingModels.Count >= feedingPort)
                {
                    if (MicroScalePCMS.ScaleIndex.Count() > feedingPort - 1)
                    {
                        // The port number passes through ScaleIndex to pick the scheduling
                        // position. An out-of-range value makes ElementAt throw, which the catch
                        // turns into an empty string.
                        return MicroScalePCMS.qScaleSchedulingModels.ElementAt(MicroScalePCMS.ScaleIndex[feedingPort - 1]).WorkOrderNo;
                    }
                    else
                        return "";
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Command);
                return "";
            }
        }
        /// <summary>
        /// 工单调色阙值参数更新
        /// </summary>
        /// <param name="WorkOrderNo">工单号码</param>
        public static void UpdateWorkOrderParameter(string WorkOrderNo)
        {
            try
            {
                if (MicroScalePCMS.listWorkCommandModels.Count > 0)
                {
                    if (WorkOrderNo == MicroScalePCMS.listWorkCommandModels[0].WorkOrderNo)
                    {
                        // Sets the flag only on a matching head command; any other work order is
                        // ignored silently.
                        MicroScalePCMS.listWorkCommandModels[0].UpdateFormula = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Command);
            }
        }

    }
}
