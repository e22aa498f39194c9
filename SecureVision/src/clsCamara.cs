/*
 * Maps one row of the Camaras table to public fields. Static methods load, list and delete rows by
 * id, and instance methods insert or update a row from the fields. All database access goes
 * through clsConexion. Text fields are passed as positional parameters, while numbers and the
 * active flag are written into the SQL text.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace SecureVision
{
    internal class clsCamara
    {
        public int camaraID;
        public string nombre;
        public string usuario;
        public string clave;
        public string ip;
        public int puerto;
        public int canal;
        public int subtipo;
        public bool activa;

        public string marca;

        public string rtsp;
        /// <summary>
        /// Returns null when no row has the id. Null text columns come back as empty strings, but a
        /// null numeric or Activa column makes Convert throw.
        /// </summary>
        public static clsCamara CargarCamara(int id)
        {
            string sql = $"SELECT * FROM Camaras WHERE CamaraID = {id}";
            DataTable dt = clsConexion.EjecutarConsulta(sql);

            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                return new clsCamara
                {
                    camaraID = Convert.ToInt32(row["CamaraID"]),
                    nombre = row["Nombre"]?.ToString() ?? "",
                    usuario = row["Usuario"]?.ToString() ?? "",
                    clave = row["Clave"]?.ToString() ?? "",
                    ip = row["Ip"]?.ToString() ?? "",
                    puerto = Convert.ToInt32(row["Puerto"]),
                    canal = Convert.ToInt32(row["Canal"]),
                    subtipo = Convert.ToInt32(row["Subtipo"]),
                    activa = Convert.ToBoolean(row["Activa"]),
                    marca = row["Marca"]?.ToString() ?? "",
                    rtsp = row["Rtsp"]?.ToString() ?? ""
                };
            }

            return null;
        }
        public bool Insertar()
        {
            // The six ? marks are filled in argument order: nombre, usuario, clave, ip, marca,
            // rtsp. Activa is written as 1 or 0.
            string sql = "INSERT INTO Camaras (Nombre, Usuario, Clave, Ip, Puerto, Canal, Subtipo, Activa,Marca,Rtsp) " +
                         $"VALUES (?, ?, ?, ?, {puerto}, {canal}, {subtipo}, {Convert.ToInt32(activa)},?,?)";

            int filas = clsConexion.EjecutarComando(sql, nombre, usuario, clave, ip, marca, rtsp);
            // True when at least one row was inserted.
            return filas > 0;
        }
        public bool Editar()
        {
            // The row is chosen by camaraID, so the object must carry the id of an existing row,
            // for example from CargarCamara; otherwise no row matches and the method returns
            // false.
            string sql = $"UPDATE Camaras SET Nombre = ?, Usuario = ?, Clave = ?, Ip = ?, " +
                         $"Puerto = {puerto}, " +
                         $"Canal = {canal}, " +
                         $"Subtipo = {subtipo}, " +
                         $"Activa = {Convert.ToInt32(activa)}, " +
                         $"Marca = ?, Rtsp = ? " +
                         $"WHERE CamaraID = {camaraID}";

            int filas = clsConexion.EjecutarComando(sql, nombre, usuario, clave, ip, marca, rtsp);
            return filas > 0;
        }
        public static bool Eliminar(int id)
        {
            string sql = $"DELETE FROM Camaras WHERE CamaraID = {id}";

            int filas = clsConexion.EjecutarComando(sql);
            // False when no row had that id.
            return filas > 0;
        }
        public static DataTable Mostrar()
        {
            string sql = "SELECT * FROM Camaras ORDER BY CamaraID";
            return clsConexion.EjecutarConsulta(sql);
        }
        public static DataTable MostrarNombre()
        {
            // Returns only the id, name and IP, for lists that need nothing more.
            string sql = "SELECT CamaraID,Nombre,Ip FROM Camaras ORDER BY CamaraID";
            return clsConexion.EjecutarConsulta(sql);
        }
    }
}
