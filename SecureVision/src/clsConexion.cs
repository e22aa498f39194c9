/*
 * Finds the Access database path in ruta.txt beside the executable and runs queries and commands
 * against it through the ACE OLE DB provider. CargarRutaDesdeArchivo has to run before any query,
 * or GetConnection shows an error and throws. Each helper opens its own connection and closes it
 * on return, so separate calls share no transaction. Failures are shown in message boxes.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace SecureVision
{
    internal class clsConexion
    {
        public static string PathBD = "";
        /// <summary>
        /// The content is trimmed, so a trailing newline is accepted. A missing or empty file only
        /// shows a message and leaves PathBD as it was.
        /// </summary>
        public static void CargarRutaDesdeArchivo()
        {
            string rutaArchivo = Path.Combine(Application.StartupPath, "ruta.txt");

            if (File.Exists(rutaArchivo))
            {
                string rutaBD = File.ReadAllText(rutaArchivo).Trim();
                if (!string.IsNullOrEmpty(rutaBD))
                {
                    PathBD = rutaBD;
                }
                else
                {
                    MessageBox.Show("El archivo 'ruta.txt' está vacío.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("El archivo 'ruta.txt' no existe.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static OleDbConnection GetConnection()
        {
            if (string.IsNullOrWhiteSpace(PathBD))
            {
                MessageBox.Show("La ruta de la base de datos no está definida.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure a message box is shown and the caller gets the cause as an exception.
                throw new InvalidOperationException("La ruta de la base de datos no está definida.");
            }

            string cadenaConexion = $"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={PathBD};Persist Security Info=False;";

            try
            {
                OleDbConnection con = new OleDbConnection(cadenaConexion);
                con.Open();
                return con;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error al conectar con la base de datos: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Rethrows after the message, so the caller still gets the original exception.
                throw;
            }
        }
        public static DataTable EjecutarConsulta(string sql)
        {
            using (OleDbConnection con = GetConnection())
            using (OleDbCommand cmd = new OleDbCommand(sql, con))
            using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                // The connection is already open, so Fill leaves it open and the using block
                // closes it.
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// A call with only the SQL text binds to this overload, not to the params one.
        /// </summary>
        public static int EjecutarComando(string sql)
        {
            using (OleDbConnection con = GetConnection())
            using (OleDbCommand cmd = new OleDbCommand(sql, con))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static int EjecutarComando(string sql, params object[] valores)
        {
            using (OleDbConnection con = GetConnection())
            using (OleDbCommand cmd = new OleDbCommand(sql, con))
            {
                if (valores != null)
                {
                    foreach (object valor in valores)
                    {
                        // OLE DB parameters are positional: the name is ignored, and the order
                        // must match the ? marks. A null value is stored as an empty string, not
                        // as NULL.
                        cmd.Parameters.AddWithValue("?", valor ?? "");
                    }
                }
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
