/*
 * Shows an about box whose version line is filled in when the form loads, with a single button
 * that closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureVision
{
    public class frmAbout : Form
    {
        private Label label9;
        private Label lblDescripcion;
        private Label lblVersion;
        private Button btnSalir;
        private System.ComponentModel.IContainer components = null;

        public frmAbout()
        {
            InitializeComponent();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            // Application.ProductVersion is read from the running assembly's version attributes,
            // so the label follows the build without any code change.
            lblVersion.Text = "Versión " + Application.ProductVersion;
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            this.Close();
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
            lblDescripcion = new Label();
            lblVersion = new Label();
            btnSalir = new Button();
            SuspendLayout();
            // 
            // label9
            // 
            label9.BackColor = Color.DodgerBlue;
            label9.Dock = DockStyle.Top;
            label9.Font = new Font("Cooper Black", 18F, FontStyle.Underline, GraphicsUnit.Point, 0);
            label9.ForeColor = Color.White;
            label9.Location = new Point(0, 0);
            label9.Name = "label9";
            label9.Size = new Size(360, 57);
            label9.TabIndex = 26;
            label9.Text = "Secure Vision";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblDescripcion
            // 
            lblDescripcion.Location = new Point(12, 70);
            lblDescripcion.Name = "lblDescripcion";
            lblDescripcion.Size = new Size(336, 40);
            lblDescripcion.TabIndex = 0;
            lblDescripcion.Text = "Sistema de videovigilancia CCTV con grabación por movimiento";
            lblDescripcion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblVersion
            // 
            lblVersion.Location = new Point(12, 115);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(336, 23);
            lblVersion.TabIndex = 1;
            lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnSalir
            // 
            btnSalir.BackColor = Color.DodgerBlue;
            btnSalir.ForeColor = SystemColors.Control;
            btnSalir.Location = new Point(125, 150);
            btnSalir.Name = "btnSalir";
            btnSalir.Size = new Size(110, 40);
            btnSalir.TabIndex = 2;
            btnSalir.Text = "Aceptar";
            btnSalir.UseVisualStyleBackColor = false;
            btnSalir.Click += btnSalir_Click;
            // 
            // frmAbout
            // 
            AutoScaleDimensions = new SizeF(9F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(360, 205);
            Controls.Add(btnSalir);
            Controls.Add(lblVersion);
            Controls.Add(lblDescripcion);
            Controls.Add(label9);
            Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MaximizeBox = false;
            Name = "frmAbout";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Acerca de";
            Load += frmAbout_Load;
            ResumeLayout(false);
        }

        #endregion
    }
}
