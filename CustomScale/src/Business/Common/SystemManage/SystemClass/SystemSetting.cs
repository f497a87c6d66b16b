/*
 * Holds the system settings as plain get/set properties over private fields. No setter validates,
 * converts or raises change notices, and nothing here loads or saves values. Until assigned, ints
 * are zero, bools are false and strings are null.
 */
namespace CustomScale.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public partial class SystemSetting
    {
        #region 属性
        /// <summary>
        /// ScaleNum, Scale2Num and EachScaleBucketNum are stored independently. No setter checks
        /// one against another or rejects zero or negative counts.
        /// </summary>
        private int scaleNum; /// <summary>
        /// 称台数
        /// </summary>
        public int ScaleNum
        {
            get { return scaleNum; }
            set { scaleNum = value; }
        }

        private int scale2Num;/// <summary>
        /// 2次称重台数
        /// </summary>
        public int Scale2Num
        {
            get { return scale2Num; }
            set { scale2Num = value; }
        }

        private int eachScaleBucketNum;/// <summary>
        /// 每台称斗数
        /// </summary>
        public int EachScaleBucketNum
        {
            get { return eachScaleBucketNum; }
            set { eachScaleBucketNum = value; }
        }

        /// <summary>
        /// One int is stored as given. Nothing here tells apart the two places the doc comment
        /// mentions, so the caller chooses which ID to assign.
        /// </summary>
        private int machineID;/// <summary>
        /// 设备ID.2个地方此ID码是不一样的
        /// </summary>
        public int MachineID
        {
            get { return machineID; }
            set { machineID = value; }
        }

        private bool mesExist;/// <summary>
        /// 是否存在MES系统
        /// </summary>
        public bool MESExist
        {
            get { return mesExist; }
            set { mesExist = value; }
        }

        private string buCode;/// <summary>
        /// BU
        /// </summary>
        public string BU_Code
        {
            get { return buCode; }
            set { buCode = value; }
        }

        private bool continuousProduction;/// <summary>
        /// 开启连续生产功能
        /// </summary>
        public bool ContinuousProduction
        {
            get { return continuousProduction; }
            set { continuousProduction = value; }
        }

        private bool printBarcode;/// <summary>
        /// 是否启用打印条码
        /// </summary>
        public bool PrintBarcode
        {
            get { return printBarcode; }
            set { printBarcode = value; }
        }

        private bool foolProofing;/// <summary>
        /// 是否启用扫描条码
        /// </summary>
        public bool FoolProofing
        {
            get { return foolProofing; }
            set { foolProofing = value; }
        }

        private bool createBarcode;/// <summary>
        /// 是否需要产生称重条码:
        /// </summary>
        public bool CreateBarcode
        {
            get { return createBarcode; }
            set { createBarcode = value; }
        }

        /// <summary>
        /// The port name is kept as a raw string and not checked against the ports on the machine.
        /// </summary>
        private string scanBarcodeCOM;/// <summary>
        /// 到筒单编码读卡器COM口
        /// </summary>
        public string ScanBarcodeCOM
        {
            get { return scanBarcodeCOM; }
            set { scanBarcodeCOM = value; }
        }

        private int bucketLowGaugeValue;/// <summary>
        /// 空斗重量设定值
        /// </summary>
        public int BucketLowGaugeValue
        {
            get { return bucketLowGaugeValue; }
            set { bucketLowGaugeValue = value; }
        }

        private string operatorID;/// <summary>
        /// 操作员
        /// </summary>
        public string OperatorID
        {
            get { return operatorID; }
            set { operatorID = value; }
        }

        /// <summary>
        /// The setter takes any int. Values outside the four codes listed in the doc comment are
        /// stored without complaint, so readers must handle them.
        /// </summary>
        private int commType;/// <summary>
        /// 当前通讯方式:0：S7,1：OPC，2：WellPLC,3：FXPLC
        /// </summary>
        public int CommType
        {
            get { return commType; }
            set { commType = value; }
        }
        #endregion

    }
}
