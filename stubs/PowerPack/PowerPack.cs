// Stand-in for the F# PowerPack, with only what this project calls.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.FSharp.Math
{
    // A matrix backed by a dense T[,].
    public class Matrix<T>
    {
        // The backing array.
        public readonly T[,] Values;

        // Wraps values.
        public Matrix(T[,] values)
        {
            Values = values;
        }

        // Number of rows.
        public int NumRows => Values.GetLength(0);

        // Number of columns.
        public int NumCols => Values.GetLength(1);
    }

    // A vector backed by a T[].
    public class Vector<T>
    {
        // The backing array.
        public readonly T[] Values;

        // Wraps values.
        public Vector(T[] values)
        {
            Values = values;
        }
    }

    public static class MatrixModule
    {
        // A rows x cols matrix of zeros.
        public static Matrix<double> zero(int rows, int cols) => new Matrix<double>(new double[rows, cols]);
    }

    public static class VectorModule
    {
        // A vector of n zeros.
        public static Vector<double> zero(int n) => new Vector<double>(new double[n]);
    }
}

namespace Microsoft.FSharp.NativeInterop
{
    // The address and length of a pinned T[].
    public class NativeArray<T>
    {
        public readonly IntPtr Ptr;
        public readonly int Length;

        public NativeArray(IntPtr ptr, int length)
        {
            Ptr = ptr;
            Length = length;
        }
    }

    // The address and shape of a pinned row-major T[,].
    public class NativeArray2<T>
    {
        public readonly IntPtr Ptr;
        public readonly int NumRows;
        public readonly int NumCols;

        public NativeArray2(IntPtr ptr, int numRows, int numCols)
        {
            Ptr = ptr;
            NumRows = numRows;
            NumCols = numCols;
        }
    }

    // A T[] pinned in place until Free.
    public class PinnedArray<T>
    {
        readonly GCHandle handle;
        public readonly NativeArray<T> NativeArray;

        public PinnedArray(T[] array)
        {
            handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            NativeArray = new NativeArray<T>(handle.AddrOfPinnedObject(), array.Length);
        }

        // Releases the pin.
        public void Free()
        {
            handle.Free();
        }
    }

    // A T[,] pinned in place until Free.
    public class PinnedArray2<T>
    {
        readonly GCHandle handle;
        public readonly NativeArray2<T> NativeArray;

        public PinnedArray2(T[,] array)
        {
            handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            NativeArray = new NativeArray2<T>(handle.AddrOfPinnedObject(), array.GetLength(0), array.GetLength(1));
        }

        // Releases the pin.
        public void Free()
        {
            handle.Free();
        }
    }
}
