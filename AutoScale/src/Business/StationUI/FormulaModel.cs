/*
 * Holds one material line of a formula as shown and run on a weighing station: the work order and
 * formula it belongs to, the channel and material to feed, the target weight with its feed-advance
 * amounts, the allowed upper and lower deviation, the measured weight and its metering state. All
 * members are plain properties, and no logic ties their values together.
 */
namespace AutoScale.Business.StationUI
{
    using AutoScale.Model.ManualPC;
    public class FormulaModel
    {
        public string WorkOrderNo { get; set; }
        public string FormulaNo { get; set; }
        public string FormulaName { get; set; }
        public int Batch { get; set; }
        public int CurrentBatch { get; set; }
        public string ProductNo { get; set; }
        public short OrderState { get; set; }
        public bool IsJump { get; set; }
        public long Sort { get; set; }
        public long DenseRank { get; set; }
        public bool Flag { get; set; }
        public string ChannelNo { get; set; }
        public string MaterialNo { get; set; }
        public string MaterialName { get; set; }

        /// <summary>
        /// 配方秤通道选择顺序 0-5
        /// </summary>
        public int ChannelNo_Sort { get; set; }

        /// <summary>
        /// 重量设定值
        /// </summary>
        public decimal SetValue { get; set; }
        /// <summary>
        /// //2速给料提前量
        /// </summary>
        public decimal Speed2 { get; set; }
        /// <summary>
        /// //3速给料提前量
        /// </summary>
        public decimal Speed3 { get; set; }
        //寸动
        public decimal Inch { get; set; }
        //点动
        public decimal Drop { get; set; }
        /// <summary>
        /// 超差上限
        /// </summary>
        public decimal Overproof { get; set; }

        /// <summary>
        /// 实时重量(计量结果)
        /// </summary>
        public decimal WeighingValue { get; set; }

        #region 允许超差上偏差
        /// <summary>
        /// The backing field starts at 0m, so a row whose upper deviation was never assigned
        /// reports zero; a decimal cannot be null.
        /// </summary>
        private decimal _OverproofUp = 0m;
        /// <summary>
        /// 称量上偏差
        /// </summary>
        public decimal OverproofUp
        {
            get { return _OverproofUp; }
            set { _OverproofUp = value; }
        }
        #endregion

        #region 允许超差下偏差
        /// <summary>
        /// Like the upper deviation, this starts at 0m until a caller assigns it.
        /// </summary>
        private decimal _OverproofDown = 0m;
        /// <summary>
        /// 称量下偏差
        /// </summary>
        public decimal OverproofDown
        {
            get { return _OverproofDown; }
            set { _OverproofDown = value; }
        }
        #endregion

        #region 物料计量状态
        /// <summary>
        /// Each new row starts in the Waiting state until some caller sets another state.
        /// </summary>
        private MaterialMeteringStateEnum _MaterialMeteringState = MaterialMeteringStateEnum.Waiting;
        /// <summary>
        /// 计量状态
        /// </summary>
        public MaterialMeteringStateEnum MaterialMeteringState
        {
            get { return _MaterialMeteringState; }
            set { _MaterialMeteringState = value; }
        }
        #endregion

    }
}
