/*
 * Computes y := alpha*A*x + beta*y by passing pinned addresses to cblas_dgemv in libblas.so.3. A,
 * x and y must stay pinned for the whole call.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.FSharp.NativeInterop;

namespace LAPACK
{
    // Matrix-vector product through cblas_dgemv of the native BLAS.
    public static class dgemv
    {
        [DllImport("libblas.so.3")]
        static extern void cblas_dgemv(int order, int trans, int m, int n, double alpha, IntPtr a, int lda, IntPtr x, int incx, double beta, IntPtr y, int incy);

        // y := alpha*A*x + beta*y in place, on row-major data.
        public static void DGEMV_C(double alpha, NativeArray2<double> A, NativeArray<double> x, double beta, NativeArray<double> y)
        {
            // Only x is checked here. y must have A.NumRows entries, because BLAS writes that many
            // with stride 1. For example, a 2x3 A needs 3 entries in x and 2 in y.
            if (A.NumCols != x.Length)
            {
                throw new ArgumentException("inner dimensions differ");
            }
            // 101: row-major, 111: no transpose; leading dimensions at least 1
            cblas_dgemv(101, 111, A.NumRows, A.NumCols, alpha, A.Ptr, Math.Max(1, A.NumCols), x.Ptr, 1, beta, y.Ptr, 1);
        }
    }
}
