/*
 * Dialog that shows eight labeled text boxes for the simulation's parameters. The boxes are public
 * so code outside the form can fill and read them. Aceptar or Enter closes it with DialogResult
 * OK, and Cancelar or Escape closes it with Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TanksMovement
{
    public class OptionsDlg : Form
    {
        public TextBox tbFrictionCoef;
        public TextBox tbSeparationDist;
        public TextBox tbVisionRadio;
        public TextBox tbSeparationFactor;
        public TextBox tbCohesionFactor;
        public TextBox tbfactorAlignment;
        public TextBox tbVelocityMeanFactor;
        public TextBox tbFollowLeaderFactor;
        private Label lbFrictionCoef;
        private Label lbSeparationDist;
        private Label lbVisionRadio;
        private Label lbSeparationFactor;
        private Label lbCohesionFactor;
        private Label lbFactorAlignment;
        private Label lbVelocityMeanFactor;
        private Label lbFollowLeaderFactor;
        private Button btnOK;
        private Button btnCancel;
        private IContainer components = null;

        public OptionsDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// components is never assigned in this class, so only the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows sit 30 pixels apart, with each label 3 pixels below its box. Tab order runs down
        /// the boxes, then to the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbFrictionCoef = new System.Windows.Forms.TextBox();
            this.tbSeparationDist = new System.Windows.Forms.TextBox();
            this.tbVisionRadio = new System.Windows.Forms.TextBox();
            this.tbSeparationFactor = new System.Windows.Forms.TextBox();
            this.tbCohesionFactor = new System.Windows.Forms.TextBox();
            this.tbfactorAlignment = new System.Windows.Forms.TextBox();
            this.tbVelocityMeanFactor = new System.Windows.Forms.TextBox();
            this.tbFollowLeaderFactor = new System.Windows.Forms.TextBox();
            this.lbFrictionCoef = new System.Windows.Forms.Label();
            this.lbSeparationDist = new System.Windows.Forms.Label();
            this.lbVisionRadio = new System.Windows.Forms.Label();
            this.lbSeparationFactor = new System.Windows.Forms.Label();
            this.lbCohesionFactor = new System.Windows.Forms.Label();
            this.lbFactorAlignment = new System.Windows.Forms.Label();
            this.lbVelocityMeanFactor = new System.Windows.Forms.Label();
            this.lbFollowLeaderFactor = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbFrictionCoef
            // 
            this.lbFrictionCoef.Location = new System.Drawing.Point(12, 15);
            this.lbFrictionCoef.Name = "lbFrictionCoef";
            this.lbFrictionCoef.Size = new System.Drawing.Size(170, 20);
            this.lbFrictionCoef.Text = "Coeficiente de fricción";
            // 
            // tbFrictionCoef
            // 
            this.tbFrictionCoef.Location = new System.Drawing.Point(190, 12);
            this.tbFrictionCoef.Name = "tbFrictionCoef";
            this.tbFrictionCoef.Size = new System.Drawing.Size(100, 20);
            this.tbFrictionCoef.TabIndex = 0;
            // 
            // lbSeparationDist
            // 
            this.lbSeparationDist.Location = new System.Drawing.Point(12, 45);
            this.lbSeparationDist.Name = "lbSeparationDist";
            this.lbSeparationDist.Size = new System.Drawing.Size(170, 20);
            this.lbSeparationDist.Text = "Distancia de separación";
            // 
            // tbSeparationDist
            // 
            this.tbSeparationDist.Location = new System.Drawing.Point(190, 42);
            this.tbSeparationDist.Name = "tbSeparationDist";
            this.tbSeparationDist.Size = new System.Drawing.Size(100, 20);
            this.tbSeparationDist.TabIndex = 1;
            // 
            // lbVisionRadio
            // 
            this.lbVisionRadio.Location = new System.Drawing.Point(12, 75);
            this.lbVisionRadio.Name = "lbVisionRadio";
            this.lbVisionRadio.Size = new System.Drawing.Size(170, 20);
            this.lbVisionRadio.Text = "Radio de visión";
            // 
            // tbVisionRadio
            // 
            this.tbVisionRadio.Location = new System.Drawing.Point(190, 72);
            this.tbVisionRadio.Name = "tbVisionRadio";
            this.tbVisionRadio.Size = new System.Drawing.Size(100, 20);
            this.tbVisionRadio.TabIndex = 2;
            // 
            // lbSeparationFactor
            // 
            this.lbSeparationFactor.Location = new System.Drawing.Point(12, 105);
            this.lbSeparationFactor.Name = "lbSeparationFactor";
            this.lbSeparationFactor.Size = new System.Drawing.Size(170, 20);
            this.lbSeparationFactor.Text = "Factor de separación";
            // 
            // tbSeparationFactor
            // 
            this.tbSeparationFactor.Location = new System.Drawing.Point(190, 102);
            this.tbSeparationFactor.Name = "tbSeparationFactor";
            this.tbSeparationFactor.Size = new System.Drawing.Size(100, 20);
            this.tbSeparationFactor.TabIndex = 3;
            // 
            // lbCohesionFactor
            // 
            this.lbCohesionFactor.Location = new System.Drawing.Point(12, 135);
            this.lbCohesionFactor.Name = "lbCohesionFactor";
            this.lbCohesionFactor.Size = new System.Drawing.Size(170, 20);
            this.lbCohesionFactor.Text = "Factor de cohesión";
            // 
            // tbCohesionFactor
            // 
            this.tbCohesionFactor.Location = new System.Drawing.Point(190, 132);
            this.tbCohesionFactor.Name = "tbCohesionFactor";
            this.tbCohesionFactor.Size = new System.Drawing.Size(100, 20);
            this.tbCohesionFactor.TabIndex = 4;
            // 
            // lbFactorAlignment
            // 
            this.lbFactorAlignment.Location = new System.Drawing.Point(12, 165);
            this.lbFactorAlignment.Name = "lbFactorAlignment";
            this.lbFactorAlignment.Size = new System.Drawing.Size(170, 20);
            this.lbFactorAlignment.Text = "Factor de alineamiento";
            // 
            // tbfactorAlignment
            // 
            this.tbfactorAlignment.Location = new System.Drawing.Point(190, 162);
            this.tbfactorAlignment.Name = "tbfactorAlignment";
            this.tbfactorAlignment.Size = new System.Drawing.Size(100, 20);
            this.tbfactorAlignment.TabIndex = 5;
            // 
            // lbVelocityMeanFactor
            // 
            this.lbVelocityMeanFactor.Location = new System.Drawing.Point(12, 195);
            this.lbVelocityMeanFactor.Name = "lbVelocityMeanFactor";
            this.lbVelocityMeanFactor.Size = new System.Drawing.Size(170, 20);
            this.lbVelocityMeanFactor.Text = "Factor de velocidad media";
            // 
            // tbVelocityMeanFactor
            // 
            this.tbVelocityMeanFactor.Location = new System.Drawing.Point(190, 192);
            this.tbVelocityMeanFactor.Name = "tbVelocityMeanFactor";
            this.tbVelocityMeanFactor.Size = new System.Drawing.Size(100, 20);
            this.tbVelocityMeanFactor.TabIndex = 6;
            // 
            // lbFollowLeaderFactor
            // 
            this.lbFollowLeaderFactor.Location = new System.Drawing.Point(12, 225);
            this.lbFollowLeaderFactor.Name = "lbFollowLeaderFactor";
            this.lbFollowLeaderFactor.Size = new System.Drawing.Size(170, 20);
            this.lbFollowLeaderFactor.Text = "Factor de seguir al líder";
            // 
            // tbFollowLeaderFactor
            // 
            this.tbFollowLeaderFactor.Location = new System.Drawing.Point(190, 222);
            this.tbFollowLeaderFactor.Name = "tbFollowLeaderFactor";
            this.tbFollowLeaderFactor.Size = new System.Drawing.Size(100, 20);
            this.tbFollowLeaderFactor.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(110, 260);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 25);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "Aceptar";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancelar";
            // 
            // OptionsDlg
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(304, 297);
            this.Controls.Add(this.lbFrictionCoef);
            this.Controls.Add(this.tbFrictionCoef);
            this.Controls.Add(this.lbSeparationDist);
            this.Controls.Add(this.tbSeparationDist);
            this.Controls.Add(this.lbVisionRadio);
            this.Controls.Add(this.tbVisionRadio);
            this.Controls.Add(this.lbSeparationFactor);
            this.Controls.Add(this.tbSeparationFactor);
            this.Controls.Add(this.lbCohesionFactor);
            this.Controls.Add(this.tbCohesionFactor);
            this.Controls.Add(this.lbFactorAlignment);
            this.Controls.Add(this.tbfactorAlignment);
            this.Controls.Add(this.lbVelocityMeanFactor);
            this.Controls.Add(this.tbVelocityMeanFactor);
            this.Controls.Add(this.lbFollowLeaderFactor);
            this.Controls.Add(this.tbFollowLeaderFactor);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Opciones";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
