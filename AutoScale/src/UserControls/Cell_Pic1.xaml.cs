/*
 * Shows one of two bundled images in a bordered cell, chosen by the string Img. Both bitmaps are
 * created with each control instance from relative pack URIs into the AutoScale assembly's Images
 * folder. On load, ucStyle sets the border edges, corner radii and inner margin, and then bindData
 * picks the bitmap. A change to Img after load shows only after another bindData call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Common;

namespace AutoScale.UserControls
{
    public partial class Cell_Pic1 : UserControl
    {
        #region Properties
        public uc.UserControlStyles ucStyle { get; set; }

        public string Img { get; set; }

        System.Windows.Media.Imaging.BitmapImage HelixBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/Helix.png", UriKind.Relative));
        System.Windows.Media.Imaging.BitmapImage PulleyBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/Pulley.png", UriKind.Relative));
        #endregion

        public Cell_Pic1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// NoCorner and RightDownCorner round the two bottom corners by 3 and give the inner border
        /// a bottom margin of 4. NoCornerCenter and RightSide square every corner and put the
        /// 2-unit bottom line on the inner border, with a bottom margin of 0. RightSide and
        /// RightDownCorner also add a 2-unit right edge. Any other style keeps the markup's values.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            switch (ucStyle)
            {
                case uc.UserControlStyles.NoCornerCenter:
                    bd00.BorderThickness = new Thickness(0, 0, 0, 0);
                    bd00.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    bd01.BorderThickness = new Thickness(0, 0, 0, 2);
                    bd01.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    bd01.Margin = new Thickness(1, 0, 1, 0);
                    break;
                case uc.UserControlStyles.RightSide:
                    bd00.BorderThickness = new Thickness(0, 0, 2, 0);
                    bd00.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    bd01.BorderThickness = new Thickness(0, 0, 0, 2);
                    bd01.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    bd01.Margin = new Thickness(1, 0, 3, 0);
                    break;
                case uc.UserControlStyles.NoCorner:
                    bd00.BorderThickness = new Thickness(0, 0, 0, 2);
                    bd00.CornerRadius = new CornerRadius(0, 0, 3, 3);
                    bd01.BorderThickness = new Thickness(0, 0, 0, 0);
                    bd01.CornerRadius = new CornerRadius(0, 0, 3, 3);
                    bd01.Margin = new Thickness(1, 0, 1, 4);
                    break;
                case uc.UserControlStyles.RightDownCorner:
                    bd00.BorderThickness = new Thickness(0, 0, 2, 2);
                    bd00.CornerRadius = new CornerRadius(0, 0, 3, 3);
                    bd01.BorderThickness = new Thickness(0, 0, 0, 0);
                    bd01.CornerRadius = new CornerRadius(0, 0, 3, 3);
                    bd01.Margin = new Thickness(1, 0, 3, 4);
                    break;
            }

            this.bindData();
        }

        public void bindData()
        {
            // Only the exact string "1" selects the Helix image. Any other value, including null,
            // falls through to the Pulley image.
            img1.Source = Img == "1" ? HelixBucketImageSource : PulleyBucketImageSource;
        }
    }
}
