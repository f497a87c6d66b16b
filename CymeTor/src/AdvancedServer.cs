/*
 * Hosts the devices described in an XML file and exposes them to remote clients through .NET
 * Remoting. InitMarshal has GetDevice load the channel settings and the device, group and item
 * tree, connecting each enabled device through the calculator. Unless the mode is Client, it then
 * registers one IPC, TCP or HTTP server channel and publishes a MessageMarshal object. Requests
 * from that object reach TestMarshalObject_SendEvent, which flags the matching items and forwards
 * them per device. Results return in calculator_OperationComplete, which stores values and clears
 * the flags, with both handlers sharing DeviceServers under lockOperation.
 */
namespace CymeTor
{
    using DriverObject;
    using MessageMarshal;
    using Operation;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Http;
    using System.Runtime.Remoting.Channels.Ipc;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Runtime.Serialization.Formatters;
    using System.Xml;

    public class AdvancedServer
    {
        private SubDeviceRun p;
        /// <summary>
        /// Published remotely by InitMarshal; its SendEvent is the entry point for read and write
        /// requests, and it holds a reference to the same DeviceServers list.
        /// </summary>
        private MessageMarshal TestMarshalObject;

        /// <summary>
        /// Device tree built by GetDevice, holding only devices whose IsEnable attribute is set;
        /// items are matched by their Path. Stays null in Client mode because GetDevice creates it
        /// only for other service types.
        /// </summary>
        public List<Device<Group<Item>>> DeviceServers { get; set; }

        /// <summary>
        /// Replaced with a fresh instance at the start of every GetDevice call and null until then,
        /// so nothing may read it before GetDevice runs.
        /// </summary>
        public ServiceSetting serviceSetting { get; set; }

        /// <summary>
        /// Serialises access to the item flags and values in DeviceServers between the request
        /// handler and the completion handler, which can be called from different threads.
        /// </summary>
        protected object lockOperation = new object();

