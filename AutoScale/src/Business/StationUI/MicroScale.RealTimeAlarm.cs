/*
 * Refreshes device readings on a background task, then on the UI thread rebuilds RealTimeClass so
 * that it holds just the total weight alarm. GetRealTimeAlarm finds that device before starting
 * the task. The task updates every device in deviceService, and the dispatched callback calls
 * UpdateData and replaces the alarm group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;

using AutoScale.Business.Common.SystemClass;

namespace AutoScale.Business.StationUI
{
  /// <summary>
  /// MicroScale.xaml 的交互逻辑
  /// </summary>
  public partial class MicroScale : UserControl
  {
    #region 字段属性

    public static event QueueChangeEventArgs QueueChange;

    public static event BatchCompleteEventArgs BatchComplete;

    #endregion 字段属性

    #region 实时报警数据

    private void GetRealTimeAlarm()
    {
      try
      {
        Task task;

        //过滤出总报警权重
        var RealTimeAlarm = deviceService.listGroups.Where(g => g.Name == "PLCAlarm")
          .FirstOrDefault().listDevices.Where(t => t.Title == "TotalAlarm")
          .FirstOrDefault();

        task = new Task(() =>
        {
          foreach (var item in this.deviceService.listGroups)
          {
            foreach (var item1 in item.listDevices)
            {
              item1.UpdateValues();
            }
          }

          // Queued on the control's dispatcher without waiting, after all devices have updated.
          this.Dispatcher.BeginInvoke(new ThreadStart(() =>
          {
            this.UpdateData(null);

            this.RealTimeClass.listGroups.Clear();
            // When no TotalAlarm device was found, the cleared list is left empty.
            if (RealTimeAlarm != null)
            {
              //只刷新报警数据
              RealTimeClass.listGroups.Add(new Group
              {
                Name = "PLCAlarm",
                Title = "重量报警",
                listDevices = new List<Device>() { RealTimeAlarm }
              });
            }
          }));
        });
        task.Start();
      }
      catch (Exception ex)
      {
        // Catches lookup failures, such as a missing PLCAlarm group; exceptions thrown inside the
        // started task do not reach this handler.
        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FILE);
      }
    }

    #endregion 实时报警数据
  }
}
