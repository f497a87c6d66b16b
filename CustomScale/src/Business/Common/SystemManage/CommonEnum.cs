namespace CustomScale.Business.Common.SystemManage
{
    /// <summary>
    /// Codes the all-in-one line control (CustomTemplateCopy.AddWeighingRecord) writes into a batch's
    /// label record.
    /// </summary>
    public class CommonEnum
    {
        /// <summary>
        /// 标签作废状态
        /// </summary>
        public enum Nullity
        {
            不作废_实做 = 0
        }

        /// <summary>
        /// 条码的产生方式(操作员扫码枪自动生成条码为1)
        /// </summary>
        public enum BarcodeTypeOperate
        {
            扫码枪 = 1
        }
    }
}
