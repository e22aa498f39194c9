/*
 * Tests for the VLC player's own data classes, and for frmVideoPlayer on clips made by ffmpeg
 * during the test. The constructor points clsConexion at the per-test database before any test
 * reads it. Player state is read from private fields and controls, and seeking is driven through
 * TrackBar's OnMouseUp.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VLC;
using Xunit;

public class ReproductorTests : Prueba
{
    public ReproductorTests()
    {
        clsConexion.PathBD = BaseDatos;
    }

    [Fact]
    public void Los_parametros_del_reproductor_se_insertan_cargan_editan_y_eliminan()
    {
        Assert.True(new clsParametros { RutaDisco = "/videos", Resolucion = "640x480", FPS = 10, Sobrescribir = true }.Insertar());
        int id = Convert.ToInt32(clsParametros.Mostrar().Rows[0]["Id"]);
        clsParametros leido = clsParametros.CargarParametros(id);
        Assert.Equal(("/videos", "640x480", 10, true), (leido.RutaDisco, leido.Resolucion, leido.FPS, leido.Sobrescribir));

        leido.RutaDisco = "/otra";
        Assert.True(leido.Editar());
        Assert.Equal("/otra", clsParametros.CargarParametros(id).RutaDisco);
        // CargarParametros with no id gives the schema's row, whose Id is 1.
        Assert.Equal(1, clsParametros.CargarParametros().Id);

        Assert.True(clsParametros.Eliminar(id));
        Assert.Null(clsParametros.CargarParametros(id));
    }

    [Fact]
    public void Sin_base_de_datos_la_consulta_falla_con_la_causa_que_muestra()
    {
        clsConexion.PathBD = Path.Combine(Carpeta, "no.db");
        Exception error = Assert.ThrowsAny<Exception>(() => clsParametros.CargarParametros());
        // The box shown adds a prefix to the exception's message, and the exception still reaches
        // the caller.
        Assert.Equal(new[] { "Error al conectar con la base de datos: " + error.Message }, Mensajes);
    }

    [Fact]
    public void El_reproductor_abre_y_reproduce_una_grabacion()
    {
        string clip = Path.Combine(Carpeta, "clip.mkv");
        // ffmpeg writes a 3-second, 10 fps test pattern. WaitForExit keeps the player from opening
        // a file that is only partly written.
        Process.Start("ffmpeg", $"-loglevel error -f lavfi -i testsrc=duration=3:size=320x240:rate=10 -y \"{clip}\"").WaitForExit();

        var reproductor = new frmVideoPlayer(clip);
        reproductor.Show();
        TrackBar barra = reproductor.Controls.OfType<Panel>().Single().Controls.OfType<TrackBar>().Single();
        // A 3-second clip gives a Maximum of 3000, so the bar counts milliseconds, and a Value
        // above 0 shows that playback moved the bar.
        Esperar(() => barra.Maximum == 3000 && barra.Value > 0);
        Assert.Empty(Mensajes);
    }

    [Fact]
    public void Tras_el_final_la_barra_lleva_la_reproduccion_a_la_posicion_elegida()
    {
        string clip = Path.Combine(Carpeta, "clip.mkv");
        Process.Start("ffmpeg", $"-loglevel error -f lavfi -i testsrc=duration=4:size=320x240:rate=10 -y \"{clip}\"").WaitForExit();

        var reproductor = new frmVideoPlayer(clip);
        reproductor.Show();
        var jugador = (LibVLCSharp.Shared.MediaPlayer)typeof(frmVideoPlayer).GetField("_mediaPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reproductor);
        TrackBar barra = reproductor.Controls.OfType<Panel>().Single().Controls.OfType<TrackBar>().Single();
        Esperar(() => jugador.State == LibVLCSharp.Shared.VLCState.Ended);

        // Value 1000 is 1 second into the 4-second clip.
        barra.Value = 1000;
        // Mouse-up is what makes the bar seek; setting Value alone is not expected to move
        // playback.
        typeof(TrackBar).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(barra, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
        // Time between 1500 and 3500 ms shows that playback restarted from about 1 second, not
        // from 0 or the end.
        Esperar(() => jugador.IsPlaying && jugador.Time > 1500 && jugador.Time < 3500, 5000);
    }

    [Fact]
    public void Una_grabacion_que_no_existe_muestra_su_mensaje()
    {
        // The form is disposed after Show, and the missing-file box is expected during Show.
        using (var reproductor = new frmVideoPlayer(Path.Combine(Carpeta, "no.mkv"))) reproductor.Show();
        Assert.Contains(Mensajes, m => m.StartsWith("El archivo de video no se encuentra en la ruta:"));
    }
}
