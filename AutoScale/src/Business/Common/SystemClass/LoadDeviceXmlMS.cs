/*
 * Reads DeviceSettings.xml in the static constructor and keeps only DeviceService elements whose
 * Name attribute is exactly MSScale. These are built into the DeviceService, Group and Device
 * types of the DeviceService.Device namespace and stored in listDeviceServicesMS. It parses the
 * same file as LoadDeviceXml.InitDeviceSetting but into a different model: Port is an integer, and
 * each device also gets DecimalDigit, DataType and an optional Byte. Any exception is logged and
 * ends the load, keeping the services added before it.
 */
using AutoScale.BLL;
using AutoScale.Model.XML;
using Common;
using DeviceService.Device;
using System;
using System.Collections.Generic;
using System.Xml;

namespace AutoScale.Business.Common.SystemClass
{
    /// <summary>
    /// 讀取DeviceSettings.xml設定檔
    /// </summary>
    public class LoadDeviceXmlMS
    {
        /// <summary>
        /// 設定
        /// </summary>
        public static List<global::DeviceService.Device.DeviceService> listDeviceServicesMS = new List<global::DeviceService.Device.DeviceService>();

        static LoadDeviceXmlMS()
        {
            InitDeviceSettingMS();
        }
      

        #region
        /// <summary>
        /// 初始化device
        /// </summary>
        private static void InitDeviceSettingMS()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\DeviceSettings.xml");
                XmlElement root = doc.DocumentElement;
                XmlNodeList devices = root.GetElementsByTagName("DeviceService");

            

                doc = null;
                foreach (XmlNode node in devices)
                {
                    // The comparison is exact and case-sensitive; an element with no Name
                    // attribute makes the indexer return null, and the .Value access throws, which
                    // stops the loop.
                    if (node.Attributes["Name"].Value=="MSScale")
                    {
                        // The global:: prefix is needed because this namespace also contains a
                        // class named DeviceService, which the bare name would resolve to.
                        global::DeviceService.Device.DeviceService device = new global::DeviceService.Device.DeviceService();
                        device.listGroups = new List<global::DeviceService.Device.Group>();
                        device.IP = node.Attributes["IP"].Value;
                        // Port must parse as an integer here, unlike in LoadDeviceXml; LineNo is
                        // not read from the file and is set to an empty string.
                        device.Port = int.Parse(node.Attributes["Port"].Value);
                        device.StationNo = node.Attributes["StationNo"].Value;
                        device.Name = node.Attributes["Name"].Value;
                        device.LineNo = "";
                        XmlNodeList Groups = ((XmlElement)node).ChildNodes;
                        foreach (XmlNode item in Groups)
                        {
                            global::DeviceService.Device.Group g = new global::DeviceService.Device.Group();
                            g.listDevices = new List<global::DeviceService.Device.Device>();
                            g.Name = item.Attributes["Name"].Value;
                            g.Sort = item.Attributes["Sort"].Value;
                            XmlNodeList devicses = ((XmlElement)item).ChildNodes;
                            foreach (XmlNode value in devicses)
                            {
                                global::DeviceService.Device.Device d = new global::DeviceService.Device.Device();
                                d.IO_Address = value.Attributes["IO_Address"].Value;
                                d.Length = int.Parse(value.Attributes["Length"].Value);
                                d.Title = value.Attributes["Title"].Value;
                                d.Step = int.Parse(value.Attributes["Step"].Value);
                                d.DecimalDigit = int.Parse(value.Attributes["DecimalDigit"].Value);
                                d.DataType = int.Parse(value.Attributes["DataType"].Value);
                                // Byte is the only optional attribute: it is parsed when present
                                // and otherwise left unset. DecimalDigit and DataType are required
                                // and must be integers.
                                if (value.Attributes["Byte"]!=null)
                                d.Byte = int.Parse(value.Attributes["Byte"].Value);
                                g.listDevices.Add(d);
                            }
                            device.listGroups.Add(g);
                        }
                        // Services are appended, so several MSScale elements give several entries
                        // in document order.
                        listDeviceServicesMS.Add(device);
                    }
                   
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex); }
        }
        #endregion
       
    }
}
