/*
 * Loads the scale station's startup configuration into public static lists that other code reads:
 * the device and communication tree from VanDeviceSettings.xml, the word-code language table from
 * B_WordBank, and the label layouts from ElmeRenPrintSettings.xml. The static constructor runs the
 * three loaders once per application domain, on first use of the class, in that order. Each loader
 * catches and logs its own exceptions. A failure therefore stops only that loader: items it
 * already added stay in their lists, and the later loaders still run. The device lists are only
 * appended to, so they hold exactly one load because nothing else calls the loaders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceService.Device;
using AutoScale.Model.XML;
using System.Xml;
using System.IO;
using AutoScale.BLL;
using OPCDeviceService.Device;
using PrintBarcode = ElmeRen.MicroScale.Business.Common.SystemManage.PrintBarcode;

namespace Melvirix.MicroScale.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// 加载设备配置文件
    /// </summary>
    public class LoadDeviceXml
    {
        /// <summary>
        /// Holds the label layouts from the last PrintSetting element in ElmeRenPrintSettings.xml;
        /// GetPrinterSetting replaces this list for each such element.
        /// </summary>
        public static List<PrintBarcode> printBarcodes = new List<PrintBarcode>();        
        /// <summary>
        /// The first layout whose StationName is exactly "Scale01", picked at the end of
        /// GetPrinterSetting; it stays null when no layout matches or when loading fails before the
        /// selection runs.
        /// </summary>
        public static PrintBarcode printBarcode;
        /// <summary>
        /// The first layout whose StationName is exactly "Scale01Error", chosen the same way and
        /// with the same null outcome as printBarcode.
        /// </summary>
        public static PrintBarcode printErrorBarcode;

        /// <summary>
        /// One entry per DeviceService element, each holding its groups and each group its devices,
        /// in document order.
        /// </summary>
        public static List<DeviceService.Device.DeviceService> listDeviceServices = new List<DeviceService.Device.DeviceService>();
        /// <summary>
        /// Filled from OPCServer elements whose ChannelName attribute is present and non-empty;
        /// these servers hold a flat list of groups.
        /// </summary>
        public static List<OPCDeviceService.Device.Server> listOPCDeviceServices = new List<OPCDeviceService.Device.Server>();
        /// <summary>
        /// Filled from OPCServer elements whose ChannelName attribute is present but empty; these
        /// servers hold a three-level tree of channels, groups and items.
        /// </summary>
        public static List<DeviceServiceEx.Device.Server<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>>> listOPCDeviceServicesEx = new List<DeviceServiceEx.Device.Server<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>>>();
        /// <summary>
        /// One entry per VanService element, each holding a channel, group and item tree built
        /// without checking element names.
        /// </summary>
        public static List<DriverServiceEx.Device.Device<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>>> listVanDeviceServicesEx = new List<DriverServiceEx.Device.Device<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>>>();
        /// <summary>
        /// The full word-code table from B_WordBank. InitDeviceWordCode replaces this list rather
        /// than appending to it, then matches its entries by Code to fill the group models.
        /// </summary>
        public static List<WordCodeModel> ListWordCodeModels = new List<WordCodeModel>();
        /// <summary>
        /// One model per group returned by B_WordBank, each listing the table rows that share a
        /// Code with one of the group's details.
        /// </summary>
        public static List<WordCodeGroupModel> listWordCodeGroupModels = new List<WordCodeGroupModel>();

        /// <summary>
        /// The outer catch keeps any exception from escaping the static constructor, because an
        /// exception there would make the whole type unusable for the rest of the application
        /// domain. The three loaders do not read each other's results.
        /// </summary>
        static LoadDeviceXml()
        {
            try
            {
                InitDeviceSetting();
                InitDeviceWordCode();
                GetPrinterSetting();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Reads VanDeviceSettings.xml from the application base directory and builds three trees
        /// from it. A missing required attribute makes `.Value` throw, and a non-numeric value
        /// makes int.Parse throw. Either error jumps to the catch and ends the whole method, so
        /// later elements are not loaded, and neither are the OPCServer and VanService sections if
        /// the error comes earlier.
        /// </summary>
        private static void InitDeviceSetting()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // The loops below read Attributes from every child node. A comment node has no
                // attribute collection, so a comment left in the file would break the walk unless
                // comments are dropped here.
                settings.IgnoreComments = true;//忽略文档里面的注释
                XmlReader reader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "\\VanDeviceSettings.xml", settings);
                xmlDoc.Load(reader);
                XmlElement xmlEle = xmlDoc.DocumentElement;
                // GetElementsByTagName matches elements at any depth under the root, not only
                // direct children. All three lists are taken before any parsing starts.
                XmlNodeList devices = xmlEle.GetElementsByTagName("DeviceService");
                XmlNodeList opcDevice = xmlEle.GetElementsByTagName("OPCServer");
                XmlNodeList vanServices = xmlEle.GetElementsByTagName("VanService");
                xmlDoc = null;
                DeviceService.Device.DeviceService deviceService;
                // Every DeviceService element needs the attributes IP, Port, StationNo, Name and
                // LineNo, and Port must be an integer. Each child node is taken as a group and
                // each grandchild as a device, with no check on element names.
                foreach (XmlNode item in devices)
                {
                    deviceService = new DeviceService.Device.DeviceService();
                    deviceService.listGroups = new List<DeviceService.Device.Group>();
                    deviceService.IP = item.Attributes["IP"].Value;
                    deviceService.Port = int.Parse(item.Attributes["Port"].Value);
                    deviceService.StationNo = item.Attributes["StationNo"].Value;
                    deviceService.Name = item.Attributes["Name"].Value;
                    deviceService.LineNo = item.Attributes["LineNo"].Value;
                    XmlNodeList groups = ((XmlElement)item).ChildNodes;
                    foreach (XmlNode group in groups)
                    {
                        DeviceService.Device.Group g = new DeviceService.Device.Group();
                        g.listDevices = new List<DeviceService.Device.Device>();
                        // Name and Sort are required on every group, and both are kept as strings.
                        g.Name = group.Attributes["Name"].Value;
                        g.Sort = group.Attributes["Sort"].Value;
                        XmlNodeList devs = ((XmlElement)group).ChildNodes;
                        foreach (XmlNode dev in devs)
                        {
                            DeviceService.Device.Device d = new DeviceService.Device.Device();
                            // IO_Address, Length, Title, Step, DecimalDigit and DataType are
                            // required, and every one except IO_Address and Title must parse as an
                            // integer. Byte, ClientHandle, Type and LanguageCode are optional, and
                            // a missing one leaves the device's default value in place.
                            d.IO_Address = dev.Attributes["IO_Address"].Value;
                            d.Length = int.Parse(dev.Attributes["Length"].Value);
                            d.Title = dev.Attributes["Title"].Value;
                            d.Step = int.Parse(dev.Attributes["Step"].Value);
                            d.DecimalDigit = int.Parse(dev.Attributes["DecimalDigit"].Value);
                            d.DataType = int.Parse(dev.Attributes["DataType"].Value);
                            if (dev.Attributes["Byte"] != null)
                                d.Byte = int.Parse(dev.Attributes["Byte"].Value);
                            if (dev.Attributes["ClientHandle"] != null)
                                d.ClientHandle = int.Parse(dev.Attributes["ClientHandle"].Value);
                            if (dev.Attributes["Type"] != null)
                                d.Type = dev.Attributes["Type"].Value;
                            if (dev.Attributes["LanguageCode"] != null)
                                d.LanguageCode = dev.Attributes["LanguageCode"].Value;
                            g.listDevices.Add(d);
                        }
                        deviceService.listGroups.Add(g);
                    }
                    listDeviceServices.Add(deviceService);
                }
                // These two variables are declared outside the loop so that the child-walking
                // switch below can add groups and channels to the server built from the OPCServer
                // element.
                OPCDeviceService.Device.Server opcServer = null;
                DeviceServiceEx.Device.Server<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>>
                    opcServerEx = null;
                foreach (XmlNode item in opcDevice)
                {
                    // The ChannelName attribute decides the server model. For example,
                    // ChannelName="Line1" builds an OPCDeviceService server in
                    // listOPCDeviceServices, and ChannelName="" builds a DeviceServiceEx server in
                    // listOPCDeviceServicesEx. When the attribute is absent, neither branch runs
                    // and no server object is created for that element.
                    if (item.Attributes["ChannelName"] != null && item.Attributes["ChannelName"].Value != "")//ChannelName为null表明是PLC通讯
                    {
                        opcServer = new OPCDeviceService.Device.Server();
                        opcServer.listGroups = new List<OPCDeviceService.Device.Group>();
                        if (item.Attributes["ServerIP"] != null)
                            opcServer.ServerIP = item.Attributes["ServerIP"].Value;
                        if (item.Attributes["ServerName"] != null)
                            opcServer.ServerName = item.Attributes["ServerName"].Value;
                        if (item.Attributes["DefaultGroupIsActive"] != null)
                            opcServer.DefaultGroupIsActive = Convert.ToBoolean(item.Attributes["DefaultGroupIsActive"].Value);
                        if (item.Attributes["DefaultGroupDeadband"] != null)
                            opcServer.DefaultGroupDeadband = float.Parse(item.Attributes["DefaultGroupDeadband"].Value);
                        if (item.Attributes["DefaultGroupUpdateRate"] != null)
                            opcServer.DefaultGroupUpdateRate = int.Parse(item.Attributes["DefaultGroupUpdateRate"].Value);
                        if (item.Attributes["Name"] != null)
                            opcServer.Name = item.Attributes["Name"].Value;
                        if (item.Attributes["ChannelName"] != null)
                            opcServer.ChannelName = item.Attributes["ChannelName"].Value;

                        // The server is added to the list before its groups are parsed. Groups
                        // added later through the same reference therefore appear in the listed
                        // object.
                        listOPCDeviceServices.Add(opcServer);//上位机连接OPCDAserver的信息与新版保持一致
                    }
                    else if (item.Attributes["ChannelName"] != null && item.Attributes["ChannelName"].Value == "")
                    {
                        opcServerEx = new DeviceServiceEx.Device.Server<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>>();
                        opcServerEx.ListItems = new List<DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>>();
                        if (item.Attributes["ServerIP"] != null)
                            ((DeviceServiceEx.Device.DeviceServer)opcServerEx).RemoteIP = item.Attributes["ServerIP"].Value;
                        if (item.Attributes["ServerName"] != null)
                            ((DeviceServiceEx.Device.DeviceServer)opcServerEx).ServerName = item.Attributes["ServerName"].Value;
                        if (item.Attributes["DefaultGroupIsActive"] != null)
                            ((DeviceServiceEx.Device.DeviceServer)opcServerEx).DefaultGroupIsActive = Convert.ToBoolean(item.Attributes["DefaultGroupIsActive"].Value);
                        if (item.Attributes["DefaultGroupDeadband"] != null)
                            ((DeviceServiceEx.Device.DeviceServer)opcServerEx).DefaultGroupDeadband = float.Parse(item.Attributes["DefaultGroupDeadband"].Value);
                        if (item.Attributes["DefaultGroupUpdateRate"] != null)
                            ((DeviceServiceEx.Device.DeviceServer)opcServerEx).DefaultGroupUpdateRate = int.Parse(item.Attributes["DefaultGroupUpdateRate"].Value);
                        if (item.Attributes["Name"] != null)
                            opcServerEx.Name = item.Attributes["Name"].Value;

                        listOPCDeviceServicesEx.Add(opcServerEx);
                    }
                    // Child elements are dispatched by name. OPCGroup builds a flat group for the
                    // plain server, OPCChannel builds a channel for the extended server, and any
                    // other name is skipped.
                    XmlNodeList opcgroups = ((XmlElement)item).ChildNodes;
                    DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>> opcchanel = null;
                    foreach (XmlNode opcgroup in opcgroups)
                    {
                        switch (opcgroup.Name)
                        {
                            case "OPCGroup":
                                OPCDeviceService.Device.Group og = new OPCDeviceService.Device.Group();
                                og.listItems = new List<OPCDeviceService.Device.Item>();
                                if (opcgroup.Attributes["UpdateRate"] != null)
                                    og.UpdateRate = int.Parse(opcgroup.Attributes["UpdateRate"].Value);
                                if (opcgroup.Attributes["IsSubscribed"] != null)
                                    og.IsSubscribed = bool.Parse(opcgroup.Attributes["IsSubscribed"].Value);
                                if (opcgroup.Attributes["DataChange"] != null)
                                    og.DataChange = bool.Parse(opcgroup.Attributes["DataChange"].Value);
                                if (opcgroup.Attributes["Write"] != null)
                                    og.Write = bool.Parse(opcgroup.Attributes["Write"].Value);
                                if (opcgroup.Attributes["Read"] != null)
                                    og.Read = bool.Parse(opcgroup.Attributes["Read"].Value);
                                if (opcgroup.Attributes["TransactionID"] != null)
                                    og.TransactionID = int.Parse(opcgroup.Attributes["TransactionID"].Value);
                                if (opcgroup.Attributes["Name"] != null)
                                    og.Name = opcgroup.Attributes["Name"].Value;
                                XmlNodeList opcitems = ((XmlElement)opcgroup).ChildNodes;
                                foreach (XmlNode opcitem in opcitems)
                                {
                                    // Every item attribute is optional. Missing ones keep the
                                    // item's defaults, and ClientHandle, ServerHandle,
                                    // DecimalDigit and Byte must be integers when present.
                                    OPCDeviceService.Device.Item it = new OPCDeviceService.Device.Item();
                                    if (opcitem.Attributes["ItemID"] != null)
                                        it.ItemID = opcitem.Attributes["ItemID"].Value;
                                    if (opcitem.Attributes["ClientHandle"] != null)
                                        it.ClientHandle = int.Parse(opcitem.Attributes["ClientHandle"].Value);
                                    if (opcitem.Attributes["ServerHandle"] != null)
                                        it.ServerHandle = int.Parse(opcitem.Attributes["ServerHandle"].Value);
                                    if (opcitem.Attributes["DecimalDigit"] != null)
                                        it.DecimalDigit = int.Parse(opcitem.Attributes["DecimalDigit"].Value);
                                    if (opcitem.Attributes["Byte"] != null)
                                        it.Byte = int.Parse(opcitem.Attributes["Byte"].Value);
                                    if (opcitem.Attributes["Name"] != null)
                                        it.Name = opcitem.Attributes["Name"].Value;
                                    if (opcitem.Attributes["Type"] != null)
                                        it.Type = opcitem.Attributes["Type"].Value;
                                    og.listItems.Add(it);
                                }
                                // The group is attached only when a plain server object exists;
                                // when opcServer is null, the group is built and then dropped.
                                if (opcServer != null)
                                {
                                    opcServer.listGroups.Add(og);
                                }
                                break;
                            case "OPCChannel":
                                // The channel is added to the extended server before its groups
                                // are read, so it appears in the tree even when it has no OPCGroup
                                // children.
                                opcchanel = new DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>();
                                opcchanel.ListItems = new List<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>>();
                                if (opcgroup.Attributes["LineNo"] != null)
                                    opcchanel.LineNo = opcgroup.Attributes["LineNo"].Value;
                                if (opcgroup.Attributes["Name"] != null)
                                    opcchanel.Name = opcgroup.Attributes["Name"].Value;
                                opcServerEx.ListItems.Add(opcchanel);
                                XmlNodeList opcgroups2 = ((XmlElement)opcgroup).ChildNodes;
                                DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item> og2 = null;
                                // Inside a channel only OPCGroup children become groups. Inside
                                // such a group only OPCItem children become items, and any other
                                // element names are skipped at both levels.
                                foreach (XmlNode opcgroup2 in opcgroups2)
                                {
                                    switch (opcgroup2.Name)
                                    {
                                        case "OPCGroup":
                                            og2 = new DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>();
                                            og2.ListItems = new List<DeviceServiceEx.Device.Item>();
                                            if (opcgroup2.Attributes["UpdateRate"] != null)
                                                og2.UpdateRate = int.Parse(opcgroup2.Attributes["UpdateRate"].Value);
                                            if (opcgroup2.Attributes["IsSubscribed"] != null)
                                                og2.IsSubscribed = bool.Parse(opcgroup2.Attributes["IsSubscribed"].Value);
                                            if (opcgroup2.Attributes["DataChange"] != null)
                                                og2.DataChange = bool.Parse(opcgroup2.Attributes["DataChange"].Value);
                                            if (opcgroup2.Attributes["Write"] != null)
                                                og2.Write = bool.Parse(opcgroup2.Attributes["Write"].Value);
                                            if (opcgroup2.Attributes["Read"] != null)
                                                og2.Read = bool.Parse(opcgroup2.Attributes["Read"].Value);
                                            if (opcgroup2.Attributes["TransactionID"] != null)
                                                og2.TransactionID = int.Parse(opcgroup2.Attributes["TransactionID"].Value);
                                            if (opcgroup2.Attributes["Name"] != null)
                                                og2.Name = opcgroup2.Attributes["Name"].Value;
                                            if (opcServerEx != null)
                                            {
                                                opcchanel.ListItems.Add(og2);
                                            }

                                            XmlNodeList opcitems2 = ((XmlElement)opcgroup2).ChildNodes;
                                            DeviceServiceEx.Device.Item it = null;
                                            foreach (XmlNode opcitem in opcitems2)
                                            {
                                                switch (opcitem.Name)
                                                {
                                                    case "OPCItem":
                                                        it = new DeviceServiceEx.Device.Item();
                                                        if (opcitem.Attributes["ItemID"] != null)
                                                            it.ItemID = opcitem.Attributes["ItemID"].Value;
                                                        if (opcitem.Attributes["ClientHandle"] != null)
                                                            it.ClientHandle = int.Parse(opcitem.Attributes["ClientHandle"].Value);
                                                        if (opcitem.Attributes["ServerHandle"] != null)
                                                            it.ServerHandle = int.Parse(opcitem.Attributes["ServerHandle"].Value);
                                                        if (opcitem.Attributes["DecimalDigit"] != null)
                                                            it.DecimalDigit = int.Parse(opcitem.Attributes["DecimalDigit"].Value);
                                                        if (opcitem.Attributes["Byte"] != null)
                                                            it.Byte = int.Parse(opcitem.Attributes["Byte"].Value);
                                                        if (opcitem.Attributes["Name"] != null)
                                                            it.Name = opcitem.Attributes["Name"].Value;
                                                        if (opcitem.Attributes["Type"] != null)
                                                            it.Type = opcitem.Attributes["Type"].Value;
                                                        // Items are added to the group created most
                                                        // recently, og2, which is the OPCGroup currently
                                                        // being walked.
                                                        og2.ListItems.Add(it);
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                DriverServiceEx.Device.Device<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>> vanService = null;
                // Each VanService becomes one device in listVanDeviceServicesEx. ServerIP maps to
                // RemoteIP, and ServerPort must be an integer when present.
                foreach (XmlNode item in vanServices)
                {
                    vanService = new DriverServiceEx.Device.Device<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>>();
                    vanService.ListItems = new List<DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>>();
                    if (item.Attributes["ServerIP"] != null)
                        vanService.RemoteIP = item.Attributes["ServerIP"].Value;
                    if (item.Attributes["ServerPort"] != null)
                        vanService.RemotePort = int.Parse(item.Attributes["ServerPort"].Value);
                    if (item.Attributes["Name"] != null)
                    {
                        vanService.Name = item.Attributes["Name"].Value;
                    }
                    listVanDeviceServicesEx.Add(vanService);
                    XmlNodeList vangroups = ((XmlElement)item).ChildNodes;
                    DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>> vanchannel = null;
                    // Every child of a VanService is taken as a channel, every grandchild as a
                    // group and every great-grandchild as an item. None of these names is checked,
                    // unlike the OPCChannel branch.
                    foreach (XmlNode vangroup in vangroups)
                    {
                        vanchannel = new DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>();
                        vanchannel.ListItems = new List<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>>();
                        if (vangroup.Attributes["LineNo"] != null)
                            vanchannel.LineNo = vangroup.Attributes["LineNo"].Value;
                        if (vangroup.Attributes["Name"] != null)
                        {
                            vanchannel.Name = vangroup.Attributes["Name"].Value;
                        }
                        vanService.ListItems.Add(vanchannel);
                        XmlNodeList opcgroups = ((XmlElement)vangroup).ChildNodes;
                        DriverServiceEx.Device.Group<DriverServiceEx.Device.Item> vanmaster = null;
                        foreach (XmlNode opcgroup in opcgroups)
                        {
                            // The group attributes mirror the OPC group attributes except
                            // IsSubscribed, which this model does not read.
                            vanmaster = new DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>();
                            vanmaster.ListItems = new List<DriverServiceEx.Device.Item>();
                            if (opcgroup.Attributes["UpdateRate"] != null)
                                vanmaster.UpdateRate = int.Parse(opcgroup.Attributes["UpdateRate"].Value);
                            if (opcgroup.Attributes["DataChange"] != null)
                                vanmaster.DataChange = bool.Parse(opcgroup.Attributes["DataChange"].Value);
                            if (opcgroup.Attributes["Write"] != null)
                                vanmaster.Write = bool.Parse(opcgroup.Attributes["Write"].Value);
                            if (opcgroup.Attributes["Read"] != null)
                                vanmaster.Read = bool.Parse(opcgroup.Attributes["Read"].Value);
                            if (opcgroup.Attributes["TransactionID"] != null)
                                vanmaster.TransactionID = int.Parse(opcgroup.Attributes["TransactionID"].Value);
                            if (opcgroup.Attributes["Name"] != null)
                                vanmaster.Name = opcgroup.Attributes["Name"].Value;

                            vanchannel.ListItems.Add(vanmaster);

                            XmlNodeList vanitems = ((XmlElement)opcgroup).ChildNodes;
                            DriverServiceEx.Device.Item it = null;
                            foreach (XmlNode vanitem in vanitems)
                            {
                                it = new DriverServiceEx.Device.Item();
                                if (vanitem.Attributes["Path"] != null)
                                    it.Path = vanchannel.Name + "." + vanitem.Attributes["Path"].Value;
                                if (vanitem.Attributes["ClientHandle"] != null)
                                    it.ClientHandle = int.Parse(vanitem.Attributes["ClientHandle"].Value);
                                if (vanitem.Attributes["ServerHandle"] != null)
                                    it.ServerHandle = int.Parse(vanitem.Attributes["ServerHandle"].Value);
                                if (vanitem.Attributes["DecimalDigit"] != null)
                                    it.DecimalDigit = int.Parse(vanitem.Attributes["DecimalDigit"].Value);
                                if (vanitem.Attributes["Byte"] != null)
                                    it.Byte = int.Parse(vanitem.Attributes["Byte"].Value);
                                if (vanitem.Attributes["Name"] != null)
                                    it.Name = vanitem.Attributes["Name"].Value;
                                if (vanitem.Attributes["Type"] != null)
                                    it.Type = vanitem.Attributes["Type"].Value;
                                vanmaster.ListItems.Add(it);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Builds listWordCodeGroupModels by joining each group's details with the full word-code
        /// table on Code. For example, a detail with Code "C1" and ControlName "btnOk", matched
        /// against table rows C1/zh and C1/en, yields two entries, both using btnOk, each with its
        /// own language code and text. A detail with no matching row adds nothing, and the cost
        /// grows as groups × details × table rows.
        /// </summary>
        private static void InitDeviceWordCode()
        {
            try
            {
                B_WordBank obj = new B_WordBank();
                // The full table is stored first because the inner loop matches every group detail
                // against it.
                ListWordCodeModels = obj.GetWordCodeDetail();
                List<WordCodeGroupModel> groupSource = obj.GetWordCodeGroupDetail();
                foreach (WordCodeGroupModel item in groupSource)
                {
                    WordCodeGroupModel model = new WordCodeGroupModel();
                    model.ListWordCodeModels = new List<WordCodeModel>();
                    // A fresh model is built for each source group, so only the matched rows are
                    // kept and the objects returned by B_WordBank are not changed.
                    model.GroupName = item.GroupName;
                    foreach (var detail in item.ListWordCodeModels)
                    {

                        foreach (WordCodeModel head in ListWordCodeModels)
                        {
                            // A candidate entry is created for each table row, but it is added
                            // only when the Code matches. ControlName comes from the group detail,
                            // and the language fields come from the table row.
                            WordCodeModel mg = new WordCodeModel();
                            if (detail.Code == head.Code)
                            {
                                mg.Code = detail.Code;
                                mg.ControlName = detail.ControlName;
                                mg.LanguageCode = head.LanguageCode;
                                mg.LanguageText = head.LanguageText;
                                model.ListWordCodeModels.Add(mg);
                            }
                        }
                    }
                    // The group is added even when none of its details matched, in which case its
                    // list is empty.
                    listWordCodeGroupModels.Add(model);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }

        }

        /// <summary>
        /// Loads the label layouts from ElmeRenPrintSettings.xml and picks the normal label and
        /// the error label by station name.
        /// </summary>
        private static void GetPrinterSetting()
        {
            try
            {
                #region print设置
                // Labels sit two levels down: each PrintSetting element holds label elements, and
                // each label holds its layout parts.
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external resources such as DTDs referenced by the file are not
                // fetched while it loads.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\ElmeRenPrintSettings.xml");
                XmlElement xmlEle = xmlDoc.DocumentElement;
                XmlNodeList xmlNodeList = xmlEle.GetElementsByTagName("PrintSetting");
                foreach (XmlNode item in xmlNodeList)
                {
                    // Only the list built from the final PrintSetting element is left for the
                    // station selection at the end of this method.
                    printBarcodes = new List<PrintBarcode>();
                    var childNodes = ((XmlElement)item).ChildNodes;
                    // Each child of a PrintSetting is one label, and its element name is not
                    // checked. GetAttribute returns an empty string for a missing attribute, so
                    // string fields quietly become "". A missing PrintQty gives int.Parse("") and
                    // ends loading, leaving printBarcode and printErrorBarcode null.
                    foreach (XmlNode node in childNodes)
                    {
                        PrintBarcode pb = new PrintBarcode();
                        pb.printSetup = new PrintBarcode.PrintSetup();
                        pb.printWords = new List<PrintBarcode.PrintWord>();
                        pb.printCodes = new List<PrintBarcode.PrintCode>();
                        pb.printCodeTypes = new List<PrintBarcode.PrintCodeType>();
                        pb.print2DCodes = new List<PrintBarcode.Print2DCode>();
                        pb.print2DCodeTypes = new List<PrintBarcode.Print2DCodeType>();
                        pb.PrintName = ((XmlElement)node).GetAttribute("PrintName");
                        pb.StationName = ((XmlElement)node).GetAttribute("StationName");
                        pb.PrintQty = int.Parse(((XmlElement)node).GetAttribute("PrintQty"));
                        var itemChildNodes = ((XmlElement)node).ChildNodes;
                        foreach (XmlNode itemChild in itemChildNodes)
                        {
                            // Parts are matched by element name, and unknown names are skipped.
                            // Several PrintSetup elements overwrite one another, so the last one
                            // wins; every other part type is appended to its own list in document
                            // order.
                            switch (itemChild.Name)
                            {
                                case "PrintSetup":
                                    pb.printSetup.Width = ((XmlElement)itemChild).GetAttribute("Width");
                                    pb.printSetup.Height = ((XmlElement)itemChild).GetAttribute("Height");
                                    pb.printSetup.Speed = ((XmlElement)itemChild).GetAttribute("Speed");
                                    pb.printSetup.Density = ((XmlElement)itemChild).GetAttribute("Density");
                                    pb.printSetup.Sensor = ((XmlElement)itemChild).GetAttribute("Sensor");
                                    pb.printSetup.Vertical = ((XmlElement)itemChild).GetAttribute("Vertical");
                                    pb.printSetup.Pchar = ((XmlElement)itemChild).GetAttribute("Pchar");
                                    break;
                                case "PrintWord":
                                    var t = new PrintBarcode.PrintWord();
                                    // Every PrintWord must carry integer X, Y, FontHeight,
                                    // Rotation, FontStype and FontUnderLine attributes. The text
                                    // fields may be missing and then become "".
                                    t.X = int.Parse(((XmlElement)itemChild).GetAttribute("X"));
                                    t.Y = int.Parse(((XmlElement)itemChild).GetAttribute("Y"));
                                    t.FontHeight = int.Parse(((XmlElement)itemChild).GetAttribute("FontHeight"));
                                    t.Rotation = int.Parse(((XmlElement)itemChild).GetAttribute("Rotation"));
                                    t.FontStype = int.Parse(((XmlElement)itemChild).GetAttribute("FontStype"));
                                    t.FontUnderLine = int.Parse(((XmlElement)itemChild).GetAttribute("FontUnderLine"));
                                    t.FaceName = ((XmlElement)itemChild).GetAttribute("FaceName");
                                    t.Content = ((XmlElement)itemChild).GetAttribute("Content");
                                    t.Text = ((XmlElement)itemChild).GetAttribute("Text");
                                    t.Key = ((XmlElement)itemChild).GetAttribute("Key");
                                    pb.printWords.Add(t);
                                    break;
                                case "PrintCode":
                                    PrintBarcode.PrintCode p = new PrintBarcode.PrintCode();
                                    // PrintCode keeps coordinates and sizes as strings, so a
                                    // missing attribute gives "" instead of throwing.
                                    p.X = ((XmlElement)itemChild).GetAttribute("X");
                                    p.Y = ((XmlElement)itemChild).GetAttribute("Y");
                                    p.CodeType = ((XmlElement)itemChild).GetAttribute("CodeType");
                                    p.Height = ((XmlElement)itemChild).GetAttribute("Height");
                                    p.Readable = ((XmlElement)itemChild).GetAttribute("Readable");
                                    p.Rotation = ((XmlElement)itemChild).GetAttribute("Rotation");
                                    p.Narrow = ((XmlElement)itemChild).GetAttribute("Narrow");
                                    p.Wide = ((XmlElement)itemChild).GetAttribute("Wide");
                                    p.Text = ((XmlElement)itemChild).GetAttribute("Text");
                                    p.Code = ((XmlElement)itemChild).GetAttribute("Code");
                                    pb.printCodes.Add(p);
                                    break;
                                case "PrintCodeType":
                                    PrintBarcode.PrintCodeType ptt = new PrintBarcode.PrintCodeType();
                                    // BarcodeFlag is true only for exactly "Y". Values such as
                                    // "y", "Yes" or a missing attribute all give false, and
                                    // ValidFlag follows the same rule.
                                    ptt.BarcodeFlag = (((XmlElement)itemChild).GetAttribute("BarcodeFlag") == "Y" ? true : false);
                                    ptt.Format = ((XmlElement)itemChild).GetAttribute("Format");
                                    // Length and Order must be integers, so a missing or empty
                                    // value ends loading for every label still unread.
                                    ptt.Length = int.Parse(((XmlElement)itemChild).GetAttribute("Length"));
                                    ptt.Order = int.Parse(((XmlElement)itemChild).GetAttribute("Order"));
                                    ptt.Text = ((XmlElement)itemChild).GetAttribute("Text");
                                    ptt.Type = ((XmlElement)itemChild).GetAttribute("Type");
                                    ptt.ValidFlag = (((XmlElement)itemChild).GetAttribute("ValidFlag") == "Y" ? true : false);
                                    pb.printCodeTypes.Add(ptt);
                                    break;
                                case "Print2DCode":
                                    PrintBarcode.Print2DCode code2d = new PrintBarcode.Print2DCode();
                                    // A 2D code holds only its position, height and code text, all
                                    // kept as strings.
                                    code2d.X = ((XmlElement)itemChild).GetAttribute("X");
                                    code2d.Y = ((XmlElement)itemChild).GetAttribute("Y");
                                    code2d.Height = ((XmlElement)itemChild).GetAttribute("Height");
                                    code2d.Code = ((XmlElement)itemChild).GetAttribute("Code");
                                    pb.print2DCodes.Add(code2d);
                                    break;
                                case "Print2DCodeType":
                                    PrintBarcode.Print2DCodeType ptt2d = new PrintBarcode.Print2DCodeType();
                                    // The same required-integer and "Y"-only flag rules as
                                    // PrintCodeType apply here.
                                    ptt2d.Order = int.Parse(((XmlElement)itemChild).GetAttribute("Order"));
                                    ptt2d.ValidFlag = (((XmlElement)itemChild).GetAttribute("ValidFlag") == "Y" ? true : false);
                                    ptt2d.Length = int.Parse(((XmlElement)itemChild).GetAttribute("Length"));
                                    ptt2d.Format = ((XmlElement)itemChild).GetAttribute("Format");
                                    ptt2d.Type = ((XmlElement)itemChild).GetAttribute("Type");
                                    ptt2d.Text = ((XmlElement)itemChild).GetAttribute("Text");
                                    pb.print2DCodeTypes.Add(ptt2d);
                                    break;
                                default:
                                    break;
                            }
                        }
                        printBarcodes.Add(pb);
                    }
                }
                // The StationName match is exact and case-sensitive. When two layouts share a
                // name, FirstOrDefault keeps the earlier one, and when none matches the field
                // becomes null.
                printBarcode = printBarcodes.Where(n => n.StationName == "Scale01").FirstOrDefault();
                printErrorBarcode = printBarcodes.Where(n => n.StationName == "Scale01Error").FirstOrDefault();
                #endregion
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
    }

}
