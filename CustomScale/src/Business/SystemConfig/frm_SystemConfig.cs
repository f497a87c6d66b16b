using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.CustomScale;

namespace CustomScale.Business.SystemConfig
{
    /// <summary>
    /// 系统配置: the system page (VibrationOpen, VibrationClose, MeasuringTimeout, OtherSystemParameter) the older
    /// OPC windows open with the line's settings alone; its values are read from and written to the PLC over its
    /// own parameter link (OPCScale.ParameterLink).
    /// </summary>
    public class frm_SystemConfig : SystemConfigBase
    {
        private OPCScale opcScale;

        public frm_SystemConfig(SystemSetting systemSetting)
            : base(OPCScale.ParameterGroups("VibrationOpen", "VibrationClose", "MeasuringTimeout", "OtherSystemParameter"), UserAuthority.Common.Mtd.Language, systemSetting)
        {
            opcScale = OPCScale.ParameterLink(systemSetting);
            opcScale.GetDoubleParameterComplete += (type, dicValue) => RefreshDoubleValue(1, type, dicValue);
            opcScale.SaveParameterComplete += type => opcScale.GetParameter(type);
            TagSelected += (LineNo, type) => opcScale.GetParameter(type);
            SaveDoubleValue += (LineNo, type, dicValue) => opcScale.SaveDoubleParameter(type, dicValue);
        }
    }
}
