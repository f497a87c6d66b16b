using System;
using System.Data;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.BLL
{
    /// <summary>
    /// 主界面: 旧版机台与手动秤窗口的料桶
    /// </summary>
    public partial class B_MainForm
    {
        /// <summary>
        /// 各料桶的桶号、站号、物料、库存与下料方式(同 B_ManualScale.GetBucketsInfo)
        /// </summary>
        public DataTable GetBucketsInfo()
        {
            return new B_ManualScale().GetBucketsInfo();
        }

        /// <summary>
        /// 手动称重站料桶(MS.xx, 桶号取条码末两位)扫入的物料条码, 操作员为当前用户
        /// </summary>
        public void AddBarcodeToBucketForManualScale(string Barcode)
        {
            UserAuthority.dbHelper.DB db = new UserAuthority.dbHelper.DB();
            db.ExecuteNonQuery("insert into [t_BucketBarcode]([Barcode],[BucketNo],[Operator],[ScanTime]) values(@Barcode,@BucketNo,@Operator,@ScanTime)",
                db.CreateParameter("@Barcode", Barcode), db.CreateParameter("@BucketNo", "MS." + Barcode.Substring(Barcode.Length - 2)),
                db.CreateParameter("@Operator", UserAuthority.Common.Mtd.UserName), db.CreateParameter("@ScanTime", DateTime.Now));
        }
    }
}
