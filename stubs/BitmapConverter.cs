// Stand-in for OpenCvSharp.Extensions, which NuGet does not serve: the one member CameraHandler
// calls, turning an 8-bit, 3-channel BGR frame into a Bitmap (GDI's 24bpp layout is BGR too).
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        public static Bitmap ToBitmap(Mat src)
        {
            int ancho = src.Width, alto = src.Height;
            var bmp = new Bitmap(ancho, alto, PixelFormat.Format24bppRgb);
            BitmapData datos = bmp.LockBits(new Rectangle(0, 0, ancho, alto), ImageLockMode.WriteOnly, bmp.PixelFormat);
            byte[] fila = new byte[ancho * 3];
            for (int y = 0; y < alto; y++)
            {
                Marshal.Copy(src.Ptr(y), fila, 0, fila.Length);
                Marshal.Copy(fila, 0, datos.Scan0 + y * datos.Stride, fila.Length);
            }
            bmp.UnlockBits(datos);
            return bmp;
        }
    }
}
