/*
 * Opens one OPC connection for the scale when the type is first used and exposes it through static
 * fields. The static constructor reads the Ex server named Scale01 from LoadDeviceXml, which loads
 * the XML first, and then connects. The user is warned if the connection fails or the server later
 * reports shutdown.
 */
using AutoScale.BLL;
using AutoScale.Model.XML;
using Common;
using DeviceOpcNetEx;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using System;
using System.Linq;
using System.Windows;


namespace CustomScale.Business.Common.SystemManage.SystemClass
{
    public partial class OPCSystemSetting
    {
        public static IOPCServer IOPCServer;

        public static Server<Channel<Group<Item>>> IDeviceService;

        static OPCSystemSetting()
        {
            try
            {
                // FirstOrDefault gives null when no server has that name, and that null is passed
                // on to the connect call.
                IDeviceService =  LoadDeviceXml.listOPCDeviceServicesEx.Where(n => n.Name == "Scale01").FirstOrDefault();

                IOPCServer = new DeviceOpcNetEx.Server();

                IOPCServer.ServerShutDown += IOPCServer_ServerShutDown;
                bool isok = IOPCServer.ConnectRemoteServer(IDeviceService);
                if (isok == false)
                {
                    MessageBox.Show("OPC Server is shutting down,Please restart your program");
                }
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private static void IOPCServer_ServerShutDown(string Reason)
        {
            try
            {
                MessageBox.Show("OPC Server is shutting down,Please restart your program");
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// The first access to this method also runs the static constructor, so a first call
        /// connects before it disconnects. The null check covers setup that failed before the
        /// server object was created.
        /// </summary>
        public static void DisConnectServer()
        {
            try
            {
                if (IOPCServer != null)
                {
                    IOPCServer.DisConnectRemoteServer();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
    }
}
