/*
 * Turns a barcode that is only a part number into the number of the bucket holding that part, or
 * returns 91 or 94 as error codes.
 */
using System;
using System.Data;
using System.Linq;
using UserAuthority.dbHelper;

namespace AutoScale.BLL
{
    public partial class B_MainForm
    {
        /// <summary>
        /// 只含原料编号的条码: 回传存放该原料的料桶号(料桶号中的数字, 写给 PLC 开桶);
        /// 91 原料条码不存在(无此原料或无料桶存放), 94 物料已停用
        /// </summary>
        public int IsValidBarcodeOnlyPartNo(string Barcode)
        {
            DB db = new DB();
            DataTable dt = db.ExecuteDataTable("select p.[ValidFlag],b.[BucketNo] from [t_Parts] p left join [t_Bucket] b on b.[PartNo]=p.[PartNo] where p.[PartNo]=@PartNo order by b.[BucketNo]",
                db.CreateParameter("@PartNo", Barcode));
            if (dt.Rows.Count == 0)
                return 91;
            if (!Convert.ToBoolean(dt.Rows[0]["ValidFlag"]))
                return 94;
            // The left join gives one row with a null BucketNo when the part exists but no bucket
            // holds it.
            if (dt.Rows[0]["BucketNo"] == DBNull.Value)
                return 91;
            // Keeps only the digits, so NO.07 gives 7. Rows are ordered by BucketNo, so when a
            // part sits in several buckets the first bucket in that order wins.
            return int.Parse(new string(dt.Rows[0]["BucketNo"].ToString().Where(char.IsDigit).ToArray()));
        }
    }
}
