using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    /// <summary>Represents a domain of symmetric linearly structured semidefinite matrices.
    /// Such a matrix is defined as a symmmetric combination of coefficient matrices:
    /// X = sum(A_j*x_j).</summary>
    public class LinPSDDomain
    {
        /// <summary>
        /// A null Shape means no shape is fixed for this domain. A non-null Shape is held by
        /// reference, not copied.
        /// </summary>
        protected internal Set Shape;

        //**
        // * Constructs an unbounded symmetric matrix domain.
        // *
        // */
        /// <summary>Constructs an unbounded symmetric matrix domain.</summary>
        protected internal LinPSDDomain()
        {
            // Leaving Shape null marks the domain as unbounded.
            Shape = null;
        }

        //**
        // * Constructs an unbounded symmetric matrix domain, where
        // * the scopes must be multidimensional squares of size dims x dims.
        // *
        // */
        /// <summary>Constructs an unbounded symmetric matrix domain,  where
        /// the scopes must be multidimensional squares of size dims x dims.</summary>
        protected internal LinPSDDomain(Set shp)
        {
            // The given set is stored as is, so changes made to it through other references show
            // up here.
            Shape = shp;
        }
    } //class
}
