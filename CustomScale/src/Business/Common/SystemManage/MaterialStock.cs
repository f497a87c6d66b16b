using System;
using System.Collections.Generic;
using System.Data;
using UserAuthority.dbHelper;

namespace CustomScale.Business.Common.SystemManage
{
    /// <summary>
    /// Stock keeping of one machine's buckets (CustomTemplateCopy.GetMaterialStock, when
    /// UsingStoragefunction is on): the buckets' current stock, the opening stock of each line taken
    /// at a time (PrimaryStockStart, at most once per CodeCron seconds a line) and the stock settled
    /// at a time (CashAccounts). Opening and settled stock are kept in t_MaterialStockAccount
    /// (AccountType 1 opening, 2 settled), one row a bucket.
    /// </summary>
    public class MaterialStock
    {
        private static readonly Dictionary<int, MaterialStock> instances = new Dictionary<int, MaterialStock>();

        private readonly int machineID;
        private readonly dynamic parameter;
        private readonly Dictionary<int, DateTime> lastStart = new Dictionary<int, DateTime>();

        /// <summary>
        /// 1 while no pass runs; the caller sets it to 0 for the time of a pass.
        /// </summary>
        public int bSemaphore = 1;

        private MaterialStock(int machineID, object parameter)
        {
            this.machineID = machineID;
            this.parameter = parameter;
        }

        /// <summary>
        /// The one stock keeping of a machine; the parameters (Laninfo, CodeCron) of its first call stay.
        /// </summary>
        public static MaterialStock GetIns(int machineID, object parameter)
        {
            lock (instances)
            {
                MaterialStock ins;
                if (!instances.TryGetValue(machineID, out ins))
                {
                    ins = new MaterialStock(machineID, parameter);
                    instances.Add(machineID, ins);
                }
                return ins;
            }
        }

        /// <summary>
        /// The machine's buckets with their material and stock: table 0, columns BucketNo, PartNo, Qty.
        /// </summary>
        public DataSet GetMaterialStockModel()
        {
            DB db = new DB();
            DataSet ds = new DataSet();
            ds.Tables.Add(db.ExecuteDataTable("select [BucketNo],[PartNo],[Qty] from [t_Bucket] where [MachineID]=@MachineID order by [BucketNo]",
                db.CreateParameter("@MachineID", machineID.ToString())));
            return ds;
        }

        /// <summary>
        /// Records line <paramref name="lineIndex"/>'s opening stock at <paramref name="time"/>, unless
        /// the line's last one is less than CodeCron seconds older.
        /// </summary>
        public void PrimaryStockStart(DateTime time, int lineIndex)
        {
            DateTime last;
            if (lastStart.TryGetValue(lineIndex, out last) && (time - last).TotalSeconds < (int)parameter.CodeCron)
                return;
            lastStart[lineIndex] = time;
            Record(1, lineIndex, time);
        }

        /// <summary>
        /// Records the machine's settled stock at <paramref name="time"/>.
        /// </summary>
        public void CashAccounts(DateTime time)
        {
            Record(2, 0, time);
        }

        private void Record(int accountType, int lineIndex, DateTime time)
        {
            DB db = new DB();
            db.ExecuteNonQuery("insert into [t_MaterialStockAccount]([MachineID],[LineIndex],[AccountType],[BucketNo],[PartNo],[Qty],[AccountTime]) "
                + "select @MachineID,@LineIndex,@AccountType,[BucketNo],[PartNo],[Qty],@AccountTime from [t_Bucket] where [MachineID]=@MachineID",
                db.CreateParameter("@MachineID", machineID.ToString()), db.CreateParameter("@LineIndex", lineIndex),
                db.CreateParameter("@AccountType", accountType), db.CreateParameter("@AccountTime", time));
        }
    }
}
