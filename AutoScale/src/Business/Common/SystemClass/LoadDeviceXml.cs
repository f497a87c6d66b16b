/*
 * Loads device and label-printer configuration from XML files in the program's base directory,
 * plus word-code groups from the business layer, into public static lists. The static constructor
 * runs five loaders in a fixed order the first time the class is used. First it copies
 * DeviceSource.xml to Device.xml. Next it builds the DeviceService/Group/Device tree from
 * DeviceSettings.xml. It then reads PrintSettings.xml twice, into two label models, and finally
 * joins word codes to their groups. Each loader catches and logs its own exception, so one bad
 * source leaves its list empty or partly filled while the others still load.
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
    /// 讀取Device.xml設定檔
    /// </summary>
    public class LoadDeviceXml
    {
        /// <summary>
        /// 設定
        /// </summary>
        public static List<DeviceService> listDeviceServices = new List<DeviceService>();
        /// <summary>
        /// 打印標籤
        /// </summary>
        public static List<PrintBarcode> printBarcodes = new List<PrintBarcode>();
        /// <summary>
        /// 打印標籤
        /// </summary>
        public static List<global::Common.PrintBarcode> newPrintBarcodes = new List<global::Common.PrintBarcode>();
        /// <summary>
        /// 一階段呼叫得到所有使用者字碼
        /// </summary>
        public static List<WordCodeModel> ListWordCodeModels = new List<WordCodeModel>();
        /// <summary>
        /// 一階段呼叫得到群組的字碼
        /// </summary>
        public static List<WordCodeGroupModel> listWordCodeGroupModels = new List<WordCodeGroupModel>();

        /// <summary>
        /// Runs once, before the class's static members are first used from outside. Each call
        /// swallows its own errors, so later loaders still run when an earlier file is missing or
        /// malformed.
        /// </summary>
        static LoadDeviceXml()
        {
            // InitDevice runs first, so Device.xml is refreshed before anything else here runs;
            // none of the later loaders read Device.xml themselves.
            InitDevice();
            InitDeviceSetting();
            // GetPrinterSetting and GetPrinterSettings parse the same PrintSettings.xml. The first
            // fills printBarcodes with the PrintBarcode type in scope; the second fills
            // newPrintBarcodes with global::Common.PrintBarcode, which also carries PrintCodeType
            // entries.
            GetPrinterSetting();
            GetPrinterSettings();
            InitDeviceWordCode();
        }
        /// <summary>
        /// 初始化DeviceSource.xml
        /// </summary>
        public static void InitDevice()
        {
            // A failure while opening or parsing DeviceSource.xml is logged here and happens
            // before the save, so Device.xml is not touched in that case.
            try
            {
                //操作XML 檔案禁止多緒同時執行
                lock (lockClass.lockres)
                {
                    // The lock is held across both the read and the save, so other code taking
                    // lockClass.lockres does not run between them.
                    using (XmlReader reader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "DeviceSource.xml"))
                    {
                        XmlDocument n_Doc = new XmlDocument();
                        // The file is parsed into a DOM and written back under the new name, so
                        // the copy is re-serialized XML, not a byte-for-byte copy; malformed
                        // source XML throws here and nothing is saved.
                        n_Doc.Load(reader);
                        reader.Close();
                        n_Doc.Save(AppDomain.CurrentDomain.BaseDirectory + "Device.xml");
                        n_Doc = null;
                    }
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex); }
        }
        /// <summary>
        /// 初始化device
        /// </summary>
        private static void InitDeviceSetting()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\DeviceSettings.xml");
                XmlElement root = doc.DocumentElement;
                // GetElementsByTagName matches DeviceService elements at any depth under the root,
                // and each one becomes a DeviceService. Its child nodes become Groups, and their
                // child nodes become Devices.
                XmlNodeList devices = root.GetElementsByTagName("DeviceService");


                // Clearing doc does not affect the loop below, because devices keeps its own
                // reference to the nodes.
                doc = null;
                foreach (XmlNode node in devices)
                {
                    DeviceService device = new DeviceService();
                    device.listGroups = new List<Group>();
                    // Attributes are read through the indexer, so a missing IP, Port, StationNo or
                    // Name gives null and the .Value access throws. The catch logs it and stops
                    // the whole load, leaving the services added before that node in
                    // listDeviceServices.
                    device.IP = node.Attributes["IP"].Value;
                    device.Port = node.Attributes["Port"].Value;
                    device.StationNo = node.Attributes["StationNo"].Value;
                    device.Name = node.Attributes["Name"].Value;
                    // Every child node is treated as a group, and its Name and Sort attributes are
                    // required in the same way as above.
                    XmlNodeList Groups = ((XmlElement)node).ChildNodes;
                    foreach (XmlNode item in Groups)
                    {
                        Group g = new Group();
                        g.listDevices = new List<Device>();
                        g.Name = item.Attributes["Name"].Value;
                        g.Sort = item.Attributes["Sort"].Value;
                        XmlNodeList devicses = ((XmlElement)item).ChildNodes;
                        foreach (XmlNode value in devicses)
                        {
                            Device d = new Device();
                            d.IO_Address = value.Attributes["IO_Address"].Value;
                            // Length and Step go through int.Parse, so an empty or non-numeric
                            // value throws FormatException and ends the load. IO_Address and Title
                            // are kept as text.
                            d.Length = int.Parse(value.Attributes["Length"].Value);
                            d.Title = value.Attributes["Title"].Value;
                            d.Step = int.Parse(value.Attributes["Step"].Value);
                            g.listDevices.Add(d);
                        }
                        device.listGroups.Add(g);
                    }
                    // A service is appended only after all of its groups and devices have parsed,
                    // so a failure partway through a service adds none of it.
                    listDeviceServices.Add(device);
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex); }
        }

        #region 裝得標章および装箱標章機器
        /// <summary>
        /// 初始化PrintSettings.xml
        /// 讀取設定
        /// </summary>
        private static void GetPrinterSetting()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With XmlResolver set to null, external resources referenced by the document are
                // not fetched.
                doc.XmlResolver = null;
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\PrintSettings.xml");
                XmlElement root = doc.DocumentElement;
                // The document is loaded without IgnoreComments, so nodes directly under
                // PrintSetting that are not elements, such as comments, are skipped below.
                XmlNodeList observes = root.GetElementsByTagName("PrintSetting");
                // printBarcodes is replaced by a new list for each PrintSetting element. With two
                // such elements, the list ends up holding only the printers under the second one;
                // with none, it keeps its initial empty list.
                foreach (XmlNode node in observes)
                {
                    printBarcodes = new List<PrintBarcode>();
                    XmlNodeList setting = ((XmlElement)node).ChildNodes;
                    foreach (XmlNode item in setting)
                    {
                        if (item.NodeType != XmlNodeType.Element) continue;
                        PrintBarcode p = new PrintBarcode();
                        p.printSetup = new PrintBarcode.PrintSetup();
                        p.printWords = new List<PrintBarcode.PrintWord>();
                        p.printCodes = new List<PrintBarcode.PrintCode>();
                        // GetAttribute returns an empty string for a missing attribute, so a
                        // missing PrintName or StationName is stored as empty. A missing PrintQty
                        // reaches int.Parse as empty and throws, which ends the load with the
                        // earlier printers already in printBarcodes.
                        p.PrintName = ((XmlElement)item).GetAttribute("PrintName");
                        p.StationName = ((XmlElement)item).GetAttribute("StationName");
                        p.PrintQty = int.Parse(((XmlElement)item).GetAttribute("PrintQty"));
                        XmlNodeList vaules = ((XmlElement)item).ChildNodes;
                        foreach (XmlNode value in vaules)
                        {
                            // Children are dispatched by name, and any other name, including a
                            // comment node's #comment, matches no case and is ignored. A second
                            // PrintSetup overwrites the first, while each PrintWord and PrintCode
                            // adds a new entry in document order.
                            switch (value.Name)
                            {
                                case "PrintSetup":
                                    p.printSetup.Width = ((XmlElement)value).GetAttribute("Width");
                                    p.printSetup.Height = ((XmlElement)value).GetAttribute("Height");
                                    p.printSetup.Speed = ((XmlElement)value).GetAttribute("Speed");
                                    p.printSetup.Density = ((XmlElement)value).GetAttribute("Density");
                                    p.printSetup.Sensor = ((XmlElement)value).GetAttribute("Sensor");
                                    p.printSetup.Vertical = ((XmlElement)value).GetAttribute("Vertical");
                                    p.printSetup.Pchar = ((XmlElement)value).GetAttribute("Pchar");
                                    break;
                                case "PrintWord":
                                    PrintBarcode.PrintWord pw = new PrintBarcode.PrintWord();
                                    // The six numeric PrintWord attributes must parse as integers;
                                    // the text attributes are stored as given, and are empty when
                                    // absent.
                                    pw.X = int.Parse(((XmlElement)value).GetAttribute("X"));
                                    pw.Y = int.Parse(((XmlElement)value).GetAttribute("Y"));
                                    pw.FontHeight = int.Parse(((XmlElement)value).GetAttribute("FontHeight"));
                                    pw.Rotation = int.Parse(((XmlElement)value).GetAttribute("Rotation"));
                                    pw.FontStype = int.Parse(((XmlElement)value).GetAttribute("FontStype"));
                                    pw.FontUnderLine = int.Parse(((XmlElement)value).GetAttribute("FontUnderLine"));
                                    pw.FaceName = ((XmlElement)value).GetAttribute("FaceName");
                                    pw.Content = ((XmlElement)value).GetAttribute("Content");
                                    pw.Text = ((XmlElement)value).GetAttribute("Text");
                                    pw.Key = ((XmlElement)value).GetAttribute("Key");
                                    p.printWords.Add(pw);
                                    break;
                                case "PrintCode":
                                    PrintBarcode.PrintCode pc = new PrintBarcode.PrintCode();
                                    // PrintCode keeps every attribute as a string, so nothing is
                                    // parsed and a missing attribute just becomes empty.
                                    pc.X = ((XmlElement)value).GetAttribute("X");
                                    pc.Y = ((XmlElement)value).GetAttribute("Y");
                                    pc.CodeType = ((XmlElement)value).GetAttribute("CodeType");
                                    pc.Height = ((XmlElement)value).GetAttribute("Height");
                                    pc.Readable = ((XmlElement)value).GetAttribute("Readable");
                                    pc.Rotation = ((XmlElement)value).GetAttribute("Rotation");
                                    pc.Narrow = ((XmlElement)value).GetAttribute("Narrow");
                                    pc.Wide = ((XmlElement)value).GetAttribute("Wide");
                                    pc.Text = ((XmlElement)value).GetAttribute("Text");
                                    pc.Code = ((XmlElement)value).GetAttribute("Code");
                                    p.printCodes.Add(pc);
                                    break;
                            }
                        }
                        // A printer is added only after all its children have been read, so a
                        // parse error inside one leaves that printer out.
                        printBarcodes.Add(p);
                    }
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex); }
        }

        /// <summary>
        /// 初始化PrintSettings.xml
        /// 讀取設定
        /// </summary>
        private static void GetPrinterSettings()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreComments = true;//忽略文件里面的注释
                // The reader drops comments before the DOM is built, and the loop below casts each
                // child to XmlElement without the node-type check used in GetPrinterSetting.
                XmlReader reader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "\\PrintSettings.xml", settings);
                doc.Load(reader);
                XmlElement root = doc.DocumentElement;
                XmlNodeList observes = root.GetElementsByTagName("PrintSetting");
                doc = null;
                foreach (XmlNode node in observes)
                {
                    // newPrintBarcodes is reset for each PrintSetting element just as
                    // printBarcodes is, so after the loop only the last element's printers remain.
                    newPrintBarcodes = new List<global::Common.PrintBarcode>();
                    XmlNodeList setting = ((XmlElement)node).ChildNodes;  //有設定
                    foreach (XmlNode item in setting)
                    {
                        global::Common.PrintBarcode p = new global::Common.PrintBarcode();
                        p.printSetup = new global::Common.PrintBarcode.PrintSetup();
                        p.printWords = new List<global::Common.PrintBarcode.PrintWord>();
                        p.printCodes = new List<global::Common.PrintBarcode.PrintCode>();
                        p.printCodeTypes = new List<global::Common.PrintBarcode.PrintCodeType>();
                        p.PrintName = ((XmlElement)item).GetAttribute("PrintName");
                        p.StationName = ((XmlElement)item).GetAttribute("StationName");
                        p.PrintQty = int.Parse(((XmlElement)item).GetAttribute("PrintQty"));

                        XmlNodeList vaules = ((XmlElement)item).ChildNodes;
                        foreach (XmlNode value in vaules)
                        {
                            switch (value.Name)
                            {
                                case "PrintSetup":
                                    p.printSetup.Width = ((XmlElement)value).GetAttribute("Width");
                                    p.printSetup.Height = ((XmlElement)value).GetAttribute("Height");
                                    p.printSetup.Speed = ((XmlElement)value).GetAttribute("Speed");
                                    p.printSetup.Density = ((XmlElement)value).GetAttribute("Density");
                                    p.printSetup.Sensor = ((XmlElement)value).GetAttribute("Sensor");
                                    p.printSetup.Vertical = ((XmlElement)value).GetAttribute("Vertical");
                                    p.printSetup.Pchar = ((XmlElement)value).GetAttribute("Pchar");
                                    break;
                                case "PrintWord":
                                    global::Common.PrintBarcode.PrintWord pw = new global::Common.PrintBarcode.PrintWord();
                                    pw.X = int.Parse(((XmlElement)value).GetAttribute("X"));
                                    pw.Y = int.Parse(((XmlElement)value).GetAttribute("Y"));
                                    pw.FontHeight = int.Parse(((XmlElement)value).GetAttribute("FontHeight"));
                                    pw.Rotation = int.Parse(((XmlElement)value).GetAttribute("Rotation"));
                                    pw.FontStype = int.Parse(((XmlElement)value).GetAttribute("FontStype"));
                                    pw.FontUnderLine = int.Parse(((XmlElement)value).GetAttribute("FontUnderLine"));
                                    pw.FaceName = ((XmlElement)value).GetAttribute("FaceName");
                                    pw.Content = ((XmlElement)value).GetAttribute("Content");
                                    pw.Text = ((XmlElement)value).GetAttribute("Text");
                                    pw.Key = ((XmlElement)value).GetAttribute("Key");
                                    p.printWords.Add(pw);
                                    break;
                                case "PrintCode":
                                    global::Common.PrintBarcode.PrintCode pc = new global::Common.PrintBarcode.PrintCode();
                                    pc.X = ((XmlElement)value).GetAttribute("X");
                                    pc.Y = ((XmlElement)value).GetAttribute("Y");
                                    pc.CodeType = ((XmlElement)value).GetAttribute("CodeType");
                                    pc.Height = ((XmlElement)value).GetAttribute("Height");
                                    pc.Readable = ((XmlElement)value).GetAttribute("Readable");
                                    pc.Rotation = ((XmlElement)value).GetAttribute("Rotation");
                                    pc.Narrow = ((XmlElement)value).GetAttribute("Narrow");
                                    pc.Wide = ((XmlElement)value).GetAttribute("Wide");
                                    pc.Text = ((XmlElement)value).GetAttribute("Text");
                                    pc.Code = ((XmlElement)value).GetAttribute("Code");
                                    p.printCodes.Add(pc);
                                    break;
                                case "PrintCodeType":
                                    global::Common.PrintBarcode.PrintCodeType pct = new global::Common.PrintBarcode.PrintCodeType();
                                    // BarcodeFlag and ValidFlag are true only for the exact text
                                    // Y: "Y" gives true, while "y", "N" or a missing attribute
                                    // give false. Length and Order must be integers, or the load
                                    // stops.
                                    pct.BarcodeFlag = ((XmlElement)value).GetAttribute("BarcodeFlag") == "Y" ? true : false;
                                    pct.Format = ((XmlElement)value).GetAttribute("Format");
                                    pct.Length = int.Parse(((XmlElement)value).GetAttribute("Length"));
                                    pct.Order = int.Parse(((XmlElement)value).GetAttribute("Order"));
                                    pct.Text = ((XmlElement)value).GetAttribute("Text");
                                    pct.Type = ((XmlElement)value).GetAttribute("Type");
                                    pct.ValidFlag = ((XmlElement)value).GetAttribute("ValidFlag") == "Y" ? true : false;
                                    p.printCodeTypes.Add(pct);
                                    break;
                            }
                        }
                        newPrintBarcodes.Add(p);
                    }
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex); }

        }
        #endregion

        #region 用於一階段用於讀取物料型號代碼
        /// <summary>
        /// 初始化所有的字碼和群組的對照 -- 用於一階段讀取物料代碼
        /// </summary>
        private static void InitDeviceWordCode()
        {
            try
            {
                B_WordBank bll = new B_WordBank();
                // The full code list replaces ListWordCodeModels. It is both published as is and
                // used as the lookup table for the join below.
                ListWordCodeModels = bll.GetWordCodeDetail();
                // Each returned group carries its own code entries. Only their Code and
                // ControlName are used; the language fields come from the full list.
                List<WordCodeGroupModel> listWordCodeGroup = bll.GetWordCodeGroupDetail();
                //根據字碼和群組的關係生成一個關聯的結構集
                foreach (WordCodeGroupModel wcgM in listWordCodeGroup)
                {
                    // A fresh group object is built instead of filling wcgM, so the group objects
                    // returned by the business layer are not modified.
                    WordCodeGroupModel w = new WordCodeGroupModel();
                    w.ListWordCodeModels = new List<WordCodeModel>();
                    w.GroupName = wcgM.GroupName;
                    foreach (WordCodeModel proM in wcgM.ListWordCodeModels)
                    {
                        // Each full-list entry with the same Code adds one combined entry. For
                        // example, a group entry with Code A01 and ControlName btnSave, matched by
                        // full-list rows for A01 in languages L1 and L2, yields two entries, both
                        // with ControlName btnSave and one per language. A group code with no
                        // match adds nothing, and the group is still added even if it ends up
                        // empty.
                        foreach (WordCodeModel wcM in ListWordCodeModels)
                        {
                            WordCodeModel mo = new WordCodeModel();
                            if (proM.Code == wcM.Code)
                            {
                                mo.Code = proM.Code;
                                mo.ControlName = proM.ControlName;
                                mo.LanguageCode = wcM.LanguageCode;
                                mo.LanguageText = wcM.LanguageText;
                                w.ListWordCodeModels.Add(mo);
                            }
                        }

                    }
                    listWordCodeGroupModels.Add(w);
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex); }
        }
        #endregion
    }
    /// <summary>
    /// 定義設備類別
    /// </summary>
    public class DeviceService : IDisposable
    {
        /// <summary>
        /// IP
        /// </summary>
        private string iP;

        /// <summary>
        /// IP, Port, StationNo and Name hold the raw attribute text from DeviceSettings.xml; Port
        /// is kept as a string and is not parsed.
        /// </summary>
        public string IP
        {
            get { return iP; }
            set { iP = value; }
        }
        /// <summary>
        /// Port
        /// </summary>
        private string port;

        public string Port
        {
            get { return port; }
            set { port = value; }
        }
        /// <summary>
        /// StationNo
        /// </summary>
        private string stationNo;

        public string StationNo
        {
            get { return stationNo; }
            set { stationNo = value; }
        }
        /// <summary>
        /// Name
        /// </summary>
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 分群
        /// </summary>
        private List<Group> listgroup;

        /// <summary>
        /// 本工站 PLC 的直接读取(MicroScale_2412 的实时值)
        /// </summary>
        private PlcRead fpread;

        /// <summary>
        /// PlcRead is created on first read with this service as its argument and cached in fpread,
        /// so later reads return the same instance.
        /// </summary>
        public PlcRead fpRead
        {
            get { return fpread ?? (fpread = new PlcRead(this)); }
        }

        /// <summary>
        /// InitDeviceSetting assigns a new list before adding groups, so every service it loads has
        /// a non-null listGroups.
        /// </summary>
        public List<Group> listGroups
        {
            get { return listgroup; }
            set { listgroup = value; }
        }

        /// <summary>
        /// 在用中: true until Dispose clears the groups
        /// </summary>
        public bool IsWorking
        {
            // IsWorking checks only that listGroups is non-null. Setting listGroups to null
            // directly has the same effect as Dispose, and an empty list still counts as working.
            get { return listgroup != null; }
        }

        /// <summary>
        /// Only drops references by setting the properties to null; groups held elsewhere are not
        /// disposed by this and stay as they were.
        /// </summary>
        public void Dispose()
        {
            IP = null;
            Port = null;
            StationNo = null;
            Name = null;
            listGroups = null;
        }
    }
    /// <summary>
    /// One named group of Devices under a DeviceService. Sort is kept as the raw attribute string,
    /// and Title is not set by InitDeviceSetting, so it is null for loaded groups.
    /// </summary>
    public class Group : IDisposable
    {
        /// <summary>
        /// Name
        /// </summary>
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string sort;

        public string Sort
        {
            get { return sort; }
            set { sort = value; }
        }
        /// <summary>
        /// 显示用标题(如实时报警画面的"重量报警")
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// list實體
        /// </summary>
        private List<Device> listDevice;

        public List<Device> listDevices
        {
            get { return listDevice; }
            set { listDevice = value; }
        }

        public void Dispose()
        {
            Name = null;
            Sort = null;
            listDevices = null;
        }

    }
    /// <summary>
    /// 定義子設備類別
    /// </summary>
    public class Device : IDisposable
    {
        /// <summary>
        /// IO_Address
        /// </summary>
        private string io_address;

        public string IO_Address
        {
            get { return io_address; }
            set { io_address = value; }
        }

        public void Dispose()
        {
            IO_Address = null;
            Title = null;
            
        }
        /// <summary>
        /// 分群標識
        /// </summary>
        private int step;

        /// <summary>
        /// Step and Length come from int.Parse in InitDeviceSetting; listPoints treats zero or
        /// negative values as 1.
        /// </summary>
        public int Step
        {
            get { return step; }
            set { step = value; }
        }
        /// <summary>
        /// 長度
        /// </summary>
        private int length;

        public int Length
        {
            get { return length; }
            set { length = value; }
        }
        /// <summary>
        /// 標題
        /// </summary>
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 点位组的各点位: 自 IO_Address 起 Length 个, 间隔 Step(0 视为 1), 如 DD02400 长 3 间隔 2 为 DD02400, DD02402, DD02404
        /// </summary>
        public List<string> listPoints
        {
            get
            {
                // A new list is built and IO_Address is re-split on every read, so callers may
                // change the returned list without affecting the device.
                List<string> points = new List<string>();
                if (string.IsNullOrEmpty(IO_Address)) return points;
                int n = 0;
                while (n < IO_Address.Length && !char.IsDigit(IO_Address[n])) n++;
                string prefix = IO_Address.Substring(0, n);
                string digits = IO_Address.Substring(n);
                // int.Parse throws if the address has no digit, leaving digits empty, or if a
                // letter follows the number.
                int start = int.Parse(digits);
                // At least one point is always produced: a Length of 0 or less gives only the
                // start address, so R7 with Length 0 and Step 0 gives just R7.
                for (int i = 0; i < Math.Max(Length, 1); i++)
                {
                    // The zero format pads each number to the original digit width but never
                    // truncates it, so X98 with Length 3 and Step 1 gives X98, X99, X100.
                    points.Add(prefix + (start + i * Math.Max(Step, 1)).ToString(new string('0', digits.Length)));
                }
                return points;
            }
        }
    }
}
