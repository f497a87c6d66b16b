/*
 * Describes one label as settable properties: target printer, page setup, text items, barcodes,
 * and the segment definitions used to compose barcode content. TSCBarcodePrint sends the label to
 * the printer through BaseTSCPrint in a fixed sequence: open the port, set up the page, clear the
 * buffer, draw every text item and barcode, print, then close. The nested classes carry the values
 * that are passed positionally to each BaseTSCPrint call.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 标签设定(PrintSettings.xml 的一个标签): 打印机、纸张、文字、条码与条码内容的组成
    /// </summary>
    public class PrintBarcode
    {
        public string StationName { get; set; }

        public string PrintName { get; set; }

        public int PrintQty { get; set; }

        public PrintSetup printSetup { get; set; }

        public List<PrintWord> printWords { get; set; }

        public List<PrintCode> printCodes { get; set; }

        public List<PrintCodeType> printCodeTypes { get; set; }

        /// <summary>
        /// 打印: 把纸张、文字与条码送到 TSC 标签打印机(与 SystemClass.PrintBarcode 同一打印库)
        /// </summary>
        public void TSCBarcodePrint()
        {
            AutoScale.Business.Common.SystemClass.BaseTSCPrint.openport(PrintName);
            // Without a PrintSetup, a fixed set of page values is used instead.
            if (printSetup != null)
                AutoScale.Business.Common.SystemClass.BaseTSCPrint.setup(printSetup.Width, printSetup.Height, printSetup.Speed, printSetup.Density, printSetup.Sensor, printSetup.Vertical, printSetup.Pchar);
            else
                AutoScale.Business.Common.SystemClass.BaseTSCPrint.setup("76", "38", "4", "8", "0", "3", "0");
            // Text and barcode commands are issued only after setup and clearbuffer, and a null
            // list simply skips its step.
            AutoScale.Business.Common.SystemClass.BaseTSCPrint.clearbuffer();
            if (printWords != null)
                foreach (PrintWord p in printWords)
                    AutoScale.Business.Common.SystemClass.BaseTSCPrint.windowsfont(p.X, p.Y, p.FontHeight, p.Rotation, p.FontStype, p.FontUnderLine, p.FaceName, p.Content);
            if (printCodes != null)
                foreach (PrintCode p in printCodes)
                    AutoScale.Business.Common.SystemClass.BaseTSCPrint.barcode(p.X, p.Y, p.CodeType, p.Height, p.Readable, p.Rotation, p.Narrow, p.Wide, p.Code);
            // PrintQty is converted to text and passed as the second printlabel argument.
            AutoScale.Business.Common.SystemClass.BaseTSCPrint.printlabel("1", PrintQty.ToString());
            AutoScale.Business.Common.SystemClass.BaseTSCPrint.closeport();
        }

        /// <summary>
        /// 纸张设定
        /// </summary>
        public class PrintSetup
        {
            /// <summary>
            /// The seven values are passed to setup in declaration order, Width first and Pchar
            /// last, as strings.
            /// </summary>
            public string Width { get; set; }
            public string Height { get; set; }
            public string Speed { get; set; }
            public string Density { get; set; }
            public string Sensor { get; set; }
            public string Vertical { get; set; }
            public string Pchar { get; set; }
        }

        /// <summary>
        /// 文字
        /// </summary>
        public class PrintWord
        {
            /// <summary>
            /// X, Y and the font values are integers handed to windowsfont together with FaceName
            /// and Content, which is the string that gets printed.
            /// </summary>
            public int X { get; set; }
            public int Y { get; set; }
            public int FontHeight { get; set; }
            public int Rotation { get; set; }
            public int FontStype { get; set; }
            public int FontUnderLine { get; set; }
            public string FaceName { get; set; }
            public string Content { get; set; }
            public string Text { get; set; }
            public string Key { get; set; }
        }

        /// <summary>
        /// 条码
        /// </summary>
        public class PrintCode
        {
            /// <summary>
            /// All values stay strings and go to barcode in this order, with Code passed last as
            /// the data to encode.
            /// </summary>
            public string X { get; set; }
            public string Y { get; set; }
            public string CodeType { get; set; }
            public string Height { get; set; }
            public string Readable { get; set; }
            public string Rotation { get; set; }
            public string Narrow { get; set; }
            public string Wide { get; set; }
            public string Text { get; set; }
            public string Code { get; set; }
        }

        /// <summary>
        /// 条码内容的一段(类型、顺序、长度、格式)
        /// </summary>
        public class PrintCodeType
        {
            public int Order { get; set; }
            public bool ValidFlag { get; set; }
            public bool BarcodeFlag { get; set; }
            public int Length { get; set; }
            public string Format { get; set; }
            public string Type { get; set; }
            public string Text { get; set; }
        }
    }
}
