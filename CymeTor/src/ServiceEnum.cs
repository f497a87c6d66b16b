/*
 * Three roles numbered 0 to 2, where Local is an alias equal to Service.
 */
namespace CymeTor
{
    public enum ServiceEnum
    {
        Service_Client = 0,
        Service = 1,
        Local = Service,
        Client = 2
    }
}
