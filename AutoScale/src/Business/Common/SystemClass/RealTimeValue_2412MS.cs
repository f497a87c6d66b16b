/*
 * Static state for the manual weighing station tied to MicroScale_2412PCMS: live weight, alarms,
 * weighing errors, auto/manual mode, metering progress, and current and historical manual work
 * orders. alarmHashSet and isAlarm are not stored but computed from MachineAlarm.ImportantAlarm on
 * each read. The work-order helpers use the same logic as RealTimeValue but act on
 * MicroScale_2412PCMS's command list and scheduling collection. GetWorkOrderNo accepts barrels 1
 * to 24.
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
    /// 机械的实时值 20004002-Y2412-D
    /// </summary>
    public class RealTimeValue_2412MS
    {
        /// <summary>
        /// 实时称重
        /// </summary>
        public static RealTimeWeighingNotify_2412MS RealTimeWeighing = new RealTimeWeighingNotify_2412MS();
        /// <summary>
        /// 机械报警实时值
        /// </summary>
        public static AlarmNotify_2412MS MachineAlarm = new AlarmNotify_2412MS();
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
        /// <summary>
        /// Stays StateMachine.Error until other code sets it.
        /// </summary>
        public static StateMachine runningState = StateMachine.Error;

        /// <summary>
        /// 线上正有的报警文字: the texts MachineAlarm holds in ImportantAlarm; isAlarm 在有报警时为 true
        /// </summary>
        public static System.Collections.Generic.HashSet<string> alarmHashSet
        {
            // Builds a fresh set on every read, so identical alarm texts appear once and changes
            // to the returned set never reach MachineAlarm. Each access copies all current values.
            get { return new System.Collections.Generic.HashSet<string>(MachineAlarm.ImportantAlarm.Values); }
        }
        public static bool isAlarm
        {
            // Computed live from the alarm count, so it turns false as soon as ImportantAlarm is
            // empty.
            get { return MachineAlarm.ImportantAlarm.Count > 0; }
        }

        /// <summary>
        /// Acts only when the head command's work order matches and its CurrentBatch does not
        /// exceed Batch; otherwise it leaves all state unchanged.
        /// </summary>
        public static void UpdateWorkOrderBatch(string WorkOrderNo, int Batch, bool isComplete)
        {
            try
            {
                if (MicroScale_2412PCMS.listWorkCommandModels.Count > 0)
                {
                    if (WorkOrderNo == MicroScale_2412PCMS.listWorkCommandModels[0].WorkOrderNo)
                    {
                        if (MicroScale_2412PCMS.listWorkCommandModels[0].CurrentBatch <= Batch)
                        {
                            // Example: with stored Batch 8, a report of 7 with isComplete true is
                            // marked complete by the caller's flag. A report of 9 is marked
                            // complete regardless, and Batch becomes 9.
                            if (MicroScale_2412PCMS.listWorkCommandModels[0].Batch > Batch)
                            {
                                MicroScale_2412PCMS.listWorkCommandModels[0].isComplete = isComplete;
                            }
                            else
                            {
                                MicroScale_2412PCMS.listWorkCommandModels[0].isComplete = true;
                            }
                            MicroScale_2412PCMS.listWorkCommandModels[0].Batch = Batch;
                            // Copies the reported batch and the head command's completion into
                            // every scheduling entry with this work order.
                            for (int i = 0; i < MicroScale_2412PCMS.qScaleSchedulingModels.Count; i++)
                            {
                                if (MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(i).WorkOrderNo == WorkOrderNo)
                                {
                                    MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(i).Batch = Batch;
                                    MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(i).isComplete = MicroScale_2412PCMS.listWorkCommandModels[0].isComplete;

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
                // Barrels outside 1 to 24 return an empty string before any collection is read.
                if (BarrelNo > 24 || BarrelNo <= 0)
                    return "";
                // Barrel 12 gives 12/2 = 6, already whole, so port 6; barrel 11 gives 5.5, which
                // is also port 6.
                int feedingPort = (int)Math.Ceiling((double)BarrelNo / 2);

                if (MicroScale_2412PCMS.qScaleSchedulingModels.Count >= feedingPort)
                {
                    if (MicroScale_2412PCMS.ScaleIndex.Count() > feedingPort - 1)
                    {
                        // Maps the port through ScaleIndex to a scheduling position; a failure
                        // there is logged and yields an empty string.
                        return MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(MicroScale_2412PCMS.ScaleIndex[feedingPort - 1]).WorkOrderNo;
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
                if (MicroScale_2412PCMS.listWorkCommandModels.Count > 0)
                {
                    if (WorkOrderNo == MicroScale_2412PCMS.listWorkCommandModels[0].WorkOrderNo)
                    {
                        // The flag is raised only on the head command; a non-matching work order
                        // or an empty list does nothing.
                        MicroScale_2412PCMS.listWorkCommandModels[0].UpdateFormula = true;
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
