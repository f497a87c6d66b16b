using System.Windows;
using System.Windows.Input;

namespace AutoScale.UserControls
{
    /// <summary>
    /// 料斗 with live values: the bucket tile of FT0CT0MT0 and AotoManualScale(2412), bound to the
    /// line's RealTimeWeighing (BucketLocking_NOn, NO_Metering_n, NO_BucketQty_n). A double click
    /// on the picture reports the bucket number.
    /// </summary>
    public class ucBucket2 : ucBucket
    {
        public delegate void BucketDoubleClickHandler(int BucketNo);
        public event BucketDoubleClickHandler BucketDoubleClick;

        public static readonly DependencyProperty xBucketLockStatus = DependencyProperty.Register("BucketLockStatus", typeof(bool),
            typeof(ucBucket2), new PropertyMetadata(false, (p, args) => { ((ucBucket2)p).isLocked = (bool)args.NewValue; }));

        public static readonly DependencyProperty xMeteringValue = DependencyProperty.Register("MeteringValue", typeof(bool),
            typeof(ucBucket2), new PropertyMetadata(false, (p, args) => { ((ucBucket2)p).isWeighing = (bool)args.NewValue; }));

        public static readonly DependencyProperty xBucketQtyValue = DependencyProperty.Register("BucketQtyValue", typeof(string),
            typeof(ucBucket2), new PropertyMetadata(null, (p, args) => { ((ucBucket2)p).Qty = (string)args.NewValue; }));

        protected override void BucketPic_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            int no;
            if (BucketDoubleClick != null && int.TryParse(Bucket_No, out no))
                BucketDoubleClick(no);
        }
    }
}
