/*
 * Plain data holder that pairs a title and an I/O address with a completion flag and a device
 * value.
 */
namespace AutoScale.Business.CustomModel
{
    public class FormulaSetComplete
    {
        public string Title { get; set; }
        public string IO_Address { get; set; }
        public bool isSetComplete { get; set; }

        public string DeviceValue { get; set; }
    }
}
