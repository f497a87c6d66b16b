/*
 * Reads several address ranges from one PLC, one range per device, and hands the same device list
 * back through DeviceActionComplete after every request has been sent. The loop sets currentDevice
 * before each request, so the completion handler knows which device a reply fills. Dispose clears
 * those results so the list can be read again.
 */
using System;
using System.Collections.Generic;
using Common;

namespace DeviceService
{
    /// <summary>
    /// PLC 类型
    /// </summary>
    public enum EnumPLCType
    {
        /// <summary>
        /// 永宏 Fatek
        /// </summary>
        YH
    }

    /// <summary>
    /// 多段点位读取: 每个 Device 为一段(IO_Address 起 Length 个点), 依次读完后以 DeviceActionComplete
    /// 送回同一个列表. 读到的段 AddressValue 为 地址 → 值(寄存器为十进位, 离散点 "0"/"1"),
    /// IsComplete 为 true; 没有回覆的段 AddressValue 为 null.
    /// </summary>
    public class MoreDeviceRead : IDisposable
    {
        public delegate void DeviceActionEventArgs(List<Device.Device> moreDeviceValue);
        public event DeviceActionEventArgs DeviceActionComplete;

        List<Device.Device> listDevices;
        string IP;
        int Port;
        string StationNo;
        EnumPLCType PLCType;
        FatekProtocol fpRead = new FatekProtocol();
        Device.Device currentDevice;

        public MoreDeviceRead(List<Device.Device> listDevices, string IP, int Port, string StationNo, EnumPLCType PLCType)
        {
            this.listDevices = listDevices;
            this.IP = IP;
            this.Port = Port;
            this.StationNo = StationNo;
            this.PLCType = PLCType;
            fpRead.ReadSeriesDataComplete += fpRead_ReadSeriesDataComplete;
        }

        /// <summary>
        /// 读取全部段, 读完后触发 DeviceActionComplete
        /// </summary>
        public void GetMoreDeviceValue()
        {
            foreach (Device.Device device in listDevices)
            {
                currentDevice = device;
                // The reply is credited to currentDevice, so it has to arrive before the next
                // iteration moves currentDevice on.
                fpRead.ReadSeriesData(IP, Port, StationNo, CommandCode.MultiPointBufferStateReading, device.IO_Address, device.Length);
            }
            // Cleared so that any reply arriving after the loop is ignored.
            currentDevice = null;
            if (DeviceActionComplete != null)
            {
                DeviceActionComplete(listDevices);
            }
        }

        void fpRead_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // An empty reply leaves the device as it was, so after Dispose it stays incomplete and
            // has no values.
            if (currentDevice == null || pointValue.Count == 0)
                return;
            // An address exactly 5 characters long is treated as a discrete point and kept as
            // read. Any other length goes through Convert16To10.
            bool isDiscrete = currentDevice.IO_Address.Length == 5;
            Dictionary<string, string> dicValue = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kv in pointValue)
            {
                dicValue[kv.Key] = isDiscrete ? kv.Value : Function.GetIns().Convert16To10(kv.Value).ToString();
            }
            currentDevice.AddressValue = dicValue;
            currentDevice.IsComplete = true;
        }

        /// <summary>
        /// 清除上一次读到的值, 之后可再读
        /// </summary>
        public void Dispose()
        {
            // The protocol object and its event subscription stay in place, which is what lets
            // another GetMoreDeviceValue call run on the same list.
            foreach (Device.Device device in listDevices)
            {
                device.AddressValue = null;
                device.IsComplete = false;
            }
        }
    }
}
