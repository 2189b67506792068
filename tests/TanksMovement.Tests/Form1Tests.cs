/*
 * Drives Form1 as Program starts it and checks each feature through the form's private state,
 * reached by reflection. Field reads fields, Call invokes private or protected methods, Steps runs
 * simulation steps without the timer, and Key and Paint replay key and paint events. Hull turns a
 * tank's world position into a pixel to sample from a painted bitmap, and InLeaderFrame turns it
 * into coordinates relative to the leader. Each test builds its own form, and test parallelization
 * is switched off for the whole assembly.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TanksMovement.Tests
{
    // Un test por cada cosa que hace el programa, a través de Form1 como lo arranca Program
    public unsafe class Form1Tests
    {
        /// <summary>
        /// Instance members of any visibility, so the tests can reach Form1's private fields and
        /// Control's protected event methods.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        internal static T Field<T>(Form1 form, string name)
        {
            // Throws if the name matches no field; the cast throws if the stored value is not a T.
            return (T)typeof(Form1).GetField(name, Any).GetValue(form);
        }

        private static object Call(object target, Type type, string name, params object[] args)
        {
            // The lookup is by name alone, so the name must match exactly one method on that type.
            // Invoking a virtual method such as OnKeyDown through Control's MethodInfo still runs
            // Form1's override.
            return type.GetMethod(name, Any).Invoke(target, args);
        }

        internal static void Steps(Form1 form, int count)
        {
            // Each call is one updateSimulation step of STEPTIME seconds, so 800 calls advance the
            // world by 4 seconds.
            for (int i = 0; i < count; i++)
                Call(form, typeof(Form1), "updateSimulation");
        }

        private static void Key(Form1 form, Keys key)
        {
            // Goes through the form's own key handler, as a real key press would.
            Call(form, typeof(Control), "OnKeyDown", new KeyEventArgs(key));
        }

        private static Bitmap Paint(Form1 form)
        {
            // Large enough to hold every pixel that Hull and the separation check sample.
            Bitmap bitmap = new Bitmap(1280, 1024);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                // Paints synchronously into the bitmap, with no window or message loop needed.
                Call(form, typeof(Control), "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 1280, 1024)));
            }
            return bitmap;
        }

        // Color del casco, un poco detrás del centro (el cañón sale del centro hacia delante)
        private static Color Hull(Bitmap bitmap, Tank tank)
        {
            PointF p = tank.getPosition2d();
            PointF h = tank.getHeading2d();
            // Maps world to bitmap as x = 600 + X and y = 700 − Y, so world Y points up. The
            // sample is taken 8 units behind the centre along the heading; with heading 90 (h =
            // (0, 1)) that is 8 pixels below the centre on screen.
            return bitmap.GetPixel((int)Math.Round(600 + p.X - 8 * h.X), (int)Math.Round(700 - p.Y + 8 * h.Y));
        }

        // Posición de un tanque en el marco del líder: X a su derecha, Y hacia delante
        private static PointF InLeaderFrame(Tank leader, Tank tank)
        {
            // h is the leader's unit heading; the right-hand axis is h turned clockwise, (h.Y,
            // −h.X).
            PointF l = leader.getPosition2d(), p = tank.getPosition2d(), h = leader.getHeading2d();
            float dx = p.X - l.X, dy = p.Y - l.Y;
            // Example: with the leader heading 90 (h = (0, 1)), a tank at offset dx = 50, dy = −50
            // comes out as (50, −50), i.e. 50 to the right and 50 behind.
            return new PointF(dx * h.Y - dy * h.X, dx * h.X + dy * h.Y);
        }

        [Fact]
        public void StartOpensThirtyTanksWithTheDarkGreenLeaderAboveATwoColumnGridAndSpanishMenus()
        {
            using (Form1 form = new Form1())
            {
                Tank[] tanks = Field<Tank[]>(form, "tanks");
                Tank leader = Field<Tank>(form, "tankLeader");
                Bitmap bitmap = Paint(form);

                // Tank 0 is the leader. The followers stand in two columns at X = 0 and X = 50,
                // all below the leader, and every tank starts at heading 90.
                Assert.Equal(30, tanks.Length);
                Assert.Equal(Color.DarkGreen.ToArgb(), Hull(bitmap, leader).ToArgb());
                Assert.All(tanks.Skip(1), t => Assert.Equal(Color.Black.ToArgb(), Hull(bitmap, t).ToArgb()));
                Assert.All(tanks.Skip(1), t => Assert.True(t.getPosition2d().Y < leader.getPosition2d().Y));
                Assert.Equal(new[] { 0F, 50F }, tanks.Skip(1).Select(t => t.getPosition2d().X).Distinct().OrderBy(x => x));
                Assert.All(tanks, t => Assert.Equal(90.0, t.getBody()->m_heading));
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                Assert.Equal("Movimiento de tanques", form.Text);
                Assert.Equal(new[] { "Control", "Ver", "Tipo de visión", "Líder", "Tipos de formación" },
                             form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("Opciones...", Field<ToolStripMenuItem>(form, "opcionesToolStripMenuItem").Text);
            }
        }

        [Fact]
        public void IniciarRunsTheTimerThatStepsTheSimulationAndPararStopsIt()
        {
            using (Form1 form = new Form1())
            {
                Tank leader = Field<Tank>(form, "tankLeader");
                float startY = leader.getPosition2d().Y;

                // The loop below pumps messages with DoEvents so the form's timer can tick while
                // the test waits 600 ms.
                Field<ToolStripMenuItem>(form, "iniciarToolStripMenuItem").PerformClick();
                DateTime end = DateTime.Now.AddMilliseconds(600);
                while (DateTime.Now < end)
                    Application.DoEvents();

                // At least one tick ran, and it moved the leader up the screen.
                Assert.True(Field<int>(form, "m_countSimulation") > 0);
                Assert.True(leader.getPosition2d().Y > startY);

                Field<ToolStripMenuItem>(form, "pararToolStripMenuItem").PerformClick();
                // After Parar, no step may run during another 300 ms of pumping.
                int count = Field<int>(form, "m_countSimulation");
                end = DateTime.Now.AddMilliseconds(300);
                while (DateTime.Now < end)
                    Application.DoEvents();

                Assert.False(Field<System.Windows.Forms.Timer>(form, "timer1").Enabled);
                Assert.Equal(count, Field<int>(form, "m_countSimulation"));
            }
        }

        [Fact]
        public void KeysTurnTheLeaderLeftAndRightAndThrustItForwardAndBackOneStepAPress()
        {
            using (Form1 form = new Form1())
            {
                Tank leader = Field<Tank>(form, "tankLeader");

                // Left sets a steering thrust of −1, which adds 5 degrees; the key press itself
                // already runs one step, since the heading has changed before any Steps call.
                Key(form, Keys.Left);
                double heading = leader.getBody()->m_heading;
                Assert.True(heading > 90);
                // step resets m_thrustSteering to 0, and the leader gets no steering forces, so a
                // plain step leaves its heading unchanged.
                Steps(form, 1);
                Assert.Equal(heading, leader.getBody()->m_heading);
                Key(form, Keys.Right);
                Key(form, Keys.Right);
                Assert.True(leader.getBody()->m_heading < 90);
                // Three key presses plus one explicit step make four steps.
                Assert.Equal(4, Field<int>(form, "m_countSimulation"));
            }
            using (Form1 form = new Form1())
            {
                Tank leader = Field<Tank>(form, "tankLeader");
                float y = leader.getPosition2d().Y;

                // A thrusts forward along the heading of 90, so Y grows. The test expects three Z
                // presses to reverse that motion and carry the leader below where it started.
                Key(form, Keys.A);
                Assert.True(leader.getPosition2d().Y > y);

                Key(form, Keys.Z);
                Key(form, Keys.Z);
                Key(form, Keys.Z);
                Assert.True(leader.getPosition2d().Y < y);
            }
        }

        [Fact]
        public void AClickOnATankSelectsItInMagentaAndAClickOnTheGroundSelectsNone()
        {
            using (Form1 form = new Form1())
            {
                Tank[] tanks = Field<Tank[]>(form, "tanks");
                PointF p = tanks[5].getPosition2d();

                // Clicks 5 pixels from tank 5's centre, which is inside its hull, since the hull's
                // half-width is 10.
                Call(form, typeof(Control), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 600 + (int)p.X, 700 - (int)p.Y - 5, 0));
                Bitmap bitmap = Paint(form);
                Assert.Same(tanks[5], Field<Tank>(form, "m_tankCurrent"));
                Assert.Equal(Color.Magenta.ToArgb(), Hull(bitmap, tanks[5]).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), Hull(bitmap, tanks[0]).ToArgb());

                // (900, 300) is expected to hit no tank, so the click clears the selection.
                Call(form, typeof(Control), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 900, 300, 0));
                bitmap = Paint(form);
                Assert.All(tanks, t => Assert.Equal(Color.Black.ToArgb(), Hull(bitmap, t).ToArgb()));
            }
        }

        [Fact]
        public void VerItemsShowAndHideTheSelectedTanksOverlays()
        {
            using (Form1 form = new Form1())
            {
                // The form starts with a selected tank; its force vectors and view arc are shown
                // and its velocity and separation are hidden.
                Tank current = Field<Tank>(form, "m_tankCurrent");
                Tank other = Field<Tank[]>(form, "tanks")[7];

                Paint(form);
                Assert.True(current.ForceVectorView && current.ArcView);
                Assert.False(current.VelocityView || current.SeparationView);

                // Each of the four Ver items flips its overlay, so every flag changes on the
                // selected tank only.
                foreach (string item in new[] { "fuerzasDeDirecciónToolStripMenuItem", "arcoDeVisiónToolStripMenuItem", "velocidadToolStripMenuItem", "separaciónToolStripMenuItem" })
                    Field<ToolStripMenuItem>(form, item).PerformClick();
                Bitmap bitmap = Paint(form);

                Assert.False(current.ForceVectorView || current.ArcView);
                Assert.True(current.VelocityView && current.SeparationView);
                Assert.False(other.VelocityView || other.SeparationView || other.ArcView);

                // El círculo de separación (radio 50) pasa a la derecha del tanque seleccionado
                PointF p = current.getPosition2d();
                // The separation circle with radius 50 crosses the centre row 50 pixels right of
                // the centre; five columns around it are scanned in case the drawn circle lands a
                // pixel off.
                Assert.Contains(Enumerable.Range(-2, 5), dx => bitmap.GetPixel(650 + (int)p.X + dx, 700 - (int)p.Y).ToArgb() != Color.White.ToArgb());
            }
        }

        [Fact]
        public void TipoDeVisionSetsWhichNeighboursEveryTankSees()
        {
            using (Form1 form = new Form1())
            {
                Tank[] tanks = Field<Tank[]>(form, "tanks");

                // El tanque 4 está al lado del 5, a 90 grados de su rumbo
                Field<ToolStripMenuItem>(form, "muyAmpliaToolStripMenuItem").PerformClick();
                Assert.All(tanks, t => Assert.Equal(VIEWFIELDTYPE.AMPLIO, t.TypeField));
                // With heading (0, 1) and tank 4 offset only along X, the dot product is 0. AMPLIO
                // gives cos 135° < 0, so 0 ≥ dist·cos is true; ESTRECHO gives cos 45° ≈ 0.707, so
                // 0 ≥ 0.707·dist is false.
                Assert.True(tanks[5].sees(tanks[4]));

                Field<ToolStripMenuItem>(form, "estrechaToolStripMenuItem").PerformClick();
                Assert.All(tanks, t => Assert.Equal(VIEWFIELDTYPE.ESTRECHO, t.TypeField));
                Assert.False(tanks[5].sees(tanks[4]));
            }
        }

        [Fact]
        public void SeguirAlLiderUncheckedLeavesNoForceTowardTheSlot()
        {
            double[] sideForce = new double[2];
            for (int i = 0; i < 2; i++)
            {
                using (Form1 form = new Form1())
                {
                    // Seguir al líder starts checked, so run i = 0 keeps it and run i = 1 clicks
                    // it off.
                    Tank tank = Field<Tank[]>(form, "tanks")[29];
                    if (i == 1)
                        Field<ToolStripMenuItem>(form, "seguirAlLiderToolStripMenuItem").PerformClick();
                    // Moves tank 29 to the right of its slot, so following the leader pulls it
                    // strongly toward −X.
                    tank.setPosition2d(80, 550);

                    Steps(form, 1);
                    // Reads the X part of the summed steering force that updateSimulation stored
                    // in the body.
                    sideForce[i] = ((double*)&tank.getBody()->m_force)[0];
                }
            }

            // With following on, the pull exceeds 2000; without it, only the flocking rules remain
            // and stay under 500.
            Assert.True(sideForce[0] < -2000);
            Assert.True(Math.Abs(sideForce[1]) < 500);
        }

        [Fact]
        public void WithoutSeguirAlLiderTheFollowersStillTurnWithTheFlockAndStayApart()
        {
            using (Form1 form = new Form1())
            {
                Tank[] tanks = Field<Tank[]>(form, "tanks");
                Field<ToolStripMenuItem>(form, "seguirAlLiderToolStripMenuItem").PerformClick();
                Steps(form, 100);
                // Each Left press runs one step and adds 5 degrees: 90 + 9·5 = 135. The leader
                // receives no steering forces, so its heading stays exactly 135.
                for (int i = 0; i < 9; i++)
                    Key(form, Keys.Left);
                Steps(form, 300);

                Assert.Equal(135.0, tanks[0].getBody()->m_heading);
                // The followers have no slot pull here, so only alignment and the other flocking
                // rules can bring them to within about 10 to 15 degrees of the leader.
                Assert.All(tanks, t => Assert.InRange(t.getBody()->m_heading, 125.0, 150.0));
                AssertApart(tanks);
            }
        }

        private static void AssertApart(Tank[] tanks)
        {
            for (int i = 0; i < tanks.Length; i++)
                for (int j = i + 1; j < tanks.Length; j++)
                {
                    PointF a = tanks[i].getPosition2d(), b = tanks[j].getPosition2d();
                    // Every pair, 435 for 30 tanks, must be farther apart than one hull length
                    // (30).
                    Assert.True(Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)) > Tank.LENGTH);
                }
        }

        [Theory]
        [InlineData("cuadricularToolStripMenuItem")]
        [InlineData("enFlechaToolStripMenuItem")]
        [InlineData("columnaToolStripMenuItem")]
        public void FormationsBringTheFollowersIntoTheirShapeBehindTheLeader(string item)
        {
            using (Form1 form = new Form1())
            {
                Tank[] tanks = Field<Tank[]>(form, "tanks");
                Tank leader = tanks[0];
                // Each tank's starting offset in the leader's frame is recorded before the
                // formation changes.
                PointF[] start = tanks.Select(t => InLeaderFrame(leader, t)).ToArray();

                Field<ToolStripMenuItem>(form, item).PerformClick();
                // 800 steps are 4 simulated seconds, enough time for the followers to settle into
                // their slots.
                Steps(form, 800);

                for (int j = 1; j < tanks.Length; j++)
                {
                    PointF p = InLeaderFrame(leader, tanks[j]);
                    Assert.True(p.Y < 0);
                    if (item == "cuadricularToolStripMenuItem")
                        Assert.True(Math.Abs(p.X - start[j].X) < 5 && Math.Abs(p.Y - start[j].Y) < 5);
                    else if (item == "columnaToolStripMenuItem")
                        Assert.True(Math.Abs(p.X) < 5 && Math.Abs(p.Y + 50 * j) < 5);
                    else
                        Assert.True(Math.Abs(Math.Abs(p.X) + p.Y) < 5 && p.X * (j % 2 == 1 ? 1 : -1) > 0);
                }

                AssertApart(tanks);
            }
        }

        [Fact]
        public void OpcionesAppliesTheValuesOnAceptarAndNothingOnCancelarOrOnAValueThatIsNoNumber()
        {
            using (Form1 form = new Form1())
            {
                Tank tank = Field<Tank[]>(form, "tanks")[3];
                // The options dialog is modal, so PerformClick blocks until it closes; the Idle
                // handler does the work inside that loop.
                ToolStripMenuItem opciones = Field<ToolStripMenuItem>(form, "opcionesToolStripMenuItem");
                string[] shown = null;

                // Cancelar, Aceptar con un valor que no es un número (se cierra su mensaje) y Aceptar
                foreach (string followLeader in new[] { null, "abc", "90" })
                {
                    // Three rounds: null cancels the dialog, "abc" accepts with an invalid number,
                    // and "90" accepts valid values.
                    bool accept = followLeader != null;
                    bool dialogDone = false;
                    EventHandler idle = null;
                    idle = (sender, e) =>
                    {
                        // Finds any open form other than the main one. Once the dialog has been
                        // handled, further OptionsDlg instances are ignored, so only another form,
                        // such as the message for the invalid value, is closed.
                        Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && !(f is OptionsDlg && dialogDone));
                        if (open == null)
                            return;
                        OptionsDlg dlg = open as OptionsDlg;
                        if (dlg == null)
                        {
                            open.Close();
                            return;
                        }
                        dialogDone = true;
                        // Captures the values the dialog shows before they are edited; they must
                        // be the defaults every round, because the first two rounds apply nothing.
                        shown = new[] { dlg.tbFrictionCoef.Text, dlg.tbSeparationDist.Text, dlg.tbVisionRadio.Text, dlg.tbSeparationFactor.Text,
                                        dlg.tbCohesionFactor.Text, dlg.tbfactorAlignment.Text, dlg.tbVelocityMeanFactor.Text, dlg.tbFollowLeaderFactor.Text };
                        dlg.tbFrictionCoef.Text = "0.01";
                        dlg.tbSeparationDist.Text = "40";
                        dlg.tbVisionRadio.Text = "220";
                        dlg.tbFollowLeaderFactor.Text = followLeader ?? "90";
                        (accept ? dlg.AcceptButton : dlg.CancelButton).PerformClick();
                        // If the button did not set a result, which the test expects for the
                        // invalid value, the dialog is closed here so PerformClick can return.
                        if (dlg.DialogResult == DialogResult.None)
                            dlg.Close();
                    };
                    Application.Idle += idle;
                    opciones.PerformClick();
                    // The handler is detached once the dialog has closed, so it does not run
                    // during later rounds or tests.
                    Application.Idle -= idle;

                    bool applied = followLeader == "90";
                    Assert.Equal(new[] { "0.005", "50", "150", "5", "1000", "90", "1", "90" }, shown);
                    // Only the valid Aceptar round copies the new separation, vision radius and
                    // friction into the tanks and the form.
                    Assert.Equal(applied ? 40F : 50F, tank.distSeparationRadio);
                    Assert.Equal(applied ? 220F : 150F, tank.getBody()->m_visionRadio);
                    Assert.Equal(applied ? 0.01F : 0.005F, tank.getBody()->m_frictionCoef);
                    Assert.Equal(applied ? 0.01F : 0.005F, Field<float>(form, "m_frictionCoef"));
                }
            }
        }

        [Fact]
        public void IniDebugSetsUpTwoTanksThatTheSameStepsMove()
        {
            using (Form1 form = new Form1())
            {
                // Replaces the thirty tanks with two; the first is drawn blue and the second
                // starts at heading 80.
                form.iniDebug();
                Tank[] tanks = Field<Tank[]>(form, "tanks");
                PointF[] start = tanks.Select(t => t.getPosition2d()).ToArray();

                Assert.Equal(2, tanks.Length);
                Assert.Equal(Color.Blue.ToArgb(), Hull(Paint(form), tanks[0]).ToArgb());
                Assert.Equal(80.0, tanks[1].getBody()->m_heading);

                // The same updateSimulation steps move both debug tanks; the first is expected to
                // move up.
                Steps(form, 20);
                Assert.True(tanks[0].getPosition2d().Y > start[0].Y);
                Assert.NotEqual(start[1], tanks[1].getPosition2d());
            }
        }
    }
}
