/*
 * Performs insert, update, delete, listing, lookup and login against the Usuarios table through
 * OleDb, using static fields as one shared record. Insertar and Actualizar write whatever Nombre,
 * Clave, Nivel and Id currently hold, so callers must set those fields first. Buscar loads a row
 * into the same fields. Login fills clsSesion instead. Every method except Listar catches any
 * exception, shows it in a message box and reports failure through its return value rather than
 * rethrowing.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SecureVision
{
    internal class clsUsuarios
    {
        /// <summary>
        /// These static fields are one record shared across the whole application. Buscar
        /// overwrites all four and Login overwrites Clave, so values set for a later Insertar or
        /// Actualizar can be replaced in between.
        /// </summary>
        public static int Id;
        public static string Nombre;
        public static string Clave;
        public static string Nivel;

        // =========================
        // INSERTAR
        // =========================
        public static bool Insertar()
        {
            try
            {
                using (OleDbConnection cnn = clsConexion.GetConnection())
                {
                    // OleDb binds ? placeholders by position, not by name, so the AddWithValue
                    // calls must follow the column order in this SQL text. The "?" names are
                    // ignored.
                    string sql = "INSERT INTO Usuarios (Nombre, Clave, Nivel) VALUES (?, ?, ?)";

                    using (OleDbCommand cmd = new OleDbCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("?", Nombre);
                        cmd.Parameters.AddWithValue("?", Clave);
                        cmd.Parameters.AddWithValue("?", Nivel);

                        cmd.ExecuteNonQuery();
                        // True only means the command ran without throwing.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Insertar: " + ex.Message);
                return false;
            }
        }

        // =========================
        // ACTUALIZAR
        // =========================
        public static bool Actualizar()
        {
            try
            {
                using (OleDbConnection cnn = clsConexion.GetConnection())
                {
                    string sql = "UPDATE Usuarios SET Nombre=?, Clave=?, Nivel=? WHERE Id=?";

                    using (OleDbCommand cmd = new OleDbCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("?", Nombre);
                        cmd.Parameters.AddWithValue("?", Clave);
                        cmd.Parameters.AddWithValue("?", Nivel);
                        // Id is added last because its WHERE placeholder comes after the three SET
                        // placeholders.
                        cmd.Parameters.AddWithValue("?", Id);

                        cmd.ExecuteNonQuery();
                        // The affected-row count from ExecuteNonQuery is discarded, so this
                        // returns true even when no row has that Id.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Actualizar: " + ex.Message);
                return false;
            }
        }

        // =========================
        // ELIMINAR
        // =========================
        public static bool Eliminar(int id)
        {
            try
            {
                using (OleDbConnection cnn = clsConexion.GetConnection())
                {
                    string sql = "DELETE FROM Usuarios WHERE Id=?";

                    using (OleDbCommand cmd = new OleDbCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("?", id);
                        cmd.ExecuteNonQuery();
                        // As in Actualizar, this returns true even when no row matched the id.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Eliminar: " + ex.Message);
                return false;
            }
        }

        // =========================
        // LISTAR
        // =========================
        public static DataTable Listar()
        {
            string sql = "SELECT * FROM Usuarios";
            // Unlike the other methods there is no try/catch here, so whatever EjecutarConsulta
            // does on failure reaches the caller directly.
            return clsConexion.EjecutarConsulta(sql);
        }

        // =========================
        // BUSCAR POR ID
        // =========================
        public static bool Buscar(int id)
        {
            try
            {
                using (OleDbConnection cnn = clsConexion.GetConnection())
                {
                    string sql = "SELECT * FROM Usuarios WHERE Id=?";

                    using (OleDbCommand cmd = new OleDbCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("?", id);

                        using (OleDbDataReader dr = cmd.ExecuteReader())
                        {
                            // Only the first returned row is read. When nothing matches, the
                            // static fields keep their previous values and the method falls
                            // through to return false.
                            if (dr.Read())
                            {
                                Id = Convert.ToInt32(dr["Id"]);
                                Nombre = dr["Nombre"].ToString();
                                Clave = dr["Clave"].ToString();
                                Nivel = dr["Nivel"].ToString();
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Buscar: " + ex.Message);
            }

            // Reached both when no row matched and after an exception was already shown to the
            // user.
            return false;
        }

        // =========================
        // LOGIN
        // =========================
        public static bool Login(string usuario, string clave)
        {
            try
            {
                using (OleDbConnection cnn = clsConexion.GetConnection())
                {
                    // A row must match both the given Nombre and Clave for the login to succeed.
                    string sql = "SELECT * FROM Usuarios WHERE Nombre=? AND Clave=?";

                    using (OleDbCommand cmd = new OleDbCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("?", usuario);
                        cmd.Parameters.AddWithValue("?", clave);

                        using (OleDbDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                // ✅ SESIÓN
                                clsSesion.IdUsuario = Convert.ToInt32(dr["Id"]);
                                // Only the first matching row is used to fill the session.
                                clsSesion.Nombre = dr["Nombre"].ToString();
                                clsSesion.Nivel = dr["Nivel"].ToString();
                                clsSesion.Activo = true;

                                // The row's Clave also goes into the shared static field, but this
                                // class's Id, Nombre and Nivel are left untouched.
                                Clave = dr["Clave"].ToString();
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en login: " + ex.Message);
            }

            // When no row matched, clsSesion is not assigned and keeps whatever it held before.
            return false;
        }
    }
}
