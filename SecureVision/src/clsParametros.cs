/*
 * Maps rows of the Parametros settings table to objects and back, with every query going through
 * clsConexion, which opens a fresh connection per call. The two loaders read a row by Id or the
 * first row returned, and copy each column into the properties. Insertar and Editar write numbers
 * and Yes/No values straight into the SQL text and pass only the three text fields RutaDisco,
 * Resolucion and ServidorWeb as positional parameters. Editar and Eliminar find their row by Id,
 * so an object to be edited should come from a loader.
 */
using System.Data;

namespace SecureVision
{
    /// <summary>
    /// Settings row in the Parametros table. Booleans are written as -1 or 0, which are the Access
    /// values for true and false.
    /// </summary>
    internal class clsParametros
    {
        /// <summary>
        /// Set only by the loaders; Insertar does not send it, so the database assigns the new
        /// row's Id and this property keeps whatever value it had before.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Folder the recordings go to; the tests point it at their own folder and create video
        /// files directly inside it.
        /// </summary>
        public string RutaDisco { get; set; }

        public int TamanoDiscoGB { get; set; }

        public int DiasRetencion { get; set; }

        public int UmbralMovimiento { get; set; }

        public int RetrasoGrabacion { get; set; }

        public int FPS { get; set; }

        public string Resolucion { get; set; }

        public bool HabilitarGrabacion { get; set; }

        public bool Sobrescribir { get; set; }

        public int NumeroCamaras { get; set; }

        public string ServidorWeb { get; set; }

        public bool ServicioWeb { get; set; }

        /// <summary>
        /// Returns null when no row has this id. DBNull in a numeric or boolean column makes the
        /// conversion throw.
        /// </summary>
        public static clsParametros CargarParametros(int id)
        {

            clsParametros obj = null;

            // id is an int, so the interpolated text can only be digits, with a leading minus sign
            // for negative values.
            string sql = $"SELECT * FROM Parametros WHERE Id = {id}";

            DataTable dt = clsConexion.EjecutarConsulta(sql);

            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];

                // ToString turns DBNull in the text columns into an empty string rather than null,
                // so only the numeric and Yes/No columns can make this block throw.
                obj = new clsParametros
                {
                    Id = System.Convert.ToInt32(row["Id"]),
                    RutaDisco = row["RutaDisco"].ToString(),
                    TamanoDiscoGB = System.Convert.ToInt32(row["TamanoDiscoGB"]),
                    DiasRetencion = System.Convert.ToInt32(row["DiasRetencion"]),
                    UmbralMovimiento = System.Convert.ToInt32(row["UmbralMovimiento"]),
                    RetrasoGrabacion = System.Convert.ToInt32(row["RetrasoGrabacion"]),
                    FPS = System.Convert.ToInt32(row["FPS"]),
                    Resolucion = row["Resolucion"].ToString(),
                    HabilitarGrabacion = System.Convert.ToBoolean(row["HabilitarGrabacion"]),
                    Sobrescribir = System.Convert.ToBoolean(row["Sobrescribir"]),
                    NumeroCamaras = System.Convert.ToInt32(row["NumeroCamaras"]),
                    ServidorWeb = row["ServidorWeb"].ToString(),
                    ServicioWeb = System.Convert.ToBoolean(row["ServicioWeb"])
                };
            }

            return obj;
        }
        public bool Insertar()
        {
            // With FPS = 15 and HabilitarGrabacion = true, the text reads "..., 15, ?, -1, ..."
            // and the three ? marks stand for RutaDisco, Resolucion and ServidorWeb.
            string sql = $@"
                         INSERT INTO Parametros 
                         (RutaDisco, TamanoDiscoGB, DiasRetencion, UmbralMovimiento, RetrasoGrabacion, FPS, Resolucion, HabilitarGrabacion, Sobrescribir, NumeroCamaras, ServidorWeb, ServicioWeb)
                         VALUES
                         (?, {TamanoDiscoGB}, {DiasRetencion}, {UmbralMovimiento}, {RetrasoGrabacion}, {FPS}, ?, {(HabilitarGrabacion ? -1:0)}, {(Sobrescribir ? -1:0)},'{NumeroCamaras}',?,{(ServicioWeb ? -1 : 0)})";
            // The arguments follow the order of the ? marks, and EjecutarComando sends any null
            // among them as an empty string.
            int filas = clsConexion.EjecutarComando(sql, RutaDisco, Resolucion, ServidorWeb);
            // True when a row was inserted; the Id the database gave it is not read back into this
            // object.
            return filas > 0;
        }

        public bool Editar()
        {
            string sql = $@"
                         UPDATE Parametros SET
                         RutaDisco = ?,
                         TamanoDiscoGB = {TamanoDiscoGB},
                         DiasRetencion = {DiasRetencion},
                         UmbralMovimiento = {UmbralMovimiento},
                         RetrasoGrabacion = {RetrasoGrabacion},
                         FPS = {FPS},
                         Resolucion = ?,
                         HabilitarGrabacion = {(HabilitarGrabacion ? -1 : 0)},
                         Sobrescribir = {(Sobrescribir ? -1 : 0)},
                         NumeroCamaras = '{NumeroCamaras}',
                         ServidorWeb = ?,
                         ServicioWeb = {(ServicioWeb ? -1 : 0)}
                         WHERE Id = {Id}";

            // The three values must match the order of the ? marks: RutaDisco, Resolucion,
            // ServidorWeb.
            int filas = clsConexion.EjecutarComando(sql, RutaDisco, Resolucion, ServidorWeb);
            // False when no row has this Id, because nothing was updated.
            return filas > 0;
        }

        public static bool Eliminar(int id)
        {
            string sql = $"DELETE FROM Parametros WHERE Id = {id}";
            int filas = clsConexion.EjecutarComando(sql);
            // False when no row matched the Id.
            return filas > 0;
        }

        public static DataTable Mostrar()
        {
            // Lists the newest settings rows first.
            string sql = $"SELECT * FROM Parametros ORDER BY Id DESC";
            return clsConexion.EjecutarConsulta(sql);
        }

        public static clsParametros CargarParametros()
        {
            clsParametros obj = null;

            // TOP 1 without ORDER BY can return any row when several exist. Returns null when the
            // table is empty.
            string sql = "SELECT TOP 1 * FROM Parametros";

            DataTable dt = clsConexion.EjecutarConsulta(sql);

            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];

                // Same mapping as the Id-based loader, so a column added to the table must be read
                // in both places.
                obj = new clsParametros
                {
                    Id = System.Convert.ToInt32(row["Id"]),
                    RutaDisco = row["RutaDisco"].ToString(),
                    TamanoDiscoGB = System.Convert.ToInt32(row["TamanoDiscoGB"]),
                    DiasRetencion = System.Convert.ToInt32(row["DiasRetencion"]),
                    UmbralMovimiento = System.Convert.ToInt32(row["UmbralMovimiento"]),
                    RetrasoGrabacion = System.Convert.ToInt32(row["RetrasoGrabacion"]),
                    FPS = System.Convert.ToInt32(row["FPS"]),
                    Resolucion = row["Resolucion"].ToString(),
                    HabilitarGrabacion = System.Convert.ToBoolean(row["HabilitarGrabacion"]),
                    Sobrescribir = System.Convert.ToBoolean(row["Sobrescribir"]),
                    NumeroCamaras = System.Convert.ToInt32(row["NumeroCamaras"]),
                    ServidorWeb = row["ServidorWeb"].ToString(),
                    ServicioWeb = System.Convert.ToBoolean(row["ServicioWeb"])
                };
            }

            return obj;
        }
    }
}
