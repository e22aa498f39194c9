/*
 * Asks for the user's password and, when it equals clsUsuarios.Clave, closes the open camera form
 * picked by clsGlobal.Config.NumeroCamaras, then hides itself. The password is compared only while
 * clsSesion.Activo is true. Salir closes the dialog and leaves the camera form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureVision
{
    /// <summary>
    /// Password prompt shown before the camera view closes. It closes whichever of frmCCTV4 or
    /// frmCCTV8 matches the configured camera count.
    /// </summary>
    public class frmPass01 : Form
    {
        private Label label9;
        private Panel panel1;
        private Label label6;
        private TextBox txtClave;
        private Button btnLogin;
        private Button btnSalir;
        private System.ComponentModel.IContainer components = null;

        public frmPass01()
        {
            InitializeComponent();
        }

        private void frmPass01_Load(object sender, EventArgs e)
        {

        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Without an open session (Activo, which CerrarSesion clears) no password is compared.
            if (clsSesion.Activo == false)
            {
                MessageBox.Show("✅ No hay sesión abierta");
            }
            else
            {
                // Only camera counts 4 and 8 are handled. Any other value makes the button do
                // nothing.
                if (clsGlobal.Config.NumeroCamaras == 4)
                {
                    // This is exact, case-sensitive string equality, so surrounding spaces or
                    // different letter case count as a wrong password.
                    if (clsUsuarios.Clave != txtClave.Text)
                    {
                        MessageBox.Show("✅ La clave no es correcta");
                        // Returning here keeps a wrong password from reaching the close below. The
                        // 8-camera branch gets the same result through its else.
                        return;
                    }
                       

                    // The lookup is by form Name, so the camera forms must keep the names
                    // "frmCCTV4" and "frmCCTV8". This dialog hides only when that form was found.
                    Form frmCCTV4 = Application.OpenForms["frmCCTV4"];
                    if (frmCCTV4 != null)
                    {
                        frmCCTV4.Close();
                        // Hide does not dispose this dialog, so it stays in memory after the
                        // camera form closes.
                        this.Hide();
                    }
                }

                if (clsGlobal.Config.NumeroCamaras == 8)
                {
                   
                    if (clsUsuarios.Clave != txtClave.Text)
                    {
                        // The typed text is not cleared, so the user can correct it and press
                        // Login again.
                        MessageBox.Show("✅ La clave no es correcta");
                    }
                    else
                    {

                        Form frmCCTV8 = Application.OpenForms["frmCCTV8"];
                        if (frmCCTV8 != null)
                        {
                            frmCCTV8.Close();
                            this.Hide();
                        }
                    }
                        

                    
                }
            }                
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPass01));
            label9 = new Label();
            panel1 = new Panel();
            label6 = new Label();
            txtClave = new TextBox();
            btnLogin = new Button();
            btnSalir = new Button();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // label9
            // 
            label9.BackColor = Color.DodgerBlue;
            label9.Dock = DockStyle.Top;
            label9.Font = new Font("Cooper Black", 12F, FontStyle.Underline, GraphicsUnit.Point, 0);
            label9.ForeColor = Color.White;
            label9.Location = new Point(0, 0);
            label9.Margin = new Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new Size(272, 47);
            label9.TabIndex = 30;
            label9.Text = "Login";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            panel1.Controls.Add(label6);
            panel1.Controls.Add(txtClave);
            panel1.Controls.Add(btnLogin);
            panel1.Controls.Add(btnSalir);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 47);
            panel1.Name = "panel1";
            panel1.Size = new Size(272, 147);
            panel1.TabIndex = 31;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label6.Location = new Point(12, 38);
            label6.Name = "label6";
            label6.Size = new Size(50, 17);
            label6.TabIndex = 250;
            label6.Text = "Clave";
            // 
            // txtClave
            // 
            txtClave.BackColor = Color.WhiteSmoke;
            txtClave.Font = new Font("Cooper Black", 11.25F);
            txtClave.Location = new Point(68, 38);
            txtClave.Name = "txtClave";
            txtClave.PasswordChar = '*';
            txtClave.Size = new Size(173, 25);
            txtClave.TabIndex = 1;
            // 
            // btnLogin
            // 
            btnLogin.BackColor = Color.DodgerBlue;
            btnLogin.Font = new Font("Cooper Black", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnLogin.ForeColor = SystemColors.Control;
            btnLogin.Image = (Image)resources.GetObject("btnLogin.Image");
            btnLogin.Location = new Point(15, 91);
            btnLogin.Name = "btnLogin";
            btnLogin.Size = new Size(110, 40);
            btnLogin.TabIndex = 247;
            btnLogin.Text = "Login";
            btnLogin.TextAlign = ContentAlignment.MiddleRight;
            btnLogin.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnLogin.UseVisualStyleBackColor = false;
            btnLogin.Click += btnLogin_Click;
            // 
            // btnSalir
            // 
            btnSalir.BackColor = Color.DodgerBlue;
            btnSalir.Font = new Font("Cooper Black", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSalir.ForeColor = SystemColors.Control;
            btnSalir.Image = (Image)resources.GetObject("btnSalir.Image");
            btnSalir.Location = new Point(131, 91);
            btnSalir.Name = "btnSalir";
            btnSalir.Size = new Size(110, 40);
            btnSalir.TabIndex = 246;
            btnSalir.Text = "Salir";
            btnSalir.TextAlign = ContentAlignment.MiddleRight;
            btnSalir.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnSalir.UseVisualStyleBackColor = false;
            btnSalir.Click += btnSalir_Click;
            // 
            // frmPass01
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(272, 194);
            Controls.Add(panel1);
            Controls.Add(label9);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "frmPass01";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Pass";
            Load += frmPass01_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
