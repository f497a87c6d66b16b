/*
 * Shares one SoftDogNotify instance process-wide through a static field; the constructor does
 * nothing.
 */
using AutoScale.Business.PropertyUI;
namespace AutoScale.Business.Common.SystemClass
{
    public class RealTimeSoftDogValue
    {
        public static SoftDogNotify RealTimeSoftDogNotify = new SoftDogNotify();

        public RealTimeSoftDogValue()
        {
        }


    }
}
