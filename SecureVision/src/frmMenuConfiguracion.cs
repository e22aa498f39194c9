/*
 * Shows a small menu of three buttons. Each button creates a new settings, camera or user screen
 * and opens it next to this menu inside the same MDI parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureVision
{
    /// <summary>
    /// Configuration for level "1": one screen each for the settings, the cameras and the users,
    /// opened as MDI children of frmPrincipal.
    /// </summary>
    public class frmMenuConfiguracion : Form
    {
        private Label label9;
        private Button btnParametros;
        private Button btnCamaras;
        private Button btnUsuarios;
        private System.ComponentModel.IContainer components = null;

        public frmMenuConfiguracion()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All three buttons use this method. The new form takes this menu's MdiParent, so it
        /// becomes a child window of the same container, next to the menu. Show is modeless, so
        /// every click opens one more instance.
        /// </summary>
        private void Abrir(Form f)
        {
            f.StartPosition = FormStartPosition.CenterScreen;
            f.MdiParent = this.MdiParent;
            f.Show();
        }

        private void btnParametros_Click(object sender, EventArgs e)
        {
            Abrir(new frmParametros());
        }

        private void btnCamaras_Click(object sender, EventArgs e)
        {
            Abrir(new frmCamaras());
        }

        private void btnUsuarios_Click(object sender, EventArgs e)
        {
            Abrir(new frmUsuarios());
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
            btnParametros = new Button();
            btnCamaras = new Button();
            btnUsuarios = new Button();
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
            label9.Text = "Configuración";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnParametros
            // 
            btnParametros.BackColor = Color.DodgerBlue;
            btnParametros.ForeColor = SystemColors.Control;
            btnParametros.Location = new Point(25, 65);
            btnParametros.Name = "btnParametros";
            btnParametros.Size = new Size(250, 50);
            btnParametros.TabIndex = 0;
            btnParametros.Text = "Parámetros";
            btnParametros.UseVisualStyleBackColor = false;
            btnParametros.Click += btnParametros_Click;
            // 
            // btnCamaras
            // 
            btnCamaras.BackColor = Color.DodgerBlue;
            btnCamaras.ForeColor = SystemColors.Control;
            btnCamaras.Location = new Point(25, 125);
            btnCamaras.Name = "btnCamaras";
            btnCamaras.Size = new Size(250, 50);
            btnCamaras.TabIndex = 1;
            btnCamaras.Text = "Cámaras";
            btnCamaras.UseVisualStyleBackColor = false;
            btnCamaras.Click += btnCamaras_Click;
            // 
            // btnUsuarios
            // 
            btnUsuarios.BackColor = Color.DodgerBlue;
            btnUsuarios.ForeColor = SystemColors.Control;
            btnUsuarios.Location = new Point(25, 185);
            btnUsuarios.Name = "btnUsuarios";
            btnUsuarios.Size = new Size(250, 50);
            btnUsuarios.TabIndex = 2;
            btnUsuarios.Text = "Usuarios";
            btnUsuarios.UseVisualStyleBackColor = false;
            btnUsuarios.Click += btnUsuarios_Click;
            // 
            // frmMenuConfiguracion
            // 
            AutoScaleDimensions = new SizeF(9F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(300, 255);
            Controls.Add(btnUsuarios);
            Controls.Add(btnCamaras);
            Controls.Add(btnParametros);
            Controls.Add(label9);
            Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MaximizeBox = false;
            Name = "frmMenuConfiguracion";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Configuración";
            ResumeLayout(false);
        }

        #endregion
    }
}
