using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace TanksMovement
{
    // Campo de visión a cada lado del rumbo: estrecho 45, ampliado 90 y amplio 135 grados
    public enum VIEWFIELDTYPE
    {
        ESTRECHO,
        AMPLIADO,
        AMPLIO
    }

    public enum PROPELLENTSIDE
    {
        IZQUIERDO,
        DERECHO
    }

    internal unsafe class Tank
    {
        // Medidas del casco y del cañón
        public const float LENGTH = 30.0F;
        public const float WIDTH = 20.0F;
        private const float GUNLENGTH = 12.0F;

        // Escala con la que se dibujan la velocidad y las fuerzas de dirección
        private const float VIEWSCALE = 0.1F;

        // Separación, cohesión, alineamiento, velocidad media y seguir al líder, cada una en su color
        private static readonly Pen[] forcePens = { Pens.Red, Pens.Blue, Pens.Orange, Pens.DarkCyan, Pens.Green };

        private CRigidBody* m_body;
        private Color m_color;
        private PointF[] m_forces;

        public int ID { get; set; }
        public bool BeLeader { get; set; }
        public VIEWFIELDTYPE TypeField { get; set; }
        public bool ForceVectorView { get; set; }
        public bool ArcView { get; set; }
        public bool VelocityView { get; set; }
        public bool SeparationView { get; set; }
        public float distSeparationRadio;

        public Tank()
        {
            m_body = (CRigidBody*)Marshal.AllocHGlobal(sizeof(CRigidBody));
            *m_body = new CRigidBody();
            m_body->m_mass = 1.0;
            Module1.ic(m_body, 90);
            m_color = Color.Black;
            m_forces = new PointF[0];
        }

        ~Tank()
        {
            Marshal.FreeHGlobal((IntPtr)m_body);
        }

        public CRigidBody* getBody()
        {
            return m_body;
        }

        public void setColor(Color color)
        {
            m_color = color;
        }

        public void setPosition2d(float x, float y)
        {
            double* position = (double*)&m_body->m_position;
            position[0] = x;
            position[1] = y;
        }

        public PointF getPosition2d()
        {
            double* position = (double*)&m_body->m_position;
            return new PointF((float)position[0], (float)position[1]);
        }

        public PointF getVelocity2d()
        {
            double* velocity = (double*)&m_body->m_velocity;
            return new PointF((float)velocity[0], (float)velocity[1]);
        }

        // Vector unitario del rumbo
        public PointF getHeading2d()
        {
            double angle = m_body->m_heading * Math.PI / 180.0;
            return new PointF((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        public void setThrustForce(float force)
        {
            m_body->m_thrust = force;
        }

        // Empuje de giro para el siguiente paso: el propulsor del lado dado empuja en el sentido
        // dir (-1 a la izquierda, 1 a la derecha)
        public void setThrustSteering(PROPELLENTSIDE side, int dir)
        {
            m_body->m_thrustSteering = dir;
        }

        // Guarda cada fuerza de dirección del paso para dibujarla; su suma es la fuerza del cuerpo
        public void setSteeringForces(PointF[] forces)
        {
            double* force = (double*)&m_body->m_force;
            m_forces = forces;
            force[0] = 0;
            force[1] = 0;
            foreach (PointF f in forces)
            {
                force[0] += f.X;
                force[1] += f.Y;
            }
        }

        public void move(double dt)
        {
            CRigidBody.step(m_body, dt);
        }

        private float viewAngle()
        {
            switch (TypeField)
            {
                case VIEWFIELDTYPE.ESTRECHO:
                    return 45.0F;
                case VIEWFIELDTYPE.AMPLIADO:
                    return 90.0F;
                default:
                    return 135.0F;
            }
        }

        // Ve a otro tanque si está dentro de su radio de visión y del ángulo de su campo de visión
        public bool sees(Tank other)
        {
            PointF p = getPosition2d();
            PointF q = other.getPosition2d();
            PointF h = getHeading2d();
            double dx = q.X - p.X;
            double dy = q.Y - p.Y;
            double dist = Math.Sqrt(dx * dx + dy * dy);

            if (other == this || dist > m_body->m_visionRadio)
                return false;

            return dx * h.X + dy * h.Y >= dist * Math.Cos(viewAngle() * Math.PI / 180.0);
        }

        // Si el punto p (coordenadas del mundo) cae sobre el casco
        public bool inSide(Point p)
        {
            PointF position = getPosition2d();
            PointF h = getHeading2d();
            float dx = p.X - position.X;
            float dy = p.Y - position.Y;

            return Math.Abs(dx * h.X + dy * h.Y) <= LENGTH / 2 && Math.Abs(-dx * h.Y + dy * h.X) <= WIDTH / 2;
        }

        public void draw(Graphics g)
        {
            PointF p = getPosition2d();
            float heading = (float)m_body->m_heading;

            if (ArcView)
            {
                float r = m_body->m_visionRadio;
                float angle = viewAngle();
                g.DrawPie(Pens.SteelBlue, p.X - r, p.Y - r, 2 * r, 2 * r, heading - angle, 2 * angle);
            }

            if (SeparationView)
            {
                float r = distSeparationRadio;
                g.DrawEllipse(Pens.Brown, p.X - r, p.Y - r, 2 * r, 2 * r);
            }

            // El casco y el cañón, girados al rumbo
            GraphicsState world = g.Save();
            g.TranslateTransform(p.X, p.Y);
            g.RotateTransform(heading);
            using (SolidBrush brush = new SolidBrush(m_color))
            {
                g.FillRectangle(brush, -LENGTH / 2, -WIDTH / 2, LENGTH, WIDTH);
            }
            using (Pen gun = new Pen(Color.DimGray, 3))
            {
                g.DrawLine(gun, 0, 0, LENGTH / 2 + GUNLENGTH, 0);
            }
            g.Restore(world);

            if (VelocityView)
            {
                PointF v = getVelocity2d();
                g.DrawLine(Pens.Purple, p.X, p.Y, p.X + v.X * VIEWSCALE, p.Y + v.Y * VIEWSCALE);
            }

            if (ForceVectorView)
            {
                for (int i = 0; i < m_forces.Length; i++)
                {
                    g.DrawLine(forcePens[i], p.X, p.Y, p.X + m_forces[i].X * VIEWSCALE, p.Y + m_forces[i].Y * VIEWSCALE);
                }
            }
        }
    }
}
