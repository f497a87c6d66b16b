/*
 * Bindable state for a scale machine. It holds machine status (metering flag, bucket, category,
 * material, stock, live reading), three parallel work-order slots that each have a number, state,
 * batch and display brush, and a bucket-lock image. Each notifying setter stores the value and
 * then raises PropertyChanged with the property name, even when the value has not changed, so
 * bound views refresh on every assignment. Subscriptions to PropertyChanged go through a lock-free
 * compare-and-swap loop over a private delegate field, and OnPropertyChanged invokes that field.
 * BucketIsLock is the one plain flag that raises no notification.
 */
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace AutoScale.Business.CustomModel
{
    public class ManualAutoScaleAttribute : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing delegate for PropertyChanged. Each subscribe or unsubscribe replaces it with a
        /// newly combined delegate instead of mutating it in place.
        /// </summary>
        private PropertyChangedEventHandler onPropertyChanged;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler handler = this.onPropertyChanged;
                System.ComponentModel.PropertyChangedEventHandler _temp;
                // Retry loop: the combined delegate is built from the snapshot and published only
                // if the field still holds that snapshot. If another thread changed the field in
                // between, CompareExchange returns the newer delegate and the loop rebuilds from
                // it, so no concurrent subscription is lost.
                do
                {
                    _temp = handler;
                    System.ComponentModel.PropertyChangedEventHandler __temp = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(_temp, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onPropertyChanged, __temp, _temp);
                } while ((object)handler != (object)_temp);
            }
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler handler = this.onPropertyChanged;
                System.ComponentModel.PropertyChangedEventHandler _temp;
                // Uses the same compare-and-swap retry as add. Delegate.Remove returns the list
                // unchanged when the handler is not subscribed, and returns null once the last
                // handler is removed.
                do
                {
                    _temp = handler;
                    System.ComponentModel.PropertyChangedEventHandler __temp = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(_temp, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onPropertyChanged, __temp, _temp);
                } while ((object)handler != (object)_temp);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the field is null and the notification is skipped.
            if ((object)this.onPropertyChanged != null)
            {
                // Handlers run synchronously on the calling thread, before the setter returns.
                this.onPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #region 机台状态属性

        private bool _PLCMetering = false;
        public bool PLCMetering
        {
            get { return this._PLCMetering; }
            set
            {
              _PLCMetering = value;
              OnPropertyChanged("PLCMetering");
            }
        }

        /// <summary>
        /// String fields start as empty strings rather than null, so bound text shows blank until a
        /// value is assigned.
        /// </summary>
        private string _BucketNo = "";
        public string BucketNo
        {
            get { return this._BucketNo; }
            set
            {
                _BucketNo = value;
                OnPropertyChanged("BucketNo");
            }
        }

        private string _BlankingCategory = "";
        public string BlankingCategory        
        {
            get { return this._BlankingCategory; }
            set
            {
                _BlankingCategory = value;
                OnPropertyChanged("BlankingCategory");
            }
        }

        private string _MaterialNo = "";
        public string MaterialNo   
        {
            get{ return this._MaterialNo; }
            set
            {
                _MaterialNo = value;
                OnPropertyChanged("MaterialNo");
            }
        }

        private string _MaterialStock = "";
        public string MaterialStock
        {
            get { return this._MaterialStock; }
            set
            {
                _MaterialStock = value;
                OnPropertyChanged("MaterialStock");
            }
        }

        /// <summary>
        /// The live reading is held here as display text, while WorkOrderModel keeps its
        /// RealScaleValue as a decimal.
        /// </summary>
        private string _RealScaleValue = "";
        public string RealScaleValue
        {
            get { return this._RealScaleValue; }
            set
            {
                _RealScaleValue = value;
                OnPropertyChanged("RealScaleValue");
            }
        }

        #endregion
        #region 工单属性
        /// <summary>
        /// This is slot 01 of three identical work-order slots. Each slot's number, state, batch
        /// and brush are set independently, and nothing in this class keeps them consistent with
        /// one another.
        /// </summary>
        private string _WorkOrderNo_01 = "";
        public string WorkOrderNo_01
        {
            get { return this._WorkOrderNo_01; }
            set
            {
                _WorkOrderNo_01 = value;
                OnPropertyChanged("WorkOrderNo_01");
            }
        }

        /// <summary>
        /// The backing field is public, so writing it directly instead of through the property
        /// changes the value without raising PropertyChanged. The same holds for slots 02 and 03.
        /// </summary>
        public int _WorkOrderState_01 = 0;
        public int WorkOrderState_01
        {
            get { return this._WorkOrderState_01; }
            set
            {
                this._WorkOrderState_01 = value;
                OnPropertyChanged("WorkOrderState_01");
            }
        }

        private string _WorkBatch_01 = "";
        public string WorkBatch_01
        {
            get { return this._WorkBatch_01; }
            set
            {
                this._WorkBatch_01 = value;
                OnPropertyChanged("WorkBatch_01");
            }
        }

        /// <summary>
        /// Each slot's brush starts as its own new solid black brush, so no two slots share a brush
        /// instance by default.
        /// </summary>
        private System.Windows.Media.Brush _WorkColor_01 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        public System.Windows.Media.Brush WorkColor_01
        {
            get { return this._WorkColor_01; }
            set
            {
                this._WorkColor_01 = value;
                OnPropertyChanged("WorkColor_01");
            }      
        }

        

        private string _WorkOrderNo_02 = "";
        public string WorkOrderNo_02
        {
            get { return this._WorkOrderNo_02; }
            set
            {
                _WorkOrderNo_02 = value;
                OnPropertyChanged("WorkOrderNo_02");
            }
        }

        public int _WorkOrderState_02 = 0;
        public int WorkOrderState_02
        {
            get { return this._WorkOrderState_02; }
            set
            {
                this._WorkOrderState_02 = value;
                OnPropertyChanged("WorkOrderState_02");
            }
        }

        private string _WorkBatch_02 = "";
        public string WorkBatch_02
        {
            get { return this._WorkBatch_02; }
            set
            {
                this._WorkBatch_02 = value;
                OnPropertyChanged("WorkBatch_02");
            }
        }

        private System.Windows.Media.Brush _WorkColor_02 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        public System.Windows.Media.Brush WorkColor_02
        {
            get { return this._WorkColor_02; }
            set
            {
                this._WorkColor_02 = value;
                OnPropertyChanged("WorkColor_02");
            }
        }

        

        private string _WorkOrderNo_03 = "";
        public string WorkOrderNo_03
        {
            get { return this._WorkOrderNo_03; }
            set
            {
                _WorkOrderNo_03 = value;
                OnPropertyChanged("WorkOrderNo_03");
            }
        }

        public int _WorkOrderState_03 = 0;
        public int WorkOrderState_03
        {
            get { return this._WorkOrderState_03; }
            set
            {
                this._WorkOrderState_03 = value;
                OnPropertyChanged("WorkOrderState_03");
            }
        }

        private string _WorkBatch_03 = "";
        public string WorkBatch_03
        {
            get { return this._WorkBatch_03; }
            set
            {
                this._WorkBatch_03 = value;
                OnPropertyChanged("WorkBatch_03");
            }
        }

        private System.Windows.Media.Brush _WorkColor_03 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        public System.Windows.Media.Brush WorkColor_03
        {
            get { return this._WorkColor_03; }
            set
            {
                this._WorkColor_03 = value;
                OnPropertyChanged("WorkColor_03");
            }
        }
        #endregion


        /// <summary>
        /// Each instance builds its own lock image from a relative path when it is constructed.
        /// </summary>
        private System.Windows.Media.ImageSource _BucketLock = new BitmapImage(new System.Uri("../../Images/Lock2.png", System.UriKind.Relative));
        public System.Windows.Media.ImageSource BucketLock
        {
            get { return this._BucketLock; }
            set
            {
                this._BucketLock = value;
                OnPropertyChanged("BucketLock");
            }
        }

        /// <summary>
        /// Plain flag with no change notification. It is not tied to the BucketLock image, so
        /// changing one does not update the other.
        /// </summary>
        bool bucketIsLock = false;
        public bool BucketIsLock
        {
            get { return bucketIsLock ; }
            set { bucketIsLock =  value; }
        }
       
    }
}
