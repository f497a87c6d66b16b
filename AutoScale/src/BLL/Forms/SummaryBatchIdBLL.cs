/*
 * Files the safe materials of one batch under a shared batch number. One row is inserted per
 * material, all with the same number, and that number is returned so later calls can reuse it.
 */
using System;
using System.Collections.Generic;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 安全物料的汇总批号(表 t_SafeMaterialRecord)
    /// </summary>
    public class SummaryBatchIdBLL
    {
        /// <summary>
        /// 把一批中标为安全物料的物料记在汇总批号下并返回该批号; 没有批号时以现在时刻编一个
        /// </summary>
        public string InsertSafeMaterial(string ProductModelNo, List<SafeMaterialModel> listSafeMaterials, string BatchNo)
        {
            // The generated number has 17 digits, from the year down to the millisecond, so two
            // calls without a BatchNo in the same millisecond get the same number.
            string batchNo = string.IsNullOrEmpty(BatchNo) ? DateTime.Now.ToString("yyyyMMddHHmmssfff") : BatchNo;
            DB db = new DB();
            // An empty list inserts nothing but still returns a number. Rows go in one at a time,
            // so a failure part way keeps the rows already written, and each row takes its own
            // RecordTime.
            foreach (SafeMaterialModel m in listSafeMaterials)
            {
                db.ExecuteNonQuery("insert into [t_SafeMaterialRecord]([BatchNo],[ProductModelNo],[MaterialNo],[MaterialName],[RecordTime]) values(@BatchNo,@ProductModelNo,@MaterialNo,@MaterialName,@RecordTime)",
                    db.CreateParameter("@BatchNo", batchNo), db.CreateParameter("@ProductModelNo", ProductModelNo), db.CreateParameter("@MaterialNo", m.MaterialNo),
                    db.CreateParameter("@MaterialName", m.MaterialName), db.CreateParameter("@RecordTime", DateTime.Now));
            }
            return batchNo;
        }
    }
}
