/*
 * Gives every test a fresh SQLite database, built from schema.sql in a temporary folder of its
 * own. A WinForms timer reads the text of each open message box into Mensajes and closes it, so
 * code that shows a modal box still returns. The timer only ticks while messages are pumped, which
 * is why Esperar and Pulsar call Application.DoEvents. Dispose closes every form, stops the timer
 * and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a database made from the shipped schema in a folder of its own, and every
/// message box shown meanwhile is read into Mensajes and closed.
/// </summary>
public abstract class Prueba : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a folder with a new name.
    /// </summary>
    protected readonly string Carpeta = Path.Combine(Path.GetTempPath(), "prueba-" + Guid.NewGuid().ToString("N"));
    protected readonly string BaseDatos;
    protected readonly List<string> Mensajes = new List<string>();
    private readonly System.Windows.Forms.Timer cierraMensajes = new System.Windows.Forms.Timer { Interval = 50 };

    protected Prueba()
    {
        Directory.CreateDirectory(Carpeta);
        BaseDatos = Path.Combine(Carpeta, "prueba.db");
        SqliteConnection.CreateFile(BaseDatos);
        using (var con = new SqliteConnection("Data Source=" + BaseDatos))
        {
            con.Open();
            new SqliteCommand(File.ReadAllText("schema.sql"), con).ExecuteNonQuery();
        }

        cierraMensajes.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                Mensajes.Add((string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f));
                f.Close();
            }
        };
        cierraMensajes.Start();
    }

    protected static void Esperar(Func<bool> condicion, int ms = 15000)
    {
        var reloj = Stopwatch.StartNew();
        while (!condicion() && reloj.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        // The condition is checked again after the loop, so a timeout fails the test instead of
        // returning quietly.
        Assert.True(condicion());
    }

    /// <summary>
    /// Find searches nested controls too, and Single throws when no control, or more than one, has
    /// the name.
    /// </summary>
    protected static T Buscar<T>(Form f, string nombre) where T : Control => (T)f.Controls.Find(nombre, true).Single();

    protected static void Escribir(Form f, string nombre, string texto) => Buscar<Control>(f, nombre).Text = texto;

    protected static void Pulsar(Form f, string nombre)
    {
        Buscar<Button>(f, nombre).PerformClick();
        Application.DoEvents();
    }

    public virtual void Dispose()
    {
        // ToList copies the forms first, because closing a form removes it from OpenForms while it
        // is being walked. Reverse closes the newest forms first.
        foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList()) f.Close();
        cierraMensajes.Stop();
        Directory.Delete(Carpeta, true);
    }
}
