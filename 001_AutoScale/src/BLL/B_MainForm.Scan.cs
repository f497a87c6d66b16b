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
            if (Barcode.Length != 22)
                return 92;
            int bucketNo;
            string tail = Barcode.Substring(20);
            if (!char.IsDigit(tail[0]) || !char.IsDigit(tail[1]) || !int.TryParse(tail, out bucketNo))
                return 93;
            DB db = new DB();
            object n = db.ExecuteScalar("select count(*) from [t_Bucket] where [BucketNo]=@BucketNo", db.CreateParameter("@BucketNo", "NO." + tail));
            return Convert.ToInt32(n) > 0 ? bucketNo : 94;
        }

        /// <summary>
        /// 记下扫入料桶的物料条码(桶号取条码末两位)与操作员
        /// </summary>
        public void AddBarcodeToBucket(MaterialBarcodeModel model)
        {
            DB db = new DB();
            db.ExecuteNonQuery("insert into [t_BucketBarcode]([Barcode],[BucketNo],[Operator],[ScanTime]) values(@Barcode,@BucketNo,@Operator,@ScanTime)",
                db.CreateParameter("@Barcode", model.Barcode), db.CreateParameter("@BucketNo", "NO." + model.Barcode.Substring(model.Barcode.Length - 2)),
                db.CreateParameter("@Operator", model.op1), db.CreateParameter("@ScanTime", DateTime.Now));
        }
    }
}
