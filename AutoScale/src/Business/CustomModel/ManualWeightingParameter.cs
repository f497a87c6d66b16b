/*
 * Holds manual weighing limits and timings, and fills them from the first row of the
 * ManualScaleParam XML configuration read through Common.XMLHelper.
 */
using System;

namespace AutoScale.Business.CustomModel
{
    public class ManualWeightingParameter
    {
        public decimal ZeroUpperlimit { get; set; }

        public decimal ZeroLowerlimit { get; set; }

        public decimal ZeroStableTimes { get; set; }

        public decimal WeightStableTimes { get; set; }

        public bool IsManualTare { get; set; }

        public decimal BucketAutoCloseTime { get; set; }

     
        /// <summary>
        /// 获取配置文件中的人工称重参数
        /// </summary>
        public  void GetMSWeightParams()
        {
            try
            {
                string xmlFile = "ManualScaleParam";
                System.Data.DataTable dt = global::Common.XMLHelper.GetXmlToDataTable(xmlFile);
                // A null or empty table leaves every property at its previous value, which is 0 or
                // false on a fresh instance.
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Convert.ToDecimal parses with the current culture. A non-numeric value
                        // or a missing column throws, and the exception reaches the caller while
                        // properties assigned before the failing one keep their new values.
                        ZeroUpperlimit = Convert.ToDecimal(dt.Rows[0]["ZeroUpperlimit"].ToString());
                        ZeroLowerlimit = Convert.ToDecimal(dt.Rows[0]["ZeroLowerlimit"].ToString());
                        ZeroStableTimes = Convert.ToDecimal(dt.Rows[0]["ZeroStableTimes"].ToString());
                        WeightStableTimes = Convert.ToDecimal(dt.Rows[0]["WeightStableTimes"].ToString());
                        // Only the exact text "Y" gives true; "y", "N" or an empty value all give
                        // false.
                        IsManualTare = dt.Rows[0]["IsManualTare"].ToString() == "Y" ? true : false;
                        BucketAutoCloseTime = Convert.ToDecimal(dt.Rows[0]["BucketAutoCloseTime"].ToString());
                    }
                }
            }
            catch ( Exception ex)
            {

                throw ex;
            }
        }


       
    }
}
