/*
 * Loads the slave's point table from an XML file beside the executable, once, on first use of the
 * class. The table goes into four shared lists that the Modbus server reads and writes in place,
 * so every user of these lists sees the same IOModel objects.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace ModbusTCP.DTC
{
    /// <summary>
    /// 从站点表: 输入寄存器/保持寄存器/线圈/输入状态, 由程序目录下 XML\ModbusTcp.xml 载入
    /// (节点 InputReg/HoldingReg/CoilStatus/InputStatus 下的 IO: Title, IOAddress, Length)
    /// </summary>
    public static class RealTimeValueClass
    {
        public static BindingList<IOModel> blInputReg = new BindingList<IOModel>();
        public static BindingList<IOModel> blHoldingReg = new BindingList<IOModel>();
        public static BindingList<IOModel> blCoilStatus = new BindingList<IOModel>();
        public static BindingList<IOModel> blInputStatus = new BindingList<IOModel>();

        static RealTimeValueClass()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "ModbusTcp.xml");
            // Without the file, all four lists stay empty, so every read returns zeros and every
            // write is ignored.
            if (!File.Exists(file)) return;
            XmlDocument xd = new XmlDocument();
            xd.Load(file);
            Load(xd, "InputReg", blInputReg);
            Load(xd, "HoldingReg", blHoldingReg);
            Load(xd, "CoilStatus", blCoilStatus);
            Load(xd, "InputStatus", blInputStatus);
        }

        private static void Load(XmlDocument xd, string group, BindingList<IOModel> list)
        {
            foreach (XmlElement e in xd.SelectNodes("/ModbusTCP/" + group + "/IO"))
            {
                // Length defaults to one register. IOAddress is kept as text, and the server
                // parses it on each request.
                int length = e.HasAttribute("Length") ? int.Parse(e.GetAttribute("Length")) : 1;
                list.Add(new IOModel(e.GetAttribute("Title"), e.GetAttribute("IOAddress"), length));
            }
        }
    }
}
