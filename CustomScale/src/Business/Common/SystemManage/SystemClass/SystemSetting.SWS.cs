namespace CustomScale.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// The setting the SWS station window hands on beside the others.
    /// </summary>
    public partial class SystemSetting
    {
        /// <summary>功能类型(1: 每台称一斗)</summary>
        public int FunctionType { get; set; }
    }
}
