using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.CustomScale;

namespace CustomScale.Business.SystemConfig
{
    /// <summary>
    /// 工厂配置: the factory page (BlankingWay, MachineType, EmptyMachine) the older OPC windows open with the
    /// line's settings alone. Its values are read from and written to the PLC over its own parameter link
    /// (OPCScale.ParameterLink); the bucket defaults of BlankingWay are saved to the database by the base form.
    /// </summary>
    public class frm_FactoryConfig : FactoryConfigBase
    {
        public delegate void ModifyFactoryConfigEventHanlder();

        /// <summary>
        /// Raised after a page of factory settings was saved.
        /// </summary>
        public event ModifyFactoryConfigEventHanlder ModifyFactoryConfig;

        private OPCScale opcScale;

        public frm_FactoryConfig(SystemSetting systemSetting)
            : base(OPCScale.ParameterGroups("BlankingWay", "MachineType", "EmptyMachine"), UserAuthority.Common.Mtd.Language, systemSetting)
        {
            opcScale = OPCScale.ParameterLink(systemSetting);
            opcScale.GetBoolenParameterComplete += (type, dicValue) => RefreshBoolenValue(1, type, dicValue);
            opcScale.SaveParameterComplete += type => opcScale.GetParameter(type);
            TagSelected += (LineNo, type) => opcScale.GetParameter(type);
            SaveBoolenValue += (LineNo, type, dicValue) =>
            {
                opcScale.SaveBoolenParameter(type, dicValue);
                if (ModifyFactoryConfig != null)
                {
                    ModifyFactoryConfig();
                }
            };
        }
    }
}
