/*
 * Widens the inherited grid to four equal columns and moves pictureBox3 and pictureBox4 to the top
 * row. It then adds four boxes in the second row, so the inherited Load fills eight cameras row by
 * row.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SecureVision
{
    /// <summary>
    /// The eight-camera view: frmCCTV4 with four columns, and four more picture boxes in the
    /// second row.
    /// </summary>
    public class frmCCTV8 : frmCCTV4
    {
        private PictureBox pictureBox5;
        private PictureBox pictureBox6;
        private PictureBox pictureBox7;
        private PictureBox pictureBox8;
        private Label lblCamara5;
        private Label lblCamara6;
        private Label lblCamara7;
        private Label lblCamara8;

        public frmCCTV8()
        {
            // The base constructor has already built the two-by-two grid, and this only rearranges
            // it.
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            pictureBox5 = new PictureBox();
            pictureBox6 = new PictureBox();
            pictureBox7 = new PictureBox();
            pictureBox8 = new PictureBox();
            lblCamara5 = new Label();
            lblCamara6 = new Label();
            lblCamara7 = new Label();
            lblCamara8 = new Label();
            tlpCamaras.SuspendLayout();
            SuspendLayout();
            // 
            // tlpCamaras
            // 
            tlpCamaras.ColumnCount = 4;
            tlpCamaras.ColumnStyles.Clear();
            tlpCamaras.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tlpCamaras.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tlpCamaras.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tlpCamaras.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tlpCamaras.SetCellPosition(pictureBox3, new TableLayoutPanelCellPosition(2, 0));
            tlpCamaras.SetCellPosition(pictureBox4, new TableLayoutPanelCellPosition(3, 0));
            tlpCamaras.Controls.Add(pictureBox5, 0, 1);
            tlpCamaras.Controls.Add(pictureBox6, 1, 1);
            tlpCamaras.Controls.Add(pictureBox7, 2, 1);
            tlpCamaras.Controls.Add(pictureBox8, 3, 1);
            // 
            // pictureBox5
            // 
            pictureBox5.Controls.Add(lblCamara5);
            pictureBox5.Dock = DockStyle.Fill;
            pictureBox5.Name = "pictureBox5";
            pictureBox5.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox5.TabStop = false;
            // 
            // pictureBox6
            // 
            pictureBox6.Controls.Add(lblCamara6);
            pictureBox6.Dock = DockStyle.Fill;
            pictureBox6.Name = "pictureBox6";
            pictureBox6.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox6.TabStop = false;
            // 
            // pictureBox7
            // 
            pictureBox7.Controls.Add(lblCamara7);
            pictureBox7.Dock = DockStyle.Fill;
            pictureBox7.Name = "pictureBox7";
            pictureBox7.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox7.TabStop = false;
            // 
            // pictureBox8
            // 
            pictureBox8.Controls.Add(lblCamara8);
            pictureBox8.Dock = DockStyle.Fill;
            pictureBox8.Name = "pictureBox8";
            pictureBox8.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox8.TabStop = false;
            // 
            // lblCamara5
            // 
            lblCamara5.AutoSize = true;
            lblCamara5.ForeColor = Color.White;
            lblCamara5.Name = "lblCamara5";
            // 
            // lblCamara6
            // 
            lblCamara6.AutoSize = true;
            lblCamara6.ForeColor = Color.White;
            lblCamara6.Name = "lblCamara6";
            // 
            // lblCamara7
            // 
            lblCamara7.AutoSize = true;
            lblCamara7.ForeColor = Color.White;
            lblCamara7.Name = "lblCamara7";
            // 
            // lblCamara8
            // 
            lblCamara8.AutoSize = true;
            lblCamara8.ForeColor = Color.White;
            lblCamara8.Name = "lblCamara8";
            // 
            // frmCCTV8
            // 
            Name = "frmCCTV8";
            tlpCamaras.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
