/*
 * Holds the remoting channel settings that AdvancedServer reads from the device file's root
 * element.
 */
namespace CymeTor
{
    public class ServiceSetting
    {
        public int Port { get; set; }

        public string PortName { get; set; }

        public ChannelEnum channelEnum { get; set; }

        public ServiceEnum serviceEnum { get; set; }
    }
}
