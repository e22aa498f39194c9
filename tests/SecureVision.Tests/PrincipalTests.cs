/*
 * Opens the main form and its menus and checks startup, the timer for the web server, button
 * access by session level, login, utilities, and the three setup screens. Settings are written to
 * the database before frmPrincipal opens, because its startup reads them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SecureVision;
using Xunit;

public class PrincipalTests : PruebaSV
{
    private frmPrincipal Abrir()
    {
        var principal = new frmPrincipal();
        principal.Show();
        // One pump lets the form's Load work run before the test goes on.
        Application.DoEvents();
        return principal;
    }

    [Fact]
    public void Al_iniciar_lee_la_configuracion_abre_su_vista_y_borra_lo_viejo()
    {
        clsParametros p = clsParametros.CargarParametros();
        p.NumeroCamaras = 8;
        p.Editar();
        string vieja = Video("vieja.mkv", 10, 30);

        frmPrincipal principal = Abrir();
        Assert.Contains("El archivo 'ruta.txt' no existe.", Mensajes);
        // NumeroCamaras 8 makes startup open the eight-camera view.
        Assert.NotNull(Application.OpenForms["frmCCTV8"]);
        // The old video is removed while messages are pumped, so the test waits for it rather than
        // checking at once.
        Esperar(() => !File.Exists(vieja));

        Pulsar(principal, "button1");
        Assert.Contains("El formulario de las cámaras  está abierto debe cerrarlo primero", Mensajes);
        Pulsar(principal, "button6");
        Assert.Contains(Mensajes, m => m.StartsWith("No se puede cerrar la aplicación"));
    }

    [Fact]
    public void Con_el_servicio_web_el_temporizador_consulta_el_servidor_cada_5_minutos()
    {
        // Port 0 asks the system for a free port. The listener is stopped at once so that
        // HttpListener can bind the same port.
        var puerto = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        puerto.Start();
        string url = $"http://127.0.0.1:{((System.Net.IPEndPoint)puerto.LocalEndpoint).Port}/";
        puerto.Stop();
        var servidor = new System.Net.HttpListener();
        servidor.Prefixes.Add(url);
        servidor.Start();
        // The wait for a request starts before the form opens, so no early request is missed.
        var consulta = servidor.GetContextAsync();

        clsParametros p = clsParametros.CargarParametros();
        p.ServicioWeb = true;
        p.ServidorWeb = url;
        p.Editar();
        Abrir();
        var timer = (Timer)typeof(frmPrincipal).GetField("timerVerificar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Application.OpenForms["frmPrincipal"]);
        // 300000 ms is 5 minutes.
        Assert.Equal((true, 300000), (timer.Enabled, timer.Interval));

        // OnTick is invoked through reflection to fire one tick without waiting five minutes.
        typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
        Esperar(() => consulta.IsCompleted);
        Assert.Equal("GET", consulta.Result.Request.HttpMethod);
        // Closing the response lets the form's request finish before the server stops.
        consulta.Result.Response.Close();
        servidor.Stop();
    }

    [Fact]
    public void Los_botones_respetan_la_sesion_y_el_nivel()
    {
        frmPrincipal principal = Abrir();
        Pulsar(principal, "button5");
        // With no session, button5 opens the login form instead of refusing.
        Assert.NotNull(Application.OpenForms["frmLogin"]);

        clsSesion.Activo = true;
        clsSesion.Nivel = "2";
        Pulsar(principal, "button3");
        Assert.NotNull(Application.OpenForms["frmMenuUtilidades"]);
        Mensajes.Clear();
        Pulsar(principal, "button5");
        // Level 2 may open utilities with button3 but is refused configuration with button5, so
        // exactly one box appears.
        Assert.Equal(new[] { "❌ No tiene acceso" }, Mensajes);

        clsSesion.Nivel = "1";
        Pulsar(principal, "button5");
        Assert.NotNull(Application.OpenForms["frmMenuConfiguracion"]);

        clsSesion.Nivel = "3";
        Mensajes.Clear();
        Pulsar(principal, "button2");
        Pulsar(principal, "button3");
        // Level 3 is refused both button2 and button3, and button4 opens the about box for any
        // level.
        Assert.Equal(new[] { "❌ No tiene acceso", "❌ No tiene acceso" }, Mensajes);

        Pulsar(principal, "button4");
        Assert.NotNull(Application.OpenForms["frmAbout"]);
    }

    [Fact]
    public void El_login_abre_la_sesion_o_la_rechaza()
    {
        var login = new frmLogin();
        login.Show();
        Escribir(login, "txtUsuario", "admin");
        Escribir(login, "txtClave", "mala");
        Pulsar(login, "btnLogin");
        Assert.Contains("❌ Usuario o clave incorrectos", Mensajes);
        Assert.False(clsSesion.Activo);

        Escribir(login, "txtClave", "admin");
        Pulsar(login, "btnLogin");
        Assert.Equal((true, "1"), (clsSesion.Activo, clsSesion.Nivel));
        // A good login closes and disposes the form.
        Assert.True(login.IsDisposed);
    }

    [Fact]
    public void Utilidades_limpian_las_grabaciones_viejas_y_cierran_la_sesion()
    {
        clsUsuarios.Login("admin", "admin");
        string vieja = Video("vieja.mp4", 10, 30);
        var utilidades = new frmMenuUtilidades();
        utilidades.Show();

        Pulsar(utilidades, "btnLimpiarVideos");
        // No waiting is needed here: the cleanup finishes inside the click.
        Assert.False(File.Exists(vieja));
        Pulsar(utilidades, "btnCerrarSesion");
        Assert.False(clsSesion.Activo);
    }

    [Fact]
    public void Cada_pantalla_de_configuracion_guarda_en_su_tabla()
    {
        var parametros = new frmParametros();
        parametros.Show();
        DataGridView grilla = Buscar<DataGridView>(parametros, "dgvParametros");
        // A click on the first row loads the shipped parameters into the form, so Guardar edits
        // that row and the count stays at 1.
        typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grilla, new object[] { new DataGridViewCellEventArgs(0, 0) });
        Escribir(parametros, "txtRutaDisco", "/videos");
        Buscar<ComboBox>(parametros, "cboNumeroCamaras").SelectedItem = "8";
        Pulsar(parametros, "btnGuardar");
        Assert.Equal(("/videos", 8), (clsGlobal.Config.RutaDisco, clsGlobal.Config.NumeroCamaras));
        Assert.Equal(1, clsParametros.Mostrar().Rows.Count);

        var camaras = new frmCamaras();
        camaras.Show();
        Escribir(camaras, "txtNombre", "Entrada");
        Buscar<ComboBox>(camaras, "cboMarca").SelectedItem = "Hikvision";
        Pulsar(camaras, "btnGuardar");
        // The camera table starts empty, so the first saved camera gets id 1 and is active unless
        // the form changes it.
        Assert.Equal(("Entrada", "Hikvision", true), (clsCamara.CargarCamara(1).nombre, clsCamara.CargarCamara(1).marca, clsCamara.CargarCamara(1).activa));

        var usuarios = new frmUsuarios();
        usuarios.Show();
        Escribir(usuarios, "txtNombre", "operador");
        Escribir(usuarios, "txtClave", "1234");
        Escribir(usuarios, "txtNivel", "2");
        Pulsar(usuarios, "btnGuardar");
        Assert.True(clsUsuarios.Login("operador", "1234"));
        Assert.Equal("2", clsSesion.Nivel);
    }
}
