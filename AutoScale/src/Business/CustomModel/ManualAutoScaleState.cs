/*
 * Tracks a PLC connection flag and a bucket-lock flag, and raises the matching event with the new
 * value only when a flag actually changes. Both flags start false, so a first assignment of false
 * raises nothing, and repeated assignments of the same value are ignored. Handlers run
 * synchronously inside the setter, after the new value has been stored.
 */
namespace AutoScale.Business.CustomModel
{
    public class ManualAutoScaleState
    {
        public delegate void StateCompleteEventArgs(bool state);

        public event StateCompleteEventArgs ConnectionComplete;

        public event StateCompleteEventArgs BucketLockComplete;

        bool _PlcConnection = false;
        public bool PlcConnection
        {
            get { return _PlcConnection; }
            set
            {
                if (_PlcConnection != value)
                {
                    _PlcConnection = value;
                    if (ConnectionComplete != null)
                    {
                        ConnectionComplete(value);
                    }
               }
            }
        }

        bool _BucketLock = false;
        public bool BucketLock
        {
            get { return _BucketLock; }
            set 
            {
                if (_BucketLock != value)
                {
                    _BucketLock = value;
                    if (BucketLockComplete != null)
                    {
                        BucketLockComplete(value);
                    }
                }

            }
        }
    }
}
