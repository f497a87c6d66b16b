/*
 * Builds the program's device setup and language word tables in memory once, the first time the
 * class is used. The static constructor calls InitDeviceSetting, which reads an XML settings file
 * in the application folder and turns DeviceService, OPCServer and VanService elements into nested
 * server, channel, group and item objects. It then calls InitDeviceWordCode, which loads word
 * codes through B_WordBank and joins them into per-group lists. All results are kept in public
 * static lists that other setting classes search by server name. An exception is logged and stops
 * that step, so a list can hold only part of the file.
 */
using AutoScale.BLL;
using AutoScale.Model.XML;
using Common;
using DeviceService.Device;
using DriverServiceEx;
using DriverServiceEx.Device;
using OPCDeviceService.Device;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;

namespace CustomScale.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// 加载XML
    /// </summary>
    public class LoadDeviceXml
    {
        //设备通讯参数
        public static List<DeviceService.Device.DeviceService> listDeviceServices = new List<DeviceService.Device.DeviceService>();
        //OPC通讯参数
        public static List<OPCDeviceService.Device.Server> listOPCDeviceServices = new List<OPCDeviceService.Device.Server>();

        /// <summary>
        /// Servers built from OPCServer elements whose ChannelName attribute is empty. Each server
        /// holds channels, each channel holds groups and each group holds items, in the same
        /// nesting as the XML. OPCSystemSetting picks its server from this list by Name.
        /// </summary>
        public static List<DeviceServiceEx.Device.Server<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>>> listOPCDeviceServicesEx=new List<DeviceServiceEx.Device.Server<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>>>();
        /// <summary>
        /// Devices built from VanService elements, one per element, nested as channel, group and
        /// item in XML order. SubsystemSetting looks up its device in this list by Name.
        /// </summary>
        public static List<DriverServiceEx.Device.Device<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>>> listVanDeviceServicesEx=new List<DriverServiceEx.Device.Device<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>>>();

        //字库
        public static List<WordCodeModel> ListWordCodeModels = new List<WordCodeModel>();
        //分组字库
        public static List<WordCodeGroupModel> listWordCodeGroupModels = new List<WordCodeGroupModel>();

        /// <summary>
        /// Runs once, before the first use of any static member, so a reader such as
        /// OPCSystemSetting sees filled lists as soon as it touches a field. Device settings are
        /// read before word codes. Each step catches and logs its own errors, so one failing does
        /// not stop the other.
        /// </summary>
        static LoadDeviceXml()
        {
            try
            {
                InitDeviceSetting();
                InitDeviceWordCode();
            }
            catch (Exception ex)
            {
                // Reached only if an error escapes the inner handlers. Type initialisation still
                // completes, and the lists keep what they held at that point.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Parses the settings file in three passes, one per element kind, and appends to the
        /// static lists. Nothing is cleared first, so a second call would add duplicates; only the
        /// static constructor calls it.
        /// </summary>
        private static void InitDeviceSetting()
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                XmlReaderSettings setting = new XmlReaderSettings();
                //忽略掉注释  
                setting.IgnoreComments = true;
                // Comments must be skipped because the loops below treat every child node as an
                // element and read its Attributes. A comment node has no attributes, so that
                // lookup would throw. A missing file throws here, and then nothing is parsed.
                XmlReader reader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "\\DeviceSettingsTest.xml", setting);
                xml.Load(reader);

                //返回一个文件的根的引用
                XmlElement root = xml.DocumentElement;
                // GetElementsByTagName matches at any depth, not only direct children of the root,
                // so these elements can sit anywhere in the file.
                XmlNodeList listxmlDeviceService = root.GetElementsByTagName("DeviceService");
                XmlNodeList listOPCDeviceService = root.GetElementsByTagName("OPCServer");
                XmlNodeList listVanDeviceService = root.GetElementsByTagName("VanService");
                // Dropping the document reference does not free the nodes: the three node lists
                // still hold them and are walked below.
                xml = null;


                #region 通讯参数

                //Device服务器

                foreach (XmlNode node in listxmlDeviceService)
                {
                    // Each DeviceService element becomes one server. IP, Port, StationNo, Name and
                    // LineNo are required: a missing one throws on .Value, and a non-numeric Port
                    // throws in int.Parse. Either error ends the whole load, including the OPC and
                    // Van passes.
                    DeviceService.Device.DeviceService EtstServer = new DeviceService.Device.DeviceService();
                    EtstServer.listGroups = new List<DeviceService.Device.Group>();
                    EtstServer.IP = node.Attributes["IP"].Value;
                    EtstServer.Port = int.Parse(node.Attributes["Port"].Value);
                    EtstServer.StationNo = node.Attributes["StationNo"].Value;
                    EtstServer.Name = node.Attributes["Name"].Value;
                    EtstServer.LineNo = node.Attributes["LineNo"].Value;
                    XmlNodeList nl = ((XmlElement)node).ChildNodes;

                    // Every child is taken as a group with required Name and Sort, and every
                    // grandchild as a device, whatever their tag names.
                    foreach (XmlNode node2 in nl)
                    {
                        DeviceService.Device.Group group = new DeviceService.Device.Group();
                        group.listDevices = new List<DeviceService.Device.Device>();

                        group.Name = node2.Attributes["Name"].Value;
                        group.Sort = node2.Attributes["Sort"].Value;
                        XmlNodeList nl2 = ((XmlElement)node2).ChildNodes;
                        foreach (XmlNode node3 in nl2)
                        {
                            DeviceService.Device.Device device = new DeviceService.Device.Device();

                            // IO_Address, Length, Title, Step, DecimalDigit and DataType are
                            // required. The four attributes checked for null below are optional
                            // and keep the Device defaults when absent.
                            device.IO_Address = node3.Attributes["IO_Address"].Value;
                            device.Length = int.Parse(node3.Attributes["Length"].Value);
                            device.Title = node3.Attributes["Title"].Value;
                            device.Step = int.Parse(node3.Attributes["Step"].Value);
                            device.DecimalDigit = int.Parse(node3.Attributes["DecimalDigit"].Value);
                            device.DataType = int.Parse(node3.Attributes["DataType"].Value);

                            if (node3.Attributes["Byte"] != null)
                                device.Byte = int.Parse(node3.Attributes["Byte"].Value);

                            if (node3.Attributes["ClientHandle"] != null)
                                device.ClientHandle = int.Parse(node3.Attributes["ClientHandle"].Value);

                            if (node3.Attributes["Type"] != null)
                                device.Type = node3.Attributes["Type"].Value;

                            if (node3.Attributes["LanguageCode"] != null)
                                device.LanguageCode = node3.Attributes["LanguageCode"].Value;

                            group.listDevices.Add(device);
                        }
                        EtstServer.listGroups.Add(group);
                    }
                    // The server is added only after all its groups and devices have parsed, so a
                    // failure inside it leaves this server out while earlier servers stay.
                    listDeviceServices.Add(EtstServer);
                }

                #endregion
                //OPC服务器，称桶状态的读取
                OPCDeviceService.Device.Server opcServer=null;
                // opcServer and opcServerEx are declared outside the loop. Each keeps the last
                // server built by any earlier OPCServer element until a new one replaces it, and
                // the child parsing below attaches to whichever is current.
                DeviceServiceEx.Device.Server<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>> opcServerEx = null;
                foreach (XmlNode node in listOPCDeviceService)
                {
                    // A non-empty ChannelName selects the OPCDeviceService model, stored in
                    // listOPCDeviceServices. Every attribute is optional.
                    if (node.Attributes["ChannelName"] != null && node.Attributes["ChannelName"].Value != "")
                    {
                        opcServer = new OPCDeviceService.Device.Server();
                        opcServer.listGroups = new List<OPCDeviceService.Device.Group>();
                        if (node.Attributes["ServerIP"] != null)
                            opcServer.ServerIP = node.Attributes["ServerIP"].Value;

                        if (node.Attributes["ServerName"] != null)
                            opcServer.ServerName = node.Attributes["ServerName"].Value;
                        if (node.Attributes["DefaultGroupIsActive"] != null)
                            opcServer.DefaultGroupIsActive = Convert.ToBoolean(node.Attributes["DefaultGroupIsActive"].Value);

                        if (node.Attributes["DefaultGroupDeadband"] != null)
                            opcServer.DefaultGroupDeadband = float.Parse(node.Attributes["DefaultGroupDeadband"].Value);

                        if (node.Attributes["DefaultGroupUpdateRate"] != null)
                            opcServer.DefaultGroupUpdateRate = int.Parse(node.Attributes["DefaultGroupUpdateRate"].Value);

                        if (node.Attributes["Name"] != null)
                            opcServer.Name = node.Attributes["Name"].Value;

                        if (node.Attributes["ChannelName"] != null)
                            opcServer.ChannelName = node.Attributes["ChannelName"].Value;

                        listOPCDeviceServices.Add(opcServer);
                    }
                    else if (node.Attributes["ChannelName"].Value == "")
                    {
                        opcServerEx = new DeviceServiceEx.Device.Server<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>>();
                        opcServerEx.ListItems = new List<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>>();
                        if (node.Attributes["ServerIP"] != null)
                            opcServerEx.RemoteIP = node.Attributes["ServerIP"].Value;

                        if (node.Attributes["ServerName"] != null)
                            opcServerEx.ServerName = node.Attributes["ServerName"].Value;
                        if (node.Attributes["DefaultGroupIsActive"] != null)
                            opcServerEx.DefaultGroupIsActive = Convert.ToBoolean(node.Attributes["DefaultGroupIsActive"].Value);

                        if (node.Attributes["DefaultGroupDeadband"] != null)
                            opcServerEx.DefaultGroupDeadband = float.Parse(node.Attributes["DefaultGroupDeadband"].Value);

                        if (node.Attributes["DefaultGroupUpdateRate"] != null)
                            opcServerEx.DefaultGroupUpdateRate = int.Parse(node.Attributes["DefaultGroupUpdateRate"].Value);

                        if (node.Attributes["Name"] != null)
                            opcServerEx.Name = node.Attributes["Name"].Value;

                        listOPCDeviceServicesEx.Add(opcServerEx);
                    }

                    XmlNodeList nl = ((XmlElement)node).ChildNodes;

                    // Example: an OPCServer with ChannelName="" containing OPCChannel Name="C1",
                    // inside it OPCGroup Name="G1", inside it OPCItem ItemID="X", gives one Ex
                    // server with channel C1, group G1 and item X.
                    DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>> channel = null;

                    foreach (XmlNode node2 in nl)
                    {
                        // Children are dispatched by tag name: OPCGroup feeds the OPCDeviceService
                        // model and OPCChannel feeds the Ex model. Any other tag matches no case
                        // and is ignored.
                        switch (node2.Name)
                        {
                            case "OPCGroup":
                                OPCDeviceService.Device.Group group = new OPCDeviceService.Device.Group();
                                group.listItems = new List<OPCDeviceService.Device.Item>();

                                if (node2.Attributes["UpdateRate"] != null)
                                    group.UpdateRate = int.Parse(node2.Attributes["UpdateRate"].Value);
                                if (node2.Attributes["IsSubscribed"] != null)
                                    group.IsSubscribed = bool.Parse(node2.Attributes["IsSubscribed"].Value);

                                if (node2.Attributes["DataChange"] != null)
                                    group.DataChange = bool.Parse(node2.Attributes["DataChange"].Value);

                                if (node2.Attributes["Write"] != null)
                                    group.Write = bool.Parse(node2.Attributes["Write"].Value);

                                if (node2.Attributes["Read"] != null)
                                    group.Read = bool.Parse(node2.Attributes["Read"].Value);

                                if (node2.Attributes["TransactionID"] != null)
                                    group.TransactionID = int.Parse(node2.Attributes["TransactionID"].Value);

                                if (node2.Attributes["Name"] != null)
                                    group.Name = node2.Attributes["Name"].Value;

                                XmlNodeList nl2 = ((XmlElement)node2).ChildNodes;
                                foreach (XmlNode node3 in nl2)
                                {
                                    OPCDeviceService.Device.Item item = new OPCDeviceService.Device.Item();

                                    if (node3.Attributes["ItemID"] != null)
                                        item.ItemID = node3.Attributes["ItemID"].Value;

                                    if (node3.Attributes["ClientHandle"] != null)
                                        item.ClientHandle = int.Parse(node3.Attributes["ClientHandle"].Value);

                                    if (node3.Attributes["ServerHandle"] != null)
                                        item.ServerHandle = int.Parse(node3.Attributes["ServerHandle"].Value);

                                    if (node3.Attributes["DecimalDigit"] != null)
                                        item.DecimalDigit = int.Parse(node3.Attributes["DecimalDigit"].Value);

                                    if (node3.Attributes["Byte"] != null)
                                        item.Byte = int.Parse(node3.Attributes["Byte"].Value);

                                    if (node3.Attributes["Name"] != null)
                                        item.Name = node3.Attributes["Name"].Value;

                                    if (node3.Attributes["Type"] != null)
                                        item.Type = node3.Attributes["Type"].Value;

                                    group.listItems.Add(item);
                                }

                                // opcServer can still hold a server from an earlier element when
                                // the current element took the Ex branch; the group then goes to
                                // that earlier server. The group is dropped only while no such
                                // server has been built yet.
                                if (opcServer!=null)
                                {
                                    opcServer.listGroups.Add(group);
                                }
                                break;
                            // Builds an Ex channel and adds it to opcServerEx, which, like
                            // opcServer, may come from an earlier element. If no Ex server has
                            // been built yet, adding the channel throws and ends the load.
                            case "OPCChannel":
                                channel = new DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>();
                                channel.ListItems = new List<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>();
                                if (node2.Attributes["LineNo"] != null)
                                    channel.LineNo = node2.Attributes["LineNo"].Value;

                                if (node2.Attributes["Name"] != null)
                                    channel.Name = node2.Attributes["Name"].Value;
                                opcServerEx.ListItems.Add(channel);
                           XmlNodeList nl3= ((XmlElement)node2).ChildNodes;
                           DeviceServiceEx.Device.Group <DeviceServiceEx.Device.Item> opcGroup=null;
                                // Inside a channel only OPCGroup children are used; the default
                                // case's continue skips other tags. Each group is added to the
                                // channel before its items are read, so it fills in place.
                                foreach (XmlNode node3 in nl3)
                                {
                                    switch (node3.Name)
                                    {
                                        case "OPCGroup":
                                            opcGroup= new DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>();
                                            opcGroup.ListItems=new List<DeviceServiceEx.Device.Item>();
                                if (node3.Attributes["UpdateRate"] != null)
                                    opcGroup.UpdateRate = int.Parse(node3.Attributes["UpdateRate"].Value);
                                if (node3.Attributes["IsSubscribed"] != null)
                                    opcGroup.IsSubscribed = bool.Parse(node3.Attributes["IsSubscribed"].Value);

                                if (node3.Attributes["DataChange"] != null)
                                    opcGroup.DataChange = bool.Parse(node3.Attributes["DataChange"].Value);

                                if (node3.Attributes["Write"] != null)
                                    opcGroup.Write = bool.Parse(node3.Attributes["Write"].Value);

                                if (node3.Attributes["Read"] != null)
                                    opcGroup.Read = bool.Parse(node3.Attributes["Read"].Value);

                                if (node3.Attributes["TransactionID"] != null)
                                    opcGroup.TransactionID = int.Parse(node3.Attributes["TransactionID"].Value);

                                if (node3.Attributes["Name"] != null)
                                    opcGroup.Name = node3.Attributes["Name"].Value;
                                if (opcServerEx != null)
                                {
                                    channel.ListItems.Add(opcGroup);

                                }
                            // Inside a group only OPCItem children become items, each appended to
                            // the group just built. Other tags are skipped.
                            XmlNodeList nl4= ((XmlElement)node3).ChildNodes;

                            DeviceServiceEx.Device.Item opcItem=null;
                                foreach (XmlNode node4 in nl4)
                                {
                                    switch (node4.Name)
                                    {
                                        case "OPCItem":
                                            opcItem = new DeviceServiceEx.Device.Item();

                                if (node4.Attributes["ItemID"] != null)
                                    opcItem.ItemID = node4.Attributes["ItemID"].Value;

                                if (node4.Attributes["ClientHandle"] != null)
                                    opcItem.ClientHandle = int.Parse(node4.Attributes["ClientHandle"].Value);

                                if (node4.Attributes["ServerHandle"] != null)
                                    opcItem.ServerHandle = int.Parse(node4.Attributes["ServerHandle"].Value);

                                if (node4.Attributes["DecimalDigit"] != null)
                                    opcItem.DecimalDigit = int.Parse(node4.Attributes["DecimalDigit"].Value);

                                if (node4.Attributes["Byte"] != null)
                                    opcItem.Byte = int.Parse(node4.Attributes["Byte"].Value);

                                if (node4.Attributes["Name"] != null)
                                    opcItem.Name = node4.Attributes["Name"].Value;

                                if (node4.Attributes["Type"] != null)
                                    opcItem.Type = node4.Attributes["Type"].Value;

                                    opcGroup.ListItems.Add(opcItem);

                                            break;
                                        default:
                                            continue;
                                    }

                                }

                                            break;
                                        default:
                                            continue;
                                    }
                                }
                                
                                break;
                        }
                    }
                }

                #region 塑料重称AB压差，BD压差

                // One device per VanService element. Every child node is treated as a channel,
                // every grandchild as a group and every great-grandchild as an item, whatever the
                // tag names, and all attributes are optional.
                DriverServiceEx.Device.Device<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>> opcServerEx2 =null;
               
                foreach (XmlNode node in listVanDeviceService)
                {

                   opcServerEx2 = new DriverServiceEx.Device.Device<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>>();
                    opcServerEx2.ListItems = new List<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>>();
                    if (node.Attributes["ServerIP"] != null)
                        opcServerEx2.RemoteIP = node.Attributes["ServerIP"].Value;

                    if (node.Attributes["ServerPort"] != null)
                        opcServerEx2.RemotePort = int.Parse(node.Attributes["ServerPort"].Value);

                    if (node.Attributes["Name"] != null)
                    {
                        opcServerEx2.Name = node.Attributes["Name"].Value;
                    }

                    // The device is listed before its children are parsed, so a failure further in
                    // leaves it present with only the channels read so far.
                    listVanDeviceServicesEx.Add(opcServerEx2);

                    XmlNodeList nl = ((XmlElement)node).ChildNodes;

                    DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>> channel = null;
                    foreach (XmlNode node2 in nl)
                    {
                        channel = new DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>();
                        channel.ListItems = new List<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>();

                        if (node2.Attributes["LineNo"] != null)
                            channel.LineNo = node2.Attributes["LineNo"].Value;

                        if (node2.Attributes["Name"] != null)
                        {
                            channel.Name = node2.Attributes["Name"].Value;
                        }
                        opcServerEx2.ListItems.Add(channel);

                        XmlNodeList nl3 = ((XmlElement)node2).ChildNodes;

                        DriverServiceEx.Device.Group<DriverServiceEx.Device.Item> opcGroup = null;
                        foreach (XmlNode node3 in nl3)
                        {

                            opcGroup = new DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>();
                            opcGroup.ListItems = new List<DriverServiceEx.Device.Item>();
                            if (node3.Attributes["UpdateRate"] != null)
                                opcGroup.UpdateRate = int.Parse(node3.Attributes["UpdateRate"].Value);
                          
                            if (node3.Attributes["DataChange"] != null)
                                opcGroup.DataChange = bool.Parse(node3.Attributes["DataChange"].Value);

                            if (node3.Attributes["Write"] != null)
                                opcGroup.Write = bool.Parse(node3.Attributes["Write"].Value);

                            if (node3.Attributes["Read"] != null)
                                opcGroup.Read = bool.Parse(node3.Attributes["Read"].Value);

                            if (node3.Attributes["TransactionID"] != null)
                                opcGroup.TransactionID = int.Parse(node3.Attributes["TransactionID"].Value);

                            if (node3.Attributes["Name"] != null)
                                opcGroup.Name = node3.Attributes["Name"].Value;

                            channel.ListItems.Add(opcGroup);

                            XmlNodeList nl4 = ((XmlElement)node3).ChildNodes;

                            DriverServiceEx.Device.Item opcItem = null;
                            foreach (XmlNode node4 in nl4)
                            {
                                opcItem = new DriverServiceEx.Device.Item();

                                // Item paths are qualified with the channel name: channel Name
                                // "Ch1" and Path "D100" give "Ch1.D100". A missing Path attribute
                                // leaves Path unset rather than prefixed.
                                if (node4.Attributes["Path"] != null)
                                    opcItem.Path = channel.Name+"."+node4.Attributes["Path"].Value;

                                if (node4.Attributes["ClientHandle"] != null)
                                   opcItem.ClientHandle = int.Parse(node4.Attributes["ClientHandle"].Value);

                                if (node4.Attributes["ServerHandle"] != null)
                                    opcItem.ServerHandle = int.Parse(node4.Attributes["ServerHandle"].Value);

                                if (node4.Attributes["DecimalDigit"] != null)
                                    opcItem.DecimalDigit = int.Parse(node4.Attributes["DecimalDigit"].Value);

                                if (node4.Attributes["Byte"] != null)
                                    opcItem.Byte = int.Parse(node4.Attributes["Byte"].Value);

                                if (node4.Attributes["Name"] != null)
                                    opcItem.Name = node4.Attributes["Name"].Value;

                                if (node4.Attributes["Type"] != null)
                                    opcItem.Type = node4.Attributes["Type"].Value;

                                opcGroup.ListItems.Add(opcItem);
                            }
                        }
                    }
                   
                }


                #endregion
            }
            catch (Exception ex)
            {
                // Any parse or format error lands here and skips all remaining passes. The lists
                // keep what was added before the error.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Loads all word-code rows and the grouped word codes from B_WordBank. For each group it
        /// then builds a new list by joining every group entry to every detail row with the same
        /// Code. ControlName comes from the group entry, and LanguageCode and LanguageText come
        /// from the detail row. For example, code A with a zh row and an en row gives two entries,
        /// A/zh and A/en, both with the group entry's ControlName.
        /// </summary>
        private static void InitDeviceWordCode()
        {
            try
            {
                B_WordBank bl_WordBank = new B_WordBank();

                // Replaces the initial empty list with the query result. If this call throws, the
                // empty list stays and no groups are built.
                ListWordCodeModels = bl_WordBank.GetWordCodeDetail();

                List<WordCodeGroupModel> list = bl_WordBank.GetWordCodeGroupDetail();

                foreach (WordCodeGroupModel item in list)
                {
                    WordCodeGroupModel groupModel = new WordCodeGroupModel();
                    groupModel.ListWordCodeModels = new List<WordCodeModel>();
                    groupModel.GroupName = item.GroupName;

                    // Scans all detail rows for each group entry. An entry with no matching Code
                    // adds nothing, and duplicate detail rows give duplicate entries.
                    foreach (WordCodeModel item2 in item.ListWordCodeModels)
                    {
                        foreach (WordCodeModel item3 in ListWordCodeModels)
                        {
                            WordCodeModel word = new WordCodeModel();

                            if (item2.Code == item3.Code)
                            {
                                word.Code = item2.Code;
                                word.ControlName = item2.ControlName;
                                word.LanguageCode = item3.LanguageCode;
                                word.LanguageText = item3.LanguageText;

                                groupModel.ListWordCodeModels.Add(word);
                            }
                        }
                    }

                    // Groups are appended as they finish, so an exception partway through keeps
                    // earlier groups and drops the one in progress.
                    listWordCodeGroupModels.Add(groupModel);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

    }


}
