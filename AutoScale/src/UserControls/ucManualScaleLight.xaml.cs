using System.Windows.Controls;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Connection light of a manual-scale station's PLC; everything comes from the DataContext.
    /// </summary>
    public partial class ucManualScaleLight : UserControl
    {
        public ucManualScaleLight()
        {
            InitializeComponent();
        }
    }
}
