/*
 * Multiplies a 2x3 matrix by a 3x2 matrix and by a 3-vector, once through the array entry points
 * and once through the Matrix and Vector ones, printing each result.
 */
using System;
using System.Linq;
using LAPACK;
using Microsoft.FSharp.Math;

double[,] A = { { 1, 2, 3 }, { 4, 5, 6 } };
double[,] B = { { 7, 8 }, { 9, 10 }, { 11, 12 } };
double[] x = { 1, 0, 2 };
// Cast<double>() walks a 2D array row by row, so the 2x2 product prints as one line of four
// numbers.
Console.WriteLine("clsDGEMM A*B: " + string.Join(" ", ClsLapack.clsDGEMM(A, B).Cast<double>()));
Console.WriteLine("clsDGEMV A*x: " + string.Join(" ", ClsLapack.clsDGEMV(A, x)));
Console.WriteLine("fsDGEMM  A*B: " + string.Join(" ", fsLapack.fsDGEMM(new Matrix<double>(A), new Matrix<double>(B)).Values.Cast<double>()));
Console.WriteLine("fsDGEMV  A*x: " + string.Join(" ", fsLapack.fsDGEMV(new Matrix<double>(A), new Vector<double>(x)).Values));
