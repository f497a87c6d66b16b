using CustomScale.Business.SystemConfig;

namespace CustomScale
{
    /// <summary>
    /// The factory settings dialog the line control holds from its start (CustomTemplateCopy): one
    /// shared dialog, made again once closed. The control opens its own filled dialog on
    /// OnShowFactoryConfig and refreshes whichever it holds.
    /// </summary>
    public class FactoryConfig : FactoryConfigBase
    {
        private static FactoryConfig ins;

        public static FactoryConfig GetIns()
        {
            if (ins == null || ins.IsDisposed)
                ins = new FactoryConfig();
            return ins;
        }
    }

    /// <summary>
    /// The system settings dialog the line control holds from its start, as FactoryConfig.
    /// </summary>
    public class SystemConfig : SystemConfigBase
    {
        private static SystemConfig ins;

        public static SystemConfig GetIns()
        {
            if (ins == null || ins.IsDisposed)
                ins = new SystemConfig();
            return ins;
        }
    }
}
