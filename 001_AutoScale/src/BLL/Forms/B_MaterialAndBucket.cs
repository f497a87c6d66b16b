using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 物料与料桶
    /// </summary>
    public partial class B_MaterialAndBucket
    {
        /// <summary>
        /// 各料桶存量: 表0 列 BucketNo("NO.01"...), Qty
        /// </summary>
        public DataSet GetBucketsQty()
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(new DB().ExecuteDataTable("select [BucketNo],[Qty] from [t_Bucket] order by [BucketNo]"));
            return ds;
        }
    }
}
