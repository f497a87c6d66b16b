using System;
using System.Collections.Generic;
using System.Linq;
using DeviceService;
using DeviceService.NetWork.ReceiveEvent;

namespace AutoScale.Business.Common.SystemClass
{
    /// <summary>
    /// 工站 PLC 的直接读取(DeviceService.fpRead): 实时读取的值由 ReadSeriesDataComplete 交出, 单点读取直接返回
    /// </summary>
    public class PlcRead
    {
        readonly DeviceService ds;

        public event PLCRespondHandler ReadSeriesDataComplete;

        public PlcRead(DeviceService ds)
        {
            this.ds = ds;
        }

        /// <summary>
        /// 实时读取: 连续读本工站中起于 Address 的点位组(其 Length 个值; 双字 DD02400 长 12 为 DD02400…DD02422), 连读 Times 次,
        /// 每次的值由 ReadSeriesDataComplete 交出; DataType 说明值的类型(Fatek 按地址长短决定值的宽度)
        /// </summary>
        public void RTMethod(int Times, string Address, string DataType)
        {
            Device device = ds.listGroups.SelectMany(g => g.listDevices).FirstOrDefault(d => d.IO_Address == Address);
            int length = device != null ? Math.Max(device.Length, 1) : 1;
            using (FatekProtocol fp = new FatekProtocol())
            {
                fp.ReadSeriesDataComplete += (sender, values) =>
                {
                    PLCRespondHandler handler = ReadSeriesDataComplete;
                    if (handler != null) handler(this, values);
                };
                for (int i = 0; i < Times; i++)
                {
                    fp.ReadSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Data, Address, length);
                }
            }
        }

        /// <summary>
        /// 读一个点; bool 以 "1" 为 true. 没有回覆时抛出 TimeoutException
        /// </summary>
        public T SingleValue<T>(string Address)
        {
            Dictionary<string, string> values = Read(Address, 1);
            string value = values != null && values.ContainsKey(Address) ? values[Address] : null;
            if (value == null) throw new TimeoutException(ds.Name + " " + Address);
            if (typeof(T) == typeof(bool)) return (T)(object)(value == "1");
            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// 读起于 Address 的 Length 个点, 按点位交回; 没有回覆时为 null
        /// </summary>
        public Dictionary<string, string> Read(string Address, int Length)
        {
            Dictionary<string, string> result = null;
            using (FatekProtocol fp = new FatekProtocol())
            {
                fp.ReadSeriesDataComplete += (sender, values) => { result = values; };
                fp.ReadSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Data, Address, Length);
            }
            return result;
        }
    }
}
