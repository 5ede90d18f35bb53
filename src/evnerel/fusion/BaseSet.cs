namespace evnerel.fusion
{
    /// <summary>
    /// Variable/expression indexing based on a finite set of values.
    /// Consists of linearly indexed subset of a type.
    /// </summary>
    public abstract class BaseSet : Set
    {
        /// <summary>
        /// Size is passed as the element count with one dimension, so Nd and Nd_p are both 1.
        /// </summary>
        public BaseSet(long size_)
            : base(1, size_)
        {
        }

        /// <summary>
        /// Only dimension 0 has extent; every higher index reports 1, so trailing trivial
        /// dimensions are accepted.
        /// </summary>
        public override  int Dim(int i)
        {
            if (i < 0) throw new IndexError("Invalid dimension");
            else if (i > 0) return 1;
            // Size is a long but is cast to int, so it is only exact when the set holds at most
            // int.MaxValue elements.
            return (int)Size;
        }
    }
}
