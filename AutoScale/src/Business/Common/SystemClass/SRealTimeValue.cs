/*
 * Holds application-wide static state for live weighing (notifiers, the weighing-error list, the
 * auto/manual notifier, the current batch, work order and running state) and helpers that read or
 * update the shared work-order data in SMicroScale. UpdateWorkOrderBatch and
 * UpdateWorkOrderParameter act only when the given order number matches the first entry of
 * SMicroScale.listWorkCommandModels, and GetWorkOrderNo maps a barrel number to a scheduled order
 * through SMicroScale.ScaleIndex. Each helper logs exceptions to the system log instead of
 * throwing.
 */
using AutoScale.Business.PropertyUI;
using AutoScale.Business.StationUI;
using Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace AutoScale.Business.Common.SystemClass
{
   public class SRealTimeValue
    {
        public static SRealTimeWeighingNotify RealTimeWeighing = new SRealTimeWeighingNotify();
        public static SAlarmNotify MachineAlarm = new SAlarmNotify();
        public static ObservableCollection<WeighingErrorNotify> listWeighingErrorNotifys = new ObservableCollection<WeighingErrorNotify>();
        public static AutoNotify AutoManualNotify = new AutoNotify();
        public static int CurrentBatch = 0;
        public static string CurrentWorkOrderNo = "";
        /// <summary>
        /// Starts in the Error state until other code assigns a running state.
        /// </summary>
        public static StateMachine runningState = StateMachine.Error;
        /// <summary>
        /// 修改工单的批次
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
       public static void UpdateWorkOrderBatch(string WorkOrderNo, int Batch,bool isComplete)
        {          
            try
            {
                if (SMicroScale.listWorkCommandModels.Count > 0)
                {
                    if (WorkOrderNo == SMicroScale.listWorkCommandModels[0].WorkOrderNo)
                    {                       
                        // Batches below the entry's CurrentBatch are ignored, and the method
                        // returns without changes.
                        if (SMicroScale.listWorkCommandModels[0].CurrentBatch <= Batch)
                        {                           
                            // Example: with CurrentBatch 2 and Batch 5, a call with Batch 3 stores
                            // the caller's isComplete flag, while a call with Batch 5 fails this
                            // test and forces isComplete to true.
                            if (SMicroScale.listWorkCommandModels[0].Batch > Batch)
                            {
                                SMicroScale.listWorkCommandModels[0].isComplete = isComplete;
                            }
                            else
                            {                               
                                    SMicroScale.listWorkCommandModels[0].isComplete = true;                              
                            }
                            // Batch is overwritten with the reported batch, so later calls compare
                            // against this new value.
                            SMicroScale.listWorkCommandModels[0].Batch = Batch;
                            // Copies the batch and completion flag to every scheduling entry with
                            // the same order number, keeping the queue in step with the command
                            // list.
                            for (int i = 0; i < SMicroScale.qScaleSchedulingModels.Count; i++)
                            {
                                if (SMicroScale.qScaleSchedulingModels.ElementAt(i).WorkOrderNo == WorkOrderNo)
                                {
                                    SMicroScale.qScaleSchedulingModels.ElementAt(i).Batch = Batch;                               
                                    SMicroScale.qScaleSchedulingModels.ElementAt(i).isComplete = SMicroScale.listWorkCommandModels[0].isComplete;
                                }
                            }
                        }
                        else
                        {
                            return;                         
                        }
                        
                    }                
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemLog);
                return;
            }          
        }
        public static string GetWorkOrderNo(int BarrelNo)
       {
           try
           {
               // Only barrels 1 to 12 are accepted, and anything else yields an empty string.
               if (BarrelNo > 12 || BarrelNo <= 0)
                return "";
               int index = BarrelNo;         
               if (index>SMicroScale.qScaleSchedulingModels.Count)return "";
               if (SMicroScale.ScaleIndex.Count() <= index - 1) return "";
               else
               {
                   // Barrel numbers are 1-based, so barrel 3 reads ScaleIndex[2]. If that holds 5,
                   // the order number comes from the sixth scheduling entry.
                   return SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex[index - 1]).WorkOrderNo;
               }
              
           }
           catch (Exception E)
           {
               Log.GetIns().WriteErrorLog(E, Log.LogType.SystemLog);
               // An empty string is also the result of any exception, so callers cannot tell
               // failure from an unassigned barrel.
               return "";
           }                           
       }
       //更新桶内工单，公式是否存在更新
        public static void UpdateWorkOrderParameter(string WorkOrderNo)
       {
           try
           {
                          
               if (SMicroScale.listWorkCommandModels.Count > 0)
               {                  
                   if (WorkOrderNo == SMicroScale.listWorkCommandModels[0].WorkOrderNo)
                   {
                       // Only raises the UpdateFormula flag; other code must read it and reload
                       // the formula.
                       SMicroScale.listWorkCommandModels[0].UpdateFormula = true;                                               
                   }
               }
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemLog);
           }
       }
       

    }
}
