namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// Holds the read status of one controller address. The member names and their comments match
    /// FormulaSetCompleteModel even though this class is used for reads.
    /// </summary>
    public class GetDataCompleteModel
    {
        /// <summary>
        /// 配方项目名称
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// PLC对应地址
        /// </summary>
        public string IO_Address { get; set; }

        /// <summary>
        /// 写入数据完成标志
        /// </summary>
        public bool isSetComplete { get; set; }

        /// <summary>
        /// 写入PLC值
        /// </summary>
        public string DeviceValue { get; set; }
    }
}
