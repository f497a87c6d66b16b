/*
 * Looks up the stock quantity held in one bucket.
 */
using System;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Manual
{
    /// <summary>
    /// 手动/自动秤站的料桶库存(表 t_Bucket, kg)
    /// </summary>
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 料桶 BucketNo 的库存(kg), 无此料桶为 0
        /// </summary>
        public decimal GetMaterialStock(string BucketNo)
        {
            DB db = new DB();
            object qty = db.ExecuteScalar("select [Qty] from [t_Bucket] where [BucketNo]=@BucketNo", db.CreateParameter("@BucketNo", BucketNo));
            // A null result and a database NULL in Qty both read as 0, so an absent bucket and an
            // empty one return the same value.
            return qty == null || qty == DBNull.Value ? 0 : Convert.ToDecimal(qty);
        }
    }
}
