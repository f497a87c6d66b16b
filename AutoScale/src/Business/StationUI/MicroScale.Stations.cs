/*
 * Holds MicroScale members shared by its partial pieces, together with a static cache of the last
 * values read for each device. DeviceValues.UpdateValues finds the station that owns a device,
 * reads its points through that station's fpRead and stores the result. UpdateData later takes the
 * cached TotalAlarm values and passes them to the alarm handler. ReadSeries sends a read whose
 * values come back through the chosen protocol object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using DeviceService;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// Members of MicroScale that its pieces use and none of them holds.
    /// </summary>
    public partial class MicroScale : UserControl
    {
        /// <summary>
        /// PLC 数据上传交握点的值
        /// </summary>
        enum UpLoadSignal_Handshake
        {
            上传交握 = 1
        }

        /// <summary>
        /// 批记录处理: AddWeighingRecord 与 WorkOrderBatchComplete 把每批交来, 写入称重记录
        /// </summary>
        private Action<WorkOrderCompletionBarcodeModel> batchRecordHandler
        {
            // Each access builds a new delegate that forwards the model to
            // b_WeighingRecord.AddWeighingRecord.
            get { return m => b_WeighingRecord.AddWeighingRecord(m); }
        }

        /// <summary>
        /// 实时报警画面显示的点位组
        /// </summary>
        public AutoScale.Business.Common.SystemClass.DeviceService RealTimeClass = new AutoScale.Business.Common.SystemClass.DeviceService() { listGroups = new List<Group>() };

        /// <summary>
        /// 读一个点位组: 称重值(ScaleValue)由 FpRealTimeWeighing, 计量标志(Measurement)由 FpRealTimeMeasurement, 各自的 ReadSeriesDataComplete 收值
        /// </summary>
        private void ReadSeries(Device device)
        {
            // Any Title other than exactly "Measurement" goes to FpRealTimeWeighing.
            FatekProtocol fp = device.Title == "Measurement" ? FpRealTimeMeasurement : FpRealTimeWeighing;
            // The address comes from this control's deviceService field, not from the station that
            // owns device.
            fp.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Data, device.IO_Address, device.Length);
        }

        /// <summary>
        /// 把总报警点位组(PLCAlarm / TotalAlarm)读到的值交给报警处理
        /// </summary>
        private void UpdateData(object obj)
        {
            // Only the first TotalAlarm under a group named PLCAlarm is used. If there is none, or
            // nothing has been cached for it yet, the call does nothing.
            Device alarm = deviceService.listGroups.Where(g => g.Name == "PLCAlarm").SelectMany(g => g.listDevices).FirstOrDefault(t => t.Title == "TotalAlarm");
            Dictionary<string, string> values;
            if (alarm != null && DeviceValues.TryGetValues(alarm, out values))
            {
                FpAlarm_ReadSeriesDataComplete(FpAlarm, values);
            }
        }
    }

    /// <summary>
    /// 点位组的即时值: UpdateValues 从所属工站的 PLC 读一个点位组, 值按点位存放
    /// </summary>
    public static class DeviceValues
    {
        static readonly Dictionary<Device, Dictionary<string, string>> dicValues = new Dictionary<Device, Dictionary<string, string>>();

        public static void UpdateValues(this Device device)
        {
            // Ownership is by reference, so the device must be the same instance held in some
            // station's listDevices, and the first matching station wins.
            var ds = LoadDeviceXml.listDeviceServices.FirstOrDefault(s => s.listGroups != null && s.listGroups.Any(g => g.listDevices != null && g.listDevices.Contains(device)));
            if (ds == null) return;
            Dictionary<string, string> values = ds.fpRead.Read(device.IO_Address, device.Length);
            // A null read leaves the earlier cached values in place, so TryGetValues keeps
            // returning the last good read.
            if (values != null)
                lock (dicValues) dicValues[device] = values;
        }

        public static bool TryGetValues(Device device, out Dictionary<string, string> values)
        {
            // Both methods lock the same dictionary, so an update and a lookup on different
            // threads cannot interleave. The returned inner dictionary is shared with the cache.
            lock (dicValues) return dicValues.TryGetValue(device, out values);
        }
    }
}
