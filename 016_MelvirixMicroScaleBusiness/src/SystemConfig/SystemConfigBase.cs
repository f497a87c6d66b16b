using System.Collections.Generic;
using SystemClass = ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using SystemSettingGroup = ElmeRen.MicroScale.Business.CustomModel.SystemSettingGroup;

namespace Melvirix.MicroScale.Business.SystemConfig
{
    /// <summary>
    /// 系统配置界面 (SwitchScale / ASFAB ONS_ShowSystemConfig): the Melvirix settings editor over the
    /// system setting groups; after every save it tells the machine that the system settings
    /// changed (ModifySystemConfig), so the online manual scale's parameters are sent again.
    /// </summary>
    public class SystemConfigBase : FactoryConfigBase
    {
        public delegate void delModifyFactoryConfig();

        public event delModifyFactoryConfig ModifySystemConfig;

        public SystemConfigBase(List<SystemSettingGroup> listGroups, string Lanaguage, SystemClass.SystemSetting systemSetting, List<AutoScale.Model.XML.WordCodeGroupModel> listWordCodeGroupModels)
            : base(listGroups, Lanaguage, systemSetting, listWordCodeGroupModels)
        {
            SaveDoubleValue += (LineNo, SystemSettingType, dicValue) => OnModifySystemConfig();
            SaveBoolenValue += (LineNo, SystemSettingType, dicValue) => OnModifySystemConfig();
        }

        private void OnModifySystemConfig()
        {
            if (ModifySystemConfig != null)
            {
                ModifySystemConfig();
            }
        }
    }
}
