/*
 * Plain data record that pairs an I/O address with a weighing flag and the weight in progress. The
 * weight is kept as text, so callers parse it before doing arithmetic.
 */
namespace AutoScale.Business
{
    public class WeighingModel
    {
        /// <summary>
        /// IO地址
        /// </summary>
        public string IO_Address
        {
            get;
            set;
            
        }

        /// <summary>
        /// 是否正在称料
        /// </summary>
        public bool ISWeighing
        {
            get;
            set;
        }

        /// <summary>
        /// 称料中的重量
        /// </summary>
        public string Weighing
        {
            get;
            set;
        }

    }
}
