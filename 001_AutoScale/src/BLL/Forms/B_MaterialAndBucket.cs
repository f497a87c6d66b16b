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

        /// <summary>
        /// 一机台各料桶装的物料: 表0 列 BucketNo("NO.01"...), PartNo
        /// </summary>
        public DataSet GetMaterialBuckets(int MachineID)
        {
            DB db = new DB();
            DataSet ds = new DataSet();
            ds.Tables.Add(db.ExecuteDataTable("select [BucketNo],[PartNo] from [t_Bucket] where [MachineID]=@MachineID order by [BucketNo]", db.CreateParameter("@MachineID", MachineID.ToString())));
            return ds;
        }
    }
}
