/*
 * Edits camera rows. Clicking a grid row loads that camera into the fields, and Guardar writes the
 * fields back into the held clsCamara. The camaraID of that object decides between insert and
 * update, so the fresh object made in Load means a new camera. After a successful save or delete,
 * Load runs again, which resets the fields to defaults and rebinds the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureVision
{
    /// <summary>
    /// Cameras screen: the list of names, then load, add, save and delete rows of Camaras through
    /// clsCamara. The brand is one of CameraBrand; Rtsp is used only for OTHER.
    /// </summary>
    public class frmCamaras : Form
    {
        private Label label9;
        private DataGridView dgvCamaras;
        private Label label1;
        private TextBox txtNombre;
        private Label label2;
        private ComboBox cboMarca;
        private Label label3;
        private TextBox txtIp;
        private Label label4;
        private TextBox txtUsuario;
        private Label label5;
        private TextBox txtClave;
        private Label label6;
        private NumericUpDown nudPuerto;
        private Label label7;
        private NumericUpDown nudCanal;
        private Label label8;
        private NumericUpDown nudSubtipo;
        private Label label10;
        private TextBox txtRtsp;
        private CheckBox chkActiva;
        private Button btnNuevo;
        private Button btnGuardar;
        private Button btnEliminar;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Replaced on every Mostrar call. Guardar and Eliminar act on whichever object is held at
        /// the time.
        /// </summary>
        private clsCamara camara = new clsCamara();

        public frmCamaras()
        {
            InitializeComponent();
            // The combo items are the enum names, so Mostrar can select the stored brand text
            // directly.
            cboMarca.Items.AddRange(Enum.GetNames(typeof(CameraBrand)));
        }

        private void frmCamaras_Load(object sender, EventArgs e)
        {
            // Sets the defaults for a new camera: port 554, channel 1, active. Guardar inserts the
            // object while its camaraID is 0.
            Mostrar(new clsCamara { marca = CameraBrand.OTHER.ToString(), puerto = 554, canal = 1, activa = true });
            // Rebinding is what refreshes the list after a save or delete.
            dgvCamaras.DataSource = clsCamara.MostrarNombre();
        }

        private void Mostrar(clsCamara c)
        {
            camara = c;
            txtNombre.Text = c.nombre;
            // Selection matches an enum name exactly and is case-sensitive, unlike the brand parse
            // in frmCCTV4.
            cboMarca.SelectedItem = c.marca;
            txtIp.Text = c.ip;
            txtUsuario.Text = c.usuario;
            txtClave.Text = c.clave;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside 0 to 1000000, the
            // range set in InitializeComponent.
            nudPuerto.Value = c.puerto;
            nudCanal.Value = c.canal;
            nudSubtipo.Value = c.subtipo;
            txtRtsp.Text = c.rtsp;
            chkActiva.Checked = c.activa;
        }

        private void dgvCamaras_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with RowIndex -1.
            if (e.RowIndex < 0) return;

            // The bound table must have a CamaraID column. A null result leaves the current fields
            // as they are.
            clsCamara c = clsCamara.CargarCamara(Convert.ToInt32(dgvCamaras.Rows[e.RowIndex].Cells["CamaraID"].Value));
            if (c != null) Mostrar(c);
        }

        private void btnNuevo_Click(object sender, EventArgs e)
        {
            // Reusing Load clears the fields and drops the held camera, so the next save inserts.
            frmCamaras_Load(sender, e);
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            camara.nombre = txtNombre.Text;
            // With DropDownList this is the selected enum name, or empty when nothing is selected.
            camara.marca = cboMarca.Text;
            camara.ip = txtIp.Text;
            camara.usuario = txtUsuario.Text;
            camara.clave = txtClave.Text;
            camara.puerto = (int)nudPuerto.Value;
            camara.canal = (int)nudCanal.Value;
            camara.subtipo = (int)nudSubtipo.Value;
            camara.rtsp = txtRtsp.Text;
            camara.activa = chkActiva.Checked;

            // An ID of 0 means the object came from Load and is inserted. Any other ID updates
            // that row.
            bool ok = camara.camaraID == 0 ? camara.Insertar() : camara.Editar();
            // On failure nothing is reset, so the entered values stay for another try.
            if (ok)
            {
                MessageBox.Show("✅ Cámara guardada");
                frmCamaras_Load(sender, e);
            }
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            // With ID 0, short-circuiting skips the delete call entirely.
            if (camara.camaraID != 0 && clsCamara.Eliminar(camara.camaraID))
            {
                MessageBox.Show("✅ Cámara eliminada");
                frmCamaras_Load(sender, e);
            }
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
            dgvCamaras = new DataGridView();
            label1 = new Label();
            txtNombre = new TextBox();
            label2 = new Label();
            cboMarca = new ComboBox();
            label3 = new Label();
            txtIp = new TextBox();
            label4 = new Label();
            txtUsuario = new TextBox();
            label5 = new Label();
            txtClave = new TextBox();
            label6 = new Label();
            nudPuerto = new NumericUpDown();
            label7 = new Label();
            nudCanal = new NumericUpDown();
            label8 = new Label();
            nudSubtipo = new NumericUpDown();
            label10 = new Label();
            txtRtsp = new TextBox();
            chkActiva = new CheckBox();
            btnNuevo = new Button();
            btnGuardar = new Button();
            btnEliminar = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvCamaras).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudPuerto).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudCanal).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudSubtipo).BeginInit();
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
            label9.Size = new Size(760, 47);
            label9.TabIndex = 30;
            label9.Text = "Cámaras";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dgvCamaras
            // 
            dgvCamaras.AllowUserToAddRows = false;
            dgvCamaras.AllowUserToDeleteRows = false;
            dgvCamaras.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            dgvCamaras.BackgroundColor = Color.WhiteSmoke;
            dgvCamaras.Location = new Point(12, 60);
            dgvCamaras.Name = "dgvCamaras";
            dgvCamaras.ReadOnly = true;
            dgvCamaras.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvCamaras.Size = new Size(406, 385);
            dgvCamaras.TabIndex = 100;
            dgvCamaras.CellClick += dgvCamaras_CellClick;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(430, 68);
            label1.Name = "label1";
            label1.Text = "Nombre";
            // 
            // txtNombre
            // 
            txtNombre.BackColor = Color.WhiteSmoke;
            txtNombre.Location = new Point(580, 65);
            txtNombre.Size = new Size(165, 25);
            txtNombre.Name = "txtNombre";
            txtNombre.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(430, 101);
            label2.Name = "label2";
            label2.Text = "Marca";
            // 
            // cboMarca
            // 
            cboMarca.Location = new Point(580, 98);
            cboMarca.Size = new Size(165, 25);
            cboMarca.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMarca.Name = "cboMarca";
            cboMarca.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(430, 134);
            label3.Name = "label3";
            label3.Text = "Ip";
            // 
            // txtIp
            // 
            txtIp.BackColor = Color.WhiteSmoke;
            txtIp.Location = new Point(580, 131);
            txtIp.Size = new Size(165, 25);
            txtIp.Name = "txtIp";
            txtIp.TabIndex = 2;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(430, 167);
            label4.Name = "label4";
            label4.Text = "Usuario";
            // 
            // txtUsuario
            // 
            txtUsuario.BackColor = Color.WhiteSmoke;
            txtUsuario.Location = new Point(580, 164);
            txtUsuario.Size = new Size(165, 25);
            txtUsuario.Name = "txtUsuario";
            txtUsuario.TabIndex = 3;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(430, 200);
            label5.Name = "label5";
            label5.Text = "Clave";
            // 
            // txtClave
            // 
            txtClave.BackColor = Color.WhiteSmoke;
            txtClave.Location = new Point(580, 197);
            txtClave.Size = new Size(165, 25);
            txtClave.Name = "txtClave";
            txtClave.TabIndex = 4;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(430, 233);
            label6.Name = "label6";
            label6.Text = "Puerto";
            // 
            // nudPuerto
            // 
            nudPuerto.Location = new Point(580, 230);
            nudPuerto.Size = new Size(165, 25);
            nudPuerto.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            nudPuerto.Name = "nudPuerto";
            nudPuerto.TabIndex = 5;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(430, 266);
            label7.Name = "label7";
            label7.Text = "Canal";
            // 
            // nudCanal
            // 
            nudCanal.Location = new Point(580, 263);
            nudCanal.Size = new Size(165, 25);
            nudCanal.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            nudCanal.Name = "nudCanal";
            nudCanal.TabIndex = 6;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(430, 299);
            label8.Name = "label8";
            label8.Text = "Subtipo";
            // 
            // nudSubtipo
            // 
            nudSubtipo.Location = new Point(580, 296);
            nudSubtipo.Size = new Size(165, 25);
            nudSubtipo.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            nudSubtipo.Name = "nudSubtipo";
            nudSubtipo.TabIndex = 7;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(430, 332);
            label10.Name = "label10";
            label10.Text = "Rtsp";
            // 
            // txtRtsp
            // 
            txtRtsp.BackColor = Color.WhiteSmoke;
            txtRtsp.Location = new Point(580, 329);
            txtRtsp.Size = new Size(165, 25);
            txtRtsp.Name = "txtRtsp";
            txtRtsp.TabIndex = 8;
            // 
            // chkActiva
            // 
            chkActiva.AutoSize = true;
            chkActiva.Location = new Point(430, 362);
            chkActiva.Name = "chkActiva";
            chkActiva.TabIndex = 9;
            chkActiva.Text = "Activa";
            // 
            // btnNuevo
            // 
            btnNuevo.BackColor = Color.DodgerBlue;
            btnNuevo.ForeColor = SystemColors.Control;
            btnNuevo.Location = new Point(430, 405);
            btnNuevo.Name = "btnNuevo";
            btnNuevo.Size = new Size(100, 40);
            btnNuevo.TabIndex = 10;
            btnNuevo.Text = "Nuevo";
            btnNuevo.UseVisualStyleBackColor = false;
            btnNuevo.Click += btnNuevo_Click;
            // 
            // btnGuardar
            // 
            btnGuardar.BackColor = Color.DodgerBlue;
            btnGuardar.ForeColor = SystemColors.Control;
            btnGuardar.Location = new Point(537, 405);
            btnGuardar.Name = "btnGuardar";
            btnGuardar.Size = new Size(100, 40);
            btnGuardar.TabIndex = 11;
            btnGuardar.Text = "Guardar";
            btnGuardar.UseVisualStyleBackColor = false;
            btnGuardar.Click += btnGuardar_Click;
            // 
            // btnEliminar
            // 
            btnEliminar.BackColor = Color.DodgerBlue;
            btnEliminar.ForeColor = SystemColors.Control;
            btnEliminar.Location = new Point(644, 405);
            btnEliminar.Name = "btnEliminar";
            btnEliminar.Size = new Size(100, 40);
            btnEliminar.TabIndex = 12;
            btnEliminar.Text = "Eliminar";
            btnEliminar.UseVisualStyleBackColor = false;
            btnEliminar.Click += btnEliminar_Click;
            // 
            // frmCamaras
            // 
            AutoScaleDimensions = new SizeF(9F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(760, 460);
            Controls.Add(btnEliminar);
            Controls.Add(btnGuardar);
            Controls.Add(btnNuevo);
            Controls.Add(chkActiva);
            Controls.Add(txtRtsp);
            Controls.Add(label10);
            Controls.Add(nudSubtipo);
            Controls.Add(label8);
            Controls.Add(nudCanal);
            Controls.Add(label7);
            Controls.Add(nudPuerto);
            Controls.Add(label6);
            Controls.Add(txtClave);
            Controls.Add(label5);
            Controls.Add(txtUsuario);
            Controls.Add(label4);
            Controls.Add(txtIp);
            Controls.Add(label3);
            Controls.Add(cboMarca);
            Controls.Add(label2);
            Controls.Add(txtNombre);
            Controls.Add(label1);
            Controls.Add(dgvCamaras);
            Controls.Add(label9);
            Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "frmCamaras";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Cámaras";
            Load += frmCamaras_Load;
            ((System.ComponentModel.ISupportInitialize)dgvCamaras).EndInit();
            ResumeLayout(false);
            PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudPuerto).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudCanal).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudSubtipo).EndInit();
        }

        #endregion
    }
}
