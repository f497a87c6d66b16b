using System;

namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// What the all-in-one line control (CustomTemplateCopy.AddWeighingRecord) writes into a batch's
    /// label record beside the fields above.
    /// </summary>
    public partial class WorkBatch
    {
        /// <summary>
        /// 批次创建时间(标签日期由此算起)
        /// </summary>
        public DateTime CreateTime { get { return _CreateTime; } set { _CreateTime = value; this.OnPropertyChanged("CreateTime"); } }
        private DateTime _CreateTime = DateTime.Now;

        /// <summary>
        /// BU代码
        /// </summary>
        public string BU_Code { get { return _BU_Code; } set { _BU_Code = value; this.OnPropertyChanged("BU_Code"); } }
        private string _BU_Code = "";

        /// <summary>
        /// 是否跳批
        /// </summary>
        public bool IsJump { get { return _IsJump; } set { _IsJump = value; this.OnPropertyChanged("IsJump"); } }
        private bool _IsJump = false;

        /// <summary>
        /// 批次排序
        /// </summary>
        public int DenseRank { get { return _DenseRank; } set { _DenseRank = value; this.OnPropertyChanged("DenseRank"); } }
        private int _DenseRank = 0;
    }
}
