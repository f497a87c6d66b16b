/*
 * Plain data classes that describe one Modbus device service as a tree: the service holds its
 * connection settings and a list of groups, each group is a block of PLC addresses read in one
 * request, and each group holds its point definitions. Nothing here has logic; ModbusTcpInf reads
 * the tree. Its scan loop uses the service's IP, Port and StationNo and each group's IO_Address,
 * Length and IOType. Each point's IO_Address is matched against the keys the PLC returns, and its
 * ModbusAddress picks the register entry to update.
 */
using System.Collections.Generic;

namespace ModbusInterface
{
    /// <summary>
    /// Connection settings for one PLC plus the groups that are scanned from it.
    /// </summary>
    public class DeviceServiceModel
    {
        private string _ip;
        private string _port;
        private string _stationNo;
        private string _Name;
        /// <summary>
        /// The scan loop ends at once when this list is empty, and the list index is the shared
        /// group cursor.
        /// </summary>
        private List<DeviceGroupModel> _lstDeviceGroup;

        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>
        /// Kept as text but parsed with int.Parse before every read, so it must hold an integer.
        /// </summary>
        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string StationNo
        {
            get { return _stationNo; }
            set { _stationNo = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public List<DeviceGroupModel> ListDeviceGroup
        {
            get { return _lstDeviceGroup; }
            set { _lstDeviceGroup = value; }
        }
    }

    /// <summary>
    /// One block of consecutive PLC addresses that is fetched in a single series read.
    /// </summary>
    public class DeviceGroupModel
    {
        private string _Name;
        private string _IO_Address;
        /// <summary>
        /// Number of consecutive addresses read from IO_Address; passed unchanged to the read
        /// request.
        /// </summary>
        private int _Length = 0;
        private string _ScanType;
        private string _IOType;
        private List<DeviceModel> _lstDeviceModel;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string IO_Address
        {
            get { return _IO_Address; }
            set { _IO_Address = value; }
        }

        public int Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        public string ScanType
        {
            get { return _ScanType; }
            set { _ScanType = value; }
        }

        /// <summary>
        /// The value "M" selects the M-series read command; any other value selects the D-series
        /// read.
        /// </summary>
        public string IOType
        {
            get { return _IOType; }
            set { _IOType = value; }
        }
    
        public List<DeviceModel> ListDevice
        {
            get { return _lstDeviceModel; }
            set { _lstDeviceModel = value; }
        }
     
       
    }
    
    /// <summary>
    /// Maps one PLC address to one Modbus table entry and says how its raw value is turned into a
    /// number.
    /// </summary>
    public class DeviceModel
    {
        private string _IO_Address;
        private string _ModbusAddress;
        /// <summary>
        /// "REAL", "INT" and "DINT" are converted; any other value leaves the target entry
        /// unchanged.
        /// </summary>
        private string _DataType;
        /// <summary>
        /// Power of ten that a REAL value is divided by, so 1234 with 2 decimals becomes 12.34.
        /// </summary>
        private int _Decimals;
        /// <summary>
        /// "01" to "04" choose the coil, input status, holding register or input register table;
        /// other codes are ignored.
        /// </summary>
        private string _FunctionCode;
        private string _Title;
        /// <summary>
        /// Compared as text with the handle of each pushed item, and also used as the Title of its
        /// register entry.
        /// </summary>
        private string _ClientHandle;
        public string IO_Address
        {
            get { return _IO_Address; }
            set { _IO_Address = value; }
        }

        public string ModbusAddress
        {
            get { return _ModbusAddress; }
            set { _ModbusAddress = value; }
        }

        public string DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        public int Decimals
        {
            get { return _Decimals; }
            set { _Decimals = value; }
        }

        public string FunctionCode
        {
            get { return _FunctionCode; }
            set { _FunctionCode = value; }
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string ClientHandle
        {
            get { return _ClientHandle; }
            set { _ClientHandle = value; }
        }  
    }
}
