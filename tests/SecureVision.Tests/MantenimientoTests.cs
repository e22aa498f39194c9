/*
 * Checks the two video cleanups. One removes videos older than a retention in days; the other
 * removes the oldest videos while the folder is over 90 percent of TamanoDiscoGB. File names,
 * sizes and the third argument of Video set up each case.
 */
using System.IO;
using SecureVision;
using Xunit;

public class MantenimientoTests : PruebaSV
{
    private const long MB250 = 250L * 1024 * 1024;

    [Fact]
    public void Solo_se_borran_los_videos_mas_viejos_que_la_retencion()
    {
        string mkv = Video("a.mkv", 10, 10), mp4 = Video("b.MP4", 10, 10), txt = Video("c.txt", 10, 10), nuevo = Video("d.mkv", 10, 1);
        clsMantenimiento.LimpiarVideosAntiguos(7);
        // Only the .mkv and .MP4 files made with 10 are removed. Case is ignored in the extension,
        // the .txt file stays, and the file made with 1 stays too.
        Assert.Equal(new[] { false, false, true, true }, new[] { File.Exists(mkv), File.Exists(mp4), File.Exists(txt), File.Exists(nuevo) });
    }

    [Fact]
    public void Al_90_por_ciento_se_borran_los_mas_viejos_hasta_el_70()
    {
        clsGlobal.Config.TamanoDiscoGB = 1;
        string[] videos = { Video("1.mkv", MB250, 4), Video("2.mp4", MB250, 3), Video("3.mkv", MB250, 2), Video("4.mkv", MB250, 1) };
        clsMantenimiento.LimpiarPorPorcentaje();
        // Four files of 250 MB fill about 98 percent of 1 GB, or 100 percent if a GB is 1000 MB.
        // Dropping the oldest leaves about 73 or 75 percent, still over 70, so a second file goes
        // and 500 MB remains.
        Assert.Equal(new[] { false, false, true, true }, System.Array.ConvertAll(videos, File.Exists));
    }

    [Fact]
    public void Bajo_el_90_por_ciento_o_sin_tamano_no_se_borra_nada()
    {
        clsGlobal.Config.TamanoDiscoGB = 1;
        string[] videos = { Video("1.mkv", MB250, 3), Video("2.mkv", MB250, 2), Video("3.mkv", MB250, 1) };
        // Three files of 250 MB make about 73 or 75 percent, under 90, so nothing is deleted.
        clsMantenimiento.LimpiarPorPorcentaje();
        Assert.All(videos, v => Assert.True(File.Exists(v)));

        Video("4.mkv", MB250, 0);
        // A size of 0 turns the cleanup off even with a fourth file added.
        clsGlobal.Config.TamanoDiscoGB = 0;
        clsMantenimiento.LimpiarPorPorcentaje();
        Assert.All(videos, v => Assert.True(File.Exists(v)));
    }
}
