/*
 * Same shape as FormulaSetCompleteModel: titled I/O address, device value and completion flag.
 */
namespace ElmeRen.MicroScale.Business.CustomModel
{
    public class GetDataCompleteModel
    {
        public string Title { get; set; }
        public string IO_Address { get; set; }
        public bool isSetComplete { get; set; }
        public string DeviceValue { get; set; }
    }
}
