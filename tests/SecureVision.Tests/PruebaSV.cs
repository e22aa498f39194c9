using System;
using System.IO;
using OpenCvSharp;
using SecureVision;

/// <summary>
/// SecureVision's queries go to the test's database, with the shipped settings row recording into
/// the test's folder, and no session open.
/// </summary>
public abstract class PruebaSV : Prueba
{
    protected PruebaSV()
    {
        clsConexion.PathBD = BaseDatos;
        clsParametros p = clsParametros.CargarParametros();
        p.RutaDisco = Path.Combine(Carpeta, "grabaciones");
        p.Editar();
        clsGlobal.Config = clsParametros.CargarParametros();
        clsSesion.CerrarSesion();
    }

    /// <summary>A square that moves for the first frames and then holds still.</summary>
    protected string Clip(int moviendo, int quietos)
    {
        string ruta = Path.Combine(Carpeta, "clip.avi");
        using (var w = new VideoWriter(ruta, FourCC.MJPG, 10, new Size(320, 240)))
        {
            for (int i = 0; i < moviendo + quietos; i++)
            {
                using (var m = new Mat(240, 320, MatType.CV_8UC3, Scalar.Black))
                {
                    Cv2.Rectangle(m, new Rect(Math.Min(i, moviendo) * 20, 90, 60, 60), Scalar.White, -1);
                    w.Write(m);
                }
            }
        }
        return ruta;
    }

    protected string Video(string nombre, long bytes, int diasAtras)
    {
        Directory.CreateDirectory(clsGlobal.Config.RutaDisco);
        string ruta = Path.Combine(clsGlobal.Config.RutaDisco, nombre);
        using (var f = File.Create(ruta)) f.SetLength(bytes);
        File.SetLastWriteTime(ruta, DateTime.Now.AddDays(-diasAtras));
        return ruta;
    }
}
