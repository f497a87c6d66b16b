/*
 * Pairs a titled I/O address with the device value read there and a completion flag.
 */
namespace ElmeRen.MicroScale.Business.CustomModel
{
    public class FormulaSetCompleteModel
    {
        public string Title { get; set; }
        public string IO_Address { get; set; }
        public bool isSetComplete { get; set; }
        public string DeviceValue { get; set; }
    }
}
