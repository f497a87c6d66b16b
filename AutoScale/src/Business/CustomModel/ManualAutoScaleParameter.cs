/*
 * Carries a machine ID and a device service name as strings.
 */
namespace AutoScale.Business.CustomModel
{
    public class ManualAutoScaleParameter
    {

        public string MachineID { get; set; }

        public string deviceServiceName { get; set; }

    }
}
