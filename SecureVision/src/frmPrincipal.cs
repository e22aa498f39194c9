/*
 * Acts as the program's MDI container window. On load it fills clsGlobal.Config, optionally starts
 * a five-minute timer, starts two clsMantenimiento cleanup routines, and opens the 4- or 8-camera
 * child form that NumeroCamaras selects. Each timer tick requests ServidorWeb over HTTP and, on a
 * success status, starts UploadAgent.exe from the startup folder when no process of that name is
 * running. Three side-panel buttons check clsSesion.Activo and clsSesion.Nivel and open a login
 * form when no session is active. Exit is refused while a camera form is open; otherwise every
 * ffmpeg process is killed first.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SecureVision
{
    public class frmPrincipal : Form
    {
        private Panel panel1;
        private Label lblIP;
        private Button button6;
        private Button button5;
        private Button button4;
        private Button button3;
        private Button button2;
        private Button button1;
        private Label label9;
        /// <summary>
        /// A WinForms timer raises Tick on the UI thread, so the awaited continuation in the
        /// handler also runs there. It is wired and started only in frmPrincipal_Load when
        /// ServicioWeb is true; otherwise it never fires.
        /// </summary>
        System.Windows.Forms.Timer timerVerificar = new System.Windows.Forms.Timer();
        private System.ComponentModel.IContainer components = null;

        public frmPrincipal()
        {
            InitializeComponent();
        }

        private void frmPrincipal_Load(object sender, EventArgs e)
        {
            clsConexion.CargarRutaDesdeArchivo();
            // Config is assigned before anything else because every later step in this method
            // reads it.
            clsGlobal.Config = clsParametros.CargarParametros();

            if (clsGlobal.Config.ServicioWeb == true)
            {
                timerVerificar.Tick += TimerVerificar_Tick;
                // 5 × 60 × 1000 = 300000 ms. Start does not raise an immediate tick, so the first
                // server check happens five minutes after load.
                timerVerificar.Interval = 5 * 60 * 1000; // 5 minutos
                timerVerificar.Start();
            }

            // Iniciar limpieza de grabaciones por porcentaje
            clsMantenimiento.IniciarLimpiezaPorPorcentaje();
            clsMantenimiento.IniciarLimpiezaAutomatica();

            // The two checks are independent ifs, so a NumeroCamaras other than 4 or 8 opens no
            // camera form.
            if (clsGlobal.Config.NumeroCamaras == 4)
            {
                frmCCTV4 f = new frmCCTV4();
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MdiParent = this;
                f.Show();
            }

            if (clsGlobal.Config.NumeroCamaras == 8)
            {
                frmCCTV8 f = new frmCCTV8();
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MdiParent = this;
                f.Show();
            }
        }

        /// <summary>
        /// Stopping the timer before the await keeps a slow check (up to the 4-second HTTP timeout
        /// plus a process start) from overlapping the next tick. An empty ServidorWeb returns
        /// before Stop, so the timer keeps running and checks again five minutes later.
        /// </summary>
        private async void TimerVerificar_Tick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(clsGlobal.Config.ServidorWeb))
                return;

            // Desactiva el timer mientras ejecuta (evita duplicados)
            timerVerificar.Stop();

            await VerificarProgramaAsync();

            // Reactiva el timer
            timerVerificar.Start();
        }

  


        /// <summary>
        /// Nivel "1" or "2" may launch vlc.exe from the startup folder, and any other level gets a
        /// refusal. Without an active session the login form opens instead, and this click is not
        /// retried after logging in.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (clsSesion.Activo == true)
            {
                if (clsSesion.Nivel == "1" || clsSesion.Nivel == "2")
                {
                    try
                    {
                        string rutaAplicacion = System.Windows.Forms.Application.StartupPath;
                        string rutaVLC = System.IO.Path.Combine(rutaAplicacion, "vlc.exe");

                        if (System.IO.File.Exists(rutaVLC))
                        {
                            System.Diagnostics.Process.Start(rutaVLC);
                        }
                        else
                        {
                            MessageBox.Show("No se encontró VLC en la carpeta del programa");
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error al ejecutar VLC: " + ex.Message);
                    }
                }
                else
                {
                    MessageBox.Show("❌ No tiene acceso");
                }
            }
            else
            {
                frmLogin f = new frmLogin();
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MdiParent = this;
                f.Show();
            }
        }

        /// <summary>
        /// Application.OpenForms is looked up by form Name, so a second camera window is refused
        /// while one is already open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (clsGlobal.Config.NumeroCamaras == 4)
            {
                Form frmCCTV4 = Application.OpenForms["frmCCTV4"];

                if (frmCCTV4 != null)
                {
                    MessageBox.Show("El formulario de las cámaras  está abierto debe cerrarlo primero");
                }
                else
                {
                    SecureVision.frmCCTV4 f = new SecureVision.frmCCTV4();
                    f.StartPosition = FormStartPosition.CenterScreen;
                    f.MdiParent = this;
                    f.Show();
                }
            }

            if (clsGlobal.Config.NumeroCamaras == 8)
            {
                Form frmCCTV8 = Application.OpenForms["frmCCTV8"];

                if (frmCCTV8 != null)
                {
                    MessageBox.Show("El formulario de las cámaras  está abierto debe cerrarlo primero");
                }
                else
                {
                    SecureVision.frmCCTV8 f = new SecureVision.frmCCTV8();
                    f.StartPosition = FormStartPosition.CenterScreen;
                    f.MdiParent = this;
                    f.Show();
                }
            }
        }

       
    

        private void button3_Click(object sender, EventArgs e)
        {
            if (clsSesion.Activo == true)
            {
                if (clsSesion.Nivel == "1" || clsSesion.Nivel == "2")
                {
                    frmMenuUtilidades f = new frmMenuUtilidades();
                    f.StartPosition = FormStartPosition.CenterScreen;
                    f.MdiParent = this;
                    f.Show();
                }
                else
                {
                    MessageBox.Show("❌ No tiene acceso");
                }
            }
            else
            {
                frmLogin f = new frmLogin();
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MdiParent = this;
                f.Show();
            }
        }

        /// <summary>
        /// This is the only child form opened with no session or level check.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            frmAbout f = new frmAbout();
            f.StartPosition = FormStartPosition.CenterScreen;
            f.MdiParent = this;
            f.Show();
        }

        /// <summary>
        /// This is stricter than the other gated buttons: only Nivel "1" may open the configuration
        /// menu.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            if (clsSesion.Activo == true)
            {
                if (clsSesion.Nivel == "1")
                {
                    frmMenuConfiguracion f = new frmMenuConfiguracion();
                    f.StartPosition = FormStartPosition.CenterScreen;
                    f.MdiParent = this;
                    f.Show();
                }
                else
                {
                    MessageBox.Show("❌ No tiene acceso");
                }
            }
            else
            {
                frmLogin f = new frmLogin();
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MdiParent = this;
                f.Show();
            }
                
        }


        /// <summary>
        /// The message lists each open camera form found. For example, with only frmCCTV8 open it
        /// contains the single line "- Formulario CCTV8" before the closing request.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            // Verificar si hay alguna pestaña abierta antes de cerrar
            Form frmCCTV4 = Application.OpenForms["frmCCTV4"];
            Form frmCCTV8 = Application.OpenForms["frmCCTV8"];

            if (frmCCTV4 != null || frmCCTV8 != null)
            {
                // Si hay al menos una pestaña abierta, mostrar mensaje
                string mensaje = "No se puede cerrar la aplicación porque los siguientes formularios están abiertos:\n";

                if (frmCCTV4 != null) mensaje += "- Formulario CCTV4\n";
                if (frmCCTV8 != null) mensaje += "- Formulario CCTV8\n";

                mensaje += "\nPor favor ciérrelos primero.";

                MessageBox.Show(mensaje, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Si no hay pestañas abiertas, proceder con el cierre
                LimpiarProcesosHuerfanos();
                Application.Exit();
            }
        }

        /// <summary>
        /// Kills every process named ffmpeg visible to this user, not only those started by this
        /// program. A failure on one process is swallowed so the loop continues with the rest.
        /// </summary>
        public void LimpiarProcesosHuerfanos()
        {
            foreach (var proceso in System.Diagnostics.Process.GetProcessesByName("ffmpeg"))
            {
                try
                {
                    proceso.Kill();
                    Console.WriteLine("Proceso FFmpeg huérfano eliminado.");
                }
                catch { }
            }
        }

        /// <summary>
        /// The inner try turns any HTTP failure, including the 4-second timeout, into
        /// servidorActivo = false, so an unreachable server silently skips the launch. Only
        /// exceptions outside it, such as from the process lookup or start, reach the outer catch
        /// and show a message box.
        /// </summary>
        private async Task VerificarProgramaAsync()
        {
            try
            {
                bool servidorActivo = false;

                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        client.Timeout = TimeSpan.FromSeconds(4);
                        HttpResponseMessage respuesta = await client.GetAsync(clsGlobal.Config.ServidorWeb);
                        servidorActivo = respuesta.IsSuccessStatusCode;
                    }
                }
                catch
                {
                    // servidor inaccesible
                    servidorActivo = false;
                }

                if (servidorActivo)
                {
                    string nombreProceso = "UploadAgent";

                    var procesos = System.Diagnostics.Process.GetProcessesByName(nombreProceso);
                    // Launching only when no UploadAgent process exists prevents repeated ticks
                    // from starting duplicates. A missing executable is skipped without notice.
                    if (procesos.Length == 0)
                    {
                        string rutaExe = System.IO.Path.Combine(Application.StartupPath, "UploadAgent.exe");
                        if (System.IO.File.Exists(rutaExe))
                        {
                            System.Diagnostics.Process.Start(rutaExe);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This follows the standard WinForms dispose pattern: base.Dispose runs whether or not
        /// components is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// A 210-pixel panel docked left stacks the six 100-pixel buttons 106 pixels apart from
        /// y=69 (69, 175, 281, 387, 493, 599), and the title label docks to the top. IsMdiContainer
        /// lets the child forms opened above appear inside this window.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrincipal));
            panel1 = new Panel();
            lblIP = new Label();
            button6 = new Button();
            button5 = new Button();
            button4 = new Button();
            button3 = new Button();
            button2 = new Button();
            button1 = new Button();
            label9 = new Label();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(lblIP);
            panel1.Controls.Add(button6);
            panel1.Controls.Add(button5);
            panel1.Controls.Add(button4);
            panel1.Controls.Add(button3);
            panel1.Controls.Add(button2);
            panel1.Controls.Add(button1);
            panel1.Dock = DockStyle.Left;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(210, 661);
            panel1.TabIndex = 1;
            // 
            // lblIP
            // 
            lblIP.Font = new Font("Cooper Black", 11.25F);
            lblIP.Location = new Point(12, 23);
            lblIP.Name = "lblIP";
            lblIP.Size = new Size(165, 23);
            lblIP.TabIndex = 7;
            lblIP.Text = "CCTV";
            // 
            // button6
            // 
            button6.BackColor = Color.DodgerBlue;
            button6.Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button6.Image = (Image)resources.GetObject("button6.Image");
            button6.Location = new Point(3, 599);
            button6.Name = "button6";
            button6.Size = new Size(200, 100);
            button6.TabIndex = 5;
            button6.Text = "Salir";
            button6.TextAlign = ContentAlignment.BottomCenter;
            button6.UseVisualStyleBackColor = false;
            button6.Click += button6_Click;
            // 
            // button5
            // 
            button5.BackColor = Color.DodgerBlue;
            button5.Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button5.Image = (Image)resources.GetObject("button5.Image");
            button5.Location = new Point(3, 493);
            button5.Name = "button5";
            button5.Size = new Size(200, 100);
            button5.TabIndex = 4;
            button5.Text = "Configuración";
            button5.TextAlign = ContentAlignment.BottomCenter;
            button5.UseVisualStyleBackColor = false;
            button5.Click += button5_Click;
            // 
            // button4
            // 
            button4.BackColor = Color.DodgerBlue;
            button4.Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button4.Image = (Image)resources.GetObject("button4.Image");
            button4.Location = new Point(3, 387);
            button4.Name = "button4";
            button4.Size = new Size(200, 100);
            button4.TabIndex = 3;
            button4.Text = "Acerca de";
            button4.TextAlign = ContentAlignment.BottomCenter;
            button4.UseVisualStyleBackColor = false;
            button4.Click += button4_Click;
            // 
            // button3
            // 
            button3.BackColor = Color.DodgerBlue;
            button3.Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button3.Image = (Image)resources.GetObject("button3.Image");
            button3.Location = new Point(3, 281);
            button3.Name = "button3";
            button3.Size = new Size(200, 100);
            button3.TabIndex = 2;
            button3.Text = "Utilidades";
            button3.TextAlign = ContentAlignment.BottomCenter;
            button3.UseVisualStyleBackColor = false;
            button3.Click += button3_Click;
            // 
            // button2
            // 
            button2.BackColor = Color.DodgerBlue;
            button2.Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button2.Image = (Image)resources.GetObject("button2.Image");
            button2.Location = new Point(3, 175);
            button2.Name = "button2";
            button2.Size = new Size(200, 100);
            button2.TabIndex = 1;
            button2.Text = "Reproducción";
            button2.TextAlign = ContentAlignment.BottomCenter;
            button2.UseVisualStyleBackColor = false;
            button2.Click += button2_Click;
            // 
            // button1
            // 
            button1.BackColor = Color.DodgerBlue;
            button1.Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button1.Image = (Image)resources.GetObject("button1.Image");
            button1.Location = new Point(3, 69);
            button1.Name = "button1";
            button1.Size = new Size(200, 100);
            button1.TabIndex = 0;
            button1.Text = "CCTV";
            button1.TextAlign = ContentAlignment.BottomCenter;
            button1.UseVisualStyleBackColor = false;
            button1.Click += button1_Click;
            // 
            // label9
            // 
            label9.BackColor = Color.DodgerBlue;
            label9.Dock = DockStyle.Top;
            label9.Font = new Font("Cooper Black", 18F, FontStyle.Underline, GraphicsUnit.Point, 0);
            label9.ForeColor = Color.White;
            label9.Location = new Point(210, 0);
            label9.Margin = new Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new Size(774, 57);
            label9.TabIndex = 26;
            label9.Text = "Secure Vision";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // frmPrincipal
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(984, 661);
            Controls.Add(label9);
            Controls.Add(panel1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            IsMdiContainer = true;
            MaximizeBox = false;
            Name = "frmPrincipal";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CCTV";
            WindowState = FormWindowState.Maximized;
            Load += frmPrincipal_Load;
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
