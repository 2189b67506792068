using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TanksMovement
{
    // Cuerpo rígido de un tanque: posición, velocidad y fuerza de dirección en el plano XY (z = 0),
    // rumbo en grados (90 = eje Y positivo), empuje a lo largo del rumbo y empuje de giro.
    [StructLayout(LayoutKind.Sequential)]
    [NativeCppClass]
    internal struct CRigidBody
    {
        public CVector3d m_position;
        public CVector3d m_velocity;
        public CVector3d m_force;
        public double m_heading;
        public double m_mass;
        public double m_thrust;
        public double m_thrustSteering;
        public float m_frictionCoef;
        public float m_visionRadio;

        // Grados que gira el tanque por cada unidad de empuje de giro
        public const double STEERINGDEGREES = 5.0;

        // En cada paso un tanque gira esta parte del ángulo hacia donde le pide su fuerza, y como mucho MAXTURNDEGREES
        public const double TURNFRACTION = 0.25;
        public const double MAXTURNDEGREES = 4.0;

        // Un paso de dt segundos: el empuje a lo largo del rumbo más la fuerza de dirección, frenados por
        // la fricción (proporcional al cuadrado de la velocidad); el tanque no se desliza de lado: la parte
        // lateral de la fuerza lo hace girar hacia donde apunta la fuerza.
        public static unsafe void step(CRigidBody* body, double dt)
        {
            double* position = (double*)&body->m_position;
            double* velocity = (double*)&body->m_velocity;
            double* force = (double*)&body->m_force;
            double angle = body->m_heading * Math.PI / 180.0;
            double hx = Math.Cos(angle);
            double hy = Math.Sin(angle);

            double speed = velocity[0] * hx + velocity[1] * hy;
            double fx = body->m_thrust * hx + force[0];
            double fy = body->m_thrust * hy + force[1];
            double forward = fx * hx + fy * hy;
            double lateral = -fx * hy + fy * hx;

            speed += (forward - body->m_frictionCoef * Math.Abs(speed) * speed) / body->m_mass * dt;

            double turn = TURNFRACTION * Math.Atan2(lateral, Math.Abs(forward)) * 180.0 / Math.PI;
            turn = Math.Max(-MAXTURNDEGREES, Math.Min(MAXTURNDEGREES, turn));

            // Un empuje de giro negativo gira a la izquierda (sentido antihorario)
            body->m_heading += turn - body->m_thrustSteering * STEERINGDEGREES;
            body->m_thrustSteering = 0;

            angle = body->m_heading * Math.PI / 180.0;
            velocity[0] = speed * Math.Cos(angle);
            velocity[1] = speed * Math.Sin(angle);
            position[0] += velocity[0] * dt;
            position[1] += velocity[1] * dt;
        }
    }
}
