/*
 * A 24-byte value of three doubles, copied element by element through raw pointers; destruction
 * does nothing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TanksMovement
{
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct CVector3d
    {
        public static unsafe void CopyConstruct(CVector3d* target, CVector3d* source)
        {
            // Treating the struct as three consecutive doubles depends on the sequential 24-byte
            // layout.
            double* to = (double*)target;
            double* from = (double*)source;
            to[0] = from[0];
            to[1] = from[1];
            to[2] = from[2];
        }

        public static unsafe void Destruct(CVector3d* target)
        {
        }
    }
}
