/*
 * Offers two one-click actions. The first ends the current session and closes this menu. The
 * second runs the recording cleanup at once, using the retention days from the global
 * configuration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureVision
{
    /// <summary>
    /// Utilities for levels "1" and "2": log out, and remove now the recordings older than
    /// DiasRetencion, which otherwise goes once an hour.
    /// </summary>
    public class frmMenuUtilidades : Form
    {
        private Label label9;
        private Button btnCerrarSesion;
        private Button btnLimpiarVideos;
        private System.ComponentModel.IContainer components = null;

        public frmMenuUtilidades()
        {
            InitializeComponent();
        }

        private void btnCerrarSesion_Click(object sender, EventArgs e)
        {
            // The session ends before the confirmation and the close, so the message appears only
            // if CerrarSesion returns without throwing.
            clsSesion.CerrarSesion();
            MessageBox.Show("✅ Sesión cerrada");
            this.Close();
        }

        private void btnLimpiarVideos_Click(object sender, EventArgs e)
        {
            // The call and the message both read clsGlobal.Config.DiasRetencion, so they use the
            // value loaded by the last successful save in frmParametros. The confirmation does not
            // depend on any result of the cleanup.
            clsMantenimiento.LimpiarVideosAntiguos(clsGlobal.Config.DiasRetencion);
            MessageBox.Show($"✅ Se eliminaron las grabaciones de más de {clsGlobal.Config.DiasRetencion} días");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            label9 = new Label();
            btnCerrarSesion = new Button();
            btnLimpiarVideos = new Button();
            SuspendLayout();
            // 
            // label9
            // 
            label9.BackColor = Color.DodgerBlue;
            label9.Dock = DockStyle.Top;
            label9.Font = new Font("Cooper Black", 12F, FontStyle.Underline, GraphicsUnit.Point, 0);
            label9.ForeColor = Color.White;
            label9.Location = new Point(0, 0);
            label9.Name = "label9";
            label9.Size = new Size(300, 47);
            label9.TabIndex = 30;
            label9.Text = "Utilidades";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnCerrarSesion
            // 
            btnCerrarSesion.BackColor = Color.DodgerBlue;
            btnCerrarSesion.ForeColor = SystemColors.Control;
            btnCerrarSesion.Location = new Point(25, 65);
            btnCerrarSesion.Name = "btnCerrarSesion";
            btnCerrarSesion.Size = new Size(250, 50);
            btnCerrarSesion.TabIndex = 0;
            btnCerrarSesion.Text = "Cerrar sesión";
            btnCerrarSesion.UseVisualStyleBackColor = false;
            btnCerrarSesion.Click += btnCerrarSesion_Click;
            // 
            // btnLimpiarVideos
            // 
            btnLimpiarVideos.BackColor = Color.DodgerBlue;
            btnLimpiarVideos.ForeColor = SystemColors.Control;
            btnLimpiarVideos.Location = new Point(25, 125);
            btnLimpiarVideos.Name = "btnLimpiarVideos";
            btnLimpiarVideos.Size = new Size(250, 50);
            btnLimpiarVideos.TabIndex = 1;
            btnLimpiarVideos.Text = "Limpiar grabaciones antiguas";
            btnLimpiarVideos.UseVisualStyleBackColor = false;
            btnLimpiarVideos.Click += btnLimpiarVideos_Click;
            // 
            // frmMenuUtilidades
            // 
            AutoScaleDimensions = new SizeF(9F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(300, 195);
            Controls.Add(btnLimpiarVideos);
            Controls.Add(btnCerrarSesion);
            Controls.Add(label9);
            Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MaximizeBox = false;
            Name = "frmMenuUtilidades";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Utilidades";
            ResumeLayout(false);
        }

        #endregion
    }
}