        /// <summary>
        /// All setup happens during construction; any exception is logged and swallowed, so a
        /// constructed object may be only partly initialised (for example with no channel
        /// registered) and the caller gets no error.
        /// </summary>
        public AdvancedServer()
        {
            try
            {
                var paras = new ArrayList { "初始化" };
                Log.GetIns().WriteReadmeLog(paras, Log.LogType.Info);
                this.InitMarshal();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Order matters: the completion handler is attached first, the device file is loaded
        /// second, and the remoting side comes last because it depends on serviceSetting and
        /// DeviceServers filled in by GetDevice.
        /// </summary>
        private void InitMarshal()
        {
            try
            {
                this.p = new SubDeviceRun();
                // Subscribed before GetDevice so that completions raised by drivers as soon as
                // DeviceSwitch connects them are not lost.
                this.p.calculator.OperationComplete += new Action<bool, List<SubItem>>(this.calculator_OperationComplete);
                this.GetDevice(this.p);
                // In Client mode no channel is registered and nothing is published; the object
                // only loads the settings.
                if (serviceSetting.serviceEnum != ServiceEnum.Client)
                {
                    BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                    // The binary formatter sink is set to the Low type filter level, which limits
                    // the types the channel will deserialise from incoming calls.
                    serverProvider.TypeFilterLevel = TypeFilterLevel.Low;
                    IDictionary props = new Hashtable();
                    // The channel comes from the Channel root attribute: IPC uses PortName, while
                    // TCP and HTTP use Port. A value matching none of the cases registers no
                    // channel, yet the object below is still marshalled.
                    switch (serviceSetting.channelEnum)
                    {
                        case ChannelEnum.IpcChannel:
                            props["portName"] = serviceSetting.PortName;
                            IpcServerChannel chnIpc = new IpcServerChannel(props, serverProvider);
                            // The false argument registers the channel without requesting channel
                            // security.
                            ChannelServices.RegisterChannel(chnIpc, false);
                            break;
                        case ChannelEnum.TcpChannel:
                            props["port"] = serviceSetting.Port;
                            TcpServerChannel chnTcp = new TcpServerChannel(props, serverProvider);
                            ChannelServices.RegisterChannel(chnTcp, false);
                            break;
                        case ChannelEnum.HttpChannel:
                            props["port"] = serviceSetting.Port;
                            HttpServerChannel chnHttp = new HttpServerChannel(props, serverProvider);
                            ChannelServices.RegisterChannel(chnHttp, false);
                            break;
                    }
                    this.TestMarshalObject = new MessageMarshal();
                    // Clients reach the published instance at the URI TestMarshalObject.soap on
                    // the registered channel; the returned ObjRef is not kept.
                    ObjRef TestMarshalObjectRef = RemotingServices.Marshal(TestMarshalObject, "TestMarshalObject.soap");
                    this.TestMarshalObject.SendEvent += new SendMessageHandler(this.TestMarshalObject_SendEvent);
                    // Assigns the same list reference, so flags and values updated by this class
                    // are visible through the marshalled object.
                    this.TestMarshalObject.DeviceServers = DeviceServers;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Handles a request from the marshalled object: brw true means read, false means write.
        /// Each requested Path is looked up in every device and group, and each matching item gets
        /// its ReadFlag or WriteFlag set plus a SubItem carrying the device name and model. The
        /// collected SubItems are grouped by model and device name and handed to the calculator in
        /// one call per device. Paths that match nothing are skipped without notice.
        /// </summary>
        private void TestMarshalObject_SendEvent(bool brw, List<SubItem> ItemValues)
        {
            try
            {
                var list = new List<SubItem>();
                // The tree walk and flag changes run under the lock shared with
                // calculator_OperationComplete; the calculator calls are made only after the lock
                // is released.
                lock (lockOperation)
                {
                    foreach (var item in ItemValues)
                    {
                        // Narrows the search to devices that contain the path before scanning
                        // their groups item by item.
                        var List_Device = DeviceServers.Where(d => d.ListItems.Exists(g => g.ListItems.Exists(i => i.Path.Equals(item.Path)))).ToList();
                        foreach (var dev in List_Device)
                        {
                            foreach (var gItem in dev.ListItems)
                            {
                                foreach (var ditem in gItem.ListItems)
                                {
                                    if (item.Path == ditem.Path)
                                    {
                                        // A read request carries no value; only the identity of
                                        // the item is passed on.
                                        if (brw)
                                        {
                                            ditem.ReadFlag = true;
                                            list.Add(new SubItem() { DeviceName = dev.Name, DeviceModel = dev.Model, Path = ditem.Path });
                                        }
                                        else
                                        {
                                            ditem.WriteFlag = true;
                                            var dsubItem = new SubItem();
                                            dsubItem.DeviceName = dev.Name;
                                            dsubItem.DeviceModel = dev.Model;
                                            dsubItem.Path = ditem.Path;
                                            // Converts the incoming value to the item's type:
                                            // ItemType 0 passes it through, 1 parses it as an
                                            // integer sized by ItemByte, and 2 turns it into a
                                            // string. A null value becomes 0 or an empty string.
                                            // Non-numeric text makes the parse throw, which ends
                                            // the whole request in the catch below before anything
                                            // is dispatched.
                                            switch (ditem.ItemType)
                                            {
                                                case 0:
                                                    dsubItem.Value = (item.Value);
                                                    break;
                                                case 1:
                                                    switch (ditem.ItemByte)
                                                    {
                                                        // ItemByte 1, 2 and 3 select Int16, Int32 and Int64,
                                                        // so a value of "300" on a Short item becomes the
                                                        // Int16 300. Any other ItemByte leaves Value unset.
                                                        case 1: dsubItem.Value = (item.Value == null ? Int16.Parse("0") : Int16.Parse(item.Value.ToString())); break;
                                                        case 2: dsubItem.Value = (item.Value == null ? Int32.Parse("0") : Int32.Parse(item.Value.ToString())); break;
                                                        case 3: dsubItem.Value = (item.Value == null ? Int64.Parse("0") : Int64.Parse(item.Value.ToString())); break;
                                                    }
                                                    break;
                                                case 2:
                                                    dsubItem.Value = (item.Value == null ? "" : item.Value.ToString());
                                                    break;
                                            }
                                            list.Add(dsubItem);
                                        }
                                        // Stops at the first item with this path in the group;
                                        // later groups and devices are still scanned.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // For example, three items of device A and one of device B give two groups, so the
                // calculator receives two calls. The model is passed as the symbol that selects
                // the driver.
                var result = list.GroupBy(dn => new { dn.DeviceModel, dn.DeviceName });
                foreach (var s in result)
                {
                    if (brw)
                    {
                        this.p.calculator.ReadRun(s.Key.DeviceModel, s.Key.DeviceName, s.ToList());
                    }
                    else
                    {
                        this.p.calculator.WriteRun(s.Key.DeviceModel, s.Key.DeviceName, s.ToList());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Applies results reported by the calculator, finding items by Path with the same device
        /// and group walk as the request handler. For a read (brw true), each matching item gets
        /// the raw Value and ReadValue plus a typed copy chosen by ItemByte and ItemType, and then
        /// ReadFlag is cleared. For a write, only WriteFlag is cleared.
        /// </summary>
        private void calculator_OperationComplete(bool brw, List<SubItem> ItemValues)
        {
            try
            {
                lock (lockOperation)
                {
                    foreach (var item in ItemValues)
                    {
                        var deviceObject = DeviceServers.Where(d => d.ListItems.Exists(g => g.ListItems.Exists(i => item.Path.Equals(i.Path))));
                        if (deviceObject != null)
                        {
                            foreach (var dev in deviceObject.ToList())
                            {
                                var groupObject = dev.ListItems.Where(g => g.ListItems.Exists(i => item.Path.Equals(i.Path)));
                                if (groupObject != null)
                                {
                                    foreach (var gp in groupObject.ToList())
                                    {
                                        foreach (var ditem in gp.ListItems)
                                        {
                                            if (item.Path == ditem.Path)
                                            {
                                                if (brw)
                                                {
                                                    // ReadValue is stored before the switch because the
                                                    // integer and byte conversions below parse
                                                    // ditem.ReadValue, not item.Value.
                                                    ditem.Value = item.Value;
                                                    ditem.ReadValue = item.ReadValue;
                                                    switch (ditem.ItemByte)
                                                    {
                                                        // For Boolean items numeric text wins, so "0" gives
                                                        // false and "5" gives true. Otherwise text such as
                                                        // "True" is parsed, and anything that parses as
                                                        // neither ends up false.
                                                        case 0:
                                                            int intval = 0;
                                                            var po1 = Int32.TryParse(((item.Value == null ? "0" : item.Value).ToString()), out intval);
                                                            bool boolval = false;
                                                            var pob = Boolean.TryParse(((item.Value == null ? "false" : item.Value).ToString()), out boolval);
                                                            ditem.BooleanValue = po1 ? Convert.ToBoolean(intval) : Convert.ToBoolean(boolval);
                                                            break;
                                                        case 1:
                                                            if (ditem.ItemType == 1)
                                                            {
                                                                // ReadValue is read as hexadecimal: "FFFF" gives
                                                                // Int16 -1 and "00FF" gives 255. Text that is not
                                                                // valid hex throws and stops processing of the
                                                                // remaining items.
                                                                ditem.DecimalValue = Convert.ToInt16((ditem.ReadValue == null ? "0" : ditem.ReadValue).ToString(), 16);
                                                            }
                                                            else if (ditem.ItemType == 2)
                                                            {
                                                                // The format call builds the pattern \w{4}, so
                                                                // ReadValue is cut into runs of four characters. The
                                                                // runs are taken last first, and each is split into
                                                                // two hex bytes: "12345678" gives 56 78 12 34.
                                                                // Trailing characters that do not fill a run are
                                                                // dropped, and a null ReadValue gives two zero
                                                                // bytes.
                                                                var regex1 = System.Text.RegularExpressions.Regex.Matches((ditem.ReadValue == null ? "0000" : ditem.ReadValue).ToString(), string.Format(@"\w{1}{0}{2}", 4, '{', '}')).Cast<System.Text.RegularExpressions.Match>().ToArray();
                                                                var byte1 = new byte[regex1.Length * 2];
                                                                for (int i = 0; i < regex1.Length; i++)
                                                                {
                                                                    var regex2 = System.Text.RegularExpressions.Regex.Matches(regex1[regex1.Length - i - 1].ToString(), string.Format(@"\w{1}{0}{2}", 2, '{', '}')).Cast<System.Text.RegularExpressions.Match>().ToArray();
                                                                    var byte2 = new byte[regex2.Length];
                                                                    for (int j = 0; j < regex2.Length; j++)
                                                                    {
                                                                        byte2[j] = Convert.ToByte(regex2[j].ToString(), 16);
                                                                    }
                                                                    byte2.CopyTo(byte1, i * 2);
                                                                }
                                                                ditem.ByteValue = byte1;
                                                            }
                                                            break;
                                                        case 2:
                                                            if (ditem.ItemType == 1)
                                                            {
                                                                // Same hexadecimal parse widened to Int32, so
                                                                // "FFFFFFFF" gives -1.
                                                                ditem.DecimalValue = Convert.ToInt32((ditem.ReadValue == null ? "0" : ditem.ReadValue).ToString(), 16);
                                                            }
                                                            else if (ditem.ItemType == 2)
                                                            {
                                                                // Same four-character, last-run-first byte
                                                                // conversion as for Short items.
                                                                var regex1 = System.Text.RegularExpressions.Regex.Matches((ditem.ReadValue == null ? "0000" : ditem.ReadValue).ToString(), string.Format(@"\w{1}{0}{2}", 4, '{', '}')).Cast<System.Text.RegularExpressions.Match>().ToArray();
                                                                var byte1 = new byte[regex1.Length * 2];
                                                                for (int i = 0; i < regex1.Length; i++)
                                                                {
                                                                    var regex2 = System.Text.RegularExpressions.Regex.Matches(regex1[regex1.Length - i - 1].ToString(), string.Format(@"\w{1}{0}{2}", 2, '{', '}')).Cast<System.Text.RegularExpressions.Match>().ToArray();
                                                                    var byte2 = new byte[regex2.Length];
                                                                    for (int j = 0; j < regex2.Length; j++)
                                                                    {
                                                                        byte2[j] = Convert.ToByte(regex2[j].ToString(), 16);
                                                                    }
                                                                    byte2.CopyTo(byte1, i * 2);
                                                                }
                                                                ditem.ByteValue = byte1;
                                                            }
                                                            break;
                                                        case 3:
                                                            if (ditem.ItemType == 1)
                                                            {
                                                                // Same hexadecimal parse widened to Int64.
                                                                ditem.DecimalValue = Convert.ToInt64((ditem.ReadValue == null ? "0" : ditem.ReadValue).ToString(), 16);
                                                            }
                                                            else if (ditem.ItemType == 2)
                                                            {
                                                                var regex1 = System.Text.RegularExpressions.Regex.Matches((ditem.ReadValue == null ? "0000" : ditem.ReadValue).ToString(), string.Format(@"\w{1}{0}{2}", 4, '{', '}')).Cast<System.Text.RegularExpressions.Match>().ToArray();
                                                                var byte1 = new byte[regex1.Length * 2];
                                                                for (int i = 0; i < regex1.Length; i++)
                                                                {
                                                                    var regex2 = System.Text.RegularExpressions.Regex.Matches(regex1[regex1.Length - i - 1].ToString(), string.Format(@"\w{1}{0}{2}", 2, '{', '}')).Cast<System.Text.RegularExpressions.Match>().ToArray();
                                                                    var byte2 = new byte[regex2.Length];
                                                                    for (int j = 0; j < regex2.Length; j++)
                                                                    {
                                                                        byte2[j] = Convert.ToByte(regex2[j].ToString(), 16);
                                                                    }
                                                                    byte2.CopyTo(byte1, i * 2);
                                                                }
                                                                ditem.ByteValue = byte1;
                                                            }
                                                            break;
                                                        // Any other ItemByte, such as the 100 that GetDevice
                                                        // gives unknown data types, keeps the raw value but
                                                        // replaces null with "0".
                                                        default:
                                                            ditem.Value = (item.Value == null ? "0" : item.Value);
                                                            break;
                                                    }

                                                    // Clears the flag set by TestMarshalObject_SendEvent
                                                    // once the read result is stored.
                                                    ditem.ReadFlag = false;
                                                }
                                                else
                                                {
                                                    // A write result carries nothing to store; only the
                                                    // pending flag is cleared.
                                                    ditem.WriteFlag = false;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Loads the settings and device tree from the device file. Root attributes give the
        /// channel settings; each Device element holds groups, and each group holds items. An
        /// item's Path joins the device, group and item names with dots. Only enabled devices are
        /// connected through the calculator and kept. Any file or parse error is logged and stops
        /// loading, leaving whatever devices were already added.
        /// </summary>
        internal void GetDevice(SubDeviceRun p)
        {
            try
            {
                this.serviceSetting = new ServiceSetting();
                XmlDocument myDocument = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // Comments must be skipped because every child node below is cast to XmlElement.
                settings.IgnoreComments = true;
                // The path is fixed relative to the application base directory; a missing file
                // throws into the catch, leaving serviceSetting at its defaults and DeviceServers
                // unset.
                XmlReader myReader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + @"\Device\NorteFen.xml", settings);
                myDocument.Load(myReader);
                XmlElement root = myDocument.DocumentElement;
                // Root attributes that are absent leave the defaults of ServiceSetting in place.
                if (root.GetAttributeNode("Port") != null)
                {
                    this.serviceSetting.Port = int.Parse(root.GetAttribute("Port"));
                }
                if (root.GetAttributeNode("PortName") != null)
                {
                    this.serviceSetting.PortName = root.GetAttribute("PortName");
                }
                if (root.GetAttributeNode("Channel") != null)
                {
                    // Channel and ServiceType are stored as integers and cast straight to the
                    // enums.
                    this.serviceSetting.channelEnum = (ChannelEnum)int.Parse(root.GetAttribute("Channel"));
                }
                if (root.GetAttributeNode("ServiceType") != null)
                {
                    this.serviceSetting.serviceEnum = (ServiceEnum)int.Parse(root.GetAttribute("ServiceType"));
                }
                // The node list keeps the elements reachable after the local document reference is
                // cleared and the reader is closed.
                var nodes = root.GetElementsByTagName("Device");
                myDocument = null;
                myReader.Close();
                // Client mode reads only the root attributes and builds no devices.
                if (serviceSetting.serviceEnum != ServiceEnum.Client)
                {
                    this.DeviceServers = new List<Device<Group<Item>>>();
                    foreach (XmlNode node in nodes)
                    {
                        var Device = new Device<Group<Item>>();
                        Device.ListItems = new List<Group<Item>>();
                        XmlElement element = (XmlElement)node;
                        if (element.GetAttributeNode("Name") != null)
                            Device.Name = element.GetAttribute("Name");
                        if (element.GetAttributeNode("Model") != null)
                            Device.Model = element.GetAttribute("Model");
                        if (element.GetAttributeNode("LineNo") != null)
                            Device.LineNo = int.Parse(element.GetAttribute("LineNo"));
                        if (element.GetAttributeNode("Protocol") != null)
                            Device.Protocol = element.GetAttribute("Protocol");
                        if (element.GetAttributeNode("LocalIP") != null)
                            Device.LocalIP = element.GetAttribute("LocalIP");
                        if (element.GetAttributeNode("LocalPort") != null)
                            Device.LocalPort = int.Parse(element.GetAttribute("LocalPort"));
                        if (element.GetAttributeNode("RemoteIP") != null)
                            Device.RemoteIP = element.GetAttribute("RemoteIP");
                        if (element.GetAttributeNode("RemotePort") != null)
                            Device.RemotePort = int.Parse(element.GetAttribute("RemotePort"));
                        if (element.GetAttributeNode("StationNo") != null)
                            Device.StationNo = int.Parse(element.GetAttribute("StationNo"));
                        if (element.GetAttributeNode("PortName") != null)
                            Device.PortName = element.GetAttribute("PortName");
                        if (element.GetAttributeNode("BaudRate") != null)
                            Device.BaudRate = int.Parse(element.GetAttribute("BaudRate"));
                        if (element.GetAttributeNode("Parity") != null)
                            Device.Parity = int.Parse(element.GetAttribute("Parity"));
                        if (element.GetAttributeNode("DataBits") != null)
                            Device.DataBits = int.Parse(element.GetAttribute("DataBits"));
                        if (element.GetAttributeNode("StopBits") != null)
                            Device.StopBits = int.Parse(element.GetAttribute("StopBits"));
                        // Flags are written as integers: 0 is false and any other number is true.
                        if (element.GetAttributeNode("IsUse") != null)
                            Device.IsUse = Convert.ToBoolean(int.Parse(element.GetAttribute("IsUse")));
                        if (element.GetAttributeNode("IsEnable") != null)
                            Device.IsEnable = Convert.ToBoolean(int.Parse(element.GetAttribute("IsEnable")));
                        // The child elements of a Device are its groups, and their children are
                        // its items.
                        var nodes1 = ((XmlElement)node).ChildNodes;

                        foreach (XmlNode node1 in nodes1)
                        {
                            var Variables = new Group<Item>();
                            Variables.ListItems = new List<Item>();
                            XmlElement element1 = (XmlElement)node1;
                            if (element1.GetAttributeNode("Name") != null)
                                Variables.Name = element1.GetAttribute("Name");
                            if (element1.GetAttributeNode("SystemFlag") != null)
                                Variables.SystemFlag = Convert.ToBoolean(int.Parse(element1.GetAttribute("SystemFlag")));
                            if (element1.GetAttributeNode("StationNo") != null)
                                Variables.StationNo = int.Parse(element1.GetAttribute("StationNo"));
                            var nodes2 = ((XmlElement)node1).ChildNodes;
                            foreach (XmlNode node2 in nodes2)
                            {
                                var variable = new Item();
                                XmlElement element2 = (XmlElement)node2;
                                if (element2.GetAttributeNode("Name") != null)
                                {
                                    variable.Name = element2.GetAttribute("Name");
                                    // Path is the lookup key for both event handlers: device
                                    // Line1, group G1 and item Temp give Line1.G1.Temp. It is
                                    // built only when the item has a Name.
                                    variable.Path = Device.Name + "." + Variables.Name + "." + variable.Name;
                                }
                                if (element2.GetAttributeNode("Address") != null)
                                {
                                    variable.Address = element2.GetAttribute("Address");
                                }
                                if (element2.GetAttributeNode("DataType") != null)
                                {
                                    variable.DataType = element2.GetAttribute("DataType");
                                    // DataType sets ItemByte (size) and ItemType (kind): Boolean
                                    // gives 0/0, Short 1/1, Long 2/1 and LLong 3/1, while any
                                    // other text gives 100/2.
                                    switch (variable.DataType)
                                    {
                                        case "Boolean":
                                            variable.ItemByte = 0;
                                            variable.ItemType = 0;
                                            break;
                                        case "Short":
                                            variable.ItemByte = 1;
                                            variable.ItemType = 1;
                                            break;
                                        case "Long":
                                            variable.ItemByte = 2;
                                            variable.ItemType = 1;
                                            break;
                                        case "LLong":
                                            variable.ItemByte = 3;
                                            variable.ItemType = 1;
                                            break;
                                        default:
                                            variable.ItemByte = 100;
                                            variable.ItemType = 2;
                                            break;
                                    }
                                }
                                // An explicit Type attribute overrides the ItemType derived from
                                // DataType but keeps its ItemByte.
                                if (element2.GetAttributeNode("Type") != null)
                                {
                                    variable.ItemType = int.Parse(element2.GetAttribute("Type") ?? "0");
                                }
                                // Read defaults to true when absent; when present, it must be the
                                // text true or false.
                                if (element2.GetAttributeNode("Read") != null)
                                {
                                    variable.DefaultReadFlag = bool.Parse(element2.GetAttribute("Read") ?? "true");
                                }
                                else
                                {
                                    variable.DefaultReadFlag = true;
                                }
                                if (element2.GetAttributeNode("Length") != null)
                                {
                                    variable.Length = short.Parse(element2.GetAttribute("Length") ?? "0");
                                }
                                if (element2.GetAttributeNode("Description") != null)
                                {
                                    variable.Description = element2.GetAttribute("Description");
                                }
                                // Items inherit their group's SystemFlag.
                                variable.SystemFlag = Variables.SystemFlag;
                                Variables.ListItems.Add(variable);
                            }
                            Device.ListItems.Add(Variables);
                        }
                        // DeviceSwitch is called with the model as the symbol before the device is
                        // kept; disabled devices are parsed but dropped.
                        if (Device.IsEnable)
                        {
                            p.calculator.DeviceSwitch(Device.Model, Device);
                            this.DeviceServers.Add(Device);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
    }
}
