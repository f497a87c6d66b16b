namespace CustomScale.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// The settings the all-in-one line control (CustomTemplateCopy) reads beside the ones above: the
    /// label serial numbers of its weighing records (AddWeighingRecord) and the stock keeping
    /// (GetMaterialStock). Nothing sets them but that control, so they start at their defaults: no
    /// label-date shift, serial base 20000, stock keeping off.
    /// </summary>
    public partial class SystemSetting
    {
        /// <summary>标签日期换日间隔(小时)</summary>
        public int? SetIntervalValue { get; set; }

        /// <summary>设定的保留流水号基数(空: 20000)</summary>
        public string SetReserveSerialNo { get; set; }

        /// <summary>保留流水号</summary>
        public int ReserveSerialNo { get; set; }

        /// <summary>流水号所属的日(当月第几天)</summary>
        public int ReserveDateDays { get; set; }

        /// <summary>当日流水计数</summary>
        public int ReserveCount { get; set; }

        /// <summary>流水号起始规则</summary>
        public string ReserveTypeSignRuleDetail1 { get; set; }

        /// <summary>类型标记码</summary>
        public string ReserveTypeSignCodeDetail1 { get; set; }

        /// <summary>是否启用库存功能</summary>
        public bool UsingStoragefunction { get; set; }

        /// <summary>局域网IP</summary>
        public string LANIP { get; set; }

        /// <summary>库存查询间隔(秒)</summary>
        public int QueryMaterialStockInSeconds { get; set; }

        /// <summary>定时供料: 1 各机台期初库存, 2 结算库存</summary>
        public int TimerToFeed { get; set; }

        /// <summary>机台数</summary>
        public int MachineName { get; set; }
    }
}
