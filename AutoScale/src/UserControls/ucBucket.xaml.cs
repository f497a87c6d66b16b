/*
 * Draws one bucket tile from four cell controls, number, part number, picture and quantity. Each
 * setter stores its value and redraws only its own cell, while BindData pushes every text and the
 * picture at once. The cell colour is worked out in ChangeBucketColor from the stock colour and
 * the weighing flag. Border styles are derived from TbStyle on load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static AutoScale.UserControls.uc;

namespace AutoScale.UserControls
{
    /// <summary>
    /// 料斗: bucket tile of the micro-scale screens (M0402, M0804): number, part number, feeder
    /// picture, stock and the feed-lock icon. The number cell turns red for low stock and green
    /// while the bucket weighs.
    /// </summary>
    public partial class ucBucket : UserControl
    {
        /// <summary>
        /// _qty is kept so that BindData can write the quantity again without blanking it.
        /// </summary>
        private BucketsColor _bColor = BucketsColor.Default;
        private bool _isWeighing = false;
        private string _qty;

        /// <summary>
        /// Both images are built once per tile; isLocked only switches between them.
        /// </summary>
        BitmapImage LockBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/Lock.png", UriKind.Relative));
        BitmapImage UnLockBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/UnLock.png", UriKind.Relative));

        public ucBucket()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Plain properties: nothing is redrawn until BindData runs.
        /// </summary>
        public string Bucket_No { get; set; }
        public string Bucket_PN { get; set; }
        /// <summary>
        /// Feeder type (IOValue): "1" helix, else pulley.
        /// </summary>
        public string Bucket_Img { get; set; }
        public UserControlStyles TbStyle { get; set; }

        public BucketsColor BucketStatusColor
        {
            get { return _bColor; }
            // The setter redraws the number cell at once, so no BindData call is needed for a
            // colour change.
            set { _bColor = value; ChangeBucketColor(); }
        }

        public bool ShowBucketLock
        {
            set { BucketLock.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Write-only hooks for subclasses; each set redraws the number cell or the lock icon at
        /// once.
        /// </summary>
        protected bool isWeighing
        {
            set { _isWeighing = value; ChangeBucketColor(); }
        }

        protected bool isLocked
        {
            set { BucketLock.Source = value ? LockBucketImageSource : UnLockBucketImageSource; }
        }

        protected string Qty
        {
            // Also stores the value in _qty, so a later BindData keeps the quantity.
            set { _qty = value; BucketQty.uText = value; BucketQty.BindData(); }
        }

        private void ChangeBucketColor()
        {
            // Weighing wins over the stock colour, as on the other bucket tiles.
            BucketsColor mColor = _isWeighing ? BucketsColor.Blue : _bColor;
            switch (mColor)
            {
                case BucketsColor.Red:
                    BucketNo.uColor = Color.FromRgb(254, 0, 0);
                    BucketNo.FontColor = CellFontColor.White;
                    break;
                // BucketsColor.Blue, which is also used while weighing, is drawn as a green fill
                // with black text.
                case BucketsColor.Blue:
                    BucketNo.uColor = Color.FromRgb(0, 254, 0);
                    BucketNo.FontColor = CellFontColor.Black;
                    break;
                // Any other value, including Default, gives the dark grey fill.
                default:
                    BucketNo.uColor = Color.FromRgb(68, 77, 86);
                    BucketNo.FontColor = CellFontColor.White;
                    break;
            }
            // The new colour is shown only after BindColor is called.
            BucketNo.BindColor();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Tiles at the right or left end of a row close the table border on that side.
            UserControlStyles side = UserControlStyles.NoCorner;
            switch (TbStyle)
            {
                case UserControlStyles.Right:
                case UserControlStyles.RightSide:
                case UserControlStyles.RightUpCorner:
                case UserControlStyles.RightDownCorner:
                    side = UserControlStyles.RightSide;
                    break;
                case UserControlStyles.Left:
                case UserControlStyles.LeftSide:
                case UserControlStyles.LeftUpCorner:
                case UserControlStyles.LeftDownCorner:
                    side = UserControlStyles.LeftSide;
                    break;
            }
            BucketNo.ucStyle = TbStyle == UserControlStyles.RightUpCorner ? TbStyle : side;
            BucketPN.ucStyle = side;
            BucketPic.ucStyle = side;
            BucketQty.ucStyle = TbStyle == UserControlStyles.RightDownCorner ? TbStyle : side;
            BucketQty.FontColor = CellFontColor.Green;
            ChangeBucketColor();
            // Shows values that were set before the tile was loaded.
            BindData();
        }

        /// <summary>
        /// Call after changing Bucket_No, Bucket_PN or Bucket_Img.
        /// </summary>
        public void BindData()
        {
            BucketNo.uText = Bucket_No;
            BucketNo.BindData();
            BucketPN.uText = Bucket_PN;
            BucketPN.BindData();
            BucketPic.Img = Bucket_Img;
            BucketPic.bindData();
            BucketQty.uText = _qty;
            BucketQty.BindData();
        }

        /// <summary>
        /// Empty here; a subclass overrides it to react to a double-click on the picture.
        /// </summary>
        protected virtual void BucketPic_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
