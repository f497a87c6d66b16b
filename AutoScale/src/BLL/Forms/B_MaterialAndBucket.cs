/*
 * Reads bucket data from t_Bucket and returns each result as table 0 of a new DataSet.
 */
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
        /// 一机台各料桶装的物料与其料桶参数: 表0 列 BucketNo("NO.01"...), PartNo, t_MachineVATParameters 同通道的各列
        /// (马达、速度、角度、时间、惯量), IntelligentFlag("False", 没有表存它)
        /// </summary>
        public DataSet GetMaterialBuckets(int MachineID)
        {
            DB db = new DB();
            DataSet ds = new DataSet();
            // The left join keeps buckets without a matching ChannelNo, with their parameter
            // columns null. MachineID is passed as text. IntelligentFlag is a constant for every
            // row.
            ds.Tables.Add(db.ExecuteDataTable("select b.[BucketNo],b.[PartNo],v.*,'False' as [IntelligentFlag] from [t_Bucket] b left join [t_MachineVATParameters] v on v.[ChannelNo]=b.[BucketNo] "
                + "where b.[MachineID]=@MachineID order by b.[BucketNo]", db.CreateParameter("@MachineID", MachineID.ToString())));
            return ds;
        }
    }
}
