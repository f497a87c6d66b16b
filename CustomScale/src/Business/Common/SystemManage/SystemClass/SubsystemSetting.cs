/*
 * Connects the sub-server when the type is first used. It takes the device named FXDeviceAWS from
 * LoadDeviceXml and replaces its IP and port with fixed values.
 */
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using System;
using System.Linq;

namespace CustomScale.Business.Common.SystemManage.SystemClass
{
    public class SubsystemSetting
    {
        public static DriverServiceEx.ISubServer ISubServer;

        public static Device<Channel<Group<Item>>> IDeviceService;

        static SubsystemSetting()
        {
            try
            {
                // If no device has this name, the next assignment throws. The error is logged and
                // ISubServer is never created.
                IDeviceService =  LoadDeviceXml.listVanDeviceServicesEx.Where(n => n.Name == "FXDeviceAWS").FirstOrDefault();
                IDeviceService.RemoteIP ="192.168.99.111";
                IDeviceService.RemotePort = 1280;

                ISubServer = new NorteFen.SubServer();
                bool isok = ISubServer.Connect();
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex);
            }
        }
    }
}
