using System;
using System.Drawing;

namespace TanksMovement
{
    /// <summary>
    /// Chosen by the formation menu methods; formationSlot treats CUADRICULAR as its default
    /// branch.
    /// </summary>
    public enum FORMATIONTYPE
    {
        CUADRICULAR,
        FLECHA,
        COLUMNA
    }

    public partial class Form1
    {
        // Segundos de simulación que avanza cada paso
        private const double STEPTIME = 0.005;

        // Los factores de separación, alineamiento, velocidad media y seguir al líder multiplican su regla;
        // el de cohesión la divide (como en las reglas clásicas): con el 1000 de iniTanks, cada unidad de
        // distancia al centro de los vecinos vale una unidad de fuerza, y la formación se mantiene
        private const float COHESIONSCALE = 1000.0F;

        // Segundos que el seguimiento del líder se adelanta para llegar al hueco sin pasarse
        private const float FOLLOWLOOKAHEAD = 0.1F;

        /// <summary>
        /// Starts as CUADRICULAR, the enum's zero value, until a formation method runs.
        /// </summary>
        private FORMATIONTYPE m_formationType;

        // Un paso: cada tanque salvo el líder suma sus fuerzas de dirección y todos se mueven
        private void updateSimulation()
        {
            // Read once before the loop. Nothing moves until every follower has its forces, so all
            // followers steer from the same snapshot.
            PointF leaderPosition = tankLeader.getPosition2d();
            PointF leaderVelocity = tankLeader.getVelocity2d();
            PointF leaderHeading = tankLeader.getHeading2d();

            for (int i = 0; i < tanks.Length; i++)
            {
                Tank tank = tanks[i];
                // The leader gets no steering forces here, but it still moves in the loop below.
                if (tank == tankLeader)
                    continue;

                PointF position = tank.getPosition2d();
                PointF velocity = tank.getVelocity2d();
                PointF heading = tank.getHeading2d();
                // Slots: 0 separation, 1 cohesion, 2 alignment, 3 velocity, 4 follow the leader. A
                // rule that does not apply leaves its slot at zero.
                PointF[] forces = new PointF[5];
                float centerX = 0, centerY = 0, headingX = 0, headingY = 0, velocityX = 0, velocityY = 0;
                int seen = 0;

                foreach (Tank other in tanks)
                {
                    // sees is false for the tank itself, so its own position never joins the
                    // averages.
                    if (!tank.sees(other))
                        continue;

                    PointF p = other.getPosition2d();
                    PointF h = other.getHeading2d();
                    PointF v = other.getVelocity2d();
                    seen++;
                    centerX += p.X;
                    centerY += p.Y;
                    headingX += h.X;
                    headingY += h.Y;
                    velocityX += v.X;
                    velocityY += v.Y;

                    // Separación: se aleja de cada tanque visto más cerca que su radio de separación
                    float dx = position.X - p.X;
                    float dy = position.Y - p.Y;
                    float dist = (float)Math.Sqrt(dx * dx + dy * dy);
                    // dist > 0 avoids dividing by zero, and two tanks on the same spot push
                    // nothing. With factor 5, radius 50 and dist 20 the push is 5 × 30 × 30 = 4500
                    // along the unit direction away.
                    if (dist > 0 && dist < tank.distSeparationRadio)
                    {
                        float push = m_factorSeparation * (tank.distSeparationRadio - dist) * (tank.distSeparationRadio - dist) / dist;
                        forces[0].X += dx * push;
                        forces[0].Y += dy * push;
                    }
                }

                // With nobody seen, slots 1 to 3 stay zero and the sums are never divided by zero.
                if (seen > 0)
                {
                    // Cohesión: hacia la posición media de los vistos; con factor 0 no hay cohesión
                    if (m_factorCohesion != 0)
                        forces[1] = new PointF((centerX / seen - position.X) * COHESIONSCALE / m_factorCohesion,
                                               (centerY / seen - position.Y) * COHESIONSCALE / m_factorCohesion);
                    // Alineamiento: hacia su rumbo medio
                    forces[2] = new PointF((headingX / seen - heading.X) * m_factorAlignment,
                                           (headingY / seen - heading.Y) * m_factorAlignment);
                    // Velocidad: hacia su velocidad media
                    forces[3] = new PointF((velocityX / seen - velocity.X) * m_factorVelocity,
                                           (velocityY / seen - velocity.Y) * m_factorVelocity);
                }

                if (seguirAlLiderToolStripMenuItem.Checked)
                {
                    // Seguir al líder: hacia su hueco de la formación, que gira con el rumbo del líder
                    PointF slot = formationSlot(i);
                    // Rotates the slot out of the leader's frame: right is (h.Y, -h.X) and forward
                    // is h. With heading (0, 1), slot (25, -50) lands at the leader plus (25,
                    // -50).
                    float slotX = leaderPosition.X + slot.X * leaderHeading.Y + slot.Y * leaderHeading.X;
                    float slotY = leaderPosition.Y - slot.X * leaderHeading.X + slot.Y * leaderHeading.Y;
                    // The relative velocity damps the approach. Being 10 units short of the slot
                    // while closing 100 units/s faster than the leader gives 10 - 100 × 0.1 = 0.
                    forces[4] = new PointF((slotX - position.X + (leaderVelocity.X - velocity.X) * FOLLOWLOOKAHEAD) * m_factorFollowLeader,
                                           (slotY - position.Y + (leaderVelocity.Y - velocity.Y) * FOLLOWLOOKAHEAD) * m_factorFollowLeader);
                }

                tank.setSteeringForces(forces);
            }

            // A separate pass keeps later tanks from reacting to ones already moved this step.
            foreach (Tank tank in tanks)
            {
                tank.move(STEPTIME);
            }

            m_countSimulation++;

            // Only queues a repaint; nothing is drawn during the step.
            this.Invalidate();
        }

        // Hueco del tanque index en el marco del líder: x a su derecha, y hacia delante
        private PointF formationSlot(int index)
        {
            float d = m_separationDist;

            switch (m_formationType)
            {
                case FORMATIONTYPE.FLECHA:
                    float side = index % 2 == 1 ? 1 : -1;
                    // Integer division pairs the indices: 1 and 2 share rank 1, and 3 and 4 share
                    // rank 2. With d = 50, index 3 sits at (70.7, -70.7); odd indices go right and
                    // even ones left.
                    float rank = (index + 1) / 2 * d * (float)Math.Sqrt(0.5);
                    return new PointF(side * rank, -rank);
                case FORMATIONTYPE.COLUMNA:
                    return new PointF(0, -index * d);
                // With 30 tanks and d = 50, (30 + 1) / 2 = 15, so index 29 gets (25, -50) and
                // index 2 gets (-25, -700). The rows shift with tanks.Length.
                default:
                    // Filas de dos tras el líder, como las coloca iniTanks
                    return new PointF(index % 2 * d - d / 2, (index / 2 - (tanks.Length + 1) / 2) * d);
            }
        }

        /// <summary>
        /// These methods only set the type. Tanks drift into the new slots through the
        /// follow-the-leader force and stay put while that option is off.
        /// </summary>
        private void formationCuadrangular()
        {
            m_formationType = FORMATIONTYPE.CUADRICULAR;
        }

        private void formationArrow()
        {
            m_formationType = FORMATIONTYPE.FLECHA;
        }

        private void formationColumn()
        {
            m_formationType = FORMATIONTYPE.COLUMNA;
        }
    }
}
