/*
 * Provides the same DGEMM and DGEMV products as ClsLapack, but for F# Matrix and Vector types.
 * Each method builds a zero result sized from its operands and pins the operands and the result
 * with the matrix and vector pinning helpers. It then calls the native routine with alpha 1 and
 * beta 0, so only A*B or A*v is computed. Finally it frees the pins in a finally block and returns
 * the result object.
 */
using System;
using Microsoft.FSharp.Math;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Text;
using Microsoft.FSharp.NativeInterop;
using Microsoft.FSharp.Control;
using System.Numerics;

namespace LAPACK
{
    // Sealed static classes in .NET only contain static public definitions, which map to public static definitions in languages such as C# and F#.
    // This provides a convenient way to place functions that have no logical attachment to a particular object.
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class fsLapack
    {
        // DGEMM  performs one of the matrix-matrix operations, op( x ) denotes op ( X ) = X or op( X ) = X'
        // alpha * A * B + beta * C  (updates C, and returns.)
        public static Matrix<double> fsDGEMM(Matrix<double> A, Matrix<double> B)
        {
            Matrix<double> aNet = A;
            Matrix<double> bNet = B;
            // A 4x2 A times a 2x5 B gives a 4x5 result. Because beta is 0, the zero fill only
            // fixes the size and does not affect the answer.
            Matrix<double> cNet = MatrixModule.zero(aNet.NumRows, bNet.NumCols);

            double alpha = 1.0;
            // No transpose argument is passed to DGEMM_C, so this method yields the plain product
            // A*B despite the op() forms named above.
            double beta = 0.0;

            // interop step
            Tuple<PinnedArray2<double>, PinnedArray2<double>, PinnedArray2<double>> workingA2A2A2 = NativeUtilities.pinMMM(aNet, bNet, cNet);

            try
            {
                dgemm.DGEMM_C(alpha, workingA2A2A2.Item1.NativeArray, workingA2A2A2.Item2.NativeArray, beta, workingA2A2A2.Item3.NativeArray);
            }
            finally
            {

                // Unpinning in finally releases all three matrices even when the native call
                // throws.
                NativeUtilities.freeMMM(workingA2A2A2.Item1, workingA2A2A2.Item2, workingA2A2A2.Item3);
            }
            return cNet;

        }

        // performs one of the matrix-vector operations:  y := alpha*A*x + beta*y,   or   y := alpha*A'*x + beta*y,
        // A * v
        public static Vector<double> fsDGEMV(Microsoft.FSharp.Math.Matrix<double> A, Microsoft.FSharp.Math.Vector<double> v)
        {

            Matrix<double> aNet = A;
            Vector<double> vNet = v; 
            // The length follows A's rows, so a 3x4 A with a 4-element v produces a 3-element
            // result.
            Vector<double> cNet = VectorModule.zero(aNet.NumRows); // y
            double alpha = 1.0;
            double beta = 0;


            // interop step
            Tuple<PinnedArray2<double>, PinnedArray<double>, PinnedArray<double>> workingA2AA = NativeUtilities.pinMVV(aNet, vNet, cNet);

            try
            {

                dgemv.DGEMV_C(alpha, workingA2AA.Item1.NativeArray, workingA2AA.Item2.NativeArray, beta, workingA2AA.Item3.NativeArray);
            }
            finally
            {

                // freeMVV pairs with pinMVV and releases the matrix and both vectors whether or
                // not DGEMV_C succeeds.
                NativeUtilities.freeMVV(workingA2AA.Item1, workingA2AA.Item2, workingA2AA.Item3);
            }

            // The vector returned is the same object that was pinned as the output of DGEMV_C.
            return cNet;

        }
    }
}
