/*
 * Computes C := alpha*A*B + beta*C by passing the pinned addresses and shapes straight to
 * cblas_dgemm in libblas.so.3. The caller must pin A, B and C first and keep them pinned until
 * this returns.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.FSharp.NativeInterop;

namespace LAPACK
{
    // Matrix-matrix product through cblas_dgemm of the native BLAS.
    public static class dgemm
    {
        [DllImport("libblas.so.3")]
        static extern void cblas_dgemm(int order, int transA, int transB, int m, int n, int k, double alpha, IntPtr a, int lda, IntPtr b, int ldb, double beta, IntPtr c, int ldc);

        // C := alpha*A*B + beta*C in place, on row-major data.
        public static void DGEMM_C(double alpha, NativeArray2<double> A, NativeArray2<double> B, double beta, NativeArray2<double> C)
        {
            // m and n are taken from C, so C must already be A.NumRows by B.NumCols. For example,
            // a 2x3 A and a 3x2 B give k = 3 and need a 2x2 C.
            if (A.NumCols != B.NumRows)
            {
                throw new ArgumentException("inner dimensions differ");
            }
            // 101: row-major, 111: no transpose; leading dimensions at least 1
            cblas_dgemm(101, 111, 111, C.NumRows, C.NumCols, A.NumCols, alpha, A.Ptr, Math.Max(1, A.NumCols), B.Ptr, Math.Max(1, B.NumCols), beta, C.Ptr, Math.Max(1, C.NumCols));
        }
    }
}
