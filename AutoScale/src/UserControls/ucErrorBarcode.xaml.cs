using System.Windows;
using System.Windows.Controls;
using static AutoScale.UserControls.uc;

namespace AutoScale.UserControls
{
    /// <summary>
    /// One line of the error-barcode list: its number and the barcode of a batch flagged out of
    /// tolerance. Set both, then call BindData.
    /// </summary>
    public partial class ucErrorBarcode : UserControl
    {
        public ucErrorBarcode()
        {
            InitializeComponent();
        }

        public string ErrorBarcodeNo { get; set; }
        public string ErrorBarcode { get; set; }
        public UserControlStyles TbStyle { get; set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CellNo.ucStyle = TbStyle;
            CellBarcode.ucStyle = TbStyle;
            CellNo.FontColor = CellFontColor.Red;
            CellBarcode.FontColor = CellFontColor.Red;
            BindData();
        }

        public void BindData()
        {
            CellNo.uText = ErrorBarcodeNo;
            CellNo.BindData();
            CellBarcode.uText = ErrorBarcode;
            CellBarcode.BindData();
        }
    }
}
