/*
 * Holds one completion record as four plain properties (a title, an IO address string, a completed
 * flag and a device value), each reading and writing its own backing field with no checks, so null
 * and empty strings pass through unchanged.
 */
namespace AutoScale.Business.Common.SystemClass
{
    /// <summary>
    /// 配方設置完成類
    /// </summary>
    public class FormulaSetComplete
    {
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string io_address;

        public string IO_Address
        {
            get { return io_address; }
            set { io_address = value; }
        }
        private bool isSetcomplete;

        public bool isSetComplete
        {
            get { return isSetcomplete; }
            set { isSetcomplete = value; }
        }
        /// <summary>
        /// 機型的值
        /// </summary>
        private string deviceValue;

        public string DeviceValue
        {
            get { return deviceValue; }
            set { deviceValue = value; }
        }
    }
}
