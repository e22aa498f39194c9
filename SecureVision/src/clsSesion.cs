/*
 * Keeps the current user's id, name and Nivel as static state, which CerrarSesion clears and marks
 * inactive.
 */
namespace SecureVision
{
    internal class clsSesion
    {
        public static bool Activo = false;
        public static int IdUsuario;
        public static string Nombre;
        public static string Nivel;
        public static void CerrarSesion()
        {
            IdUsuario = 0;
            Nombre = "";
            Nivel = "";
            Activo = false;
        }
    }
}
