/*
 * Runs one background task per active camera, and all of those tasks stop through one shared
 * volatile flag. Load fills the picture boxes in the order tlpCamaras holds them, so a subclass
 * that adds boxes gets more cameras without changing this code. The control box is off, and the
 * close button opens frmPass01 instead of closing the form. When the form does close, FormClosed
 * clears the flag and waits for the tasks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SecureVision
{
    /// <summary>
    /// Live view of up to four cameras: each active row of Camaras gets the next picture box and
    /// its label, in CamaraID order. frmPrincipal and frmPass01 find this form by its Name.
    /// </summary>
    public class frmCCTV4 : Form
    {
        private Label label9;
        /// <summary>
        /// Protected, as are pictureBox3 and pictureBox4, so frmCCTV8 can lay the grid out again.
        /// </summary>
        protected TableLayoutPanel tlpCamaras;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        protected PictureBox pictureBox3;
        protected PictureBox pictureBox4;
        private Label lblCamara1;
        private Label lblCamara2;
        private Label lblCamara3;
        private Label lblCamara4;
        private Button btnCerrar;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds one task per camera that got a box, and FormClosed waits on all of them.
        /// </summary>
        private readonly List<Task> tareas = new List<Task>();
        /// <summary>
        /// Every camera task reads this on each loop. It is volatile so the loops see the write
        /// made on the UI thread in FormClosed.
        /// </summary>
        private volatile bool activo;

        public frmCCTV4()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each camera runs on its own task: the handler is built there, because opening the
        /// capture can block, and then Process is called once a frame until the view closes.
        /// </summary>
        private void frmCCTV4_Load(object sender, EventArgs e)
        {
            // Set before any task starts, so the first loop check passes.
            activo = true;
            // Index into tlpCamaras.Controls, which advances only for cameras that get a box.
            int i = 0;

            foreach (DataRow row in clsCamara.Mostrar().Rows)
            {
                // Only CamaraID is read from the listing, and each row is reloaded as a full
                // clsCamara.
                clsCamara camara = clsCamara.CargarCamara(Convert.ToInt32(row["CamaraID"]));
                // Inactive cameras are skipped without using a box, and so is every camera after
                // the boxes run out. With four boxes and six active rows, the fifth and sixth are
                // never shown.
                if (!camara.activa || i == tlpCamaras.Controls.Count) continue;

                // Controls keeps the order the boxes were added in, pictureBox1 to pictureBox4,
                // then 5 to 8 in frmCCTV8.
                PictureBox pb = (PictureBox)tlpCamaras.Controls[i++];
                // Each box holds its name label as its only child.
                Label lbl = (Label)pb.Controls[0];
                lbl.Text = camara.nombre;

                // The brand text is matched ignoring case, and null, empty or unknown text falls
                // back to OTHER.
                if (!Enum.TryParse(camara.marca, true, out CameraBrand marca)) marca = CameraBrand.OTHER;

                // camara, pb, lbl and marca are declared inside the loop, so each task captures
                // its own copies.
                tareas.Add(Task.Run(() =>
                {
                    CameraHandler handler = new CameraHandler(camara.ip, camara.usuario, camara.clave, marca, pb, camara.nombre, lbl, camara.rtsp);
                    while (activo)
                    {
                        handler.Process();
                    }
                    // Release runs after the last Process, and ends any recording.
                    handler.Release();
                }));
            }
        }

        private void btnCerrar_Click(object sender, EventArgs e)
        {
            // Opens frmPass01 under the same MDI parent, and this form stays open.
            frmPass01 f = new frmPass01();
            f.StartPosition = FormStartPosition.CenterScreen;
            f.MdiParent = this.MdiParent;
            f.Show();
        }

        private void frmCCTV4_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Each task leaves its loop after its current Process call returns.
            activo = false;
            // Blocks the UI thread for at most 10000 ms, and tasks still running after that are
            // not waited for. If a task ended with an exception, WaitAll rethrows it here as an
            // AggregateException.
            Task.WaitAll(tareas.ToArray(), 10000);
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
            tlpCamaras = new TableLayoutPanel();
            pictureBox1 = new PictureBox();
            pictureBox2 = new PictureBox();
            pictureBox3 = new PictureBox();
            pictureBox4 = new PictureBox();
            lblCamara1 = new Label();
            lblCamara2 = new Label();
            lblCamara3 = new Label();
            lblCamara4 = new Label();
            btnCerrar = new Button();
            tlpCamaras.SuspendLayout();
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
            label9.Size = new Size(760, 47);
            label9.TabIndex = 0;
            label9.Text = "Cámaras";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tlpCamaras
            // 
            tlpCamaras.BackColor = Color.Black;
            tlpCamaras.ColumnCount = 2;
            tlpCamaras.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlpCamaras.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlpCamaras.Controls.Add(pictureBox1, 0, 0);
            tlpCamaras.Controls.Add(pictureBox2, 1, 0);
            tlpCamaras.Controls.Add(pictureBox3, 0, 1);
            tlpCamaras.Controls.Add(pictureBox4, 1, 1);
            tlpCamaras.Dock = DockStyle.Fill;
            tlpCamaras.Location = new Point(0, 47);
            tlpCamaras.Name = "tlpCamaras";
            tlpCamaras.RowCount = 2;
            tlpCamaras.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tlpCamaras.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tlpCamaras.Size = new Size(760, 473);
            tlpCamaras.TabIndex = 1;
            // 
            // pictureBox1
            // 
            pictureBox1.Controls.Add(lblCamara1);
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Name = "pictureBox1";
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            pictureBox2.Controls.Add(lblCamara2);
            pictureBox2.Dock = DockStyle.Fill;
            pictureBox2.Name = "pictureBox2";
            pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            pictureBox3.Controls.Add(lblCamara3);
            pictureBox3.Dock = DockStyle.Fill;
            pictureBox3.Name = "pictureBox3";
            pictureBox3.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            pictureBox4.Controls.Add(lblCamara4);
            pictureBox4.Dock = DockStyle.Fill;
            pictureBox4.Name = "pictureBox4";
            pictureBox4.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox4.TabStop = false;
            // 
            // lblCamara1
            // 
            lblCamara1.AutoSize = true;
            lblCamara1.ForeColor = Color.White;
            lblCamara1.Name = "lblCamara1";
            // 
            // lblCamara2
            // 
            lblCamara2.AutoSize = true;
            lblCamara2.ForeColor = Color.White;
            lblCamara2.Name = "lblCamara2";
            // 
            // lblCamara3
            // 
            lblCamara3.AutoSize = true;
            lblCamara3.ForeColor = Color.White;
            lblCamara3.Name = "lblCamara3";
            // 
            // lblCamara4
            // 
            lblCamara4.AutoSize = true;
            lblCamara4.ForeColor = Color.White;
            lblCamara4.Name = "lblCamara4";
            // 
            // btnCerrar
            // 
            btnCerrar.BackColor = Color.DodgerBlue;
            btnCerrar.Dock = DockStyle.Bottom;
            btnCerrar.ForeColor = SystemColors.Control;
            btnCerrar.Location = new Point(0, 520);
            btnCerrar.Name = "btnCerrar";
            btnCerrar.Size = new Size(760, 40);
            btnCerrar.TabIndex = 2;
            btnCerrar.Text = "Cerrar";
            btnCerrar.UseVisualStyleBackColor = false;
            btnCerrar.Click += btnCerrar_Click;
            // 
            // frmCCTV4
            // 
            AutoScaleDimensions = new SizeF(9F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(760, 560);
            ControlBox = false;
            Controls.Add(tlpCamaras);
            Controls.Add(btnCerrar);
            Controls.Add(label9);
            Font = new Font("Cooper Black", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "frmCCTV4";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CCTV";
            Load += frmCCTV4_Load;
            FormClosed += frmCCTV4_FormClosed;
            tlpCamaras.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
