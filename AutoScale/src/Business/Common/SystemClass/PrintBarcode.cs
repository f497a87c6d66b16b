/*
 * Sends one label job to a label printer through the native TSCLib.dll exports declared in
 * BaseTSCPrint. A caller first fills a PrintBarcode with a printer name, an optional PrintSetup,
 * lists of PrintWord text items and PrintCode barcode items, and a quantity, and then calls
 * TSCBarcodePrint. That method opens the port and applies page setup. It then clears the printer
 * buffer, queues every text item and then every barcode in list order, prints, and closes the
 * port. The nested classes are plain holders whose values go to the native calls unchanged: text
 * positions and sizes are ints, and barcode values are all strings.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace AutoScale.Business.Common.SystemClass
{
    public class PrintBarcode
    {
        private string _stationName;
        /// <summary>
        /// Port or printer name handed to openport; which device it selects is decided inside
        /// TSCLib.dll.
        /// </summary>
        private string _printName;
        /// <summary>
        /// Sent to printlabel as its decimal string in the second argument, so the default 0
        /// reaches the printer as "0" unless a caller sets a quantity.
        /// </summary>
        private int _PrintQty = 0;
        /// <summary>
        /// When left null, TSCBarcodePrint falls back to a fixed built-in page setup instead of
        /// failing.
        /// </summary>
        private PrintBarcode.PrintSetup _printSetup = null;
        /// <summary>
        /// Both lists may stay null; a null list adds nothing to the label, and the same holds for
        /// an empty list.
        /// </summary>
        private List<PrintBarcode.PrintWord> _printWords = null;
        private List<PrintBarcode.PrintCode> _printCodes = null;

        public string StationName
        {
            get { return _stationName; }
            set { _stationName = value; }
        }
        public string PrintName
        {
            get { return _printName; }
            set { _printName = value; }
        }
        public int PrintQty
        {
            get { return _PrintQty; }
            set { _PrintQty = value; }
        }
        public PrintBarcode.PrintSetup printSetup
        {
            get { return _printSetup; }
            set { _printSetup = value; }
        }
        public List<PrintBarcode.PrintWord> printWords
        {
            get { return _printWords; }
            set { _printWords = value; }
        }
        /// <summary>
        /// 条码
        /// </summary>
        public List<PrintBarcode.PrintCode> printCodes
        {
            get { return _printCodes; }
            set { _printCodes = value; }
        }
        public PrintBarcode()
        {
        }

        /// <summary>
        /// 打印机打印
        /// </summary>
        public void TSCBarcodePrint()
        {
            // The steps must keep this order. Setup and drawing commands only reach the printer
            // after openport, and clearbuffer runs before any drawing so that buffered content
            // from an earlier job is not printed with this one.
            try
            {
                // Opens the named port; every later BaseTSCPrint call in this method goes to that
                // port until closeport.
                BaseTSCPrint.openport(PrintName);
                if (printSetup != null)
                {
                    // All seven PrintSetup strings are forwarded in setup's parameter order:
                    // width, height, speed, density, sensor, vertical, pchar.
                    BaseTSCPrint.setup(printSetup.Width, printSetup.Height, printSetup.Speed, printSetup.Density, printSetup.Sensor,
                        printSetup.Vertical, printSetup.Pchar);
                }
                else
                {
                    // Defaults by position are width 76, height 38, speed 4, density 8, sensor 0,
                    // vertical 3 and pchar 0. Per setup's notes, speed must lie in 2..6 and
                    // density in 0..15, and sensor 0 selects sticker stock.
                    BaseTSCPrint.setup("76", "38", "4", "8", "0", "3", "0");
                }
                //清除缓冲
                BaseTSCPrint.clearbuffer();
                // Text is queued before barcodes, so where a text item and a barcode overlap, this
                // order decides which is drawn first.
                if (printWords != null)
                {
                    foreach (PrintBarcode.PrintWord p in printWords)
                    {
                        // Uses the windowsfont binding, which per its notes prints with a named
                        // Windows font, rather than printerfont. Coordinates and style values go
                        // through as ints, and Content is the text drawn.
                        BaseTSCPrint.windowsfont(p.X, p.Y, p.FontHeight, p.Rotation, p.FontStype, p.FontUnderLine, p.FaceName,
                              p.Content);
                    }
                }
                if (printCodes != null)
                {
                    foreach (PrintBarcode.PrintCode p in printCodes)
                    {
                        // Every barcode field is a string passed straight through, so CodeType,
                        // Readable, Rotation, Narrow and Wide must already be in the text form the
                        // native barcode call expects; Code is the data encoded.
                        BaseTSCPrint.barcode(p.X, p.Y, p.CodeType, p.Height, p.Readable, p.Rotation, p.Narrow, p.Wide,
                            p.Code);
                    }
                }
                // The first argument is fixed at "1" and the second is PrintQty as text; for
                // example, PrintQty 3 sends ("1", "3").
                BaseTSCPrint.printlabel("1", PrintQty.ToString());
                // Ends the session, so the next TSCBarcodePrint call opens the port again from
                // scratch.
                BaseTSCPrint.closeport();
            }
            catch
            {
                // A bare throw keeps the original stack trace, so callers see the native or
                // marshalling exception unchanged.
                throw;
            }
        }

        /// <summary>
        /// Values are kept as strings to match BaseTSCPrint.setup and are not checked here. Only a
        /// null PrintSetup triggers the defaults; null fields inside a set PrintSetup are passed on
        /// as null.
        /// </summary>
        public class PrintSetup
        {
            private string _width;
            private string _height;
            private string _speed;
            private string _density;
            private string _sensor;
            private string _vertical;
            private string _pchar;
            public string Width
            {
                get { return _width; }
                set { _width = value; }
            }
            public string Height
            {
                get { return _height; }
                set { _height = value; }
            }
            public string Speed
            {
                get { return _speed; }
                set { _speed = value; }
            }
            public string Density
            {
                get { return _density; }
                set { _density = value; }
            }
            public string Sensor
            {
                get { return _sensor; }
                set { _sensor = value; }
            }
            public string Vertical
            {
                get { return _vertical; }
                set { _vertical = value; }
            }
            public string Pchar
            {
                get { return _pchar; }
                set { _pchar = value; }
            }
        }
        /// <summary>
        /// Text item for windowsfont. Unlike PrintCode, its position and style fields are ints that
        /// default to 0, matching that call's int parameters.
        /// </summary>
        public class PrintWord
        {
            private int _x = 0;
            private int _y = 0;
            private int _height = 0;
            private int _rotation = 0;
            private int _fontstype = 0;
            private int _fontunderline = 0;
            private string _facename;
            private string _content;
            private string _text;
            private string _key;
            public int X
            {
                get { return _x; }
                set { _x = value; }
            }
            public int Y
            {
                get { return _y; }
                set { _y = value; }
            }
            public int FontHeight
            {
                get { return _height; }
                set { _height = value; }
            }
            public int Rotation
            {
                get { return _rotation; }
                set { _rotation = value; }
            }
            public int FontStype
            {
                get { return _fontstype; }
                set { _fontstype = value; }
            }
            public int FontUnderLine
            {
                get { return _fontunderline; }
                set { _fontunderline = value; }
            }
            public string FaceName
            {
                get { return _facename; }
                set { _facename = value; }
            }
            public string Content
            {
                get { return _content; }
                set { _content = value; }
            }
            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }
            public string Key
            {
                get { return _key; }
                set { _key = value; }
            }
        }

        /// <summary>
        /// Barcode item for BaseTSCPrint.barcode. Every field is a string that starts null, so a
        /// field left unset is marshalled to the native call as a null pointer.
        /// </summary>
        public class PrintCode
        {
            private string _x;
            private string _y;
            private string _codetype;
            private string _height;
            private string _readable;
            private string _rotation;
            private string _narrow;
            private string _wide;
            private string _text;
            private string _code;
            public string X
            {
                get { return _x; }
                set { _x = value; }
            }
            public string Y
            {
                get { return _y; }
                set { _y = value; }
            }
            public string CodeType
            {
                get { return _codetype; }
                set { _codetype = value; }
            }
            public string Height
            {
                get { return _height; }
                set { _height = value; }
            }
            public string Readable
            {
                get { return _readable; }
                set { _readable = value; }
            }
            public string Rotation
            {
                get { return _rotation; }
                set { _rotation = value; }
            }
            public string Narrow
            {
                get { return _narrow; }
                set { _narrow = value; }
            }
            public string Wide
            {
                get { return _wide; }
                set { _wide = value; }
            }
            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }
            public string Code
            {
                get { return _code; }
                set { _code = value; }
            }

        }
    }

    /// <summary>
    /// Static P/Invoke bindings whose EntryPoint names match the method names. The DLL loads on the
    /// first call, and a missing DLL or export surfaces as an exception at that call. No CharSet is
    /// given, so strings are marshalled as ANSI.
    /// </summary>
    public class BaseTSCPrint
    {
        /// <summary>
        /// 打开端口
        /// </summary>
        /// <returns></returns>
        [DllImport(@"TSCLib.dll", EntryPoint = "openport")]
        public static extern int openport(string port);


        /// <summary>
        /// 关闭端口
        /// </summary>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "closeport")]
        public static extern int closeport();


        /// <summary>
        /// about
        /// </summary>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "about")]
        public static extern int about();


        /// <summary>
        /// 设置纸张尺寸
        /// </summary>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        /// <param name="speed">速度：范围2,3,4,5,6</param>
        /// <param name="density">密度 范围0~15</param>
        /// <param name="sensor">0代表贴纸，1代表卡纸</param>
        /// <param name="vertical">间隔距离</param>
        /// <param name="pchar"></param>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "setup")]
        public static extern int setup(string width, string height, string speed, string density, string sensor, string vertical, string pchar);

        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "clearbuffer")]
        public static extern int clearbuffer();

        /// <summary>
        /// 条码打印
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="codeType"></param>
        /// <param name="height"></param>
        /// <param name="readable"></param>
        /// <param name="rotation"></param>
        /// <param name="narrow"></param>
        /// <param name="wide"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "barcode")]
        public static extern int barcode(string x, string y, string codeType, string height, string readable, string rotation, string narrow, string wide, string code);

        /// <summary>
        /// 指定打印机字体打印
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="fontName"></param>
        /// <param name="rotation"></param>
        /// <param name="xmul"></param>
        /// <param name="ymul"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "printerfont")]
        public static extern int printerfont(string x, string y, string fontName, string rotation, string xmul, string ymul, string content);

        /// <summary>
        /// 指定windows字体打印
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="fontHeight"></param>
        /// <param name="rotation"></param>
        /// <param name="fontStyle"></param>
        /// <param name="fontUnderline"></param>
        /// <param name="faceName"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "windowsfont")]
        public static extern int windowsfont(int x, int y, int fontHeight, int rotation, int fontStyle, int fontUnderline, string faceName, string content);

        /// <summary>
        /// 指定打印机的命令执行
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "sendcommand")]
        public static extern int sendcommand(string command);

        /// <summary>
        /// 打印机下载图片
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "downloadpcx")]
        public static extern int downloadpcx(string a, string b);

        /// <summary>
        /// 打印指定页数
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "printlabel")]
        public static extern int printlabel(string a, string b);

        /// <summary>
        /// 让打印机换纸
        /// </summary>
        /// <returns></returns>
        [DllImport("TSCLib.dll", EntryPoint = "formfeed")]
        public static extern int formfeed();

        /// <summary>
        /// Binds the nobackfeed export, which takes no arguments; like every binding here, it
        /// returns the native int unchanged.
        /// </summary>
        [DllImport("TSCLib.dll", EntryPoint = "nobackfeed")]
        public static extern int nobackfeed();

    }
}
