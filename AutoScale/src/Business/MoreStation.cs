/*
 * Ties a station name to a service-wide MasterMonitor, which starts polling as soon as the station
 * is constructed.
 */
using AutoScale.Business.Common.Device;
using Common;

namespace AutoScale.Business
{
    public class MoreStation
    {
        MasterMonitor MMonitor;

        private string StationName = "";

        public MoreStation(string StationName)
        {
            this.StationName = StationName;
            this.MMonitor = new MasterMonitor(this.StationName);
        }
    }
}
