namespace evnerel.fusion
{

    /// <summary>
    /// A utility class that directly computes the index of elements in
    /// a cross-product of some index sets, in flattened form.
    /// 
    /// Note that it is assumed that all index sets are non-empty.
    /// </summary>
    public class IndexCounter
    {
        /// <summary>
        /// Ii is kept in reverse dimension order: Ii[0] counts the last, fastest dimension and
        /// Ii[N-1] the first. St[i] holds the running linear index at level i, and St[0] is the
        /// current value.
        /// </summary>
        private long Start;
        private int[] Dims;
        private long[] Strides;
        private long[] St;
        private int[] Ii;
        private int N;

        /// <summary>
        /// Starts at linear index 0 and takes both dims and strides from the shape.
        /// </summary>
        public IndexCounter(Set shape)
        {
            N = shape.Nd;
            Ii = new int[N];
            St = new long[N];

            Start = 0;

            Strides = new long[N];
            for (int i = 0, i_end = N; i < i_end; ++i)
            {
                Strides[i] = shape.Stride(i);
            }

            Dims = new int[N];
            for (int i = 0, i_end = N; i < i_end; ++i)
            {
                Dims[i] = shape.Dim(i);
            }
        }

        /// <summary>
        /// Constructor. The index sets base implicit from the
        /// passed shape. Use self.Get() to obtain a stride.
        /// </summary>
        /// <param name="start_">The start value of indexing in the given dimensions.</param>
        /// <param name="dims_">The with respect to these dimensions.</param>
        /// <param name="shape">Shape.</param>
        public IndexCounter(long start_, int[] dims_, Set shape)
        {
            N = dims_.Length;
            Ii = new int[N];

            St = new long[N];
            for (int i = 0, i_end = N; i < i_end; ++i)
            {
                St[i] = start_;
            }

            Strides = new long[N];
            for (int i = 0, i_end = N; i < i_end; ++i)
            {
                Strides[i] = shape.Stride(i);
            }

            // dims_ is kept by reference, not copied, so changing it later changes the counter.
            Dims = dims_;
            Start = start_;
        }

        /// <summary>
        /// Constructor. The index sets base implicit from the
        /// passed shape.
        /// </summary>
        /// <param name="start_">The start value of indexing in the given dimensions.</param>
        /// <param name="dims_">The with respect to these dimensions.</param>
        /// <param name="strides_">The index set strides.</param>
        public IndexCounter(long start_, int[] dims_, long[] strides_)
        {
            N = dims_.Length;
            Ii = new int[N];

            St = new long[N];
            for (int i = 0, i_end = N; i < i_end; ++i)
            {
                St[i] = start_;
            }

            // Both arrays are kept by reference, not copied.
            Strides = strides_;
            Dims = dims_;
            Start = start_;
        }

        /// <summary>
        /// Check if the counter has enumerated all items in the
        /// cross-product.
        /// </summary>
        /// <returns>if all items has been counted.</returns>
        public virtual bool AtEnd()
        {
            // Only the outermost counter is never reset, so its reaching Dims[0] marks the end.
            // With dims {2,3}, six values come out before this returns true.
            return Ii[N - 1] >= Dims[0];
        }

        /// <summary>
        /// Get array of indexes in all dimensions of the counter.
        /// </summary>
        /// <returns>the index array</returns>
        public virtual int[] GetIndex()
        {
            // Returns the live array in reverse dimension order. Inc changes it and Reset replaces
            // it.
            return Ii;
        }

        /// <summary>
        /// Combine Get() with Inc().
        /// </summary>
        /// <returns>the current counter value before the increment.</returns>
        public virtual long Next()
        {
            long r = Get();
            Inc();
            return r;
        }

        /// <summary>
        /// Get the value of the counter.
        /// </summary>
        /// <returns>the counter value.</returns>
        public virtual long Get()
        {
            return St[0];
        }

        /// <summary>
        /// Move to the next element in the cross product.
        /// </summary>
        public virtual void Inc()
        {
            // With start 0, dims {2,3} and strides {3,1}, the values are 0,1,2,3,4,5. On the third
            // Inc, Ii[0] reaches 3 and carries: Ii[1] becomes 1 and St[1] becomes 3.
            Ii[0]++;
            St[0] = St[0] + Strides[N - 1];

            int i = 0;

            // Carry while a level wraps. The top level is left out so it can reach its size for
            // AtEnd.
            while (i < N - 1 && Ii[i] == Dims[N - 1 - i])
            {
                Ii[i] = 0;
                Ii[i + 1]++;
                St[i + 1] = St[i + 1] + Strides[N - 2 - i];
                ++i;                
            }

            // Each wrapped lower level restarts from the offset of the level just advanced.
            for (int j = 0, lim = i; j < lim; ++j)
            {
                St[j] = St[i];
            }
        }

        /// <summary>
        /// Rest the counter.
        /// </summary>
            public virtual void Reset()
        {
            // Fresh arrays, so an array got earlier from GetIndex no longer follows the counter.
            St = new long[N];
            Ii = new int[N];
            for (int i = 0, i_end = N; i < i_end; ++i)
            {
                St[i] = Start;
            }
        }
    }

}
