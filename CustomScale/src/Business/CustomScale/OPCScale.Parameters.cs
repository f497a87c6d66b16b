using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.CustomModel;
using System.Collections.Generic;
using System.Linq;

namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// 参数连线: the config dialogs of the older OPC windows (frm_FactoryConfig, frm_SystemConfig) get only
    /// the line's settings, so they open their own link on the shared OPC connection (OPCSystemSetting) holding
    /// just the factory and system parameter groups of the line's channel; the running groups stay with the machine.
    /// </summary>
    public partial class OPCScale
    {
        private OPCScale()
        {
        }

        public static OPCScale ParameterLink(SystemSetting systemSetting)
        {
            OPCScale link = new OPCScale();
            link.systemSetting = systemSetting;
            link.IOPCServer = OPCSystemSetting.IOPCServer;
            link.IDeviceChannel = OPCSystemSetting.IDeviceService.ListItems.Where(t => t.Name == ParameterHelper.IDeviceChannelConst).FirstOrDefault();
            link.InitLoadVibrationOpen();
            link.InitLoadVibrationClose();
            link.InitLoadMeasuringTimeout();
            link.InitLoadOtherSystemParameter();
            link.InitLoadMachineType();
            link.InitLoadEmptyMachine();
            link.InitLoadBlankingWay();
            return link;
        }

        /// <summary>
        /// 参数组: the named groups of the line's channel as the config forms list them (line 1)
        /// </summary>
        public static List<SystemSettingGroup> ParameterGroups(params string[] GroupNames)
        {
            return OPCSystemSetting.IDeviceService.ListItems.Where(t => t.Name == ParameterHelper.IDeviceChannelConst).First().ListItems
                .Where(g => GroupNames.Contains(g.Name))
                .Select(g => new SystemSettingGroup
                {
                    LineNo = 1,
                    Name = g.Name,
                    ListItems = g.ListItems.Select(i => new SystemSettingItem { WordCode = i.Name, Name = i.Name, DecimalDigit = i.DecimalDigit, ClientHandle = i.ClientHandle }).ToList()
                }).ToList();
        }
    }
}
