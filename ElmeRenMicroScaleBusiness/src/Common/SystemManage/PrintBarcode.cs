/*
 * Describes one label print job and sends it to a printer through entry points of the TSCLib.dll
 * native library. PrintBarcode carries the printer name, copy count, an optional label setup and
 * lists of text, one-dimensional barcode and QR code entries. TSCBarcodePrint walks these in a
 * fixed order: open the port, apply the setup, clear the buffer, draw the text, draw either QR
 * codes or barcodes, print the copies and close the port. The nested types are plain string, int
 * and bool holders whose values pass to the library unchanged, and BaseTSCPrint declares the
 * extern native calls.
 */
namespace ElmeRen.MicroScale.Business.Common.SystemManage
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 打印模板
    /// </summary> 
    public class PrintBarcode
    {
        /// <summary>
        /// 台秤
        /// </summary>
        private string stationName;

        /// <summary>
        /// 打印机编号
        /// </summary>
        private string printName;

        /// <summary>
        /// 打印数量
        /// </summary>
        private int printQty;

        /// <summary>
        /// 打印机参数
        /// </summary>
        private PrintSetup printsetup;

        /// <summary>
        /// 打印文本列表
        /// </summary>
        private List<PrintWord> printwords;

        /// <summary>
        /// 条码列表
        /// </summary>
        private List<PrintCode> printcodes;

        /// <summary>
        /// 条码类型列表
        /// </summary>
        private List<PrintCodeType> printcodetypes;

        /// <summary>
        /// 2维条码列表
        /// </summary>
        private List<Print2DCode> print2dcodes;

        /// <summary>
        /// 2维条码类型列表
        /// </summary>
        private List<Print2DCodeType> print2dcodetypes;

        /// <summary>
        /// 台秤
        /// </summary>
        public string StationName
        {
            // StationName is stored with the template but TSCBarcodePrint never reads it, so
            // changing it alters no printed output.
            get
            {
                return this.stationName;
            }

            set
            {
                this.stationName = value;
            }
        }

        /// <summary>
        /// 打印机编号
         /// </summary>
        public string PrintName
        {
            // PrintName is the port argument handed to openport at the start of TSCBarcodePrint;
            // it is passed as-is, so a null or unknown name reaches the native library without any
            // check in this class.
            get
            {
                return this.printName;
            }

            set
            {
                this.printName = value;
            }
        }

        /// <summary>
        /// 打印数量
        /// </summary>
        public int PrintQty
        {
            // PrintQty becomes the second printlabel argument via ToString, while the first
            // argument is fixed at "1"; for example PrintQty 3 sends printlabel("1", "3"), and a
            // never-assigned value sends "0".
            get
            {
                return this.printQty;
            }

            set
            {
                this.printQty = value;
            }
        }

        /// <summary>
        /// 打印机参数
        /// </summary>
        public PrintSetup printSetup
        {
            // When printSetup is null, TSCBarcodePrint uses fixed setup strings instead; when it
            // is set, all seven of its strings are passed even if some are null, with no per-field
            // fallback.
            get
            {
                return this.printsetup;
            }

            set
            {
                this.printsetup = value;
            }
        }

        /// <summary>
        /// 打印文本列表
        /// </summary>
        public List<PrintWord> printWords
        {
            // Each PrintWord is drawn with windowsfont in list order; a null list skips text
            // drawing entirely, and an empty list loops zero times and draws nothing.
            get
            {
                return this.printwords;
            }

            set
            {
                this.printwords = value;
            }
        }

        /// <summary>
        /// 条码列表
        /// </summary>
        public List<PrintCode> printCodes
        {
            // printCodes is drawn only when print2DCodes is null or empty; if print2DCodes holds
            // at least one entry, every entry here is skipped for that print.
            get
            {
                return this.printcodes;
            }

            set
            {
                this.printcodes = value;
            }
        }

        /// <summary>
        /// 条码类型列表
        /// </summary>
        public List<PrintCodeType> printCodeTypes
        {
            // printCodeTypes travels with the template, but TSCBarcodePrint does not read it, so
            // its contents do not change what that method sends.
            get
            {
                return this.printcodetypes;
            }

            set
            {
                this.printcodetypes = value;
            }
        }

        /// <summary>
        /// 2维条码列表
        /// </summary>
        public List<Print2DCode> print2DCodes
        {
            // A non-empty print2DCodes list takes priority over printCodes, and each of its
            // entries becomes one raw QRCODE command string.
            get
            {
                return this.print2dcodes;
            }

            set
            {
                this.print2dcodes = value;
            }
        }

        /// <summary>
        /// 2维条码类型列表
        /// </summary>
        public List<Print2DCodeType> print2DCodeTypes
        {
            // print2DCodeTypes, like printCodeTypes, is carried with the template and is not read
            // by TSCBarcodePrint.
            get
            {
                return this.print2dcodetypes;
            }

            set
            {
                this.print2dcodetypes = value;
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        public void TSCBarcodePrint()
        {
            // The order matters: openport comes first so later calls go to the chosen printer,
            // clearbuffer runs after setup and before drawing so content left from an earlier job
            // is not merged into this label, and printlabel is issued only after every element is
            // drawn, followed by closeport. The int each native call returns is not inspected, so
            // only an exception interrupts the sequence.
            try
            {
                // 选择打印机
                BaseTSCPrint.openport(this.PrintName);

                //// 设置标签
                if (this.printSetup != null)
                {
                    // The printSetup fields map by position onto setup's width, height, speed,
                    // density, sensor, vertical and pchar parameters; all are strings, so their
                    // format is whatever the library accepts.
                    BaseTSCPrint.setup(
                    this.printSetup.Width,
                    this.printSetup.Height,
                    this.printSetup.Speed,
                    this.printSetup.Density,
                    this.printSetup.Sensor,
                    this.printSetup.Vertical,
                    this.printSetup.Pchar);
                }
                else
                {
                    // Used only when printSetup is null; by parameter position these fixed strings
                    // fill width, height, speed, density, sensor, vertical and pchar in that
                    // order.
                    BaseTSCPrint.setup("76", "38", "4", "8", "0", "3", "0");
                }

                //// clearbuffer
                BaseTSCPrint.clearbuffer();

                //// windows字体打印
                if (printWords != null)
                {
                    // Text entries are sent before any barcode or QR code, in list order, with one
                    // windowsfont call per entry.
                    foreach (PrintWord word in printWords)
                    {
                        // Content is the string printed, while Text and Key on PrintWord are not
                        // sent. The integer arguments go straight through, so rotation, style and
                        // underline must already be within the values listed on windowsfont's
                        // parameters.
                        BaseTSCPrint.windowsfont(word.X, word.Y, word.FontHeight, word.Rotation, word.FontStype, word.FontUnderLine, word.FaceName, word.Content);
                    }
                }

                //// 2维打印
                string command;

                // The else-if makes 2D and 1D codes exclusive for each print: with one QR entry
                // and three barcode entries only the QR code is drawn, and barcodes are drawn only
                // when print2DCodes is null or has zero items.
                if (print2DCodes != null && print2DCodes.Count > 0)
                {
                    // Each entry produces one raw printer command sent through sendcommand rather
                    // than through a dedicated library function.
                    foreach (Print2DCode code in print2DCodes)
                    {
                        command = string.Empty;
                        // Only X, Y, Height and Code vary, while L, A, 0, M2 and S3 are fixed. For
                        // X "10", Y "20", Height "5" and Code "ABC" the result is QRCODE
                        // 10,20,L,5,A,0,M2,S3,"ABC", because the doubled quotes in the verbatim
                        // string yield single double quotes around Code.
                        command = string.Format(@"QRCODE {0},{1},L,{2},A,0,M2,S3,""{3}""", code.X, code.Y, code.Height, code.Code);
                        // The command is sent as soon as it is built, so QR codes reach the buffer
                        // after all windowsfont text and in list order.
                        BaseTSCPrint.sendcommand(command);
                    }
                }
                else if (printCodes != null && printCodes.Count > 0)
                {
                    //// 条码打印
                    foreach (PrintCode code in printCodes)
                    {
                        // Arguments follow barcode's parameter order one-to-one from the PrintCode
                        // strings; Code is what gets encoded, and the entry's Text is not sent.
                        BaseTSCPrint.barcode(code.X, code.Y, code.CodeType, code.Height, code.Readable, code.Rotation, code.Narrow, code.Wide, code.Code);
                    }
                }

                //// 打印张数
                BaseTSCPrint.printlabel("1", this.PrintQty.ToString());

                //// 关闭打印机
                BaseTSCPrint.closeport();
            }
            catch
            {
                // The bare throw rethrows the caught exception unchanged, keeping its original
                // stack trace for the caller.
                throw;
            }
        }
        
        /// <summary>
        /// 打印机配置
        /// </summary>
        public class PrintSetup
        {
            /// <summary>
            /// 标签宽度
            /// </summary>
            private string width;

            /// <summary>
            /// 标签高度
            /// </summary>
            private string height;

            /// <summary>
            /// 打印速度
            /// </summary>
            private string speed;

            /// <summary>
            /// 打印浓度
            /// </summary>
            private string density;

            /// <summary>
            /// 传感器类型
            /// </summary>
            private string sensor;

            /// <summary>
            /// 打印方向
            /// </summary>
            private string vertical;

            /// <summary>
            /// 指定为GAP标签纸
            /// </summary>
            private string pchar;

            /// <summary>
            /// 标签宽度
            /// </summary>
            public string Width
            {
                // Width is passed unchanged as setup's first argument; nothing in this class
                // parses it, so the value stays a string from configuration to native call.
                get
                {
                    return this.width;
                }

                set
                {
                    this.width = value;
                }
            }

            /// <summary>
            /// 标签高度
            /// </summary>
            public string Height
            {
                // Height, and likewise Speed and Density below, go to setup as its second, third
                // and fourth arguments with no conversion.
                get
                {
                    return this.height;
                }

                set
                {
                    this.height = value;
                }
            }

            /// <summary>
            /// 打印速度
            /// </summary>
            public string Speed
            {
                get
                {
                    return this.speed;
                }

                set
                {
                    this.speed = value;
                }
            }

            /// <summary>
            /// 打印浓度
            /// </summary>
            public string Density
            {
                get
                {
                    return this.density;
                }

                set
                {
                    this.density = value;
                }
            }

            /// <summary>
            /// 传感器类型
            /// </summary>
            public string Sensor
            {
                // Sensor, Vertical and Pchar fill setup's fifth to seventh arguments in that
                // order; a null here is passed through rather than replaced by the fallback
                // strings.
                get
                {
                    return this.sensor;
                }

                set
                {
                    this.sensor = value;
                }
            }

            /// <summary>
            /// 打印方向
            /// </summary>
            public string Vertical
            {
                get
                {
                    return this.vertical;
                }

                set
                {
                    this.vertical = value;
                }
            }

            /// <summary>
            /// 指定为GAP标签纸
            /// </summary>
            public string Pchar
            {
                // Pchar is the last setup argument; the fallback call supplies its own value for
                // this slot only when the whole printSetup is null.
                get
                {
                    return this.pchar;
                }

                set
                {
                    this.pchar = value;
                }
            }
        }
        
        /// <summary>
        /// 文本类型
        /// </summary>
        public class PrintWord
        {
            /// <summary>
            /// X轴坐标
            /// </summary> 
            private int x;

            /// <summary>
            /// Y轴坐标
            /// </summary>
            private int y;

            /// <summary>
            /// 字体高度
            /// </summary>
            private int fontheight;

            /// <summary>
            /// 旋转
            /// </summary>
            private int rotation;

            /// <summary>
            /// 字体样式
            /// </summary>
            private int fontstyle;

            /// <summary>
            /// 下划线
            /// </summary>
            private int fontunderline;

            /// <summary>
            /// windows字体名
            /// </summary> 
            private string facename;

            /// <summary>
            /// 内容
            /// </summary>
            private string content;

            /// <summary>
            /// 模板文本
            /// </summary>
            private string text;

            /// <summary>
            /// 标签键
            /// </summary>
            private string key;

            /// <summary>
            /// X轴坐标
            /// </summary>
            public int X
            {
                // X and Y are ints handed straight to windowsfont as the position; no range check
                // against the label size happens in this class.
                get
                {
                    return this.x;
                }

                set
                {
                    this.x = value;
                }
            }

            /// <summary>
            /// Y轴坐标
            /// </summary>
            public int Y
            {
                get
                {
                    return this.y;
                }

                set
                {
                    this.y = value;
                }
            }

            /// <summary>
            /// 字体高度
            /// </summary>
            public int FontHeight
            {
                // FontHeight becomes windowsfont's third argument, passed as stored.
                get
                {
                    return this.fontheight;
                }

                set
                {
                    this.fontheight = value;
                }
            }

            /// <summary>
            /// 旋转
            /// </summary>
            public int Rotation
            {
                // Rotation feeds windowsfont's rotation parameter, whose documented values are 0,
                // 90, 180 and 270; other values are not rejected here.
                get
                {
                    return this.rotation;
                }

                set
                {
                    this.rotation = value;
                }
            }

            /// <summary>
            /// 字体样式
            /// </summary>
            public int FontStype
            {
                // FontStype reads and writes the fontstyle field and is passed as windowsfont's
                // fontStyle argument, documented there as 0 to 3.
                get
                {
                    return this.fontstyle;
                }

                set
                {
                    this.fontstyle = value;
                }
            }

            /// <summary>
            /// 下划线
            /// </summary>
            public int FontUnderLine
            {
                // FontUnderLine is passed as the underline flag, documented on windowsfont as 0 or
                // 1.
                get
                {
                    return this.fontunderline;
                }

                set
                {
                    this.fontunderline = value;
                }
            }

            /// <summary>
            /// windows字体名
            /// </summary>
            public string FaceName
            {
                // FaceName is sent as the Windows font name for the text; this class does not
                // check that the font exists.
                get
                {
                    return this.facename;
                }

                set
                {
                    this.facename = value;
                }
            }

            /// <summary>
            /// 内容
            /// </summary> 
            public string Content
            {
                // Content is the exact string printed for this entry, so it must already hold the
                // final text.
                get
                {
                    return this.content;
                }

                set
                {
                    this.content = value;
                }
            }

            /// <summary>
            /// 模板文本
            /// </summary>            
            public string Text
            {
                // Text is stored beside Content, but TSCBarcodePrint sends only Content, so a
                // value placed in Text alone does not appear on the label.
                get
                {
                    return this.text;
                }

                set
                {
                    this.text = value;
                }
            }

            /// <summary>
            /// 标签键
            /// </summary>            
            public string Key
            {
                // Key is kept with the entry and is not passed to the printer by TSCBarcodePrint.
                get
                {
                    return this.key;
                }

                set
                {
                    this.key = value;
                }
            }
        }
        
        /// <summary>
        /// 一维条码打印
        /// </summary>
        public class PrintCode
        {
            /// <summary>
            /// X轴坐标
            /// </summary>
            private string x;

            /// <summary>
            /// Y轴坐标
            /// </summary>
            private string y;

            /// <summary>
            /// 类型
            /// </summary>
            private string codetype;

            /// <summary>
            /// 高度
            /// </summary>
            private string height;

            /// <summary>
            /// 是否显示内容
            /// </summary>
            private string readable;

            /// <summary>
            /// 旋转
            /// </summary>
            private string rotation;

            /// <summary>
            /// 窄
            /// </summary>
            private string narrow;

            /// <summary>
            /// 宽
            /// </summary>
            private string wide;

            /// <summary>
            /// 条码模板内容
            /// </summary>
            private string text;

            /// <summary>
            /// 条码代码
            /// </summary>
            private string code;

            /// <summary>
            /// X轴坐标
            /// </summary>
            public string X
            {
                // Every PrintCode value is a string passed one-to-one to barcode, in the order X,
                // Y, CodeType, Height, Readable, Rotation, Narrow, Wide, Code.
                get
                {
                    return this.x;
                }

                set
                {
                    this.x = value;
                }
            }

            /// <summary>
            /// Y轴坐标
            /// </summary>
            public string Y
            {
                get
                {
                    return this.y;
                }

                set
                {
                    this.y = value;
                }
            }

            /// <summary>
            /// 类型
            /// </summary>
            public string CodeType
            {
                // CodeType is sent as barcode's codeType argument with no check in this class, so
                // the value must be one the library accepts.
                get
                {
                    return this.codetype;
                }

                set
                {
                    this.codetype = value;
                }
            }

            /// <summary>
            /// 高度
            /// </summary>
            public string Height
            {
                get
                {
                    return this.height;
                }

                set
                {
                    this.height = value;
                }
            }

            /// <summary>
            /// 是否显示内容
            /// </summary>
            public string Readable
            {
                // Readable is a string here, not a bool, and goes to barcode's readable argument
                // as stored.
                get
                {
                    return this.readable;
                }

                set
                {
                    this.readable = value;
                }
            }

            /// <summary>
            /// 旋转
            /// </summary>
            public string Rotation
            {
                get
                {
                    return this.rotation;
                }

                set
                {
                    this.rotation = value;
                }
            }

            /// <summary>
            /// 窄
            /// </summary>
            public string Narrow
            {
                // Narrow and Wide are passed as barcode's narrow and wide arguments, seventh and
                // eighth in order.
                get
                {
                    return this.narrow;
                }

                set
                {
                    this.narrow = value;
                }
            }

            /// <summary>
            /// 宽
            /// </summary>
            public string Wide
            {
                get
                {
                    return this.wide;
                }

                set
                {
                    this.wide = value;
                }
            }

            /// <summary>
            /// 条码模板内容
            /// </summary>
            public string Text
            {
                // Text is not passed to barcode; only Code is encoded into the printed barcode.
                get
                {
                    return this.text;
                }

                set
                {
                    this.text = value;
                }
            }

            /// <summary>
            /// 条码代码
            /// </summary>
            public string Code
            {
                // Code is the final barcode argument and the data actually encoded.
                get
                {
                    return this.code;
                }

                set
                {
                    this.code = value;
                }
            }
        }

        /// <summary>
        /// 一维条码配置
        /// </summary>
        public class PrintCodeType
        {
            /// <summary>
            /// 批次位置
            /// </summary>
            private int order;

            /// <summary>
            /// 是否生效
            /// </summary>
            private bool validflag;

            /// <summary>
            /// 是否打印 1打印，0文本
            /// </summary>
            private bool barcodeflag;

            /// <summary>
            /// 长度
            /// </summary>
            private int length;

            /// <summary>
            /// 识别符
            /// </summary>
            private string format;

            /// <summary>
            /// 类型
            /// </summary>
            private string type;

            /// <summary>
            /// 模板值
            /// </summary>
            private string text;

            /// <summary>
            /// 批次位置
            /// </summary>
            public int Order
            {
                // PrintCodeType entries are held in printCodeTypes, which TSCBarcodePrint does not
                // read, so Order, Length and the flags have no effect on a print made by that
                // method.
                get
                {
                    return this.order;
                }

                set
                {
                    this.order = value;
                }
            }

            /// <summary>
            /// 是否生效
            /// </summary>
            public bool ValidFlag
            {
                get
                {
                    return this.validflag;
                }

                set
                {
                    this.validflag = value;
                }
            }

            /// <summary>
            /// 是否打印 1打印，0文本
            /// </summary>
            public bool BarcodeFlag
            {
                // Although its comment speaks of 1 and 0, the property is a bool, so true and
                // false are its only states.
                get
                {
                    return this.barcodeflag;
                }

                set
                {
                    this.barcodeflag = value;
                }
            }

            /// <summary>
            /// 长度
            /// </summary>
            public int Length
            {
                // Length is an int with no bounds enforced here; zero or negative values are
                // stored as given.
                get
                {
                    return this.length;
                }

                set
                {
                    this.length = value;
                }
            }

            /// <summary>
            /// 识别符
            /// </summary>
            public string Format
            {
                get
                {
                    return this.format;
                }

                set
                {
                    this.format = value;
                }
            }

            /// <summary>
            /// 类型
            /// </summary>
            public string Type
            {
                get
                {
                    return this.type;
                }

                set
                {
                    this.type = value;
                }
            }

            /// <summary>
            /// 模板值
            /// </summary>
            public string Text
            {
                get
                {
                    return this.text;
                }

                set
                {
                    this.text = value;
                }
            }
        }

        /// <summary>
        /// 二维码
        /// </summary>
        public class Print2DCode
        {
            /// <summary>
            /// X轴坐标
            /// </summary>
            private string x;

            /// <summary>
            /// Y轴坐标
            /// </summary>
            private string y;

            /// <summary>
            /// 高度
            /// </summary>
            private string height;

            /// <summary>
            /// 条码代码
            /// </summary>
            private string code;

            /// <summary>
            /// X轴坐标
            /// </summary>
            public string X
            {
                // X and Y become the first two fields of the QRCODE command text, inserted through
                // string.Format without conversion.
                get
                {
                    return this.x;
                }

                set
                {
                    this.x = value;
                }
            }

            /// <summary>
            /// Y轴坐标
            /// </summary>
            public string Y
            {
                get
                {
                    return this.y;
                }

                set
                {
                    this.y = value;
                }
            }

            /// <summary>
            /// 高度
            /// </summary>
            public string Height
            {
                // Height becomes the fourth QRCODE field, directly after the fixed L.
                get
                {
                    return this.height;
                }

                set
                {
                    this.height = value;
                }
            }
            
            /// <summary>
            /// 条码代码
            /// </summary>
            public string Code
            {
                // Code is inserted between double quotes at the end of the QRCODE command.
                get
                {
                    return this.code;
                }

                set
                {
                    this.code = value;
                }
            }
        }

        /// <summary>
        /// 二维码配置
        /// </summary>
        public class Print2DCodeType
        {
            /// <summary>
            /// 批次位置
            /// </summary>
            private int order;

            /// <summary>
            /// 是否生效
            /// </summary>
            private bool validflag;

            /// <summary>
            /// 长度
            /// </summary>
            private int length;

            /// <summary>
            /// 识别符
            /// </summary>
            private string format;

            /// <summary>
            /// 类型
            /// </summary>
            private string type;

            /// <summary>
            /// 模板值
            /// </summary>
            private string text;

            /// <summary>
            /// 批次位置
            /// </summary>
            public int Order
            {
                // Print2DCodeType has the same members as PrintCodeType except BarcodeFlag; its
                // entries live in print2DCodeTypes, which TSCBarcodePrint does not read.
                get
                {
                    return this.order;
                }

                set
                {
                    this.order = value;
                }
            }

            /// <summary>
            /// 是否生效
            /// </summary>
            public bool ValidFlag
            {
                get
                {
                    return this.validflag;
                }

                set
                {
                    this.validflag = value;
                }
            }

            /// <summary>
            /// 长度
            /// </summary>
            public int Length
            {
                // Length is an int with no bounds enforced here, so any value is stored as given.
                get
                {
                    return this.length;
                }

                set
                {
                    this.length = value;
                }
            }

            /// <summary>
            /// 识别符
            /// </summary>
            public string Format
            {
                get
                {
                    return this.format;
                }

                set
                {
                    this.format = value;
                }
            }

            /// <summary>
            /// 类型
            /// </summary>
            public string Type
            {
                get
                {
                    return this.type;
                }

                set
                {
                    this.type = value;
                }
            }

            /// <summary>
            /// 模板值
            /// </summary>
            public string Text
            {
                get
                {
                    return this.text;
                }

                set
                {
                    this.text = value;
                }
            }
        }
    }

    /// <summary>
    /// TSC打印组件
    /// </summary>
    public class BaseTSCPrint
    {
        /// <summary>
        /// 打开打印机
        /// </summary>
        /// <param name="port">端口</param>
        /// <returns>成功true，失败False</returns>
        [DllImport("TSCLib.dll", EntryPoint = "openport")]
        public static extern int openport(string port);

        /// <summary>
        /// 关闭打印机
        /// </summary>
        /// <returns>成功true，失败False</returns>
        [DllImport("TSCLib.dll", EntryPoint = "closeport")]
        public static extern int closeport();

        /// <summary>
        /// 打印软件基本信息
        /// </summary>
        /// <returns>成功true，失败False</returns>
        [DllImport("TSCLib.dll", EntryPoint = "about")]
        public static extern int about();

        /// <summary>
        /// 打印机配置
        /// </summary>
        /// <param name="width">标签宽度</param>
        /// <param name="height">标签高度</param>
        /// <param name="speed">打印速度</param>
        /// <param name="density">打印浓度</param>
        /// <param name="sensor">传感器类型</param>
        /// <param name="vertical">打印方向</param>
        /// <param name="pchar">指定为GAP标签纸</param>
        /// <returns>成功true，失败False</returns>
        [DllImport("TSCLib.dll", EntryPoint = "setup")]
        public static extern int setup(string width, string height, string speed, string density, string sensor, string vertical, string pchar);

        /// <summary>
        /// 清空缓存（打印内容）
        /// </summary>
        /// <returns>成功true，失败False</returns>
        [DllImport("TSCLib.dll", EntryPoint = "clearbuffer")]
        public static extern int clearbuffer();

        /// <summary>
        /// 条码打印
        /// </summary>
        /// <param name="x">X轴坐标</param>
        /// <param name="y">Y轴坐标</param>
        /// <param name="codeType">类型</param>
        /// <param name="height">高度</param>
        /// <param name="readable">是否显示内容</param>
        /// <param name="rotation">旋转</param>
        /// <param name="narrow">窄</param>
        /// <param name="wide">宽</param>
        /// <param name="code">条码代码</param>
        /// <returns>成功1，失败小于0</returns>
        [DllImport("TSCLib.dll", EntryPoint = "barcode")]
        public static extern int barcode(string x, string y, string codeType, string height, string readable, string rotation, string narrow, string wide, string code);
        
        /// <summary>
        /// printerfont模式文本打印
        /// </summary>
        /// <param name="x">X轴坐标</param>
        /// <param name="y">Y轴坐标</param>
        /// <param name="fontName">字体名</param>
        /// <param name="rotation">旋转</param>
        /// <param name="xmul">X字体倍乘</param>
        /// <param name="ymul">Y字体倍乘</param>
        /// <param name="content">文本内容</param>
        /// <returns>成功1，失败小于0</returns>
        [DllImport("TSCLib.dll", EntryPoint = "printerfont")]
        public static extern int printerfont(string x, string y, string fontName, string rotation, string xmul, string ymul, string content);

        /// <summary>
        /// windowsfont模式文本打印
        /// </summary>
        /// <param name="x">X轴坐标</param>
        /// <param name="y">Y轴坐标</param>
        /// <param name="fontHeight">字体高度</param>
        /// <param name="rotation">旋转 0:0度 90:90度 180:180度 270:270度</param>
        /// <param name="fontStyle">字体样式 0：正常 1：粗体 2：斜体 3：粗斜体</param>
        /// <param name="fontUnderline">下划线 0：无 1：下划线</param>
        /// <param name="faceName">windows字体名</param>
        /// <param name="content">内容</param>
        /// <returns>成功1，失败小于0</returns>
        [DllImport("TSCLib.dll", EntryPoint = "windowsfont")]
        public static extern int windowsfont(int x, int y, int fontHeight, int rotation, int fontStyle, int fontUnderline, string faceName, string content);

        /// <summary>
        /// 命令发送
        /// </summary>
        /// <param name="command">命令内容</param>
        /// <returns>成功1，失败小于0</returns>
        [DllImport("TSCLib.dll", EntryPoint = "sendcommand")]
        public static extern int sendcommand(string command);

        /// <summary>
        /// 打印图片
        /// </summary>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <returns>成功1，失败小于0</returns>
        [DllImport("TSCLib.dll", EntryPoint = "downloadpcx")]
        public static extern int downloadpcx(string a, string b);

        /// <summary>
        /// 打印命令
        /// </summary>
        /// <param name="a">内容张数不变</param>
        /// <param name="b">张数</param>
        /// <returns>成功1，失败小于0</returns>
        [DllImport("TSCLib.dll", EntryPoint = "printlabel")]
        public static extern int printlabel(string a, string b);
        
        /// <summary>
        /// 送出一张标签打印命令
        /// </summary>
        /// <returns>成功1，失败小于0</returns>
        [DllImport("TSCLib.dll", EntryPoint = "formfeed")]
        public static extern int formfeed();

        /// <summary>
        /// 关闭回卷功能
        /// </summary>
        /// <returns>成功1，失败小于0</returns>
        [DllImport("TSCLib.dll", EntryPoint = "nobackfeed")]
        public static extern int nobackfeed();
    }
}
