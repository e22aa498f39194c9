/*
 * Deletes old .mp4 and .mkv recordings from the configured folder, by age and by total size, using
 * two background loops. Each pass reads clsGlobal.Config again, so changed settings apply on the
 * next pass. A file that cannot be deleted is skipped and the rest continue. Usage is measured
 * from these video files against the configured TamanoDiscoGB, not from actual free space on the
 * drive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Linq;

namespace SecureVision
{
    internal class clsMantenimiento
    {
        /// <summary>
        /// With dias = 3, files last written more than three days before now are deleted. A missing
        /// folder does nothing, and any other error is ignored.
        /// </summary>
        public static void LimpiarVideosAntiguos(int dias)
        {
            try
            {
                string carpeta = clsGlobal.Config.RutaDisco;

                if (!Directory.Exists(carpeta)) return;

                DirectoryInfo dir = new DirectoryInfo(carpeta);

                DateTime limite = DateTime.Now.AddDays(-dias);

                // Only the folder itself is searched, not subfolders. Extensions are matched in
                // any letter case.
                List<FileInfo> archivosViejos = dir.GetFiles("*.*")
                    .Where(f => f.Extension.ToLower() == ".mp4" || f.Extension.ToLower() == ".mkv")
                    .Where(f => f.LastWriteTime < limite)
                    .ToList();

                foreach (var archivo in archivosViejos)
                {
                    try
                    {
                        archivo.Delete();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs one pass at once and then one every hour, on a task that never ends.
        /// </summary>
        public static void IniciarLimpiezaAutomatica()
        {
            Task.Run(async () =>
            {
                while (true)
                {
                    LimpiarVideosAntiguos(clsGlobal.Config.DiasRetencion);
                    await Task.Delay(TimeSpan.FromHours(1)); // Cada 1 hora
                }
            });
        }

        /// <summary>
        /// Guards only IniciarLimpiezaPorPorcentaje.
        /// </summary>
        private static bool iniciado = false;

        /// <summary>
        /// With TamanoDiscoGB 100 and 92 GB of videos, usage is 92%, which is at least 90, so the
        /// oldest files are deleted until usage is 70% or lower. At 89% nothing is deleted.
        /// </summary>
        public static void LimpiarPorPorcentaje(double porcentajeMax = 90, double porcentajeObjetivo = 70)
        {
            try
            {
                string carpeta = clsGlobal.Config.RutaDisco;

                if (!Directory.Exists(carpeta)) return;

                // Obtener tamaño total en GB desde parámetros
                double tamanoDiscoGB = clsGlobal.Config.TamanoDiscoGB;

                // A size of zero or less returns before the division.
                if (tamanoDiscoGB <= 0) return;

                DirectoryInfo dir = new DirectoryInfo(carpeta);

                // Obtener todos los videos ordenados por fecha
                List<FileInfo> archivos = dir.GetFiles("*.*")
                    .Where(f => f.Extension.ToLower() == ".mp4" || f.Extension.ToLower() == ".mkv")
                    .OrderBy(f => f.LastWriteTime) // del más antiguo al más nuevo
                    .ToList();

                double tamanoActual = archivos.Sum(f => f.Length); // en bytes
                double tamanoActualGB = tamanoActual / (1024.0 * 1024.0 * 1024.0);

                double porcentajeActual = (tamanoActualGB / tamanoDiscoGB) * 100;

                if (porcentajeActual < porcentajeMax)
                    return; // No necesita limpieza

                Console.WriteLine($"[LIMPIEZA] Uso actual: {porcentajeActual:F2}%");

                foreach (var archivo in archivos)
                {
                    try
                    {
                        archivo.Delete();
                    }
                    catch
                    {
                        // A failed delete does not lower the total, so the next-oldest file is
                        // tried.
                        continue; // si falla, sigue
                    }

                    tamanoActual -= archivo.Length;
                    tamanoActualGB = tamanoActual / (1024.0 * 1024.0 * 1024.0);

                    porcentajeActual = (tamanoActualGB / tamanoDiscoGB) * 100;

                    // If the target is never reached, every video in the folder ends up deleted.
                    if (porcentajeActual <= porcentajeObjetivo)
                    {
                        break;
                    }
                }

                Console.WriteLine($"[LIMPIEZA] Finalizada. Uso actual: {porcentajeActual:F2}%");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error limpieza por porcentaje: " + ex.Message);
            }
        }

        public static void IniciarLimpiezaPorPorcentaje()
        {
            // Only the first call starts the loop; later calls return at once.
            if (iniciado) return;
            iniciado = true;

            Task.Run(async () =>
            {
                while (true)
                {
                    LimpiarPorPorcentaje(90, 70);
                    await Task.Delay(TimeSpan.FromMinutes(30)); // cada 30 min
                }
            });
        }
    }
}
