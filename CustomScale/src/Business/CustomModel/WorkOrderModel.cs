using System;
using System.Collections.Generic;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// 工单实体类
    /// </summary>
    public partial class WorkOrderModel : IDisposable
    {
        /// <summary>
        /// BU代码
        /// </summary>
        public string BU_Code { get; set; }

        /// <summary>
        /// 线号
        /// </summary>
        public string LineNo { get; set; }

        /// <summary>
        /// 工单号
        /// </summary>
        public string WorkOrderNo { get; set; }

        /// <summary>
        /// 大配方号
        /// </summary>
        public string FormulaNo { get; set; }

        /// <summary>
        /// 成品名
        /// </summary>
        public string ProductNo { get; set; }

        /// <summary>
        /// 工单批次
        /// </summary>
        public int Batch { get; set; }

        /// <summary>
        /// 当前批次
        /// </summary>
        public int CurrentBatch { get; set; }

        /// <summary>
        /// 起始批次
        /// </summary>
        public int StartBatch { get; set; }

        /// <summary>
        /// 完成批次（0表示当前批次未完成，大于0表示有批次完成）
        /// </summary>
        public int FinishBatch { get; set; }

        /// <summary>
        /// 所有批次是否称量完成
        /// </summary>
        public bool isComplete { get; set; }

        /// <summary>
        /// 是否跳过称重
        /// </summary>
        public bool IsJump { get; set; }

        /// <summary>
        /// 是否更新参数配方
        /// </summary>
        public bool isUpdateFormula { get; set; }

        /// <summary>
        /// 是否空桶纠正
        /// </summary>
        public bool IsFailureBarrel { get; set; }

        /// <summary>
        /// 工单状态
        /// </summary>
        public SystemEnum.WorkOrderMeasuring WorkOrderMeasuring { get; set; }

        /// <summary>
        /// 配方明细
        /// </summary>
        public List<FormulaDetailModel> listBucketFormulas { get; set; }

        /// <summary>
        /// Dispose only resets fields. IsJump and IsFailureBarrel are not touched and keep their
        /// last values.
        /// </summary>
        public void Dispose()
        {
            this.Batch = 0;
            this.BU_Code = "";
            this.CurrentBatch = 0;
            this.FinishBatch = 0;
            this.FormulaNo = "";
            // isComplete becomes false here, while WorkBatch resets its own isComplete to true, so
            // the two models disagree after a reset.
            this.isComplete = false;
            this.LineNo = "";
            // listBucketFormulas becomes null, not an empty list, so callers must check for null
            // before iterating a reset order.
            this.listBucketFormulas = null;
            this.ProductNo = "";
            this.StartBatch = 0;
            this.WorkOrderNo = "";
            this.isUpdateFormula = false;
            // The work order state goes back to IDEL, which marks a reset order as having no
            // weighing in progress.
            this.WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.IDEL;
        }


    }
}
