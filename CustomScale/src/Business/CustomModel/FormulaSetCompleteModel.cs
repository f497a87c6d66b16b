namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// Holds one address write: the title, the controller address, the value written and whether
    /// the write finished. It has the same shape as GetDataCompleteModel.
    /// </summary>
    public class FormulaSetCompleteModel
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
