/*
 * Builds chart data from weighing records. Records fetches time, material and weight for a window,
 * and the callers fold those rows into sorted totals keyed by time bucket or by material number.
 * Crop serves both the daily and the hourly view, which differ only in key format and step; with
 * ShowZero it first seeds every bucket in the range with 0, so gaps show as zero bars. The start
 * and end strings are parsed with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 资料分析报表: 称量记录(t_WeighingRecord, kg)按日、按小时的产量及物料用量
    /// </summary>
    public class B_Rpt_DataAnalyse
    {
        /// <summary>
        /// 每日产量: Date("yyyy-MM-dd"), Weight; ShowZero 为 true 时区间内无产量的日子也列出(0)
        /// </summary>
        public DataTable GetDayCrop(string StartTime, string EndTime, bool ShowZero)
        {
            return Crop(StartTime, EndTime, ShowZero, "yyyy-MM-dd", false);
        }

        /// <summary>
        /// 每小时产量: Date("yyyy-MM-dd HH:00"), Weight; ShowZero 同上
        /// </summary>
        public DataTable GetHourCrop(string StartTime, string EndTime, bool ShowZero)
        {
            return Crop(StartTime, EndTime, ShowZero, "yyyy-MM-dd HH:00", true);
        }

        DataTable Crop(string StartTime, string EndTime, bool ShowZero, string format, bool hours)
        {
            DateTime start = DateTime.Parse(StartTime, CultureInfo.InvariantCulture);
            DateTime end = DateTime.Parse(EndTime, CultureInfo.InvariantCulture);
            // Ordinal order on these zero-padded date keys is also chronological order, so the
            // output rows need no extra sort.
            SortedDictionary<string, double> sums = new SortedDictionary<string, double>(StringComparer.Ordinal);
            if (ShowZero)
            {
                // The first bucket is the start truncated to its hour or day, e.g. hourly from
                // 08:30 to 10:15 seeds 08:00, 09:00 and 10:00 and stops once t passes end.
                for (DateTime t = hours ? start.Date.AddHours(start.Hour) : start.Date; t <= end; t = hours ? t.AddHours(1) : t.AddDays(1))
                    sums[t.ToString(format)] = 0;
            }
            foreach (DataRow dr in Records(start, end).Rows)
            {
                string key = Convert.ToDateTime(dr["WeighingTime"]).ToString(format);
                double w;
                // A missing key leaves w at 0, so the first record of a bucket starts its sum from
                // zero; keys outside the seeded range are added as they appear.
                sums.TryGetValue(key, out w);
                sums[key] = w + Convert.ToDouble(dr["WeighingValue"]);
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("Date", typeof(string));
            dt.Columns.Add("Weight", typeof(double));
            foreach (KeyValuePair<string, double> kv in sums)
                dt.Rows.Add(kv.Key, kv.Value);
            return dt;
        }

        /// <summary>
        /// 区间内各物料用量: MaterialNo, Weight, Percent("0.00%"), text(饼图标签 "料号 : 百分比"); ShowZero 为 false 时略去用量为 0 的物料
        /// </summary>
        public DataTable GetMaterialUseAnalyse(string StartTime, string EndTime, bool ShowZero)
        {
            SortedDictionary<string, double> sums = new SortedDictionary<string, double>(StringComparer.Ordinal);
            double total = 0;
            foreach (DataRow dr in Records(DateTime.Parse(StartTime, CultureInfo.InvariantCulture), DateTime.Parse(EndTime, CultureInfo.InvariantCulture)).Rows)
            {
                double w;
                sums.TryGetValue(dr["MaterialNo"].ToString(), out w);
                sums[dr["MaterialNo"].ToString()] = w + Convert.ToDouble(dr["WeighingValue"]);
                total += Convert.ToDouble(dr["WeighingValue"]);
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("MaterialNo", typeof(string));
            dt.Columns.Add("Weight", typeof(double));
            dt.Columns.Add("Percent", typeof(string));
            dt.Columns.Add("text", typeof(string));
            foreach (KeyValuePair<string, double> kv in sums)
            {
                // Only an exact zero sum is hidden, and the total still includes every material.
                if (!ShowZero && kv.Value == 0)
                    continue;
                // Share of the grand total, e.g. A 30 kg and B 10 kg give 75.00% and 25.00%; a
                // zero total yields 0.00% instead of dividing by zero.
                string percent = (total == 0 ? 0 : kv.Value / total).ToString("0.00%");
                dt.Rows.Add(kv.Key, kv.Value, percent, kv.Key + " : " + percent);
            }
            return dt;
        }

        static DataTable Records(DateTime start, DateTime end)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select [WeighingTime],[MaterialNo],[WeighingValue] from [t_WeighingRecord] where [WeighingTime]>=@Start and [WeighingTime]<=@End and [WeighingValue] is not null",
                db.CreateParameter("@Start", start), db.CreateParameter("@End", end));
        }
    }
}
