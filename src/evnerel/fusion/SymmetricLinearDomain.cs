using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    //**
    // * Represents the domain of a linear expression representing a symmetric matrix.
    // */
    /// <summary>Represents the domain of a linear expression representing a symmetric matrix.</summary>
    public class SymmetricLinearDomain
    {
        /// <summary>
        /// The flags, Key and Shape are copied from the source once, at construction. Later
        /// Sparse() or Integral() calls on either object do not reach the other.
        /// </summary>
        protected internal bool Sparse_flag;
        protected internal bool Cardinal_flag;
        protected internal RelationKey Key;
        protected internal Set Shape;
        /// <summary>
        /// Bounds, text output and shape matching are all read from this underlying domain, so they
        /// follow its current state.
        /// </summary>
        protected internal LinearDomain Dom;

        /// <summary>
        /// This is the side length of the square shape, or 0 when Shape is null.
        /// </summary>
        protected internal int Dim;

        //**
        // * 
        // * @param other Underlying linear domain
        // * @throws DimensionError
        // */
        /// <summary></summary>
        /// <param name="other">Underlying linear domain</param>
        protected internal SymmetricLinearDomain(LinearDomain other)
        {
            // The domain is held by reference, so Get_rhs_item reads Dom's bound arrays directly.
            Dom = other;
            Shape = other.Shape;
            Key = other.Key;
            Cardinal_flag = other.Cardinal_flag;
            Sparse_flag = other.Sparse_flag;
            // A null Shape skips the check. Otherwise only a two-dimensional square shape is
            // accepted, and any other shape throws DimensionError.
            if (Shape != null)
                if (Shape.Nd != 2 || Shape.Dim(0) != other.Shape.Dim(1))
                    throw new DimensionError("Only square domains can be symmetric");

            Dim = (Shape == null) ? 0 : Shape.Dim(0);
        }

        //**
        // * 
        // * @return
        // */
        /// <summary></summary>
        /// <returns></returns>
        public virtual SymmetricLinearDomain Sparse()
        {
            Sparse_flag = true;
            return this;
        }

        //**
        // * 
        // * @return
        // */
        /// <summary></summary>
        /// <returns></returns>
        public virtual SymmetricLinearDomain Integral()
        {
            Cardinal_flag = true;
            return this;
        }

        //**
        // * Converts an element of the domain to string.
        // * @param i
        // * @param sb
        // * @return
        // */
        /// <summary>Converts an element of the domain to string.</summary>
        /// <param name="i"></param>
        /// <param name="sb"></param>
        /// <returns></returns>
        protected internal virtual string DomainToString(long i, StringBuffer sb)
        {
            return Dom.DomainToString(i, sb);
        }

        /// <summary></summary>
        /// <param name="shp"></param>
        /// <returns></returns>
        protected internal virtual bool Match_shape(Set shp)
        {
            // Matching uses Dom's shape. Shape here is the same reference, taken at construction.
            return Dom.Match_shape(shp);
        }

        /// <summary></summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected internal virtual double Get_rhs_item(long index)
        {
            return Dom.Get_rhs_item(index);
        }
    }
}
