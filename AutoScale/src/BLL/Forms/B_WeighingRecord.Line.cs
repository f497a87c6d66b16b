/*
 * Records line weighings in real time and deducts each weighing from bucket stock. Also stores
 * scale-check rows and hands out label barcode serial numbers. GetPrintBarcode builds today's head
 * text from a date-style code, then asks NextSerial for the next number of that text under that
 * head. NextSerial keeps one counter row per key and head in t_BarcodeSerial, so each new head
 * starts again at 1.
 */
using System;
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 称量记录: 计量线(CustomScale 的线控件)的实时记录、校秤记录与标签条码的流水号
    /// </summary>
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 一通道一次计量的实时记录(kg), 并从该料桶(ChannelNo "NO.01")存量中扣除; true when the record was written
        /// </summary>
        public bool AddRealTimeWeighingRecord(WeighingRecordModel model)
        {
            // The insert and the stock update share this DB object.
            DB db = new DB();
            int written = InsertRealTimeWeighingRecord(db, model);
            // The bucket is found by BucketNo = the record's ChannelNo. Its Qty drops by the
            // weighed kg even when no bucket matches or the insert wrote nothing.
            db.ExecuteNonQuery("update [t_Bucket] set [Qty]=[Qty]-@WeighingValue,[EditTime]=@Now where [BucketNo]=@BucketNo",
                db.CreateParameter("@WeighingValue", model.WeighingValue), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@BucketNo", model.ChannelNo));
            // The result reflects only the real-time insert, not the stock update.
            return written > 0;
        }

        /// <summary>
        /// 校秤记录: 每秤一笔; 一次校秤的最后一秤(IsUpdateEndTime 为 true)记下后, 该次(同一开始时间)各笔的结束时间都写成它的(ISCheck 不用)
        /// </summary>
        public void SaveScaleCheckDataToDB(ScaleCheckModel scm, bool IsUpdateEndTime, bool ISCheck = false)
        {
            // ISCheck is not read here.
            DB db = new DB();
            // The update runs before the insert. Earlier rows with the same StartTime get this
            // EndTime, and the final row is then inserted already carrying it.
            if (IsUpdateEndTime)
                db.ExecuteNonQuery("update [t_ScaleCheck] set [EndTime]=@EndTime where [StartTime]=@StartTime",
                    db.CreateParameter("@EndTime", scm.EndTime), db.CreateParameter("@StartTime", scm.StartTime));
            // Every call inserts exactly one row, whether or not it is the last scale of the
            // check.
            db.ExecuteNonQuery("insert into [t_ScaleCheck]([ScaleNo],[Tolerance],[StandardValue],[RealValue],[StartTime],[EndTime]) values(@ScaleNo,@Tolerance,@StandardValue,@RealValue,@StartTime,@EndTime)",
                    db.CreateParameter("@ScaleNo", scm.ScaleNo), db.CreateParameter("@Tolerance", scm.Tolerance), db.CreateParameter("@StandardValue", scm.StandardValue),
                    db.CreateParameter("@RealValue", scm.RealValue), db.CreateParameter("@StartTime", scm.StartTime), db.CreateParameter("@EndTime", scm.EndTime));
        }

        /// <summary>
        /// 标签条码的时间段与流水号: 表0 一行, headTime(今天, 按 SQL Server 日期样式 Format, 如 12 为 yyMMdd)
        /// 与 serialnumber(条码内容 Text 在此时间段的下一个号)
        /// </summary>
        public DataSet GetPrintBarcode(string Format, string Text)
        {
            // Maps the date-style code to a .NET format. Any code not listed, including "12",
            // falls to yyMMdd.
            string f;
            switch (Format)
            {
                case "11": f = "yy/MM/dd"; break;
                case "111": f = "yyyy/MM/dd"; break;
                case "112": f = "yyyyMMdd"; break;
                case "23": f = "yyyy-MM-dd"; break;
                default: f = "yyMMdd"; break;
            }
            // The head changes when the formatted day changes, which is what restarts the serial.
            string headTime = DateTime.Now.ToString(f);
            // The result is built in memory: one table with one row of headTime and serialnumber.
            DataTable dt = new DataTable();
            dt.Columns.Add("headTime", typeof(string));
            dt.Columns.Add("serialnumber", typeof(int));
            // NextSerial stores the new number as a side effect, so every call uses up one number.
            dt.Rows.Add(headTime, NextSerial(Text, headTime));
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// 流水号表 t_BarcodeSerial: SerialKey 在 SerialHead 下的下一个号, 从 1 起
        /// </summary>
        static int NextSerial(string SerialKey, string SerialHead)
        {
            // Counter row for the key/head pair: no row means it has not been used yet.
            DB db = new DB();
            object last = db.ExecuteScalar("select [SerialNo] from [t_BarcodeSerial] where [SerialKey]=@SerialKey and [SerialHead]=@SerialHead",
                db.CreateParameter("@SerialKey", SerialKey), db.CreateParameter("@SerialHead", SerialHead));
            // Missing or NULL gives 1. A stored 7 gives 8.
            int next = last == null || last == DBNull.Value ? 1 : Convert.ToInt32(last) + 1;
            // The first number inserts the counter row, and later numbers overwrite SerialNo. For
            // a new head the calls return 1, 2, 3 in turn.
            if (next == 1)
                db.ExecuteNonQuery("insert into [t_BarcodeSerial]([SerialKey],[SerialHead],[SerialNo]) values(@SerialKey,@SerialHead,1)",
                    db.CreateParameter("@SerialKey", SerialKey), db.CreateParameter("@SerialHead", SerialHead));
            else
                db.ExecuteNonQuery("update [t_BarcodeSerial] set [SerialNo]=@SerialNo where [SerialKey]=@SerialKey and [SerialHead]=@SerialHead",
                    db.CreateParameter("@SerialNo", next), db.CreateParameter("@SerialKey", SerialKey), db.CreateParameter("@SerialHead", SerialHead));
            return next;
        }
    }
}
