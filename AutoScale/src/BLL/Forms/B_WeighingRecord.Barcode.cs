namespace AutoScale.BLL.Forms
{
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 批次条码: 前缀加流水号(6 位); 流水号按 SerialKey 记在 t_BarcodeSerial(SerialHead 空), 每取一次加 1
        /// </summary>
        public string GetBarcode(string Prefix, string SerialKey)
        {
            return Prefix + NextSerial(SerialKey, "").ToString("000000");
        }
    }
}
