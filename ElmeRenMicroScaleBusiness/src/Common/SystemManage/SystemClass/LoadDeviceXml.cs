/*
 * Loads two XML files from the application's base directory into public static lists the first
 * time the class is touched, so other code can read the devices and label layouts without parsing
 * the files itself. The static constructor runs InitDeviceSetting first, which builds the
 * device-service, group and device tree. It then runs GetPrinterSetting, which builds the
 * label-printer list and picks two labels from it by station name. Each loader catches and logs
 * its own exceptions. A bad file therefore leaves its list partly filled or empty instead of
 * failing the type initializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Threading;
using DeviceService.Device;
using System.Data;
using Common;
using System.Windows;
using System.Drawing.Printing;
using AutoScale.Model.XML;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;

namespace ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass
{
    public class LoadDeviceXml
    {
        /// <summary>
        /// 工作站条码打印对象
        /// </summary>
        public static List<PrintBarcode> printBarcodes = new List<PrintBarcode>();
        /// <summary>
        /// 计量器具服务对象
        /// </summary>
        public static List<DeviceService.Device.DeviceService> listDeviceServices = new List<DeviceService.Device.DeviceService>();
        /// <summary>
        /// Set at the end of GetPrinterSetting to the first layout whose StationName is exactly
        /// "Scale01", or null if there is none or loading failed first.
        /// </summary>
        public static PrintBarcode printBarcode;
        /// <summary>
        /// Same lookup as printBarcode, but for the station name "Scale01Error".
        /// </summary>
        public static PrintBarcode printErrorBarcode;
        public static List<WordCodeModel> ListWordCodeModels = new List<WordCodeModel>();
        public static List<WordCodeGroupModel> listWordCodeGroupModels = new List<WordCodeGroupModel>();
        /// <summary>
        /// Runs once, before the first use of any static member, so the lists are filled before any
        /// caller reads them.
        /// </summary>
        static LoadDeviceXml()
        {
            try
            {
                // Device loading comes first, and a failure in it is logged inside
                // InitDeviceSetting, so printer loading still runs.
                InitDeviceSetting();
                GetPrinterSetting();
                
            }
            catch (Exception ex)
            {
                // Reached only if something outside the two loaders' own try blocks throws,
                // because both log their own errors.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.SysLog);
            }
        }
        /// <summary>
        /// 获取计量器->设置
        /// </summary>
        private static void InitDeviceSetting()
        {
            try
            {

                XmlDocument doc = new XmlDocument();
                //忽略注释
                XmlReaderSettings set = new XmlReaderSettings();
                set.IgnoreComments = true;
                // Comments are skipped while reading, so they never appear in ChildNodes below and
                // are never handed to the attribute reads.
                XmlReader reader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "\\ElmeRenDeviceSettings.xml", set);
                doc.Load(reader);
                XmlElement root = doc.DocumentElement;
                // GetElementsByTagName matches DeviceService elements at any depth under the root,
                // not only direct children.
                XmlNodeList listRoots = root.GetElementsByTagName("DeviceService");
                doc = null;
                foreach (XmlNode nodeDeviceService in listRoots)
                {
                    DeviceService.Device.DeviceService deviceService = new DeviceService.Device.DeviceService();
                    deviceService.listGroups = new List<Group>();
                    // Indexing Attributes with a missing name gives null, so a missing IP, Port,
                    // StationNo, Name or LineNo throws here. The catch then ends loading, and only
                    // the services already added stay in the list.
                    deviceService.IP = nodeDeviceService.Attributes["IP"].Value;
                    // Port must be decimal text; for example "502" becomes 502, while "abc" throws
                    // a FormatException that stops all remaining parsing.
                    deviceService.Port = int.Parse(nodeDeviceService.Attributes["Port"].Value);
                    deviceService.StationNo = nodeDeviceService.Attributes["StationNo"].Value;
                    deviceService.Name = nodeDeviceService.Attributes["Name"].Value;
                    deviceService.LineNo = nodeDeviceService.Attributes["LineNo"].Value;

                    // Every child of a DeviceService is read as a Group, so each child must be an
                    // element carrying Name and Sort attributes.
                    XmlNodeList listGroupNodes = ((XmlElement)(nodeDeviceService)).ChildNodes;

                    foreach (XmlNode nodeGroup in listGroupNodes)
                    {
                        Group group = new Group();
                        group.listDevices = new List<DeviceService.Device.Device>();
                        group.Name = nodeGroup.Attributes["Name"].Value;
                        // Sort is kept as text exactly as written and is not parsed or used for
                        // ordering here.
                        group.Sort = nodeGroup.Attributes["Sort"].Value;
                        XmlNodeList listDeviceNodes = ((XmlElement)(nodeGroup)).ChildNodes;
                        // Every child of a group element is read as one Device with six required
                        // attributes; Length, Step, DecimalDigit and DataType must parse as
                        // integers.
                        foreach (XmlNode nodeDevice in listDeviceNodes)
                        {
                            DeviceService.Device.Device device = new DeviceService.Device.Device();
                            device.IO_Address = nodeDevice.Attributes["IO_Address"].Value;
                            device.Length = int.Parse(nodeDevice.Attributes["Length"].Value);
                            device.Title = nodeDevice.Attributes["Title"].Value;
                            device.Step = int.Parse(nodeDevice.Attributes["Step"].Value);
                            device.DecimalDigit = int.Parse(nodeDevice.Attributes["DecimalDigit"].Value);
                            device.DataType = int.Parse(nodeDevice.Attributes["DataType"].Value);
                            // Byte, ClientHandle, Type and LanguageCode are optional: when one is
                            // absent, the device keeps whatever default its type gives that
                            // member.
                            if (nodeDevice.Attributes["Byte"] != null)
                                device.Byte = int.Parse(nodeDevice.Attributes["Byte"].Value);
                            if (nodeDevice.Attributes["ClientHandle"] != null)
                                device.ClientHandle = int.Parse(nodeDevice.Attributes["ClientHandle"].Value);
                            if (nodeDevice.Attributes["Type"] != null)
                                device.Type = nodeDevice.Attributes["Type"].Value;
                            if (nodeDevice.Attributes["LanguageCode"] != null)
                                device.LanguageCode = nodeDevice.Attributes["LanguageCode"].Value;

                            // A device joins its group, and the group its service, only after
                            // being fully parsed. A failure midway drops the whole unfinished
                            // service, while earlier services stay.
                            group.listDevices.Add(device);
                        }
                        deviceService.listGroups.Add(group);
                    }
                    listDeviceServices.Add(deviceService);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.SysLog);
            }


        }

        /// <summary>
        /// 获取条码打印配置信息
        /// </summary>
        private static void GetPrinterSetting()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources that the file refers to, such as an
                // external DTD, are not fetched while loading.
                doc.XmlResolver = null;
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\ElmeRenPrintSettings.xml");
                XmlElement root = doc.DocumentElement;
                // Like the device file, PrintSetting elements are found at any depth.
                XmlNodeList listRoots = root.GetElementsByTagName("PrintSetting");
                foreach (XmlNode node1 in listRoots)
                {
                    // The list is replaced for each PrintSetting, so only the last one's labels
                    // survive. For example, PrintSetting blocks with 2 and 3 children leave 3
                    // entries. If none exist, the list stays as the empty one from its
                    // initializer.
                    printBarcodes = new List<PrintBarcode>();
                    XmlNodeList listElements = ((XmlElement)(node1)).ChildNodes;
                    foreach (XmlNode node2 in listElements)
                    {
                        // This local shadows the static printBarcode field, so the field is
                        // untouched inside the loop and set only after all parsing.
                        PrintBarcode printBarcode = new PrintBarcode();
                        printBarcode.printSetup = new PrintBarcode.PrintSetup();
                        printBarcode.printWords = new List<PrintBarcode.PrintWord>();
                        printBarcode.printCodes = new List<PrintBarcode.PrintCode>();
                        printBarcode.printCodeTypes = new List<PrintBarcode.PrintCodeType>();
                        printBarcode.print2DCodes = new List<PrintBarcode.Print2DCode>();
                        printBarcode.print2DCodeTypes = new List<PrintBarcode.Print2DCodeType>();

                        // GetAttribute returns empty text for a missing attribute instead of
                        // throwing. String members take it as is, while an int.Parse of it throws
                        // and ends loading.
                        printBarcode.PrintName = ((XmlElement)(node2)).GetAttribute("PrintName");
                        printBarcode.StationName = ((XmlElement)(node2)).GetAttribute("StationName");
                        // PrintQty is required and must be an integer.
                        printBarcode.PrintQty = int.Parse(((XmlElement)(node2)).GetAttribute("PrintQty"));
                        XmlNodeList nodes = ((XmlElement)(node2)).ChildNodes;
                        foreach (XmlNode node in nodes)
                        {
                            // Children are dispatched by element name; names that match no case
                            // are ignored, and PrintSetup can be repeated, with the last one's
                            // values winning.
                            switch (node.Name)
                            { 
                                // All PrintSetup values stay as raw text; nothing here checks
                                // their units or ranges.
                                case "PrintSetup":                            
                                    printBarcode.printSetup.Width = ((XmlElement)(node)).GetAttribute("Width");
                                    printBarcode.printSetup.Height = ((XmlElement)(node)).GetAttribute("Height");
                                    printBarcode.printSetup.Speed = ((XmlElement)(node)).GetAttribute("Speed");
                                    printBarcode.printSetup.Density = ((XmlElement)(node)).GetAttribute("Density");
                                    printBarcode.printSetup.Sensor = ((XmlElement)(node)).GetAttribute("Sensor");
                                    printBarcode.printSetup.Vertical = ((XmlElement)(node)).GetAttribute("Vertical");
                                    printBarcode.printSetup.Pchar = ((XmlElement)(node)).GetAttribute("Pchar");
                                    break;
                                // Each PrintWord adds one text item. X, Y, FontHeight, Rotation,
                                // FontStype and FontUnderLine must all be integers, unlike
                                // PrintCode, whose coordinates stay text.
                                case "PrintWord":
                                    PrintBarcode.PrintWord pw = new PrintBarcode.PrintWord();
                                    pw.X = int.Parse(((XmlElement)(node)).GetAttribute("X"));
                                    pw.Y = int.Parse(((XmlElement)(node)).GetAttribute("Y"));
                                    pw.FontHeight = int.Parse(((XmlElement)(node)).GetAttribute("FontHeight"));
                                    pw.Rotation = int.Parse(((XmlElement)(node)).GetAttribute("Rotation"));
                                    pw.FontStype = int.Parse(((XmlElement)(node)).GetAttribute("FontStype"));
                                    pw.FontUnderLine = int.Parse(((XmlElement)(node)).GetAttribute("FontUnderLine"));
                                    pw.FaceName = ((XmlElement)(node)).GetAttribute("FaceName");
                                    pw.Content = ((XmlElement)(node)).GetAttribute("Content");
                                    pw.Text = ((XmlElement)(node)).GetAttribute("Text");
                                    pw.Key = ((XmlElement)(node)).GetAttribute("Key");
                                    printBarcode.printWords.Add(pw);
                                    break;
                                case "PrintCode":
                                    PrintBarcode.PrintCode pc = new PrintBarcode.PrintCode();
                                    pc.X = ((XmlElement)(node)).GetAttribute("X");
                                    pc.Y = ((XmlElement)(node)).GetAttribute("Y");
                                    pc.CodeType = ((XmlElement)(node)).GetAttribute("CodeType");
                                    pc.Height = ((XmlElement)(node)).GetAttribute("Height");
                                    pc.Readable = ((XmlElement)(node)).GetAttribute("Readable");
                                    pc.Rotation = ((XmlElement)(node)).GetAttribute("Rotation");
                                    pc.Narrow = ((XmlElement)(node)).GetAttribute("Narrow");
                                    pc.Wide = ((XmlElement)(node)).GetAttribute("Wide");
                                    pc.Text = ((XmlElement)(node)).GetAttribute("Text");
                                    pc.Code = ((XmlElement)(node)).GetAttribute("Code");
                                    printBarcode.printCodes.Add(pc);
                                    break;
                                case "PrintCodeType":
                                    PrintBarcode.PrintCodeType pct = new PrintBarcode.PrintCodeType();
                                    // Only the exact, case-sensitive text "Y" gives true; "y", "N"
                                    // or a missing attribute all give false.
                                    pct.BarcodeFlag = (((XmlElement)(node)).GetAttribute("BarcodeFlag") == "Y" ? true : false);
                                    pct.Format = ((XmlElement)(node)).GetAttribute("Format");
                                    // Length and Order are required integers here and in
                                    // Print2DCodeType, so a missing one stops loading.
                                    pct.Length = int.Parse(((XmlElement)(node)).GetAttribute("Length"));
                                    pct.Order = int.Parse(((XmlElement)(node)).GetAttribute("Order"));
                                    pct.Text = ((XmlElement)(node)).GetAttribute("Text");
                                    pct.Type = ((XmlElement)(node)).GetAttribute("Type");
                                    pct.ValidFlag = (((XmlElement)(node)).GetAttribute("ValidFlag") == "Y" ? true : false);
                                    printBarcode.printCodeTypes.Add(pct);
                                    break;
                                case "Print2DCode":
                                    PrintBarcode.Print2DCode p2c = new PrintBarcode.Print2DCode();
                                    p2c.X = ((XmlElement)(node)).GetAttribute("X");
                                    p2c.Y = ((XmlElement)(node)).GetAttribute("Y");
                                    p2c.Height = ((XmlElement)(node)).GetAttribute("Height");
                                    p2c.Code = ((XmlElement)(node)).GetAttribute("Code");
                                    printBarcode.print2DCodes.Add(p2c);
                                    break;
                                case "Print2DCodeType":
                                    PrintBarcode.Print2DCodeType p2ct = new PrintBarcode.Print2DCodeType();
                                    p2ct.Order = int.Parse(((XmlElement)(node)).GetAttribute("Order"));
                                    p2ct.ValidFlag = (((XmlElement)(node)).GetAttribute("ValidFlag") == "Y" ? true : false);
                                    p2ct.Length = int.Parse(((XmlElement)(node)).GetAttribute("Length"));
                                    p2ct.Format = ((XmlElement)(node)).GetAttribute("Format");
                                    p2ct.Type = ((XmlElement)(node)).GetAttribute("Type");
                                    p2ct.Text = ((XmlElement)(node)).GetAttribute("Text");
                                    printBarcode.print2DCodeTypes.Add(p2ct);
                                    break;
                            }
                        }
                        // A layout is added only after all its children parse, so a failure inside
                        // one label discards that label and every later one.
                        printBarcodes.Add(printBarcode);
                    }
                   
                }
                // Matching is exact and case-sensitive. If a parse error threw earlier, these two
                // lines are skipped and both fields stay null even when matching labels were
                // already loaded.
                printBarcode = printBarcodes.Where(n => n.StationName == "Scale01").FirstOrDefault();
                printErrorBarcode = printBarcodes.Where(n => n.StationName == "Scale01Error").FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Errors are only logged; callers see whatever printBarcodes holds and must expect
                // printBarcode and printErrorBarcode to be null.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.SysLog);
            }
        }
    }
}
