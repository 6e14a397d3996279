/*
 * Wraps the native DGEMM and DGEMV routines for plain .NET arrays, returning the products A*B and
 * A*x as new arrays. Each method first allocates a zeroed result sized from its inputs. It then
 * pins the inputs and the result through NativeUtilities and calls the native routine with alpha 1
 * and beta 0. The pins are released in a finally block before the result array is returned.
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
    public static class ClsLapack
    {
        // DGEMM computes one of the matrix-matrix operations:C := alpha*op( A )*op( B ) + beta*C,
        public static double[,] clsDGEMM(double[,] A, double[,] B)
        {
            // The result has the rows of A and the columns of B, so a 2x3 A and a 3x4 B give a 2x4
            // C.
            double[,] C = Array2DModule.ZeroCreate<double>(Array2DModule.Length1(A),Array2DModule.Length2(B));
            double alpha = 1.0;
            // With alpha 1 and beta 0 the routine reduces to exactly A*B, so the zeros already in
            // C never enter the sum.
            double beta = 0.0;

            // interop step
            Tuple<PinnedArray2<double>, PinnedArray2<double>, PinnedArray2<double>> workingA2A2A2 = NativeUtilities.pinA2A2A2(A, B, C);

            try
            {
                dgemm.DGEMM_C(alpha, workingA2A2A2.Item1.NativeArray, workingA2A2A2.Item2.NativeArray, beta, workingA2A2A2.Item3.NativeArray);
            }
            finally
            {

                // Because this runs in finally, all three arrays are unpinned even if DGEMM_C
                // throws. They stay pinned for the whole native call.
                NativeUtilities.freeMMM(workingA2A2A2.Item1, workingA2A2A2.Item2, workingA2A2A2.Item3);
            }

            return C;
        }


        // DGEMV  performs one of the matrix-vector operations: y := alpha*A*x + beta*y or y := alpha*A**T*x + beta*y,
        public static double[] clsDGEMV(double[,] A, double[] x)
        {
            // The output length equals A's row count, so a 3x2 A with a 2-element x yields 3
            // values.
            double[] cNet =  ArrayModule.ZeroCreate<double>(Array2DModule.Length1(A));
            double alpha = 1.0;
            double beta = 0;

            // interop step
            Tuple<PinnedArray2<double>, PinnedArray<double>, PinnedArray<double>> workingA2AA = NativeUtilities.pinA2AA(A,x,cNet);

            try
            {
                dgemv.DGEMV_C(alpha, workingA2AA.Item1.NativeArray, workingA2AA.Item2.NativeArray, beta, workingA2AA.Item3.NativeArray);
            }
            finally
            {

                // freeA2AA matches the pinA2AA pinning above and runs whether or not DGEMV_C
                // succeeds.
                NativeUtilities.freeA2AA(workingA2AA.Item1, workingA2AA.Item2, workingA2AA.Item3);
            }

            return cNet;

        }


    }

}
