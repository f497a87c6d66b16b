using System.Drawing;

namespace CustomControl.Properties
{
    /// <summary>
    /// Images the converters show, read from the PNG files of Resources/ embedded in this assembly
    /// (blank placeholders of one pixel until the real pictures are put there).
    /// </summary>
    internal static class Resources
    {
        private static Bitmap GetImage(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream(name + ".png"));
        }

        internal static Bitmap Unlock { get { return GetImage("Unlock"); } }
        internal static Bitmap _lock { get { return GetImage("lock"); } }
        internal static Bitmap pulley { get { return GetImage("pulley"); } }
        internal static Bitmap Helix { get { return GetImage("Helix"); } }
        internal static Bitmap Meter { get { return GetImage("Meter"); } }
        internal static Bitmap MeterRed { get { return GetImage("MeterRed"); } }
    }
}
