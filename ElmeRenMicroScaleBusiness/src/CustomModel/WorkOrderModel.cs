/*
 * Plain data holder for one work order on a production line: business unit and line codes, order,
 * formula and product numbers, batch counts, completion, jump and formula-change flags, a PLC
 * weighing state and formula detail lists. No property raises change notifications or checks its
 * value. Dispose releases nothing unmanaged; it clears the fields back to empty strings, zeros,
 * false, IDEL and null so the instance can be reused.
 */
using System;
using System.Collections.Generic;
using ElmeRen.MicroScale.Business.Common.SystemManage;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace ElmeRen.MicroScale.Business.CustomModel
{
    public class WorkOrderModel : IDisposable
    {
        /// <summary>
        /// 事业部
        /// </summary>
        private string _BU_Code;

        public string BU_Code
        {
            get { return _BU_Code; }
            set { _BU_Code = value; }
        }
        /// <summary>
        /// 线体代码
        /// </summary>
        private string _LineNo;

        public string LineNo
        {
            get { return _LineNo; }
            set { _LineNo = value; }
        }
        /// <summary>
        /// 工单号
        /// </summary>
        private string _WorkOrderNo;

        public string WorkOrderNo
        {
            get { return _WorkOrderNo; }
            set { _WorkOrderNo = value; }
        }
        /// <summary>
        /// 配方
        /// </summary>
        private string _FormulaNo;

        public string FormulaNo
        {
            get { return _FormulaNo; }
            set { _FormulaNo = value; }
        }
        /// <summary>
        /// 产品号
        /// </summary>
        private string _ProductNo;

        public string ProductNo
        {
            get { return _ProductNo; }
            set { _ProductNo = value; }
        }
        /// <summary>
        /// 批次
        /// </summary>
        private int _Batch;

        /// <summary>
        /// Batch, CurrentBatch, StartBatch and FinishBatch are independent ints. Nothing here keeps
        /// CurrentBatch between StartBatch and Batch or FinishBatch below Batch, so whoever sets
        /// them must keep them consistent.
        /// </summary>
        public int Batch
        {
            get { return _Batch; }
            set { _Batch = value; }
        }
        /// <summary>
        /// 当前批次
        /// </summary>
        private int _CurrentBatch;

        public int CurrentBatch
        {
            get { return _CurrentBatch; }
            set { _CurrentBatch = value; }
        }
        /// <summary>
        /// 起始批次
        /// </summary>
        private int _StartBatch;

        public int StartBatch
        {
            get { return _StartBatch; }
            set { _StartBatch = value; }
        }
        /// <summary>
        /// 完成批次
        /// </summary>
        private int _FinishBatch;

        public int FinishBatch
        {
            get { return _FinishBatch; }
            set { _FinishBatch = value; }
        }
        /// <summary>
        /// 工单是否完成
        /// </summary>
        private bool _isComplete;

        public bool isComplete
        {
            get { return _isComplete; }
            set { _isComplete = value; }
        }
        /// <summary>
        /// 是否跳批
        /// </summary>
        private bool _IsJump;

        /// <summary>
        /// Dispose does not reset this flag, so a reused instance keeps the old value until it is
        /// assigned again.
        /// </summary>
        public bool IsJump
        {
            get { return _IsJump; }
            set { _IsJump = value; }
        }
        private bool _isUpdateFormula;
        /// <summary>
        /// 是否更改配方
        /// </summary>
        public bool isUpdateFormula
        {
            get { return _isUpdateFormula; }
            set { _isUpdateFormula = value; }
        }
        /// <summary>
        /// 失效桶
        /// </summary>
    [NonSerialized]
        private bool _ISFailureBarrel;

        /// <summary>
        /// The backing field carries [NonSerialized], so formatter-based serialization skips it.
        /// The same holds for the WorkOrderMeasuring and listBucketFormulas backing fields below,
        /// while the other fields are included.
        /// </summary>
        public bool ISFailureBarrel
        {
            get { return _ISFailureBarrel; }
            set { _ISFailureBarrel = value; }
        }
        /// <summary>
        /// PLC称量状态
        /// </summary>
        [NonSerialized]
        private SystemEnum.WorkOrderMeasuring _WorkOrderMeasuring;

        public SystemEnum.WorkOrderMeasuring WorkOrderMeasuring
        {
            get { return _WorkOrderMeasuring; }
            set { _WorkOrderMeasuring = value; }
        }
        /// <summary>
        /// 配方明细
        /// </summary>
          [NonSerialized]
        private List<FormulaDetailModel> _listFormulas;

        /// <summary>
        /// Left null until assigned, and Dispose sets it back to null, so readers must check for
        /// null.
        /// </summary>
        public List<FormulaDetailModel> listBucketFormulas
        {
            get { return _listFormulas; }
            set { _listFormulas = value; }
        }
        /// <summary>
        /// 外购外配配方明细
        /// </summary>
        public List<FormulaDetailModel> listOutBucketFormulas = new List<FormulaDetailModel>();

        /// <summary>
        /// 清除工单占用资源
        /// </summary>
        public void Dispose()
        {
            // Unlike the WorkBatch reset, isComplete goes to false here and both formula lists go
            // to null rather than to empty lists. The out-bucket list starts as an empty list but
            // is null after Dispose until reassigned.
            Batch = 0;
            BU_Code = "";
            CurrentBatch = 0;
            FinishBatch = 0;
            FormulaNo = "";
            isComplete = false;
            LineNo = "";
            listBucketFormulas = null;
            ProductNo = "";
            StartBatch = 0;
            WorkOrderNo = "";
            isUpdateFormula = false;
            ISFailureBarrel = false;
            WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.IDEL;
            listOutBucketFormulas = null;
        }
    }
}
