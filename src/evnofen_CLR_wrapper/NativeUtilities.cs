/*
 * Pins managed arrays with GCHandle so their addresses stay fixed while native BLAS reads and
 * writes them, then releases those pins. The Matrix and Vector overloads take the backing Values
 * arrays and pass them to the array overloads, so both forms share one pinning path. Each free
 * method takes the same three kinds of pinned items that the matching pin method returns in its
 * tuple. An array stays pinned, and so cannot be moved by the garbage collector, until Free is
 * called on its pin.
 */
using System;
using Microsoft.FSharp.Math;
using Microsoft.FSharp.NativeInterop;

namespace LAPACK
{
    // Pins arrays in place for the native calls, and frees them.
    public static class NativeUtilities
    {
        // Pins three 2D arrays.
        public static Tuple<PinnedArray2<double>, PinnedArray2<double>, PinnedArray2<double>> pinA2A2A2(double[,] A, double[,] B, double[,] C)
        {
            return Tuple.Create(new PinnedArray2<double>(A), new PinnedArray2<double>(B), new PinnedArray2<double>(C));
        }

        // Pins three matrices.
        public static Tuple<PinnedArray2<double>, PinnedArray2<double>, PinnedArray2<double>> pinMMM(Matrix<double> A, Matrix<double> B, Matrix<double> C)
        {
            // Pins the matrices' Values arrays themselves, so the native code reads and writes
            // those arrays through the pinned addresses.
            return pinA2A2A2(A.Values, B.Values, C.Values);
        }

        // Pins a 2D array and two arrays.
        public static Tuple<PinnedArray2<double>, PinnedArray<double>, PinnedArray<double>> pinA2AA(double[,] A, double[] x, double[] y)
        {
            return Tuple.Create(new PinnedArray2<double>(A), new PinnedArray<double>(x), new PinnedArray<double>(y));
        }

        // Pins a matrix and two vectors.
        public static Tuple<PinnedArray2<double>, PinnedArray<double>, PinnedArray<double>> pinMVV(Matrix<double> A, Vector<double> x, Vector<double> y)
        {
            return pinA2AA(A.Values, x.Values, y.Values);
        }

        // Frees three pinned 2D arrays.
        public static void freeMMM(PinnedArray2<double> A, PinnedArray2<double> B, PinnedArray2<double> C)
        {
            // Each handle is released on its own, so the order of these calls has no effect on the
            // result.
            A.Free();
            B.Free();
            C.Free();
        }

        // Frees a pinned 2D array and two pinned arrays.
        public static void freeA2AA(PinnedArray2<double> A, PinnedArray<double> x, PinnedArray<double> y)
        {
            A.Free();
            x.Free();
            y.Free();
        }

        // Frees the pins of a matrix and two vectors.
        public static void freeMVV(PinnedArray2<double> A, PinnedArray<double> x, PinnedArray<double> y)
        {
            // Matrix and vector pins have the same types as array pins, so this only forwards.
            freeA2AA(A, x, y);
        }
    }
}
