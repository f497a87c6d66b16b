/*
 * Validates the 22-character barcodes scanned when a bucket is opened and records each scan in
 * t_BucketBarcode. The metering-line path and the manual-scale path both end in one static insert.
 * That insert builds the bucket number from a prefix plus the barcode's last two characters.
 */
using System;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL
{
    /// <summary>
    /// 主界面: 料桶开桶时扫描的物料条码(22 码, 末两位为桶号)
    /// </summary>
    public partial class B_MainForm
    {
        /// <summary>
        /// 检查物料条码: 合格时回桶号(1..), 长度不是 22 码回 92, 末两位不是数字回 93, 该桶(NO.xx)不存在回 94
        /// </summary>
        public int IsValidBarcode(string Barcode)
        {
            // Length is checked first, so a code of the wrong length gets 92 even when its tail is
            // valid.
            if (Barcode.Length != 22)
                return 92;
            int bucketNo;
            string tail = Barcode.Substring(20);
            // The IsDigit checks turn away tails such as " 5" or "+5", which int.TryParse alone
            // would accept. For example, tail 07 passes and returns 7.
            if (!char.IsDigit(tail[0]) || !char.IsDigit(tail[1]) || !int.TryParse(tail, out bucketNo))
                return 93;
            DB db = new DB();
            // The bucket is looked up by the tail text, so 07 matches NO.07 and not NO.7.
            object n = db.ExecuteScalar("select count(*) from [t_Bucket] where [BucketNo]=@BucketNo", db.CreateParameter("@BucketNo", "NO." + tail));
            return Convert.ToInt32(n) > 0 ? bucketNo : 94;
        }

        /// <summary>
        /// 记下扫入料桶的物料条码(桶号取条码末两位)与操作员
        /// </summary>
        public void AddBarcodeToBucket(MaterialBarcodeModel model)
        {
            // Scans from the metering line go to NO.xx buckets, with the model's op1 recorded as
            // operator.
            AddBarcodeToBucket(model.Barcode, "NO.", model.op1);
        }

        /// <summary>
        /// 条码记入料桶 BucketPrefix + 条码末两位(如 NO.01), 扫描时间为现在
        /// </summary>
        static void AddBarcodeToBucket(string Barcode, string BucketPrefix, string Operator)
        {
            DB db = new DB();
            // The barcode needs at least two characters, otherwise Substring throws. The scan time
            // is the local clock at the moment of the insert.
            db.ExecuteNonQuery("insert into [t_BucketBarcode]([Barcode],[BucketNo],[Operator],[ScanTime]) values(@Barcode,@BucketNo,@Operator,@ScanTime)",
                db.CreateParameter("@Barcode", Barcode), db.CreateParameter("@BucketNo", BucketPrefix + Barcode.Substring(Barcode.Length - 2)),
                db.CreateParameter("@Operator", Operator), db.CreateParameter("@ScanTime", DateTime.Now));
        }
    }
}
