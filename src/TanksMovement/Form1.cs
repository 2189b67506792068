/*
 * Runs a windowed tank-formation simulation: it builds a grid of tanks with one leader, draws them
 * in a y-up world frame, and advances the simulation from a timer or a key press. The leader takes
 * thrust and steering from the keyboard, and a mouse click picks which tank shows its force,
 * vision, velocity and separation overlays. Menu handlers start and stop the timer, pick the
 * vision type, pick a formation and edit the tuning parameters. Painting and click hit-testing use
 * the same translate and flip transform, so they must stay identical for clicks to land on the
 * drawn tanks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

using System.Windows.Forms;
using System.Diagnostics;

namespace TanksMovement
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// All simulated tanks; each tank's ID equals its index here, and painting, hit-testing and
        /// parameter updates all walk this array.
        /// </summary>
        private Tank[] tanks;

        /// <summary>
        /// Tank that receives keyboard thrust and steering; it is also tanks[0] after iniTanks.
        /// </summary>
        private Tank tankLeader;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem verToolStripMenuItem;
        private ToolStripMenuItem fuerzasDeDirecciónToolStripMenuItem;
        private ToolStripMenuItem arcoDeVisiónToolStripMenuItem;
        private ToolStripMenuItem tipoDeVisiónToolStripMenuItem;
        private ToolStripMenuItem estrechaToolStripMenuItem;
        private ToolStripMenuItem ampliaToolStripMenuItem;
        private ToolStripMenuItem muyAmpliaToolStripMenuItem;
        /// <summary>
        /// Tank whose debug overlays are drawn, matched by ID during painting; it stays null until
        /// iniTanks or a click sets it.
        /// </summary>
        private Tank m_tankCurrent;
        private ToolStripMenuItem velocidadToolStripMenuItem;
        private ToolStripMenuItem ControltoolStripMenuItem;
        private ToolStripMenuItem iniciarToolStripMenuItem;
        private ToolStripMenuItem pararToolStripMenuItem;
        private ToolStripMenuItem separaciónToolStripMenuItem;
        private ToolStripMenuItem liderToolStripMenuItem;
        private ToolStripMenuItem seguirAlLiderToolStripMenuItem;
        private ToolStripMenuItem tiposDeFormaciónToolStripMenuItem;
        private ToolStripMenuItem cuadricularToolStripMenuItem;
        private ToolStripMenuItem enFlechaToolStripMenuItem;
        private ToolStripMenuItem columnaToolStripMenuItem;
        private ToolStripMenuItem opcionesToolStripMenuItem;
        private VIEWFIELDTYPE m_fieldType;
        /// <summary>
        /// Tuning values shown and edited in the options dialog; friction, separation distance and
        /// vision radius are also copied into every tank.
        /// </summary>
        private float m_frictionCoef;
        private float m_separationDist;
        private float m_factorSeparation;
        private float m_factorFollowLeader;
        private float m_factorCohesion;
        private float m_factorVelocity;
        private float m_factorAlignment;
        private float m_visionRadio;
        private System.Windows.Forms.Timer timer1;
        private IContainer components;
        /// <summary>
        /// Simulation step counter, reset to zero whenever the tanks are rebuilt.
        /// </summary>
        private int m_countSimulation;



        public Form1()
        {
            InitializeComponent();

            m_tankCurrent = null;

            // 15 rows by 2 columns gives 30 tanks.
            iniTanks(15, 2);
        }

        /// <summary>
        /// Sets up a two-tank scene with its own tuning values, writing per-body fields through the
        /// pointer from getBody(), hence unsafe.
        /// </summary>
        public unsafe void iniDebug()
        {
            this.m_frictionCoef = 0.005F;
            this.m_separationDist = 50.0F;
            this.m_factorSeparation = 10.0F;
            this.m_factorFollowLeader = 90.0F;
            this.m_factorCohesion = 180.0F;
            this.m_factorVelocity = 5.0F;
            this.m_factorAlignment = 90.0F;
            this.m_visionRadio = 100F;

            tanks = new Tank[2];

            m_countSimulation = 0;

            int i;

            // Inicializa los tanques
            for (i = 0; i < tanks.Length; i++)
            {
                Tank tank = new Tank();
                tank.ID = i;
                tanks[i] = tank;
            }


            tanks[0].setColor(Color.Blue);
            tanks[0].setPosition2d(0, 100);
            tanks[0].setThrustForce(100);
            tanks[0].distSeparationRadio = m_separationDist;

            tanks[0].getBody()->m_frictionCoef = m_frictionCoef;
            tanks[0].getBody()->m_visionRadio = m_visionRadio;
            tankLeader = tanks[0];


            tanks[1].setPosition2d(0, 0);

            // The body pointer of the second tank and the value 80 are passed to Module1.ic.
            Module1.ic(tanks[1].getBody(), 80);
            tanks[1].setThrustForce(100);
            tanks[1].distSeparationRadio = m_separationDist;

            tanks[1].getBody()->m_frictionCoef = m_frictionCoef;
            tanks[1].getBody()->m_visionRadio = m_visionRadio;
        }



        /// <summary>
        /// Builds maxTanksRow*maxTanksCol tanks on a 50-unit grid, makes tanks[0] the leader placed
        /// centred ahead of the grid, selects tanks[1], and applies the default vision type and
        /// square formation.
        /// </summary>
        public unsafe void iniTanks(int maxTanksRow, int maxTanksCol)
        {

            this.m_frictionCoef = 0.005F;
            this.m_separationDist = 50.0F;
            this.m_factorSeparation = 5.0F;
            this.m_factorFollowLeader = 90.0F;
            this.m_factorCohesion = 1000.0F;
            this.m_factorVelocity = 1.0F;
            this.m_factorAlignment = 90.0F;
            this.m_visionRadio = 150F;


            // The array is replaced, so any earlier tank references other than the fields reset
            // below become stale.
            tanks = new Tank[maxTanksRow * maxTanksCol];

            m_countSimulation = 0;

            int i;
            float x, y;
            int j;
            float maxposX, maxposY;
            maxposY = -100000.0F;
            maxposX = -100000.0F;

            // Inicializa los tanques
            for (i = 0; i < tanks.Length; i++)
            {
                // All tanks must exist before the grid loop, which indexes them through j.
                Tank tank = new Tank();
                tank.ID = i;
                tanks[i] = tank;
            }

            // j runs row by row across the columns, so tank j sits at column j % maxTanksCol, row
            // j / maxTanksCol.
            for (i = 0, j = 0; i < maxTanksRow; i++)
            {
                for (int h = 0; h < maxTanksCol; h++, j++)
                {
                    x = h * 50.0F;
                    y = i * 50.0F;

                    if (x > maxposX)
                        maxposX = x;

                    if (y > maxposY)
                        maxposY = y;

                    // Shifted down by 150; with 15x2 the tanks span y from -150 to 550 at x 0 or
                    // 50.
                    tanks[j].setPosition2d(x, y - 150.0F);
                    tanks[j].setThrustForce(1000);
                    tanks[j].distSeparationRadio = m_separationDist;

                    // Written through the body pointer so the tuning reaches each tank's physics
                    // body.
                    tanks[j].getBody()->m_frictionCoef = m_frictionCoef;
                    tanks[j].getBody()->m_visionRadio = m_visionRadio;
                }
            }

            tankLeader = tanks[0];
            tankLeader.BeLeader = true;
            // With 15x2, maxposX is 50 and maxposY is 700, so the leader moves from (0,-150) to
            // (25,600), one row beyond the last one.
            tankLeader.setPosition2d((float)(maxposX * 0.5), maxposY - 150 + 50);
            tankLeader.setColor(Color.DarkGreen);


            // Needs at least two tanks or this index is out of range.
            m_tankCurrent = tanks[1];

            m_fieldType = VIEWFIELDTYPE.AMPLIO;
            setFieldViewType(VIEWFIELDTYPE.AMPLIO);

            arcoDeVisiónToolStripMenuItem.Checked = true;

            // Se generan las formaciones
            formationCuadrangular();
            

            // Only queues a repaint; drawing happens later in Form1_Paint.
            this.Invalidate();
        }

        /// <summary>
        /// Sets the vision type on every tank and remembers it, then repaints so arcs redraw.
        /// </summary>
        public void setFieldViewType(VIEWFIELDTYPE viewType)
        {

            for (int i = 0; i < tanks.Length; i++)
            {
                tanks[i].TypeField = viewType;
            }

            m_fieldType = viewType;

            this.Invalidate();
        }

        /// <summary>
        /// Disposes the designer container, which owns the timer, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Builds the menu tree and wires events; the timer is created disabled, so nothing moves
        /// until Iniciar is clicked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ControltoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iniciarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pararToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.opcionesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fuerzasDeDirecciónToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arcoDeVisiónToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.velocidadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separaciónToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tipoDeVisiónToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.estrechaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ampliaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.muyAmpliaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.liderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.seguirAlLiderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tiposDeFormaciónToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cuadricularToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enFlechaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.AccessibleDescription = null;
            this.menuStrip1.AccessibleName = null;
            componentResourceManager.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.BackgroundImage = null;
            this.menuStrip1.Font = null;
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.ControltoolStripMenuItem,
            this.verToolStripMenuItem,
            this.tipoDeVisiónToolStripMenuItem,
            this.liderToolStripMenuItem,
            this.tiposDeFormaciónToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // ControltoolStripMenuItem
            // 
            this.ControltoolStripMenuItem.AccessibleDescription = null;
            this.ControltoolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.ControltoolStripMenuItem, "ControltoolStripMenuItem");
            this.ControltoolStripMenuItem.BackgroundImage = null;
            this.ControltoolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.iniciarToolStripMenuItem,
            this.pararToolStripMenuItem,
            this.opcionesToolStripMenuItem});
            this.ControltoolStripMenuItem.Name = "ControltoolStripMenuItem";
            this.ControltoolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // iniciarToolStripMenuItem
            // 
            this.iniciarToolStripMenuItem.AccessibleDescription = null;
            this.iniciarToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.iniciarToolStripMenuItem, "iniciarToolStripMenuItem");
            this.iniciarToolStripMenuItem.BackgroundImage = null;
            this.iniciarToolStripMenuItem.Name = "iniciarToolStripMenuItem";
            this.iniciarToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.iniciarToolStripMenuItem.Click += new System.EventHandler(this.iniciarToolStripMenuItem_Click);
            // 
            // pararToolStripMenuItem
            // 
            this.pararToolStripMenuItem.AccessibleDescription = null;
            this.pararToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.pararToolStripMenuItem, "pararToolStripMenuItem");
            this.pararToolStripMenuItem.BackgroundImage = null;
            this.pararToolStripMenuItem.Name = "pararToolStripMenuItem";
            this.pararToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.pararToolStripMenuItem.Click += new System.EventHandler(this.pararToolStripMenuItem_Click);
            // 
            // opcionesToolStripMenuItem
            // 
            this.opcionesToolStripMenuItem.AccessibleDescription = null;
            this.opcionesToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.opcionesToolStripMenuItem, "opcionesToolStripMenuItem");
            this.opcionesToolStripMenuItem.BackgroundImage = null;
            this.opcionesToolStripMenuItem.Name = "opcionesToolStripMenuItem";
            this.opcionesToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.opcionesToolStripMenuItem.Click += new System.EventHandler(this.opcionesToolStripMenuItem_Click);
            // 
            // verToolStripMenuItem
            // 
            this.verToolStripMenuItem.AccessibleDescription = null;
            this.verToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.verToolStripMenuItem, "verToolStripMenuItem");
            this.verToolStripMenuItem.BackgroundImage = null;
            this.verToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.fuerzasDeDirecciónToolStripMenuItem,
            this.arcoDeVisiónToolStripMenuItem,
            this.velocidadToolStripMenuItem,
            this.separaciónToolStripMenuItem});
            this.verToolStripMenuItem.Name = "verToolStripMenuItem";
            this.verToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.verToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.verToolStripMenuItem_DropDownItemClicked);
            // 
            // fuerzasDeDirecciónToolStripMenuItem
            // 
            this.fuerzasDeDirecciónToolStripMenuItem.AccessibleDescription = null;
            this.fuerzasDeDirecciónToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.fuerzasDeDirecciónToolStripMenuItem, "fuerzasDeDirecciónToolStripMenuItem");
            this.fuerzasDeDirecciónToolStripMenuItem.BackgroundImage = null;
            this.fuerzasDeDirecciónToolStripMenuItem.Checked = true;
            this.fuerzasDeDirecciónToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.fuerzasDeDirecciónToolStripMenuItem.Name = "fuerzasDeDirecciónToolStripMenuItem";
            this.fuerzasDeDirecciónToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.fuerzasDeDirecciónToolStripMenuItem.Click += new System.EventHandler(this.fuerzasDeDirecciónToolStripMenuItem_Click);
            // 
            // arcoDeVisiónToolStripMenuItem
            // 
            this.arcoDeVisiónToolStripMenuItem.AccessibleDescription = null;
            this.arcoDeVisiónToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.arcoDeVisiónToolStripMenuItem, "arcoDeVisiónToolStripMenuItem");
            this.arcoDeVisiónToolStripMenuItem.BackgroundImage = null;
            this.arcoDeVisiónToolStripMenuItem.Checked = true;
            this.arcoDeVisiónToolStripMenuItem.CheckOnClick = true;
            this.arcoDeVisiónToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.arcoDeVisiónToolStripMenuItem.Name = "arcoDeVisiónToolStripMenuItem";
            this.arcoDeVisiónToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // velocidadToolStripMenuItem
            // 
            this.velocidadToolStripMenuItem.AccessibleDescription = null;
            this.velocidadToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.velocidadToolStripMenuItem, "velocidadToolStripMenuItem");
            this.velocidadToolStripMenuItem.BackgroundImage = null;
            this.velocidadToolStripMenuItem.CheckOnClick = true;
            this.velocidadToolStripMenuItem.Name = "velocidadToolStripMenuItem";
            this.velocidadToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // separaciónToolStripMenuItem
            // 
            this.separaciónToolStripMenuItem.AccessibleDescription = null;
            this.separaciónToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.separaciónToolStripMenuItem, "separaciónToolStripMenuItem");
            this.separaciónToolStripMenuItem.BackgroundImage = null;
            this.separaciónToolStripMenuItem.CheckOnClick = true;
            this.separaciónToolStripMenuItem.Name = "separaciónToolStripMenuItem";
            this.separaciónToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // tipoDeVisiónToolStripMenuItem
            // 
            this.tipoDeVisiónToolStripMenuItem.AccessibleDescription = null;
            this.tipoDeVisiónToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.tipoDeVisiónToolStripMenuItem, "tipoDeVisiónToolStripMenuItem");
            this.tipoDeVisiónToolStripMenuItem.BackgroundImage = null;
            this.tipoDeVisiónToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.estrechaToolStripMenuItem,
            this.ampliaToolStripMenuItem,
            this.muyAmpliaToolStripMenuItem});
            this.tipoDeVisiónToolStripMenuItem.Name = "tipoDeVisiónToolStripMenuItem";
            this.tipoDeVisiónToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // estrechaToolStripMenuItem
            // 
            this.estrechaToolStripMenuItem.AccessibleDescription = null;
            this.estrechaToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.estrechaToolStripMenuItem, "estrechaToolStripMenuItem");
            this.estrechaToolStripMenuItem.BackgroundImage = null;
            this.estrechaToolStripMenuItem.CheckOnClick = true;
            this.estrechaToolStripMenuItem.Name = "estrechaToolStripMenuItem";
            this.estrechaToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.estrechaToolStripMenuItem.Click += new System.EventHandler(this.estrechaToolStripMenuItem_Click);
            // 
            // ampliaToolStripMenuItem
            // 
            this.ampliaToolStripMenuItem.AccessibleDescription = null;
            this.ampliaToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.ampliaToolStripMenuItem, "ampliaToolStripMenuItem");
            this.ampliaToolStripMenuItem.BackgroundImage = null;
            this.ampliaToolStripMenuItem.CheckOnClick = true;
            this.ampliaToolStripMenuItem.Name = "ampliaToolStripMenuItem";
            this.ampliaToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.ampliaToolStripMenuItem.Click += new System.EventHandler(this.ampliaToolStripMenuItem_Click);
            // 
            // muyAmpliaToolStripMenuItem
            // 
            this.muyAmpliaToolStripMenuItem.AccessibleDescription = null;
            this.muyAmpliaToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.muyAmpliaToolStripMenuItem, "muyAmpliaToolStripMenuItem");
            this.muyAmpliaToolStripMenuItem.BackgroundImage = null;
            this.muyAmpliaToolStripMenuItem.CheckOnClick = true;
            this.muyAmpliaToolStripMenuItem.Name = "muyAmpliaToolStripMenuItem";
            this.muyAmpliaToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.muyAmpliaToolStripMenuItem.Click += new System.EventHandler(this.muyAmpliaToolStripMenuItem_Click);
            // 
            // liderToolStripMenuItem
            // 
            this.liderToolStripMenuItem.AccessibleDescription = null;
            this.liderToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.liderToolStripMenuItem, "liderToolStripMenuItem");
            this.liderToolStripMenuItem.BackgroundImage = null;
            this.liderToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.seguirAlLiderToolStripMenuItem});
            this.liderToolStripMenuItem.Name = "liderToolStripMenuItem";
            this.liderToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // seguirAlLiderToolStripMenuItem
            // 
            this.seguirAlLiderToolStripMenuItem.AccessibleDescription = null;
            this.seguirAlLiderToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.seguirAlLiderToolStripMenuItem, "seguirAlLiderToolStripMenuItem");
            this.seguirAlLiderToolStripMenuItem.BackgroundImage = null;
            this.seguirAlLiderToolStripMenuItem.Checked = true;
            this.seguirAlLiderToolStripMenuItem.CheckOnClick = true;
            this.seguirAlLiderToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.seguirAlLiderToolStripMenuItem.Name = "seguirAlLiderToolStripMenuItem";
            this.seguirAlLiderToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // tiposDeFormaciónToolStripMenuItem
            // 
            this.tiposDeFormaciónToolStripMenuItem.AccessibleDescription = null;
            this.tiposDeFormaciónToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.tiposDeFormaciónToolStripMenuItem, "tiposDeFormaciónToolStripMenuItem");
            this.tiposDeFormaciónToolStripMenuItem.BackgroundImage = null;
            this.tiposDeFormaciónToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.cuadricularToolStripMenuItem,
            this.enFlechaToolStripMenuItem,
            this.columnaToolStripMenuItem});
            this.tiposDeFormaciónToolStripMenuItem.Name = "tiposDeFormaciónToolStripMenuItem";
            this.tiposDeFormaciónToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // cuadricularToolStripMenuItem
            // 
            this.cuadricularToolStripMenuItem.AccessibleDescription = null;
            this.cuadricularToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.cuadricularToolStripMenuItem, "cuadricularToolStripMenuItem");
            this.cuadricularToolStripMenuItem.BackgroundImage = null;
            this.cuadricularToolStripMenuItem.Name = "cuadricularToolStripMenuItem";
            this.cuadricularToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.cuadricularToolStripMenuItem.Click += new System.EventHandler(this.cuadricularToolStripMenuItem_Click);
            // 
            // enFlechaToolStripMenuItem
            // 
            this.enFlechaToolStripMenuItem.AccessibleDescription = null;
            this.enFlechaToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.enFlechaToolStripMenuItem, "enFlechaToolStripMenuItem");
            this.enFlechaToolStripMenuItem.BackgroundImage = null;
            this.enFlechaToolStripMenuItem.Name = "enFlechaToolStripMenuItem";
            this.enFlechaToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.enFlechaToolStripMenuItem.Click += new System.EventHandler(this.enFlechaToolStripMenuItem_Click);
            // 
            // columnaToolStripMenuItem
            // 
            this.columnaToolStripMenuItem.AccessibleDescription = null;
            this.columnaToolStripMenuItem.AccessibleName = null;
            componentResourceManager.ApplyResources(this.columnaToolStripMenuItem, "columnaToolStripMenuItem");
            this.columnaToolStripMenuItem.BackgroundImage = null;
            this.columnaToolStripMenuItem.Name = "columnaToolStripMenuItem";
            this.columnaToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.columnaToolStripMenuItem.Click += new System.EventHandler(this.columnaToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.BackgroundImage = null;
            this.Controls.Add(this.menuStrip1);
            this.Font = null;
            this.Icon = null;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // Dibuja los dos ejes de referencia
        private void drawAxis(Graphics g)
        {
            // Axes run from -1000 to 1000 in world units, and after the paint transform they cross
            // at screen (600,700).
            Pen mypen = new Pen(Color.Gray, 2);
            Point p0, p1;

            p0 = new Point();
            p1 = new Point();


            // Dibuja el eje X
            p0.X = -1000;
            p0.Y = 0;
            p1.X = 1000;
            p1.Y = 0;

            // Dibuja el eje X
            g.DrawLine(mypen, p0, p1);


            p0.X = 0;
            p0.Y = 1000;
            p1.X = 0;
            p1.Y = -1000;

            // Dibuja el eje Y
            g.DrawLine(mypen, p0, p1);
        }

        /// <summary>
        /// Redraws every tank each paint, first clearing all overlay flags so only the selected
        /// tank shows the overlays checked in the Ver menu.
        /// </summary>
        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            Matrix m = new Matrix();
            // Matrix operations prepend by default, so a point is flipped first and then moved:
            // world (25,600) lands at screen (625,100).
            m.Translate(600, 700);      // Se traslada el origen al centro de la ventana
            m.Scale(1, -1);             // Se invierte el eje y (positivo esta arriba)
            e.Graphics.Transform = m;   // Se carga la matriz de transformación

            drawAxis(e.Graphics);       // Se traza los ejes de coordenadas

            foreach (Tank tank in tanks)
            {
                tank.ForceVectorView = false;
                tank.ArcView = false;
                tank.VelocityView = false;
                tank.SeparationView = false;

                // Compared by ID, which matches the array index set in iniTanks.
                if (m_tankCurrent != null && m_tankCurrent.ID == tank.ID)
                {
                    if (fuerzasDeDirecciónToolStripMenuItem.Checked)
                    {
                        m_tankCurrent.ForceVectorView = true;
                    }

                    if (arcoDeVisiónToolStripMenuItem.Checked)
                    {
                        m_tankCurrent.ArcView = true;
                    }

                    if (velocidadToolStripMenuItem.Checked)
                    {
                        m_tankCurrent.VelocityView = true;
                    }

                    if (separaciónToolStripMenuItem.Checked)
                    {
                        m_tankCurrent.SeparationView = true;
                    }

                }

                tank.draw(e.Graphics);

            }
        }


        /// <summary>
        /// Fires every 50 ms while enabled, about 20 steps per second.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            updateSimulation();
        }

        /// <summary>
        /// Left and Right steer the leader through opposite sides with opposite signs; A or NumPad1
        /// gives forward thrust 1000 and Z or F11 gives -1000.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {
                tankLeader.setThrustSteering(PROPELLENTSIDE.IZQUIERDO, -1);
            }

            if (e.KeyCode == Keys.Right)
            {
                tankLeader.setThrustSteering(PROPELLENTSIDE.DERECHO, 1);
            }

            if (e.KeyCode == Keys.A || e.KeyCode == Keys.NumPad1)
            {
                tankLeader.setThrustForce(1000);
            }


            if (e.KeyCode == Keys.Z || e.KeyCode == Keys.F11)
            {
                tankLeader.setThrustForce(-1000);
            }


            // When the timer is stopped, each key press advances exactly one step, allowing the
            // simulation to be stepped by hand.
            if (!timer1.Enabled)
            {
                updateSimulation();
            }

            this.Invalidate();
        }

        /// <summary>
        /// This item lacks CheckOnClick, so the check is toggled by hand here.
        /// </summary>
        private void fuerzasDeDirecciónToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem ctl = (ToolStripMenuItem)sender;

            if (ctl.Checked)
                ctl.Checked = false;
            else
                ctl.Checked = true;
        }

        /// <summary>
        /// Repaints after any Ver item click so overlay toggles show at once.
        /// </summary>
        private void verToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Maps the click back into world coordinates and selects the tank under it.
        /// </summary>
        private void Form1_MouseClick(object sender, MouseEventArgs e)
        {
            using (Matrix m = new Matrix())
            {
                m.Translate(600, 700);    // Se traslada el origen al centro de la ventana
                m.Scale(1, -1);           // Se invierte el eje y (positivo esta arriba)

                // The inverse of the paint transform turns screen (625,100) back into world
                // (25,600); Point arrays keep integer coordinates.
                m.Invert();
                Point[] p = new Point[] { e.Location };
                m.TransformPoints(p);

                for (int i = 0; i < tanks.Length; i++) 
                {
                    Tank tank = tanks[i];
                    // Every tank is recoloured, so earlier highlights are cleared.
                    tank.setColor(Color.Black);
                    tank.ForceVectorView = false;

                    // If several tanks contain the point, the last in the array wins; if none
                    // does, m_tankCurrent stays as it was.
                    if (tank.inSide(p[0]) == true)
                    {
                        tank.setColor(Color.Magenta);
                        m_tankCurrent = tank;
                        Debug.WriteLine(string.Format("El seleccionado es {0}", tank.ID));
                    }
                    
                }

                this.Invalidate();
            }
        }
        
        /// <summary>
        /// The three vision items act as a radio group: CheckOnClick toggles the clicked one, and
        /// the other two are unchecked here.
        /// </summary>
        private void estrechaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ampliaToolStripMenuItem.Checked = false;
            muyAmpliaToolStripMenuItem.Checked = false;

            // Estrecha maps to ESTRECHO, Amplia to AMPLIADO and Muy amplia to AMPLIO.
            setFieldViewType(VIEWFIELDTYPE.ESTRECHO);
        }

        private void ampliaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            estrechaToolStripMenuItem.Checked = false;
            muyAmpliaToolStripMenuItem.Checked = false;

            setFieldViewType(VIEWFIELDTYPE.AMPLIADO);
        }

        private void muyAmpliaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            estrechaToolStripMenuItem.Checked = false;
            ampliaToolStripMenuItem.Checked = false;

            setFieldViewType(VIEWFIELDTYPE.AMPLIO);
        }

        private void iniciarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts the periodic ticks that call updateSimulation.
            timer1.Enabled = true;
        }

        private void pararToolStripMenuItem_Click(object sender, EventArgs e)
        {
            timer1.Enabled = false;
        }

        private void reiniciarToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void cuadricularToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formationCuadrangular();
        }

        private void enFlechaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formationArrow();
        }

        private void columnaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formationColumn();
        }
        /// <summary>
        /// Shows the current tuning in the options dialog and applies the edited values only on OK.
        /// </summary>
        private unsafe void opcionesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // en-US formatting and parsing keep '.' as the decimal separator whatever the system
            // culture is.
            CultureInfo culture = new CultureInfo("en-us");
            OptionsDlg dlg = new OptionsDlg();
            dlg.tbFrictionCoef.Text = string.Format(culture, "{0}", m_frictionCoef);
            dlg.tbSeparationDist.Text = string.Format(culture, "{0}", m_separationDist);
            dlg.tbVisionRadio.Text = string.Format(culture, "{0}", m_visionRadio);
            dlg.tbSeparationFactor.Text = string.Format(culture, "{0}", m_factorSeparation);
            dlg.tbCohesionFactor.Text = string.Format(culture, "{0}", m_factorCohesion);
            dlg.tbfactorAlignment.Text = string.Format(culture, "{0}", m_factorAlignment);
            dlg.tbVelocityMeanFactor.Text = string.Format(culture, "{0}", m_factorVelocity);
            dlg.tbFollowLeaderFactor.Text = string.Format(culture, "{0}", m_factorFollowLeader);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Si algún valor no es un número no se cambia ningún parámetro
                float value;
                // Every box is checked before any field is assigned, so one bad value leaves all
                // parameters unchanged.
                foreach (TextBox tb in new TextBox[] { dlg.tbFrictionCoef, dlg.tbSeparationDist, dlg.tbVisionRadio, dlg.tbSeparationFactor,
                                                       dlg.tbCohesionFactor, dlg.tbfactorAlignment, dlg.tbVelocityMeanFactor, dlg.tbFollowLeaderFactor })
                {
                    if (!float.TryParse(tb.Text, NumberStyles.Float | NumberStyles.AllowThousands, culture, out value))
                    {
                        MessageBox.Show(this, "Valor no válido: \"" + tb.Text + "\"", "Opciones", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // float.Parse uses Float and AllowThousands by default, the same styles TryParse
                // accepted above, so these parses match that check.
                m_frictionCoef = float.Parse(dlg.tbFrictionCoef.Text, culture);
                m_separationDist = float.Parse(dlg.tbSeparationDist.Text, culture);
                m_visionRadio = float.Parse(dlg.tbVisionRadio.Text, culture);
                m_factorSeparation = float.Parse (dlg.tbSeparationFactor.Text, culture);
                m_factorCohesion = float.Parse(dlg.tbCohesionFactor.Text, culture);
                m_factorAlignment = float.Parse(dlg.tbfactorAlignment.Text, culture);
                m_factorVelocity = float.Parse(dlg.tbVelocityMeanFactor.Text, culture);
                m_factorFollowLeader = float.Parse(dlg.tbFollowLeaderFactor.Text, culture);


                // Only separation distance, friction and vision radius are pushed into the tanks
                // here; the factor fields stay on the form.
                for (int i = 0; i < tanks.Length; i++)
                {
                    tanks[i].distSeparationRadio = m_separationDist;
                    tanks[i].getBody()->m_frictionCoef = m_frictionCoef;
                    tanks[i].getBody()->m_visionRadio = m_visionRadio;
                }

                this.Invalidate();
            }
        }



    }
}
