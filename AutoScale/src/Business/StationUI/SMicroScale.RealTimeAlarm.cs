/*
 * Looks up the device titled TotalAlarm in the PLCAlarm device group, and declares two static
 * events for queue changes and batch completion; errors from the lookup are logged, not thrown.
 */
using AutoScale.Business.Common.SystemClass;
using Common;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// SMicroScale.xaml 的交互逻辑
    /// </summary>
    public partial class SMicroScale : UserControl
    {
        /// <summary>
        /// Static, so handlers subscribe on the type and are shared by every SMicroScale instance.
        /// </summary>
        public static event QueueChangeEventArgs QueueChange;
        public static event BatchCompleteEventArgs BatchComplete;

        /// <summary>
        /// 实时报警信息
        /// </summary>
        private void GetRealTimeAlarm()
        {
            try
            {
                // If no PLCAlarm group exists, FirstOrDefault returns null and reading listDevices
                // throws, which the catch below logs; a missing TotalAlarm device just gives null.
                var RealTimeAlarm= deviceService.listGroups.Where(g=>g.Name== "PLCAlarm").ToList().FirstOrDefault().listDevices.Where(t=>t.Title == "TotalAlarm").FirstOrDefault();
                var ert = new Task(() =>
                {
                   
                });
                ert.Start();
            }
            catch (Exception ex)
            {
                // Errors are logged under SI_BatchExe and swallowed, so the caller never sees
                // them.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SI_BatchExe);
            }
        }
    }
}
