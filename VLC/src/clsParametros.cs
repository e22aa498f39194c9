/*
 * Maps rows of the Parametros table to settings objects and back. The two loaders query through
 * clsConexion.EjecutarConsulta and copy the first returned row into a new instance, or return null
 * when nothing comes back. Insertar and Editar write an instance back through EjecutarComando,
 * sending the two text fields as positional parameters and formatting numbers and flags straight
 * into the SQL. Eliminar deletes by Id and Mostrar lists every row. Each write reports success as
 * at least one affected row, and clsConexion opens and closes a connection for each call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace VLC
{
    internal class clsParametros
    {
        public int Id { get; set; }
        public string RutaDisco { get; set; }
        public int TamanoDiscoGB { get; set; }
        public int DiasRetencion { get; set; }
        public int UmbralMovimiento { get; set; }
        public int RetrasoGrabacion { get; set; }
        public int FPS { get; set; }
        public string Resolucion { get; set; }
        public bool HabilitarGrabacion { get; set; }
        public bool Sobrescribir { get; set; }

        /// <summary>
        /// Returns null when no row has this Id; since id is an int, formatting it into the query
        /// yields just a number, so 5 gives "WHERE Id = 5".
        /// </summary>
        public static clsParametros CargarParametros(int id)
        {
            clsParametros parametros = null;
            string query = string.Format("SELECT * FROM Parametros WHERE Id = {0}", id);
            DataTable dt = clsConexion.EjecutarConsulta(query);

            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                // A DBNull in a numeric or flag column makes Convert throw, while a DBNull in a
                // text column becomes an empty string.
                parametros = new clsParametros
                {
                    Id = Convert.ToInt32(row["Id"]),
                    RutaDisco = row["RutaDisco"].ToString(),
                    TamanoDiscoGB = Convert.ToInt32(row["TamanoDiscoGB"]),
                    DiasRetencion = Convert.ToInt32(row["DiasRetencion"]),
                    UmbralMovimiento = Convert.ToInt32(row["UmbralMovimiento"]),
                    RetrasoGrabacion = Convert.ToInt32(row["RetrasoGrabacion"]),
                    FPS = Convert.ToInt32(row["FPS"]),
                    Resolucion = row["Resolucion"].ToString(),
                    HabilitarGrabacion = Convert.ToBoolean(row["HabilitarGrabacion"]),
                    Sobrescribir = Convert.ToBoolean(row["Sobrescribir"])
                };
            }
            return parametros;
        }

        public bool Insertar()
        {
            // Flags are written as -1 or 0, the values Access uses for Yes and No; the two ? slots
            // are filled by position, not by parameter name.
            string query = string.Format(@"
                         INSERT INTO Parametros 
                         (RutaDisco, TamanoDiscoGB, DiasRetencion, UmbralMovimiento, RetrasoGrabacion, FPS, Resolucion, HabilitarGrabacion, Sobrescribir)
                         VALUES
                         (?, {0}, {1}, {2}, {3}, {4}, ?, {5}, {6})",
                                        TamanoDiscoGB, DiasRetencion, UmbralMovimiento, RetrasoGrabacion, FPS, HabilitarGrabacion ? -1 : 0, Sobrescribir ? -1 : 0);

            // The parameters must stay in this order, RutaDisco then Resolucion, to match the ?
            // slots from left to right; null strings are sent as "".
            int filas = clsConexion.EjecutarComando(query,
                new OleDbParameter("@RutaDisco", RutaDisco ?? ""),
                new OleDbParameter("@Resolucion", Resolucion ?? ""));
            // True when the insert affected a row; the new Id is not read back, so this instance
            // keeps the Id it already had.
            return filas > 0;
        }

        public bool Editar()
        {
            string query = string.Format(@"
                         UPDATE Parametros SET
                         RutaDisco = ?,
                         TamanoDiscoGB = {0},
                         DiasRetencion = {1},
                         UmbralMovimiento = {2},
                         RetrasoGrabacion = {3},
                         FPS = {4},
                         Resolucion = ?,
                         HabilitarGrabacion = {5},
                         Sobrescribir = {6}
                         WHERE Id = {7}",
                                        TamanoDiscoGB, DiasRetencion, UmbralMovimiento, RetrasoGrabacion, FPS, HabilitarGrabacion ? -1 : 0, Sobrescribir ? -1 : 0, Id);

            // Id itself is never changed; if no row has it, nothing is updated and Editar returns
            // false.
            int filas = clsConexion.EjecutarComando(query,
                new OleDbParameter("@RutaDisco", RutaDisco ?? ""),
                new OleDbParameter("@Resolucion", Resolucion ?? ""));
            return filas > 0;
        }

        /// <summary>
        /// Returns false when no row with this Id exists.
        /// </summary>
        public static bool Eliminar(int id)
        {
            string query = string.Format("DELETE FROM Parametros WHERE Id = {0}", id);
            int filas = clsConexion.EjecutarComando(query);
            return filas > 0;
        }

        public static DataTable Mostrar()
        {
            // Highest Id first.
            string query = "SELECT * FROM Parametros ORDER BY Id DESC";
            return clsConexion.EjecutarConsulta(query);
        }

        // Este método carga los parámetros sin necesidad de un ID
        public static clsParametros CargarParametros()
        {
            clsParametros parametros = null;
            // Takes whichever single row the query returns first, with no Id filter; returns null
            // when the table is empty.
            string query = "SELECT TOP 1 * FROM Parametros";
            DataTable dt = clsConexion.EjecutarConsulta(query);

            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0]; // Usamos el primer registro
                parametros = new clsParametros
                {
                    Id = Convert.ToInt32(row["Id"]),
                    RutaDisco = row["RutaDisco"].ToString(),
                    TamanoDiscoGB = Convert.ToInt32(row["TamanoDiscoGB"]),
                    DiasRetencion = Convert.ToInt32(row["DiasRetencion"]),
                    UmbralMovimiento = Convert.ToInt32(row["UmbralMovimiento"]),
                    RetrasoGrabacion = Convert.ToInt32(row["RetrasoGrabacion"]),
                    FPS = Convert.ToInt32(row["FPS"]),
                    Resolucion = row["Resolucion"].ToString(),
                    HabilitarGrabacion = Convert.ToBoolean(row["HabilitarGrabacion"]),
                    Sobrescribir = Convert.ToBoolean(row["Sobrescribir"])
                };
            }
            return parametros;
        }

    }
}
