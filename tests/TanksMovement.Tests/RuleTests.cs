using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TanksMovement.Tests
{
    // Las reglas de Tank y de la simulación en las que descansa Form1
    public unsafe class RuleTests
    {
        private static Tank Make(float x, float y, float visionRadio)
        {
            Tank tank = new Tank();
            tank.setPosition2d(x, y);
            tank.getBody()->m_visionRadio = visionRadio;
            // A wide field, so these tests hinge only on the vision radius.
            tank.TypeField = VIEWFIELDTYPE.AMPLIO;
            return tank;
        }

        // iniDebug sin seguir al líder: el líder en (0,100) con rumbo 90 y el tanque 1 en (0,y) con rumbo 80;
        // fuerza de dirección del tanque 1 tras un paso
        private static PointF ForceOnTank1(float y, float factorCohesion = 180)
        {
            using (Form1 form = new Form1())
            {
                form.iniDebug();
                // Set through reflection. 180 gives a cohesion scale of 1000 / 180 ≈ 5.6 per unit
                // of distance.
                typeof(Form1).GetField("m_factorCohesion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, factorCohesion);
                Tank[] tanks = Form1Tests.Field<Tank[]>(form, "tanks");
                // The click turns follow-the-leader off, leaving only the flock rules.
                Form1Tests.Field<ToolStripMenuItem>(form, "seguirAlLiderToolStripMenuItem").PerformClick();
                tanks[1].setPosition2d(0, y);

                Form1Tests.Steps(form, 1);

                // m_force is read as two doubles, X then Y.
                double* force = (double*)&tanks[1].getBody()->m_force;
                return new PointF((float)force[0], (float)force[1]);
            }
        }

        [Fact]
        public void SeparationPushesACloseTankAwayWhileCohesionAndAlignmentDrawAFarOneIn()
        {
            // A 20 unidades, dentro de la distancia de separación (50), se aleja del líder
            Assert.True(ForceOnTank1(80).Y < -100);

            // A 90, fuera de ella pero dentro del radio de visión (100): la cohesión lo acerca
            // y el alineamiento lo gira hacia el rumbo del líder
            PointF far = ForceOnTank1(10);
            Assert.True(far.Y > 100);
            Assert.True(far.X < -10);

            // Con factor de cohesión 0 (el que apaga las demás reglas) no hay cohesión: queda el alineamiento
            PointF noCohesion = ForceOnTank1(10, 0);
            Assert.True(Math.Abs(noCohesion.Y) < 10);
            Assert.True(noCohesion.X < -10);
        }

        [Fact]
        public void TheVisionRadiusBoundsWhoIsSeen()
        {
            Tank near = Make(0, 0, 120);
            Tank far = Make(0, 0, 80);
            // other is 100 away: seen within radius 120, not within 80.
            Tank other = Make(0, 100, 120);

            Assert.True(near.sees(other));
            Assert.False(far.sees(other));
            Assert.False(near.sees(near));
        }

        [Fact]
        public void InSideIsTrueOnTheTurnedHullAndFalseBesideIt()
        {
            Tank tank = Make(100, 100, 0);
            Module1.ic(tank.getBody(), 0);

            // Rumbo 0: el casco se alarga sobre el eje X (30 de largo, 20 de ancho)
            Assert.True(tank.inSide(new Point(113, 108)));
            // (113, 108) is 13 along and 8 across, inside the half length of 15 and half width of
            // 10. (108, 113) is 13 across and (117, 100) is 17 along, so both fall outside.
            Assert.False(tank.inSide(new Point(108, 113)));
            Assert.False(tank.inSide(new Point(117, 100)));
        }

        [Fact]
        public void FrictionSettlesTheSpeedUnderAConstantThrust()
        {
            Tank tank = Make(0, 0, 0);
            tank.getBody()->m_frictionCoef = 0.005F;
            tank.setThrustForce(1000);

            // 1000 steps of 0.005 s make 5 simulated seconds. The next 5 seconds must leave the
            // speed unchanged to the nearest unit.
            for (int i = 0; i < 1000; i++)
                tank.move(0.005);
            float speed = tank.getVelocity2d().Y;
            for (int i = 0; i < 1000; i++)
                tank.move(0.005);

            Assert.True(speed > 100);
            Assert.Equal(speed, tank.getVelocity2d().Y, 0);
        }
    }
}
