using System.Collections.Generic;

namespace CustomScale.Business.CustomModel
{
    public partial class WorkBatch
    {
        /// <summary>
        /// 桶外料(在线手工磅称量的原料): 批次进线时由工单抄来, 送手工磅时标记 Metering
        /// </summary>
        public List<AutoScale.Model.ManualPC.FormulaDetail> listOutBucketFormulas { get; set; }
    }
}
