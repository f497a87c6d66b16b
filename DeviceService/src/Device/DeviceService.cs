using System.Collections.Generic;
using System.Linq;

namespace DeviceService.Device
{
    /// <summary>
    /// 设备服务: 一台 PLC 的连线设定与其分群(DeviceSettings.xml 的 DeviceService 节点)
    /// </summary>
    public class DeviceService
    {
        public string IP { get; set; }

        public int Port { get; set; }

        public string StationNo { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 产线编号
        /// </summary>
        public string LineNo { get; set; }

        public List<Group> listGroups { get; set; }

        /// <summary>
        /// 输出点: 名称 → 地址, 即分群 "DO" 各点的 Title → IO_Address
        /// </summary>
        public Dictionary<string, DO> DICDO
        {
            get { return listGroups.Where(g => g.Name == "DO").SelectMany(g => g.listDevices).ToDictionary(d => d.Title, d => new DO { Address = d.IO_Address }); }
        }

        /// <summary>
        /// 这台 PLC 的连线(IP, Port, StationNo), 交给 FatekProtocol.ConnectPLC
        /// </summary>
        public DeviceService Synchronou
        {
            get { return this; }
        }
    }

    /// <summary>
    /// 输出点
    /// </summary>
    public class DO
    {
        public string Address { get; set; }
    }

    /// <summary>
    /// 分群: 一组点位
    /// </summary>
    public class Group
    {
        public string Name { get; set; }

        public string Sort { get; set; }

        public List<Device> listDevices { get; set; }
    }

    /// <summary>
    /// 点位: 地址、长度、数据格式与读回的值
    /// </summary>
    public class Device
    {
        public string IO_Address { get; set; }

        public int Length { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 分群标识
        /// </summary>
        public int Step { get; set; }

        /// <summary>
        /// 小数位数
        /// </summary>
        public int DecimalDigit { get; set; }

        public int DataType { get; set; }

        public int Byte { get; set; }

        public int ClientHandle { get; set; }

        public string Type { get; set; }

        public string LanguageCode { get; set; }

        /// <summary>
        /// 监控项目编号
        /// </summary>
        public string MonitoringItems { get; set; }

        public int DeviceDataType { get; set; }

        /// <summary>
        /// 读回的 地址 → 值
        /// </summary>
        public Dictionary<string, string> AddressValue { get; set; }

        public bool IsComplete { get; set; }
    }
}
