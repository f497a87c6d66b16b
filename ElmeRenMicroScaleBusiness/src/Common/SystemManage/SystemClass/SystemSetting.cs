namespace ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// Plain settings holder: every property stores and returns its value without validation,
    /// defaults or change notification.
    /// </summary>
    public class SystemSetting
    {
        #region 私有字段

        /// <summary>
        /// 秤台1数量
        /// </summary>
        private int scaleNum;

        /// <summary>
        /// 秤台2数量
        /// </summary>
        private int scale2Num;

        /// <summary>
        /// 机器人配置数
        /// </summary>
        private int machineNum;

        /// <summary>
        /// 机器人仓数
        /// </summary>
        private int eachScaleBucketNum;

        /// <summary>
        /// 机器人ID
        /// </summary>
        private int machineID;

        /// <summary>
        /// 批次表启用
        /// </summary>
        private bool mesExist;

        /// <summary>
        /// 事业部代码
        /// </summary>
        private string bu_Code;

        /// <summary>
        /// 连续生产
        /// </summary>
        private bool continuousProduction;

        /// <summary>
        /// 打印成功以后 标志性自动取消
        /// </summary>
        private bool printBarcode;

        /// <summary>
        /// 放错料经常防呆打印
        /// </summary> 
        private bool foolProofing;

        /// <summary>
        /// 成品码自动生成
        /// </summary>
        private bool createBarcode;

        /// <summary>
        /// 工厂代码
        /// </summary>
        private string factoryCode;

        /// <summary>
        /// 条码枪配置串口
        /// </summary>
        private string scanBarcodeCOM;

        /// <summary>
        /// 称台最小重量限值
        /// </summary>
        private int bucketLowGaugeValue;

        /// <summary>
        /// 操作员
        /// </summary>
        private string operatorID;

        /// <summary>
        /// 成品码过期时间在生产日期加几天
        /// </summary>
        private int completedBarcodeExDateAddDays;

        /// <summary>
        /// //更改为联线或非联线状态，修改为联线： 机器人料仓扣重  修改为手动：弹框需扣重量，重量为0，手动输入重量
        /// </summary>
        private string machineType;

        /// <summary>
        /// 机器人机型类型
        /// </summary>
        private int functionType;

        /// <summary>
        /// 是否需要下料，当时器检测到需要下料时下料完成后插入一条无重量的记录
        /// </summary>
        private bool drop;

        /// <summary>
        /// //补码程序
        /// </summary>
        private bool isAutoCheckScale;

        /// <summary>
        /// //自动补码 或手动补码公差
        /// </summary>
        private decimal autoCheckScaleTolerance;

        /// <summary>
        /// 自动称重模式 true：（忽略开晃关门信号） false：按开晃后再关门的信号
        /// </summary>
        private bool smartMode;

        /// <summary>
        /// 采用皮带阀门线路标识
        /// </summary>
        private bool beltValve;

        /// <summary>
        /// true是保护膜、false是真空棉
        /// </summary>
        private int onLineManualScaleType;

        /// <summary>
        /// true 是M秤
        /// </summary>
        private bool mSBucket;

        /// <summary>
        /// 第二台秤称最后一个零件也要读码
        /// </summary>  
        private bool lastScaleNoCheck;

        #endregion

        /// <summary>
        /// 秤台1数量
        /// </summary>
        public int ScaleNum
        {
            // Scale count for the first platform; negative or zero values are not rejected here.
            get { return this.scaleNum; }
            set { this.scaleNum = value; }
        }

        /// <summary>
        /// 秤台2数量
        /// </summary>
        public int Scale2Num
        {
            get { return this.scale2Num; }
            set { this.scale2Num = value; }
        }

        /// <summary>
        /// 机器人配置数
        /// </summary>
        public int MachineNum
        {
            get { return this.machineNum; }
            set { this.machineNum = value; }
        }

        /// <summary>
        /// 机器人仓数
        /// </summary>
        public int EachScaleBucketNum
        {
            get { return this.eachScaleBucketNum; }
            set { this.eachScaleBucketNum = value; }
        }

        /// <summary>
        /// 机器人ID
        /// </summary>
        public int MachineID
        {
            get { return this.machineID; }
            set { this.machineID = value; }
        }

        /// <summary>
        /// 批次表启用
        /// </summary>
        public bool MESExist
        {
            get { return this.mesExist; }
            set { this.mesExist = value; }
        }

        /// <summary>
        /// 事业部代码
        /// </summary>
        public string BU_Code
        {
            get { return this.bu_Code; }
            set { this.bu_Code = value; }
        }

        /// <summary>
        /// 连续生产
        /// </summary>
        public bool ContinuousProduction
        {
            get { return this.continuousProduction; }
            set { this.continuousProduction = value; }
        }

        /// <summary>
        /// 打印成功以后 标志性自动取消
        /// </summary>
        public bool PrintBarcode
        {
            get { return this.printBarcode; }
            set { this.printBarcode = value; }
        }

        /// <summary>
        /// 放错料经常防呆打印
        /// </summary> 
        public bool FoolProofing
        {
            get { return this.foolProofing; }
            set { this.foolProofing = value; }
        }

        /// <summary>
        /// 成品码自动生成
        /// </summary>
        public bool CreateBarcode
        {
            get { return this.createBarcode; }
            set { this.createBarcode = value; }
        }

        /// <summary>
        /// 工厂代码
        /// </summary>
        public string FactoryCode
        {
            get { return this.factoryCode; }
            set { this.factoryCode = value; }
        }

        /// <summary>
        /// 条码枪配置串口
        /// </summary>
        public string ScanBarcodeCOM
        {
            get { return this.scanBarcodeCOM; }
            set { this.scanBarcodeCOM = value; }
        }

        /// <summary>
        /// 称台最小重量限值
        /// </summary>
        public int BucketLowGaugeValue
        {
            get { return this.bucketLowGaugeValue; }
            set { this.bucketLowGaugeValue = value; }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorID
        {
            get { return this.operatorID; }
            set { this.operatorID = value; }
        }

        /// <summary>
        /// 成品码过期时间在生产日期加几天
        /// </summary>
        public int CompletedBarcodeExDateAddDays
        {
            get { return this.completedBarcodeExDateAddDays; }
            // Number of days added to the production date for the finished-code expiry; zero or
            // negative values are kept as given.
            set { this.completedBarcodeExDateAddDays = value; }
        }

        /// <summary>
        /// //更改为联线或非联线状态，修改为联线： 机器人料仓扣重  修改为手动：弹框需扣重量，重量为0，手动输入重量
        /// </summary>
        public string MachineType
        {
            get { return this.machineType; }
            set { this.machineType = value; }
        }

        /// <summary>
        /// 机器人机型类型
        /// </summary>
        public int FunctionType
        {
            get { return this.functionType; }
            set { this.functionType = value; }
        }

        /// <summary>
        /// 是否需要下料，当时器检测到需要下料时下料完成后插入一条无重量的记录
        /// </summary>
        public bool Drop
        {
            get { return this.drop; }
            set { this.drop = value; }
        }

        /// <summary>
        /// //补码程序
        /// </summary>
        public bool IsAutoCheckScale
        {
            get { return this.isAutoCheckScale; }
            set { this.isAutoCheckScale = value; }
        }

        /// <summary>
        /// /自动补码 或手动补码公差
        /// </summary>
        public decimal AutoCheckScaleTolerance
        {
            get { return this.autoCheckScaleTolerance; }
            // Tolerance stored as a decimal with no unit or range applied in this class.
            set { this.autoCheckScaleTolerance = value; }
        }

        /// <summary>
        /// 自动称重模式 true：（忽略开晃关门信号） false：按开晃后再关门的信号
        /// </summary>
        public bool SmartMode
        {
            get { return this.smartMode; }
            // True means weighing ignores the open and close door signal sequence; false means it
            // waits for that sequence.
            set { this.smartMode = value; }
        }

        /// <summary>
        /// 采用皮带阀门线路标识
        /// </summary>
        public bool BeltValve
        {
            get { return this.beltValve; }
            set { this.beltValve = value; }
        }

        /// <summary>
        /// true是保护膜、false是真空棉
        /// </summary>
        public int OnLineManualScaleType
        {
            // This is an int despite the true/false description, so values other than 0 and 1 can
            // be stored.
            get { return this.onLineManualScaleType; }
            set { this.onLineManualScaleType = value; }
        }

        /// <summary>
        /// true 是M秤
        /// </summary>
        public bool MSBucket
        {
            get { return this.mSBucket; }
            set { this.mSBucket = value; }
        }

        /// <summary>
        /// 第二台秤称最后一个零件也要读码
        /// </summary>
        public bool LastScaleNoCheck
        {
            get { return this.lastScaleNoCheck; }
            set { this.lastScaleNoCheck = value; }
        }
    }
}
