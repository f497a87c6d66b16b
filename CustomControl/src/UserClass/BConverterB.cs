/*
 * Turns System.Drawing bitmaps into WPF image sources, either by re-encoding through a memory
 * stream or by passing a GDI bitmap handle to WPF interop. Both routes swallow exceptions. The
 * other converters here use the handle route to show embedded resource images.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace CustomControl.UserClass
{
    public static class BConverterB
    {
        [DllImport("gdi32")]
        private static extern int DeleteObject(IntPtr o);

        /// <summary>
        /// Re-encodes the bitmap into memory and decodes it as a frozen BitmapImage. If saving or
        /// decoding throws, the BitmapImage is returned as first created, without a source.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            System.Windows.Media.Imaging.BitmapImage result = new System.Windows.Media.Imaging.BitmapImage();
            try
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    bitmap.Save(memory, bitmap.RawFormat);
                    result.BeginInit();
                    result.StreamSource = memory;
                    // OnLoad decodes everything during EndInit, so the image still works after the
                    // using block disposes the stream.
                    result.CacheOption = BitmapCacheOption.OnLoad;
                    result.EndInit();
                    result.Freeze();
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Copies the pixels from a GDI handle into a WPF source, then frees the handle with
        /// DeleteObject. Returns null on any exception.
        /// </summary>
        public static BitmapSource BitmapToBitmapSource(System.Drawing.Bitmap bitmap)
        {
            try
            {
                BitmapSource bitmapSource;

                IntPtr bitmapPtr = bitmap.GetHbitmap();
                bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(bitmapPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(bitmapPtr);
                return bitmapSource;
            }
            catch
            {
                return null;
            }
        }

    }
}
