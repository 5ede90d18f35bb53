using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    //**
    // * Represents a domain of a linear bounds, i.e. equality,
    // * inequality or unbounded values.
    // * 
    // */
    /// <summary>Represents a domain of a linear bounds, i.e. equality, 
    /// inequality or unbounded values.</summary>
    public class LinearDomain
    {
        /// <summary>
        /// Both flags start false in the constructor. Sparse() and Integral() set them on this same
        /// instance and return it, so chained calls change the original object.
        /// </summary>
        protected internal bool Sparse_flag;
        protected internal bool Cardinal_flag;
        
        /// <summary>Domain definition kind.</summary>
        protected internal RelationKey Key;

        /// <summary>
        /// Bnd holds the bound values. It is indexed either through Inst (sparse) or directly
        /// (dense). A single-element array with no Inst is broadcast to every index.
        /// </summary>
        double[] Bnd;
        /// <summary>
        /// Inst maps a linear element index to a position in Bnd. It is null when the domain is
        /// dense.
        /// </summary>
        IntMap Inst;

        protected internal Set Shape;

        //**
        // * Initializes a domain with certain basic attributes set.
        // * 
        // * @param k Kind of domain.
        // * @param rhs The bound values.
        // * @param sp The sparsity pattern.
        // * @param dims The shape dimensions.
        // */
        /// <summary>Initializes a domain with certain basic attributes set.</summary>
        /// <param name="k">Kind of domain.</param>
        /// <param name="rhs">The bound values.</param>
        /// <param name="sp">The sparsity pattern.</param>
        /// <param name="dims">The shape dimensions.</param>
        protected internal LinearDomain(RelationKey k, double[] rhs, long[] sp, int[] dims)
        {
            // With no dims the Shape stays null, and Match_shape then accepts any shape.
            Shape = (dims != null) ? Set.Make(dims) : null;
            Key = k;
            Bnd = rhs;
            // Entry i of sp names the element whose bound is Bnd[i], so sp and rhs must be the
            // same length.
            if (sp != null)
            {
                Inst = new IntMap();
                for (int i = 0, n = sp.Length; i < n; ++i)
                    Inst.SetItem(sp[i], i);
            }
            else
                Inst = null;

            Cardinal_flag = false;
            Sparse_flag = false;
        }
        
        //**
        // * 
        // * @param other
        // */
        /// <summary></summary>
        /// <param name="other"></param>
        
        protected internal LinearDomain(LinearDomain other)
        {
            // The copy shares Shape, Inst and Bnd by reference. Mutating the arrays through one
            // domain affects the other.
            this.Shape = other.Shape;
            this.Inst = other.Inst;
            this.Bnd = other.Bnd;
            this.Key = other.Key;
            this.Cardinal_flag = other.Cardinal_flag;
            this.Sparse_flag = other.Sparse_flag;
        }

        //**
        // * 
        // * @return
        // * @throws DimensionError
        // */
        /// <summary></summary>
        /// <returns></returns>
        public virtual SymmetricLinearDomain Symmetric()
        {
            // This throws DimensionError unless Shape is null or two-dimensional and square.
            return new SymmetricLinearDomain(this);
        }

        //**
        // * 
        // * @return
        // */
        /// <summary></summary>
        /// <returns></returns>
        public virtual LinearDomain Sparse()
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
        public virtual LinearDomain Integral()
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

            // Appends to sb and then returns the whole buffer, so any text already in sb is part
            // of the result. A key not listed here appends nothing.
            if (Key == RelationKey.EqualsTo) sb.A(" = ").A(Get_rhs_item(i));
            else if (Key == RelationKey.LessThan) sb.A(" <= ").A(Get_rhs_item(i));
            else if (Key == RelationKey.GreaterThan) sb.A(" >= ").A(Get_rhs_item(i));
            else if (Key == RelationKey.IsFree) sb.A(" is unbounded");

            return sb.ToString();

        }

        /// <summary></summary>
        /// <param name="shp"></param>
        /// <returns></returns>
        protected internal virtual bool Match_shape(Set shp)
        {
            // A null Shape matches every shape.
            if (Shape == null)
                return true;
            else
                return Shape.Compare(shp);
        }

        /// <summary></summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected internal virtual double Get_rhs_item(long index)
        {
            // In the sparse case, an index missing from Inst has an implicit bound of 0.0. For
            // example, with sp = {4, 9} and rhs = {1, 2}, index 9 gives 2 and index 5 gives 0.
            if (Inst != null)
            {
                if (Inst.HasItem(index))
                    return Bnd[Inst.GetItem(index)];
                else
                    return 0.0;
            }
            else
            {
                // A single bound applies to every element. For example, rhs = {3} gives 3 for
                // every index.
                if (Scalable())
                {
                    if (Bnd == null)
                        return 0.0;
                    return Bnd[0];
                }
                else
                {
                    if (Bnd == null)
                        return 0.0;
                    // In the dense case the index is cast to int and used directly, so Bnd must
                    // cover every element of the shape.
                    return Bnd[(int)index];
                }
            }
        }

        //**
        // * 
        // * @return
        // */
        /// <summary></summary>
        /// <returns></returns>
        private bool Scalable()
        {
            // This is true for a null Bnd, or for a single value with no sparsity map.
            return ((Bnd == null) || (Bnd.Length == 1 && Inst == null));
        }
    }
}
