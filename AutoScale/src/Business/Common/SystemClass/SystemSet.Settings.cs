/*
 * Loads the scale station's configuration from the application's appSettings into static
 * properties of SysteSetting, so every part of the program reads one shared copy. The static
 * constructor runs once, before the first access to any SysteSetting member, and reads the keys in
 * a fixed sequence. Text keys are copied as-is, most flag keys become true only for Y or y,
 * numeric keys are parsed as Int32, and two keys are split on '-' into parts. The setters are
 * public, so other code may overwrite a value after loading. lockClass supplies one shared object
 * for lock statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;

namespace AutoScale.Business.Common.SystemClass
{
    public static class lockClass
    {
        /// <summary>
        /// One static instance for the whole process, so every lock on it, from any class, excludes
        /// every other lock on the same object.
        /// </summary>
        public static Object lockres = new Object();
    }
    /// <summary>
    /// Holds only static state; instances carry nothing, and the values live as long as the
    /// process.
    /// </summary>
    public class SysteSetting
    {
        #region  系统参数设置
        private static string _ScanBarcodeCOM;
        /// <summary>
        /// 扫描枪口
        /// </summary>
        public static string ScanBarcodeCOM
        {
            get { return _ScanBarcodeCOM; }
            set { _ScanBarcodeCOM = value; }
        }

        private static string _LogPath;

        /// <summary>
        /// 日志存放位置
        /// </summary>
        public static string LogPath
        {
            get { return _LogPath; }
            set { _LogPath = value; }
        }

        private static string _WorkOrderCompletionPath;

        /// <summary>
        /// 工单完成位置
        /// </summary>
        public static string WorkOrderCompletionPath
        {
            get { return _WorkOrderCompletionPath; }
            set { _WorkOrderCompletionPath = value; }
        }

        private static bool _FoolProofing;

        /// <summary>
        /// 防呆存储
        /// </summary>
        public static bool FoolProofing
        {
            get { return _FoolProofing; }
            set { _FoolProofing = value; }
        }
        private static string _MachineType;

        /// <summary>
        /// 机种 (Pack2-包装 2体积)
        /// </summary>
        public static string MachineType
        {
            get { return _MachineType; }
            set { _MachineType = value; }
        }

        private static bool _PrintBarcode;

        /// <summary>
        /// 是否打印条码
        /// </summary>
        public static bool PrintBarcode
        {
            get { return _PrintBarcode; }
            set { _PrintBarcode = value; }
        }


        private static bool _ContinuousProduction;

        /// <summary>
        /// 是否连续生产(核对箱号)
        /// </summary>
        public static bool ContinuousProduction
        {
            get { return _ContinuousProduction; }
            set { _ContinuousProduction = value; }
        }

        private static Int32 _MachineID;

        /// <summary>
        /// 称ID
        /// </summary>
        public static int MachineID
        {
            get { return _MachineID; }
            set { _MachineID = value; }
        }

        private static bool _MESExist;

        /// <summary>
        /// 是否存在MES
        /// </summary>
        public static bool MESExist
        {
            get { return _MESExist; }
            set { _MESExist = value; }
        }

        private static string _BU_Code;

        /// <summary>
        /// BU编号
        /// </summary>
        public static string BU_Code
        {
            get { return _BU_Code; }
            set { _BU_Code = value; }
        }

        private static bool _CreateBarcode;

        /// <summary>
        /// 按照自定义标签创建条码
        /// </summary>
        public static bool CreateBarcode
        {
            get { return _CreateBarcode; }
            set { _CreateBarcode = value; }
        }

        private static string _FactoryCode;

        /// <summary>
        /// 工厂代码
        /// </summary>
        public static string FactoryCode
        {
            get { return _FactoryCode; }
            set { _FactoryCode = value; }
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so this 0 is replaced
        /// once OnLineManualScaleType is read; it stays 0 only if loading stops before that key.
        /// </summary>
        private static int _OnLineManualScaleType = 0;
        /// <summary>
        /// 称类型
        /// </summary>
        public static int OnLineManualScaleType
        {
            get { return _OnLineManualScaleType; }
            set { _OnLineManualScaleType = value; }
        }

        private static int _BucketLowGaugeValue;

        /// <summary>
        /// 小桶低于这个值，予以防压桶
        /// </summary>
        public static int BucketLowGaugeValue
        {
            get { return _BucketLowGaugeValue; }
            set { _BucketLowGaugeValue = value; }
        }

        /// <summary>
        /// 功能类型     0 正常 1 改进  2 更改读取重量地址  10 自己测试
        /// </summary>
        private static int _FunctionType;

        /// <summary>
        /// 功能类型     0 正常 1 改进  2 更改读取重量地址  10 自己测试
        /// </summary>
        public static int FunctionType
        {
            get { return _FunctionType; }
            set { _FunctionType = value; }
        }
        /// <summary>
        /// 通讯类型
        /// </summary>
        private static int _CommType;
        public static int CommType
        {
            get { return _CommType; }
            set { _CommType = value; }
        }
        /// <summary>
        /// 秤数量
        /// </summary>
        private static int _ScaleNum;
        public static int ScaleNum
        {
            get { return _ScaleNum; }
            set { _ScaleNum = value; }
        }
        private static int _Scale2Num;
        public static int Scale2Num
        {
            get { return _Scale2Num; }
            set { _Scale2Num = value; }
        }
        /// <summary>
        /// 机器数量
        /// </summary>
        private static int _MachineNum;
        public static int MachineNum
        {
            get { return _MachineNum; }
            set { _MachineNum = value; }
        }
        private static bool _Drop;

        /// <summary>
        /// 是否要存在掉落库
        /// </summary>
        public static bool Drop
        {
            get { return _Drop; }
            set { _Drop = value; }
        }

        private static string _EmptyBucketCheckScaleMode;

        public static string EmptyBucketCheckScaleMode
        {
            get { return _EmptyBucketCheckScaleMode; }
            set { _EmptyBucketCheckScaleMode = value; }
        }


        private static int _CompletedBarcodeExDateAddDays;

        public static int CompletedBarcodeExDateAddDays
        {
            get { return _CompletedBarcodeExDateAddDays; }
            set { _CompletedBarcodeExDateAddDays = value; }
        }

        /// <summary>
        /// 是否自动自检
        /// </summary>
        private static bool _IsAutoCheckScale;

        public static bool IsAutoCheckScale
        {
            get { return _IsAutoCheckScale; }
            set { _IsAutoCheckScale = value; }
        }

        /// <summary>
        /// Filled from the second '-' part of AutoCheckScaleParam and stays 0 when that key is
        /// absent.
        /// </summary>
        private static decimal _AutoCheckScaleTolerance;

        /// <summary>
        /// 自动自检允许的公差值
        /// </summary>
        public static decimal AutoCheckScaleTolerance
        {
            get { return _AutoCheckScaleTolerance; }
            set { _AutoCheckScaleTolerance = value; }
        }

        /// <summary>
        /// Set from ManualScaleConfig: true only when its first '-' part is exactly "1", otherwise
        /// false.
        /// </summary>
        private static bool _MSBucket;

        public static bool MSBucket
        {
            get { return _MSBucket; }
            set { _MSBucket = value; }
        }

        private static bool _LastScaleNoCheck;

        /// <summary>
        /// 前一机组最后一秤不检测
        /// </summary>
        public static bool LastScaleNoCheck
        {
            get { return _LastScaleNoCheck; }
            set { _LastScaleNoCheck = value; }
        }

        private static int _EachScaleBucketNum;

        /// <summary>
        /// 每一秤接小桶的数量
        /// </summary>
        public static int EachScaleBucketNum
        {
            get { return _EachScaleBucketNum; }
            set { _EachScaleBucketNum = value; }
        }

        private static bool _SmartMode;

        /// <summary>
        /// 是否智能模式
        /// </summary>
        public static bool SmartMode
        {
            get { return _SmartMode; }
            set { _SmartMode = value; }
        }

        private static bool _BeltValve;
        public static bool BeltValve
        {
            get { return _BeltValve; }
            set { _BeltValve = value; }
        }



        #endregion

        /// <summary>
        /// Runs once, on first use of the class. Each key is read in turn; any missing key
        /// (null.ToString()) or bad number throws. The catch below writes it to the error log, so
        /// later settings that keep their default of null, 0 or false are not left unexplained.
        /// </summary>
        static SysteSetting()
        {
            try
            {
                ScanBarcodeCOM = ConfigurationManager.AppSettings["ScanBarcodeCOM"].ToString();
                LogPath = ConfigurationManager.AppSettings["LogPath"].ToString();
                WorkOrderCompletionPath = ConfigurationManager.AppSettings["WorkOrderCompletionPath"].ToString();
                MachineType = ConfigurationManager.AppSettings["MachineType"].ToString();
                // ToUpper makes the match case-insensitive, so "Y" and "y" give true, while "N",
                // "YES" or an empty value give false; only a missing key throws.
                FoolProofing = (ConfigurationManager.AppSettings["FoolProofing"].ToString().ToUpper() == "Y") ? true : false;
                PrintBarcode = (ConfigurationManager.AppSettings["PrintBarcode"].ToString().ToUpper() == "Y") ? true : false;
                ContinuousProduction = (ConfigurationManager.AppSettings["ContinuousProduction"].ToString().ToUpper() == "Y") ? true : false;
                MESExist = (ConfigurationManager.AppSettings["MESExist"].ToString().ToUpper() == "Y") ? true : false;
                // Int32.Parse throws on text such as "12a" or a number outside Int32 range, which
                // stops loading at this key.
                MachineID = Int32.Parse(ConfigurationManager.AppSettings["MachineID"].ToString());
                BucketLowGaugeValue = Int32.Parse(ConfigurationManager.AppSettings["BucketLowGaugeValue"].ToString());
                BU_Code = ConfigurationManager.AppSettings["BU_Code"].ToString();
                CreateBarcode = (ConfigurationManager.AppSettings["CreateBarcode"].ToString().ToUpper() == "Y") ? true : false;
                FactoryCode = ConfigurationManager.AppSettings["FactoryCode"].ToString();
                // Behaves like Int32.Parse here, because ToString() has already thrown if the key
                // is missing.
                OnLineManualScaleType = Convert.ToInt32(ConfigurationManager.AppSettings["OnLineManualScaleType"].ToString());


                // Any integer is accepted; nothing here limits it to the values listed on
                // FunctionType.
                FunctionType = Int32.Parse(ConfigurationManager.AppSettings["FunctionType"].ToString());

                CommType = Int32.Parse(ConfigurationManager.AppSettings["CommType"].ToString());

                ScaleNum = Int32.Parse(ConfigurationManager.AppSettings["ScaleNum"].ToString());

                Scale2Num = Int32.Parse(ConfigurationManager.AppSettings["Scale2Num"].ToString());

                MachineNum = Int32.Parse(ConfigurationManager.AppSettings["MachineNum"].ToString());

                Drop = (ConfigurationManager.AppSettings["Drop"].ToString().ToUpper() == "Y") ? true : false;

                EmptyBucketCheckScaleMode = ConfigurationManager.AppSettings["EmptyBucketCheckScaleMode"].ToString();

                // The null check guards only absence: a missing key gives 3 and "7" gives 7, while
                // a present but non-numeric value still throws.
                CompletedBarcodeExDateAddDays = ConfigurationManager.AppSettings["CompletedBarcodeExDateAddDays"] == null ? 3 : Int32.Parse(ConfigurationManager.AppSettings["CompletedBarcodeExDateAddDays"].ToString());


                // lst is reused for both '-'-split settings below.
                List<string> lst;
                // An absent key leaves IsAutoCheckScale false and AutoCheckScaleTolerance 0.
                if (ConfigurationManager.AppSettings["AutoCheckScaleParam"] != null)
                {
                    string str = ConfigurationManager.AppSettings["AutoCheckScaleParam"].ToString();
                    // For example, "Y-0.5" splits into ["Y", "0.5"], giving IsAutoCheckScale true
                    // and a tolerance of 0.5. A value with no '-' has no lst[1], so the index
                    // throws and the outer catch ends loading here.
                    lst = str.Split('-').ToList();
                    // This compare is exact and case-sensitive: "y-0.5" gives false, unlike the
                    // ToUpper-based flags.
                    IsAutoCheckScale = lst[0] == "Y" ? true : false;
                    // Convert.ToDecimal uses the current culture, so the decimal separator in the
                    // setting must match the machine's regional settings.
                    AutoCheckScaleTolerance = Convert.ToDecimal(lst[1]);
                }


                if (ConfigurationManager.AppSettings["ManualScaleConfig"] != null)
                {
                    // This inner catch discards any error, so a bad ManualScaleConfig leaves
                    // MSBucket false and loading carries on with the keys that follow.
                    try
                    {
                        string str = ConfigurationManager.AppSettings["ManualScaleConfig"];
                        // The value is split on '-': for example, "1-5" gives MSBucket true, while
                        // "0" or "2-5" gives false.
                        lst = str.Split('-').ToList();
                        if (lst.Count > 0)
                        {
                            MSBucket = lst[0] == "1" ? true : false;
                        }
                    }
                    catch
                    {

                    }
                }
                

                // These three keys have no null guard, so each must exist. They come after the
                // optional keys, so a failure above leaves all three false.
                LastScaleNoCheck = (ConfigurationManager.AppSettings["LastScaleNoCheck"].ToString().ToUpper() == "Y") ? true : false;

                SmartMode = (ConfigurationManager.AppSettings["SmartMode"].ToString().ToUpper() == "Y") ? true : false;

                BeltValve = (ConfigurationManager.AppSettings["BeltValve"].ToString().ToUpper() == "Y") ? true : false;

                // Read last, so it keeps 0 whenever any earlier key stops the constructor.
                EachScaleBucketNum = Int32.Parse(ConfigurationManager.AppSettings["EachScaleBucketNum"].ToString());
            }
            catch (Exception ex)
            {
                // Because nothing escapes the static constructor, the class still initialises, and
                // later accesses do not throw TypeInitializationException; they see whatever
                // values were set before the failure.
                global::Common.Log.GetIns().WriteErrorLog(ex);
                return;
            }
        }
    }
}
