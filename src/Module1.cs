namespace TanksMovement
{
    internal static class Module1
    {
        // Condición inicial de un cuerpo: en reposo, sin fuerzas, con el rumbo dado en grados (90 = eje Y positivo)
        public static unsafe void ic(CRigidBody* body, double degrees)
        {
            CVector3d rest = new CVector3d();
            CVector3d.CopyConstruct(&body->m_velocity, &rest);
            CVector3d.CopyConstruct(&body->m_force, &rest);
            body->m_heading = degrees;
            body->m_thrustSteering = 0;
        }
    }
}
