using System.Drawing;

namespace AutoScale.Properties
{
    /// <summary>
    /// Images the WinForms forms show, read from the PNG files of Resources/ embedded in this assembly
    /// (blank placeholders of one pixel until the real pictures are put there).
    /// </summary>
    internal static partial class Resources
    {
        private static Bitmap GetImage(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream(name + ".png"));
        }

        /// <summary>the progress picture of frmWaitingBox</summary>
        internal static Bitmap process { get { return GetImage("process"); } }
    }
}
