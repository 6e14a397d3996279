/*
 * Checks the array entry points and the Matrix and Vector entry points against hand-computed
 * products of a fixed 2x3 by 3x2 pair and a 3-vector. It then checks that mismatched shapes throw
 * and that empty inputs give empty results.
 */
using System;
using LAPACK;
using Microsoft.FSharp.Math;
using Xunit;

public class LapackTests
{
    static double[,] A = { { 1, 2, 3 }, { 4, 5, 6 } };
    static double[,] B = { { 7, 8 }, { 9, 10 }, { 11, 12 } };
    static double[] x = { 1, 0, 2 };
    /// <summary>
    /// Row 1 of A times B gives 1*7+2*9+3*11 = 58 and 1*8+2*10+3*12 = 64. Row 2 gives 139 and 154.
    /// </summary>
    static double[,] AB = { { 58, 64 }, { 139, 154 } };
    /// <summary>
    /// 1*1+2*0+3*2 = 7 and 4*1+5*0+6*2 = 16.
    /// </summary>
    static double[] Ax = { 7, 16 };

    [Fact]
    public void clsDGEMMMultipliesArrays()
    {
        Assert.Equal(AB, ClsLapack.clsDGEMM(A, B));
    }

    [Fact]
    public void clsDGEMVMultipliesArrayByVector()
    {
        Assert.Equal(Ax, ClsLapack.clsDGEMV(A, x));
    }

    [Fact]
    public void fsDGEMMMultipliesMatrices()
    {
        Assert.Equal(AB, fsLapack.fsDGEMM(new Matrix<double>(A), new Matrix<double>(B)).Values);
    }

    [Fact]
    public void fsDGEMVMultipliesMatrixByVector()
    {
        Assert.Equal(Ax, fsLapack.fsDGEMV(new Matrix<double>(A), new Vector<double>(x)).Values);
    }

    [Fact]
    public void MismatchedDimensionsThrowAndEmptyArraysGiveEmptyResults()
    {
        // A times A pairs 3 columns with 2 rows, and Ax has 2 entries against A's 3 columns, so
        // both calls are expected to throw.
        Assert.Throws<ArgumentException>(() => ClsLapack.clsDGEMM(A, A));
        Assert.Throws<ArgumentException>(() => fsLapack.fsDGEMV(new Matrix<double>(A), new Vector<double>(Ax)));
        // 0x0 inputs must give empty results, not errors. The leading dimensions passed to BLAS
        // are raised to at least 1 for such shapes.
        Assert.Empty(ClsLapack.clsDGEMM(new double[0, 0], new double[0, 0]));
        Assert.Empty(ClsLapack.clsDGEMV(new double[0, 0], new double[0]));
    }
}
