/*
 * Lists bucket stock for the adjustment screen and applies adjustments. Stock is held in kg in
 * t_Bucket and shown in g. Each adjustment first changes the bucket's Qty and then writes a log
 * row, one pair per list item, in list order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 料桶库存调整(表 t_Bucket 存量以 kg 存; 调整记录 t_BucketStockAdjust)
    /// </summary>
    public class B_BucketStockAdjust
    {
        /// <summary>
        /// 各料桶的物料与存量: BucketNo, PartNo, Qty(当前存量, g), Qty2(调整后存量, 初值同 Qty)
        /// </summary>
        public DataTable GetBucketStock()
        {
            // Qty2 starts equal to Qty, so 1.25 kg reads 1250 in both.
            return new DB().ExecuteDataTable("select [BucketNo],[PartNo],[Qty]*1000 as [Qty],[Qty]*1000 as [Qty2] from [t_Bucket] order by [BucketNo]");
        }

        /// <summary>
        /// 逐笔调整料桶存量(Qty 为 kg, AdjustFlag -1 减少 1 增加)并记下调整记录
        /// </summary>
        public void SaveBucketStockAdjustment(List<BucketStockAdjustmentModel> list)
        {
            DB db = new DB();
            foreach (BucketStockAdjustmentModel m in list)
            {
                // The signed change is Qty times AdjustFlag, so 0.5 with -1 takes 0.5 kg off. An
                // unknown BucketNo updates nothing, yet the log row below is still written.
                db.ExecuteNonQuery("update [t_Bucket] set [Qty]=[Qty]+@Qty where [BucketNo]=@BucketNo",
                    db.CreateParameter("@Qty", m.Qty * m.AdjustFlag), db.CreateParameter("@BucketNo", m.BucketNo));
                // The log stores the unsigned Qty together with its flag, so the direction comes
                // from AdjustFlag. The operator is the logged-in user.
                db.ExecuteNonQuery("insert into [t_BucketStockAdjust]([BucketNo],[PartNo],[Qty],[AdjustFlag],[Operator],[AdjustTime]) values(@BucketNo,@PartNo,@Qty,@AdjustFlag,@Operator,@AdjustTime)",
                    db.CreateParameter("@BucketNo", m.BucketNo), db.CreateParameter("@PartNo", m.MaterialNo), db.CreateParameter("@Qty", m.Qty),
                    db.CreateParameter("@AdjustFlag", m.AdjustFlag), db.CreateParameter("@Operator", UserAuthority.Common.Mtd.UserName), db.CreateParameter("@AdjustTime", DateTime.Now));
            }
        }
    }
}
