/*
 * Login dialog that passes the typed user and key to clsUsuarios.Login and closes only when that
 * returns true. On a failed attempt it stays open and shows a message. Salir closes without
 * logging in. DialogResult is never set here, so a caller learns the outcome from the session
 * state, not from the dialog result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureVision
{
    /// <summary>
    /// Opens the session that the menu buttons ask for. clsUsuarios.Login fills clsSesion.
    /// </summary>
    public class frmLogin : Form
    {
        private Label label9;
        private Panel panel1;
        private Label label5;
        private TextBox txtUsuario;
        private Label label6;
        private TextBox txtClave;
        private Button btnLogin;
        private Button btnSalir;
        private System.ComponentModel.IContainer components = null;

        public frmLogin()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Pressing Enter also lands here, because btnLogin is the AcceptButton.
            if (clsUsuarios.Login(txtUsuario.Text, txtClave.Text))
            {
                this.Close();
            }
            else
            {
                // Both fields keep their text after a failed attempt.
                MessageBox.Show("❌ Usuario o clave incorrectos");
            }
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
            panel1 = new Panel();
            label5 = new Label();
            txtUsuario = new TextBox();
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
            label9.Name = "label9";
            label9.Size = new Size(300, 47);
            label9.TabIndex = 30;
            label9.Text = "Login";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            panel1.Controls.Add(label5);
            panel1.Controls.Add(txtUsuario);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(txtClave);
            panel1.Controls.Add(btnLogin);
            panel1.Controls.Add(btnSalir);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 47);
            panel1.Name = "panel1";
            panel1.Size = new Size(300, 167);
            panel1.TabIndex = 31;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(12, 20);
            label5.Name = "label5";
            label5.Size = new Size(64, 17);
            label5.TabIndex = 251;
            label5.Text = "Usuario";
            // 
            // txtUsuario
            // 
            txtUsuario.BackColor = Color.WhiteSmoke;
            txtUsuario.Location = new Point(96, 17);
            txtUsuario.Name = "txtUsuario";
            txtUsuario.Size = new Size(173, 25);
            txtUsuario.TabIndex = 0;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(12, 58);
            label6.Name = "label6";
            label6.Size = new Size(50, 17);
            label6.TabIndex = 250;
            label6.Text = "Clave";
            // 
            // txtClave
            // 
            txtClave.BackColor = Color.WhiteSmoke;
            txtClave.Location = new Point(96, 55);
            txtClave.Name = "txtClave";
            txtClave.PasswordChar = '*';
            txtClave.Size = new Size(173, 25);
            txtClave.TabIndex = 1;
            // 
            // btnLogin
            // 
            btnLogin.BackColor = Color.DodgerBlue;
            btnLogin.ForeColor = SystemColors.Control;
            btnLogin.Location = new Point(43, 105);
            btnLogin.Name = "btnLogin";
            btnLogin.Size = new Size(110, 40);
            btnLogin.TabIndex = 2;
            btnLogin.Text = "Login";
            btnLogin.UseVisualStyleBackColor = false;
            btnLogin.Click += btnLogin_Click;
            // 
            // btnSalir
            // 
            btnSalir.BackColor = Color.DodgerBlue;
            btnSalir.ForeColor = SystemColors.Control;
            btnSalir.Location = new Point(159, 105);
            btnSalir.Name = "btnSalir";
            btnSalir.Size = new Size(110, 40);
            btnSalir.TabIndex = 3;
            btnSalir.Text = "Salir";
            btnSalir.UseVisualStyleBackColor = false;
            btnSalir.Click += btnSalir_Click;
            // 
            // frmLogin
            // 
            AcceptButton = btnLogin;
            AutoScaleDimensions = new SizeF(9F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(300, 214);
            Controls.Add(panel1);
            Controls.Add(label9);
            Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MaximizeBox = false;
            Name = "frmLogin";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Login";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
