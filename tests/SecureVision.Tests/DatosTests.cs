/*
 * Runs the save, list, load, edit and delete methods of parameters, cameras and users against the
 * per-test database. The database already holds one parameter row (with NumeroCamaras 4) and one
 * user, admin/admin, so counts and row indexes allow for them.
 */
using System;
using System.Data;
using SecureVision;
using Xunit;

public class DatosTests : PruebaSV
{
    [Fact]
    public void Parametros_se_insertan_listan_cargan_editan_y_eliminan()
    {
        var nuevo = new clsParametros { RutaDisco = "/videos", TamanoDiscoGB = 50, Resolucion = "640x480", HabilitarGrabacion = true, NumeroCamaras = 8, ServidorWeb = "http://127.0.0.1:8080/", ServicioWeb = true };
        Assert.True(nuevo.Insertar());

        DataTable filas = clsParametros.Mostrar();
        // Two rows: the new one plus the row from the schema, and the new row is expected to come
        // first.
        Assert.Equal(2, filas.Rows.Count);
        int id = Convert.ToInt32(filas.Rows[0]["Id"]);
        clsParametros leido = clsParametros.CargarParametros(id);
        Assert.Equal(("/videos", 8, "http://127.0.0.1:8080/"), (leido.RutaDisco, leido.NumeroCamaras, leido.ServidorWeb));
        Assert.True(leido.ServicioWeb && leido.HabilitarGrabacion && !leido.Sobrescribir);

        leido.ServicioWeb = false;
        leido.Resolucion = "1920x1080";
        Assert.True(leido.Editar());
        Assert.Equal((false, "1920x1080"), (clsParametros.CargarParametros(id).ServicioWeb, clsParametros.CargarParametros(id).Resolucion));
        // CargarParametros with no id still returns the schema's row, not the new one.
        Assert.Equal(4, clsParametros.CargarParametros().NumeroCamaras);

        Assert.True(clsParametros.Eliminar(id));
        Assert.Null(clsParametros.CargarParametros(id));
        // Deleting a row that is already gone reports false instead of throwing.
        Assert.False(clsParametros.Eliminar(id));
    }

    [Fact]
    public void Camaras_se_insertan_listan_editan_y_eliminan()
    {
        Assert.True(new clsCamara { nombre = "Entrada", ip = "127.0.0.1", puerto = 554, activa = true, marca = "Dahua" }.Insertar());
        int id = Convert.ToInt32(clsCamara.MostrarNombre().Rows[0]["CamaraID"]);

        clsCamara leida = clsCamara.CargarCamara(id);
        Assert.Equal(("Entrada", "Dahua", 554, true), (leida.nombre, leida.marca, leida.puerto, leida.activa));

        leida.nombre = "Patio";
        leida.activa = false;
        Assert.True(leida.Editar());
        Assert.False(clsCamara.CargarCamara(id).activa);
        Assert.Equal("Patio", clsCamara.Mostrar().Rows[0]["Nombre"]);

        Assert.True(clsCamara.Eliminar(id));
        Assert.Null(clsCamara.CargarCamara(id));
    }

    [Fact]
    public void Usuarios_se_guardan_y_el_login_llena_la_sesion_solo_con_la_clave_correcta()
    {
        // clsUsuarios keeps its input in static fields, which Insertar and Actualizar read.
        clsUsuarios.Nombre = "operador";
        clsUsuarios.Clave = "1234";
        clsUsuarios.Nivel = "2";
        Assert.True(clsUsuarios.Insertar());
        // Row 0 is the shipped admin user, so the new user is row 1.
        int id = Convert.ToInt32(clsUsuarios.Listar().Rows[1]["Id"]);
        Assert.True(clsUsuarios.Buscar(id));
        clsUsuarios.Clave = "5678";
        Assert.True(clsUsuarios.Actualizar());

        // The old password is refused after the update, and a failed login leaves the session
        // closed.
        Assert.False(clsUsuarios.Login("operador", "1234"));
        Assert.False(clsSesion.Activo);
        Assert.True(clsUsuarios.Login("operador", "5678"));
        Assert.Equal((true, id, "operador", "2"), (clsSesion.Activo, clsSesion.IdUsuario, clsSesion.Nombre, clsSesion.Nivel));

        Assert.True(clsUsuarios.Eliminar(id));
        Assert.False(clsUsuarios.Buscar(id));
    }

    [Fact]
    public void Sin_ruta_de_base_de_datos_la_consulta_falla_con_su_mensaje()
    {
        clsConexion.PathBD = "";
        Exception error = Assert.ThrowsAny<Exception>(() => clsCamara.Mostrar());
        // The exception reaches the caller, and its message is the only box shown.
        Assert.Equal(new[] { error.Message }, Mensajes);
    }
}
