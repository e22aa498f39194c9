/*
 * Edits stored settings records. The grid lists every row, and a row click loads one row into the
 * fields. Guardar copies the fields back into the held clsParametros, then inserts or updates it.
 * After a successful save or delete the screen reloads: it shows a blank record with four cameras
 * and refreshes the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureVision
{
    /// <summary>
    /// Settings screen: list, load, add, save and delete rows of Parametros through clsParametros.
    /// A save loads clsGlobal.Config again; handlers that already run keep the values they read.
    /// </summary>
    public class frmParametros : Form
    {
        private Label label9;
        private DataGridView dgvParametros;
        private Label label1;
        private TextBox txtRutaDisco;
        private Label label2;
        private NumericUpDown nudTamanoDiscoGB;
        private Label label3;
        private NumericUpDown nudDiasRetencion;
        private Label label4;
        private NumericUpDown nudUmbralMovimiento;
        private Label label5;
        private NumericUpDown nudRetrasoGrabacion;
        private Label label6;
        private NumericUpDown nudFPS;
        private Label label7;
        private TextBox txtResolucion;
        private Label label8;
        private ComboBox cboNumeroCamaras;
        private Label label10;
        private TextBox txtServidorWeb;
        private CheckBox chkHabilitarGrabacion;
        private CheckBox chkSobrescribir;
        private CheckBox chkServicioWeb;
        private Button btnNuevo;
        private Button btnGuardar;
        private Button btnEliminar;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// This is the record currently in the editor. Guardar and Eliminar both test its Id.
        /// </summary>
        private clsParametros parametros = new clsParametros();

        public frmParametros()
        {
            InitializeComponent();
            // The combo is a drop-down list, so only "4" or "8" can be picked. Mostrar selects an
            // item by the string form of NumeroCamaras.
            cboNumeroCamaras.Items.AddRange(new object[] { "4", "8" });
        }

        private void frmParametros_Load(object sender, EventArgs e)
        {
            // Replaces parametros with a new object, so a save after Nuevo works on that object
            // rather than on the last row selected. NumeroCamaras 4 gives the combo a selection.
            Mostrar(new clsParametros { NumeroCamaras = 4 });
            dgvParametros.DataSource = clsParametros.Mostrar();
        }

        /// <summary>
        /// Keeps p as the record being edited, so Guardar later writes into the same object and
        /// keeps its Id. NumericUpDown.Value throws for numbers outside 0..1000000, the range the
        /// designer sets.
        /// </summary>
        private void Mostrar(clsParametros p)
        {
            parametros = p;
            txtRutaDisco.Text = p.RutaDisco;
            nudTamanoDiscoGB.Value = p.TamanoDiscoGB;
            nudDiasRetencion.Value = p.DiasRetencion;
            nudUmbralMovimiento.Value = p.UmbralMovimiento;
            nudRetrasoGrabacion.Value = p.RetrasoGrabacion;
            nudFPS.Value = p.FPS;
            txtResolucion.Text = p.Resolucion;
            cboNumeroCamaras.SelectedItem = p.NumeroCamaras.ToString();
            txtServidorWeb.Text = p.ServidorWeb;
            chkHabilitarGrabacion.Checked = p.HabilitarGrabacion;
            chkSobrescribir.Checked = p.Sobrescribir;
            chkServicioWeb.Checked = p.ServicioWeb;
        }

        private void dgvParametros_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header click, which has no row to load.
            if (e.RowIndex < 0) return;

            // The lookup uses the grid column named "Id". A null result leaves the current record
            // and the fields unchanged.
            clsParametros p = clsParametros.CargarParametros(Convert.ToInt32(dgvParametros.Rows[e.RowIndex].Cells["Id"].Value));
            if (p != null) Mostrar(p);
        }

        private void btnNuevo_Click(object sender, EventArgs e)
        {
            frmParametros_Load(sender, e);
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            parametros.RutaDisco = txtRutaDisco.Text;
            parametros.TamanoDiscoGB = (int)nudTamanoDiscoGB.Value;
            parametros.DiasRetencion = (int)nudDiasRetencion.Value;
            parametros.UmbralMovimiento = (int)nudUmbralMovimiento.Value;
            parametros.RetrasoGrabacion = (int)nudRetrasoGrabacion.Value;
            parametros.FPS = (int)nudFPS.Value;
            parametros.Resolucion = txtResolucion.Text;
            parametros.NumeroCamaras = Convert.ToInt32(cboNumeroCamaras.Text);
            parametros.ServidorWeb = txtServidorWeb.Text;
            parametros.HabilitarGrabacion = chkHabilitarGrabacion.Checked;
            parametros.Sobrescribir = chkSobrescribir.Checked;
            parametros.ServicioWeb = chkServicioWeb.Checked;

            // An Id of 0 goes to Insertar; any other Id goes to Editar.
            bool ok = parametros.Id == 0 ? parametros.Insertar() : parametros.Editar();
            if (ok)
            {
                // Reloads the global configuration right after the save, so later readers of
                // clsGlobal.Config, such as the cleanup in frmMenuUtilidades, see the new values.
                clsGlobal.Config = clsParametros.CargarParametros();
                MessageBox.Show("✅ Parámetros guardados");
                frmParametros_Load(sender, e);
            }
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            // The Id check runs first, so Eliminar is never called while Id is 0.
            if (parametros.Id != 0 && clsParametros.Eliminar(parametros.Id))
            {
                MessageBox.Show("✅ Parámetros eliminados");
                frmParametros_Load(sender, e);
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
            dgvParametros = new DataGridView();
            label1 = new Label();
            txtRutaDisco = new TextBox();
            label2 = new Label();
            nudTamanoDiscoGB = new NumericUpDown();
            label3 = new Label();
            nudDiasRetencion = new NumericUpDown();
            label4 = new Label();
            nudUmbralMovimiento = new NumericUpDown();
            label5 = new Label();
            nudRetrasoGrabacion = new NumericUpDown();
            label6 = new Label();
            nudFPS = new NumericUpDown();
            label7 = new Label();
            txtResolucion = new TextBox();
            label8 = new Label();
            cboNumeroCamaras = new ComboBox();
            label10 = new Label();
            txtServidorWeb = new TextBox();
            chkHabilitarGrabacion = new CheckBox();
            chkSobrescribir = new CheckBox();
            chkServicioWeb = new CheckBox();
            btnNuevo = new Button();
            btnGuardar = new Button();
            btnEliminar = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvParametros).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudTamanoDiscoGB).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudDiasRetencion).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudUmbralMovimiento).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudRetrasoGrabacion).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudFPS).BeginInit();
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
            label9.Text = "Parámetros";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dgvParametros
            // 
            dgvParametros.AllowUserToAddRows = false;
            dgvParametros.AllowUserToDeleteRows = false;
            dgvParametros.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            dgvParametros.BackgroundColor = Color.WhiteSmoke;
            dgvParametros.Location = new Point(12, 60);
            dgvParametros.Name = "dgvParametros";
            dgvParametros.ReadOnly = true;
            dgvParametros.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvParametros.Size = new Size(406, 451);
            dgvParametros.TabIndex = 100;
            dgvParametros.CellClick += dgvParametros_CellClick;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(430, 68);
            label1.Name = "label1";
            label1.Text = "Ruta de grabación";
            // 
            // txtRutaDisco
            // 
            txtRutaDisco.BackColor = Color.WhiteSmoke;
            txtRutaDisco.Location = new Point(580, 65);
            txtRutaDisco.Size = new Size(165, 25);
            txtRutaDisco.Name = "txtRutaDisco";
            txtRutaDisco.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(430, 101);
            label2.Name = "label2";
            label2.Text = "Tamaño disco (GB)";
            // 
            // nudTamanoDiscoGB
            // 
            nudTamanoDiscoGB.Location = new Point(580, 98);
            nudTamanoDiscoGB.Size = new Size(165, 25);
            nudTamanoDiscoGB.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            nudTamanoDiscoGB.Name = "nudTamanoDiscoGB";
            nudTamanoDiscoGB.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(430, 134);
            label3.Name = "label3";
            label3.Text = "Días de retención";
            // 
            // nudDiasRetencion
            // 
            nudDiasRetencion.Location = new Point(580, 131);
            nudDiasRetencion.Size = new Size(165, 25);
            nudDiasRetencion.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            nudDiasRetencion.Name = "nudDiasRetencion";
            nudDiasRetencion.TabIndex = 2;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(430, 167);
            label4.Name = "label4";
            label4.Text = "Umbral movimiento";
            // 
            // nudUmbralMovimiento
            // 
            nudUmbralMovimiento.Location = new Point(580, 164);
            nudUmbralMovimiento.Size = new Size(165, 25);
            nudUmbralMovimiento.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            nudUmbralMovimiento.Name = "nudUmbralMovimiento";
            nudUmbralMovimiento.TabIndex = 3;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(430, 200);
            label5.Name = "label5";
            label5.Text = "Retraso (ms)";
            // 
            // nudRetrasoGrabacion
            // 
            nudRetrasoGrabacion.Location = new Point(580, 197);
            nudRetrasoGrabacion.Size = new Size(165, 25);
            nudRetrasoGrabacion.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            nudRetrasoGrabacion.Name = "nudRetrasoGrabacion";
            nudRetrasoGrabacion.TabIndex = 4;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(430, 233);
            label6.Name = "label6";
            label6.Text = "FPS";
            // 
            // nudFPS
            // 
            nudFPS.Location = new Point(580, 230);
            nudFPS.Size = new Size(165, 25);
            nudFPS.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            nudFPS.Name = "nudFPS";
            nudFPS.TabIndex = 5;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(430, 266);
            label7.Name = "label7";
            label7.Text = "Resolución";
            // 
            // txtResolucion
            // 
            txtResolucion.BackColor = Color.WhiteSmoke;
            txtResolucion.Location = new Point(580, 263);
            txtResolucion.Size = new Size(165, 25);
            txtResolucion.Name = "txtResolucion";
            txtResolucion.TabIndex = 6;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(430, 299);
            label8.Name = "label8";
            label8.Text = "Número de cámaras";
            // 
            // cboNumeroCamaras
            // 
            cboNumeroCamaras.Location = new Point(580, 296);
            cboNumeroCamaras.Size = new Size(165, 25);
            cboNumeroCamaras.DropDownStyle = ComboBoxStyle.DropDownList;
            cboNumeroCamaras.Name = "cboNumeroCamaras";
            cboNumeroCamaras.TabIndex = 7;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(430, 332);
            label10.Name = "label10";
            label10.Text = "Servidor web";
            // 
            // txtServidorWeb
            // 
            txtServidorWeb.BackColor = Color.WhiteSmoke;
            txtServidorWeb.Location = new Point(580, 329);
            txtServidorWeb.Size = new Size(165, 25);
            txtServidorWeb.Name = "txtServidorWeb";
            txtServidorWeb.TabIndex = 8;
            // 
            // chkHabilitarGrabacion
            // 
            chkHabilitarGrabacion.AutoSize = true;
            chkHabilitarGrabacion.Location = new Point(430, 362);
            chkHabilitarGrabacion.Name = "chkHabilitarGrabacion";
            chkHabilitarGrabacion.TabIndex = 9;
            chkHabilitarGrabacion.Text = "Habilitar grabación";
            // 
            // chkSobrescribir
            // 
            chkSobrescribir.AutoSize = true;
            chkSobrescribir.Location = new Point(430, 395);
            chkSobrescribir.Name = "chkSobrescribir";
            chkSobrescribir.TabIndex = 10;
            chkSobrescribir.Text = "Sobrescribir";
            // 
            // chkServicioWeb
            // 
            chkServicioWeb.AutoSize = true;
            chkServicioWeb.Location = new Point(430, 428);
            chkServicioWeb.Name = "chkServicioWeb";
            chkServicioWeb.TabIndex = 11;
            chkServicioWeb.Text = "Servicio web";
            // 
            // btnNuevo
            // 
            btnNuevo.BackColor = Color.DodgerBlue;
            btnNuevo.ForeColor = SystemColors.Control;
            btnNuevo.Location = new Point(430, 471);
            btnNuevo.Name = "btnNuevo";
            btnNuevo.Size = new Size(100, 40);
            btnNuevo.TabIndex = 12;
            btnNuevo.Text = "Nuevo";
            btnNuevo.UseVisualStyleBackColor = false;
            btnNuevo.Click += btnNuevo_Click;
            // 
            // btnGuardar
            // 
            btnGuardar.BackColor = Color.DodgerBlue;
            btnGuardar.ForeColor = SystemColors.Control;
            btnGuardar.Location = new Point(537, 471);
            btnGuardar.Name = "btnGuardar";
            btnGuardar.Size = new Size(100, 40);
            btnGuardar.TabIndex = 13;
            btnGuardar.Text = "Guardar";
            btnGuardar.UseVisualStyleBackColor = false;
            btnGuardar.Click += btnGuardar_Click;
            // 
            // btnEliminar
            // 
            btnEliminar.BackColor = Color.DodgerBlue;
            btnEliminar.ForeColor = SystemColors.Control;
            btnEliminar.Location = new Point(644, 471);
            btnEliminar.Name = "btnEliminar";
            btnEliminar.Size = new Size(100, 40);
            btnEliminar.TabIndex = 14;
            btnEliminar.Text = "Eliminar";
            btnEliminar.UseVisualStyleBackColor = false;
            btnEliminar.Click += btnEliminar_Click;
            // 
            // frmParametros
            // 
            AutoScaleDimensions = new SizeF(9F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(760, 526);
            Controls.Add(btnEliminar);
            Controls.Add(btnGuardar);
            Controls.Add(btnNuevo);
            Controls.Add(chkServicioWeb);
            Controls.Add(chkSobrescribir);
            Controls.Add(chkHabilitarGrabacion);
            Controls.Add(txtServidorWeb);
            Controls.Add(label10);
            Controls.Add(cboNumeroCamaras);
            Controls.Add(label8);
            Controls.Add(txtResolucion);
            Controls.Add(label7);
            Controls.Add(nudFPS);
            Controls.Add(label6);
            Controls.Add(nudRetrasoGrabacion);
            Controls.Add(label5);
            Controls.Add(nudUmbralMovimiento);
            Controls.Add(label4);
            Controls.Add(nudDiasRetencion);
            Controls.Add(label3);
            Controls.Add(nudTamanoDiscoGB);
            Controls.Add(label2);
            Controls.Add(txtRutaDisco);
            Controls.Add(label1);
            Controls.Add(dgvParametros);
            Controls.Add(label9);
            Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "frmParametros";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Parámetros";
            Load += frmParametros_Load;
            ((System.ComponentModel.ISupportInitialize)dgvParametros).EndInit();
            ResumeLayout(false);
            PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudTamanoDiscoGB).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudDiasRetencion).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudUmbralMovimiento).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudRetrasoGrabacion).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudFPS).EndInit();
        }

        #endregion
    }
}
