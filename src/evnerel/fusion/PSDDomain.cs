using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    //**
    // * 
    // * \ingroup InfModel
    // *
    // * Positive semidefinite matrices of given size
    // */
    /// <summary>Positive semidefinite matrices of given size</summary>
    public class PSDDomain 
    {
        /// <summary>
        /// Selects which semidefinite relation the domain represents.
        /// </summary>
        protected internal PSDKey Key;

        /// <summary>
        /// A null Shape means no shape is given, and the text output then omits coordinates.
        /// </summary>
        protected internal Set Shape;

        /// <param name="k">PSD relation kind</param>
        protected internal PSDDomain(PSDKey k)
        {
            Shape = null;
            Key = k;
        }

        /// <param name="k">PSD relation kind</param>
        protected internal PSDDomain(PSDKey k, Set shp)
        {
            Shape = shp;
            Key = k;
        }
        
        //**
	    // * Convert an element of the domain to a string in an initialized string buffer.
	    // * @param i
	    // * @param sb
	    // */
        /// <summary>Convert an element of the domain to a string in an initialized string buffer.</summary>
        /// <param name="i"></param>
        /// <param name="sb"></param>
        protected internal virtual string DomainToString(long i, StringBuffer sb)
        {
            // Coordinates come from Shape.Idxtokey. For example, with a 3x3 shape and row-major
            // strides, i = 4 prints element (1,1) of size (3,3).
            if (Shape != null)
            {
                int[] coord = Shape.Idxtokey(i);
                sb.A(" : element (").A(coord[0]);
                for (int k = 1, n = coord.Length; k < n; ++k)
                    sb.A(",").A(coord[k]);
                sb.A(") in a semidefinite cone of size (").A(Shape.Dim(0));
                // The bound is coord.Length (Nd_p), so the key and the sizes list the same number
                // of dimensions.
                for (int k = 1, n = coord.Length; k < n; ++k)
                    sb.A(",").A(Shape.Dim(k));
                sb.A(")");
            }
            else
                sb.A(" : element in a semidefinite cone");

            // The return value holds the full buffer, including anything already in sb before the
            // call.
            return sb.ToString();
        }
    } // PSDDomain class
}
