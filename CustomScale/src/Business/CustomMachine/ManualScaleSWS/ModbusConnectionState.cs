using ConnectionState = AutoScale.Business.StationUI.Manual.ConnectionState;
using ManualParametersNotify = AutoScale.Business.PropertyUI.ManualParametersNotify;

namespace CustomScale.Business.CustomMachine.ManualScaleSWS
{
    /// <summary>
    /// The SWS station window's PLC light: the loop-back watch on the PLC of station 1 (device service "1"), as the
    /// built SWS window watches its first station. The stations start only while it answers.
    /// </summary>
    public static class ModbusConnectionState
    {
        public static readonly ConnectionState connectionState = new ConnectionState("1");

        public static ManualParametersNotify plcConnectionState = connectionState.plcConnectionState;
    }
}
