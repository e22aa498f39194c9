/*
 * Edits user accounts through a grid and three text fields, and keeps no record of its own. The
 * current user's Id, name, key and level live in the static members of clsUsuarios. The row click
 * fills them, Guardar writes them and Limpiar resets the Id. The confirmation and reload follow
 * only when the clsUsuarios call returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureVision
{
    /// <summary>
    /// Users screen: list, find by the chosen row, add, save and delete rows of Usuarios through
    /// clsUsuarios, whose static fields hold the user being edited.
    /// </summary>
    public class frmUsuarios : Form
    {
        private Label label9;
        private DataGridView dgvUsuarios;
        private Label label1;
        private TextBox txtNombre;
        private Label label2;
        private TextBox txtClave;
        private Label label3;
        private TextBox txtNivel;
        private Button btnNuevo;
        private Button btnGuardar;
        private Button btnEliminar;
        private System.ComponentModel.IContainer components = null;

        public frmUsuarios()
        {
            InitializeComponent();
        }

        private void frmUsuarios_Load(object sender, EventArgs e)
        {
            Limpiar();
            dgvUsuarios.DataSource = clsUsuarios.Listar();
        }

        private void Limpiar()
        {
            // Setting the shared Id back to 0 makes the next Guardar insert rather than update,
            // and makes Eliminar do nothing.
            clsUsuarios.Id = 0;
            txtNombre.Text = "";
            txtClave.Text = "";
            txtNivel.Text = "";
        }

        private void dgvUsuarios_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            // Buscar fills the static members from the row's Id. The text boxes are copied from
            // those members only when Buscar returns true.
            if (clsUsuarios.Buscar(Convert.ToInt32(dgvUsuarios.Rows[e.RowIndex].Cells["Id"].Value)))
            {
                txtNombre.Text = clsUsuarios.Nombre;
                txtClave.Text = clsUsuarios.Clave;
                txtNivel.Text = clsUsuarios.Nivel;
            }
        }

        private void btnNuevo_Click(object sender, EventArgs e)
        {
            Limpiar();
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // All three fields go into the static members before the call, because Insertar and
            // Actualizar take no arguments.
            clsUsuarios.Nombre = txtNombre.Text;
            clsUsuarios.Clave = txtClave.Text;
            clsUsuarios.Nivel = txtNivel.Text;

            bool ok = clsUsuarios.Id == 0 ? clsUsuarios.Insertar() : clsUsuarios.Actualizar();
            if (ok)
            {
                MessageBox.Show("✅ Usuario guardado");
                frmUsuarios_Load(sender, e);
            }
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            if (clsUsuarios.Id != 0 && clsUsuarios.Eliminar(clsUsuarios.Id))
            {
                MessageBox.Show("✅ Usuario eliminado");
                frmUsuarios_Load(sender, e);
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
            dgvUsuarios = new DataGridView();
            label1 = new Label();
            txtNombre = new TextBox();
            label2 = new Label();
            txtClave = new TextBox();
            label3 = new Label();
            txtNivel = new TextBox();
            btnNuevo = new Button();
            btnGuardar = new Button();
            btnEliminar = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvUsuarios).BeginInit();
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
            label9.Size = new Size(700, 47);
            label9.TabIndex = 30;
            label9.Text = "Usuarios";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dgvUsuarios
            // 
            dgvUsuarios.AllowUserToAddRows = false;
            dgvUsuarios.AllowUserToDeleteRows = false;
            dgvUsuarios.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            dgvUsuarios.BackgroundColor = Color.WhiteSmoke;
            dgvUsuarios.Location = new Point(12, 60);
            dgvUsuarios.Name = "dgvUsuarios";
            dgvUsuarios.ReadOnly = true;
            dgvUsuarios.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvUsuarios.Size = new Size(346, 154);
            dgvUsuarios.TabIndex = 100;
            dgvUsuarios.CellClick += dgvUsuarios_CellClick;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(370, 68);
            label1.Name = "label1";
            label1.Text = "Nombre";
            // 
            // txtNombre
            // 
            txtNombre.BackColor = Color.WhiteSmoke;
            txtNombre.Location = new Point(520, 65);
            txtNombre.Size = new Size(165, 25);
            txtNombre.Name = "txtNombre";
            txtNombre.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(370, 101);
            label2.Name = "label2";
            label2.Text = "Clave";
            // 
            // txtClave
            // 
            txtClave.BackColor = Color.WhiteSmoke;
            txtClave.Location = new Point(520, 98);
            txtClave.Size = new Size(165, 25);
            txtClave.Name = "txtClave";
            txtClave.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(370, 134);
            label3.Name = "label3";
            label3.Text = "Nivel";
            // 
            // txtNivel
            // 
            txtNivel.BackColor = Color.WhiteSmoke;
            txtNivel.Location = new Point(520, 131);
            txtNivel.Size = new Size(165, 25);
            txtNivel.Name = "txtNivel";
            txtNivel.TabIndex = 2;
            // 
            // btnNuevo
            // 
            btnNuevo.BackColor = Color.DodgerBlue;
            btnNuevo.ForeColor = SystemColors.Control;
            btnNuevo.Location = new Point(370, 174);
            btnNuevo.Name = "btnNuevo";
            btnNuevo.Size = new Size(100, 40);
            btnNuevo.TabIndex = 3;
            btnNuevo.Text = "Nuevo";
            btnNuevo.UseVisualStyleBackColor = false;
            btnNuevo.Click += btnNuevo_Click;
            // 
            // btnGuardar
            // 
            btnGuardar.BackColor = Color.DodgerBlue;
            btnGuardar.ForeColor = SystemColors.Control;
            btnGuardar.Location = new Point(477, 174);
            btnGuardar.Name = "btnGuardar";
            btnGuardar.Size = new Size(100, 40);
            btnGuardar.TabIndex = 4;
            btnGuardar.Text = "Guardar";
            btnGuardar.UseVisualStyleBackColor = false;
            btnGuardar.Click += btnGuardar_Click;
            // 
            // btnEliminar
            // 
            btnEliminar.BackColor = Color.DodgerBlue;
            btnEliminar.ForeColor = SystemColors.Control;
            btnEliminar.Location = new Point(584, 174);
            btnEliminar.Name = "btnEliminar";
            btnEliminar.Size = new Size(100, 40);
            btnEliminar.TabIndex = 5;
            btnEliminar.Text = "Eliminar";
            btnEliminar.UseVisualStyleBackColor = false;
            btnEliminar.Click += btnEliminar_Click;
            // 
            // frmUsuarios
            // 
            AutoScaleDimensions = new SizeF(9F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(700, 229);
            Controls.Add(btnEliminar);
            Controls.Add(btnGuardar);
            Controls.Add(btnNuevo);
            Controls.Add(txtNivel);
            Controls.Add(label3);
            Controls.Add(txtClave);
            Controls.Add(label2);
            Controls.Add(txtNombre);
            Controls.Add(label1);
            Controls.Add(dgvUsuarios);
            Controls.Add(label9);
            Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "frmUsuarios";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Usuarios";
            Load += frmUsuarios_Load;
            ((System.ComponentModel.ISupportInitialize)dgvUsuarios).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
