using System;
using System.Windows.Forms;

namespace VLC
{
    internal static class Program
    {
        /// <summary>
        /// SecureVision starts this program with no arguments: the recording is chosen here,
        /// starting in the recordings folder of the settings row.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            clsConexion.CargarRutaDesdeArchivo();
            clsGlobal.Config = clsParametros.CargarParametros();

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "Seleccione una grabación";
                dlg.Filter = "Grabaciones (*.mkv;*.mp4)|*.mkv;*.mp4";
                dlg.InitialDirectory = clsGlobal.Config.RutaDisco;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Application.Run(new frmVideoPlayer(dlg.FileName));
                }
            }
        }
    }
}
