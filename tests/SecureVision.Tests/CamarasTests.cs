/*
 * Drives CameraHandler, the camera form frmCCTV4 and its password dialog directly. Handlers are
 * advanced by calling Process in loops, with short sleeps so that time-based delays can pass. Form
 * tests press buttons and read the boxes that Prueba captures into Mensajes.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SecureVision;
using Xunit;

public class CamarasTests : PruebaSV
{
    [Fact]
    public void Cada_marca_arma_su_url_y_otra_usa_la_suya()
    {
        // Release is called right after construction, and RtspUrl is still read afterwards, so the
        // URL is fixed once the handler is built.
        string Url(CameraBrand marca)
        {
            var h = new CameraHandler("127.0.0.1", "u", "c", marca, null, "prueba", null, "rtsp://127.0.0.1:8554/otra");
            h.Release();
            return h.RtspUrl;
        }
        Assert.Equal("rtsp://u:c@127.0.0.1:554/cam/realmonitor?channel=1&subtype=0", Url(CameraBrand.Dahua));
        Assert.Equal("rtsp://u:c@127.0.0.1:554/live/ch0", Url(CameraBrand.Nexxt));
        Assert.Equal("rtsp://u:c@127.0.0.1:554/Streaming/Channels/101", Url(CameraBrand.Hikvision));
        Assert.Equal("rtsp://127.0.0.1:8554/otra", Url(CameraBrand.OTHER));
    }

    [Fact]
    public void El_movimiento_inicia_la_grabacion_y_la_quietud_la_detiene()
    {
        clsGlobal.Config.UmbralMovimiento = 500;
        clsGlobal.Config.RetrasoGrabacion = 300;
        var h = new CameraHandler("", "", "", CameraBrand.OTHER, null, "prueba", null, Clip(10, 40));

        for (int i = 0; i < 10; i++) h.Process();
        Assert.True(h.IsRecording);
        // Starting a recording is expected to create the RutaDisco folder.
        Assert.True(Directory.Exists(clsGlobal.Config.RutaDisco));

        // Forty rounds with at least 30 ms of sleep give the 300 recording delay more than a
        // second to run out, and the loop stops early once recording ends.
        for (int i = 0; i < 40 && h.IsRecording; i++)
        {
            h.Process();
            Thread.Sleep(30);
        }
        Assert.False(h.IsRecording);
        h.Release();
    }

    [Fact]
    public void Una_camara_que_se_cae_se_reabre_y_sin_imagenes_la_grabacion_se_detiene()
    {
        clsGlobal.Config.UmbralMovimiento = 500;
        clsGlobal.Config.RetrasoGrabacion = 300;
        string clip = Clip(10, 0);
        var h = new CameraHandler("", "", "", CameraBrand.OTHER, null, "prueba", null, clip);
        for (int i = 0; i < 10; i++) h.Process();
        Assert.True(h.IsRecording);

        // The stream ends: the read comes back empty and the capture is opened again.
        h.Process();
        h.Process();
        // A position of 1 shows that the capture was opened again from the start and has read one
        // frame since.
        Assert.Equal(1, h.Capture.Get(OpenCvSharp.VideoCaptureProperties.PosFrames));

        // The camera is gone and can't be opened: the recording still stops after its delay.
        File.Delete(clip);
        // With the file deleted, every reopen fails and no frames arrive, yet recording is still
        // expected to end within the 60 rounds.
        for (int i = 0; i < 60 && h.IsRecording; i++)
        {
            h.Process();
            Thread.Sleep(30);
        }
        Assert.False(h.IsRecording);
        h.Release();
    }

    [Fact]
    public void La_vista_muestra_solo_las_camaras_activas()
    {
        // Long enough that the picture boxes are painted while frames still come: at the end of
        // the file the frame the handler converts is empty.
        string clip = Clip(5, 1500);
        new clsCamara { nombre = "Entrada", activa = true, marca = "OTHER", rtsp = clip }.Insertar();
        new clsCamara { nombre = "Apagada", activa = false, marca = "OTHER", rtsp = clip }.Insertar();
        // The brand "otro" matches no CameraBrand member in case, but the camera is still expected
        // on screen.
        new clsCamara { nombre = "Patio", activa = true, marca = "otro", rtsp = clip }.Insertar();

        var vista = new frmCCTV4();
        vista.Show();
        PictureBox[] cajas = Enumerable.Range(1, 3).Select(i => Buscar<PictureBox>(vista, "pictureBox" + i)).ToArray();
        Esperar(() => cajas[0].Image != null && cajas[1].Image != null);

        // The inactive camera is skipped, so two active cameras fill boxes 1 and 2 in insertion
        // order, and box 3 keeps an empty label and no image.
        Assert.Equal(new[] { "Entrada", "Patio", "" }, Enumerable.Range(1, 3).Select(i => Buscar<Label>(vista, "lblCamara" + i).Text));
        Assert.Null(cajas[2].Image);
    }

    [Fact]
    public void La_vista_se_cierra_solo_con_la_clave_del_usuario()
    {
        clsUsuarios.Login("admin", "admin");
        // Logging in and then out leaves a user in the table but no open session.
        clsSesion.CerrarSesion();
        var vista = new frmCCTV4();
        vista.Show();
        // With no ControlBox, btnCerrar and the password dialog are the only ways to close the
        // view.
        Assert.False(vista.ControlBox);

        Pulsar(vista, "btnCerrar");
        Form clave = Application.OpenForms["frmPass01"];
        // The same frmPass01 instance is reused for all three tries below, because a refused try
        // leaves it open.
        Escribir(clave, "txtClave", "admin");
        Pulsar(clave, "btnLogin");
        Assert.Contains("✅ No hay sesión abierta", Mensajes);
        Assert.NotNull(Application.OpenForms["frmCCTV4"]);

        clsUsuarios.Login("admin", "admin");
        Escribir(clave, "txtClave", "mala");
        Pulsar(clave, "btnLogin");
        Assert.Contains("✅ La clave no es correcta", Mensajes);
        Assert.NotNull(Application.OpenForms["frmCCTV4"]);

        Escribir(clave, "txtClave", "admin");
        Pulsar(clave, "btnLogin");
        Assert.Null(Application.OpenForms["frmCCTV4"]);
    }
}
