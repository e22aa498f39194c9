using System;
using System.Data.OleDb;
using System.IO;


using System.Data;
using System.Windows.Forms;

namespace VLC
{

internal class clsConexion
    {
        /// <summary>
        /// Stays empty until CargarRutaDesdeArchivo finds a non-empty ruta.txt, and GetConnection
        /// refuses to connect while it is blank.
        /// </summary>
        public static string PathBD = "";

        /// <summary>
        /// On a missing or empty file only a message is shown and PathBD keeps its previous value,
        /// so callers cannot tell success from failure except by checking PathBD.
        /// </summary>
        public static void CargarRutaDesdeArchivo()
        {
            // Ruta construida a partir del directorio de inicio
            string rutaArchivo = Path.Combine(Application.StartupPath, "ruta.txt");

            if (File.Exists(rutaArchivo))
            {
                // Trim removes the trailing newline that editors often add, which would otherwise
                // become part of the Data Source path.
                string contenido = File.ReadAllText(rutaArchivo).Trim();

                if (!string.IsNullOrEmpty(contenido))
                {
                    PathBD = contenido;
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
        // Método para obtener una conexión
        public static OleDbConnection GetConnection()
        {
            // Verificar si la ruta de la base de datos está vacía
            if (string.IsNullOrWhiteSpace(PathBD))
            {
                MessageBox.Show("La ruta de la base de datos no está definida.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new InvalidOperationException("La ruta de la base de datos no está definida.");
            }

            // Construir la cadena de conexión OleDb con la ruta de la base de datos
            string connectionString = $"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={PathBD};Persist Security Info=False;";

            try
            {
                // Crear y abrir la conexión
                OleDbConnection connection = new OleDbConnection(connectionString);
                connection.Open();
                return connection;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al conectar con la base de datos: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
        }

        /// <summary>
        /// Opens a new connection per call and fills a fresh table, so results are not shared
        /// between calls.
        /// </summary>
        public static DataTable EjecutarConsulta(string sql)
        {
            // Usando `using` para asegurarse de que la conexión se cierre después de usarse
            using (OleDbConnection conn = GetConnection())
            {
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                    {
                        DataTable dtConsulta = new DataTable();
                        adapter.Fill(dtConsulta);
                        return dtConsulta;
                    }
                }
            }
        }

        public static int EjecutarComando(string sql)
        {
            // Usando `using` para asegurarse de que la conexión se cierre después de usarse
            using (OleDbConnection conn = GetConnection())
            {
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        // Ejecuta un comando con parámetros posicionales (?)
        public static int EjecutarComando(string sql, params OleDbParameter[] parametros)
        {
            using (OleDbConnection conn = GetConnection())
            {
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    if (parametros != null)
                    {
                        cmd.Parameters.AddRange(parametros);
                    }
                    return cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
