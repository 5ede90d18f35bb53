using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    /// <summary>Represents a range of valid constants for a linear expression.</summary>
    public class RangeDomain
    {
        /// <summary>
        /// Both flags start false. Sparse() and Integral() set them on this instance and return it.
        /// </summary>
        protected internal bool Sparse_flag;
        protected internal bool Cardinal_flag;
        /// <summary>
        /// Ub and Lb are read the same way. A single element is broadcast to every index, a null
        /// array reads as 0.0, and otherwise the array is indexed directly or through Idxmap.
        /// </summary>
        double[] Ub;
        double[] Lb;
        /// <summary>
        /// Idxmap maps a linear element index to a position in Lb and Ub. It is null for a dense
        /// domain.
        /// </summary>
        IntMap Idxmap;
        protected internal Set Shape;

        //**
        // * Constructor of the RangeDomain class.
        // * @param lb Lower bounds on values.
        // * @param ub Upper bounds on values.
        // * @param dims Shape dimensions if domain does not match default shape.
        // * @param inst Sparse instance of the domain.
        // */
        /// <summary>Constructor of the RangeDomain class.</summary>
        /// <param name="lb_">Lower bounds on values.</param>
        /// <param name="ub_">Upper bounds on values.</param>
        /// <param name="dims">Shape dimensions if domain does not match default shape.</param>
        /// <param name="inst">Sparse instance of the domain.</param>
        protected internal RangeDomain(double[] lb_, double[] ub_, int[] dims, long[] inst)
        {
            this.Cardinal_flag = false;
            this.Sparse_flag = false;

            if (dims == null) Shape = null;
            else Shape = Set.Make(dims);
            // The loop runs over lb_.Length, so inst must have at least that many entries.
            // Position i of inst is bound by lb_[i] and ub_[i].
            if (inst != null)
            {
                Idxmap = new IntMap();
                for (int i = 0, n = lb_.Length; i < n; ++i)
                    Idxmap.SetItem(inst[i], i);
            }
            else Idxmap = null;

            // Both arrays are stored by reference, not copied.
            this.Ub = ub_;
            this.Lb = lb_;
        }

        //**
        // * Constructor given just basic domain.
        // * @param other
        // */
        /// <summary>Constructor given just basic domain.</summary>
        /// <param name="other"></param>
        protected internal RangeDomain(RangeDomain other)
        {

            // The copy shares Shape, Idxmap and the bound arrays with the source.
            this.Cardinal_flag = other.Cardinal_flag;
            this.Sparse_flag = other.Sparse_flag;
            this.Shape = other.Shape;
            this.Idxmap = other.Idxmap;
            this.Ub = other.Ub;
            this.Lb = other.Lb;
        }

        //**
        // * Redefine as a symmetric domain.
        // *
        // * @return The range.
        // */
        /// <summary>Redefine as a symmetric domain.</summary>
        /// <returns>The range.</returns>
        public virtual SymmetricRangeDomain Symmetric()
        {
            // This throws DimensionError unless Shape is null or two-dimensional and square.
            return new SymmetricRangeDomain(this);
        }

        //**
        // * Redefine as a sparse domain.
        // * @return The range.
        // */
        /// <summary>Redefine as a sparse domain.</summary>
        /// <returns>The range.</returns>
        public virtual RangeDomain Sparse()
        {
            Sparse_flag = true;
            return this;
        }

        //**
        // * Redefine as a domain in integer variables.
        // * 
        // * @return The range.
        // */
        /// <summary>Redefine as a domain in integer variables.</summary>
        /// <returns>The range.</returns>
        public virtual RangeDomain Integral()
        {
            Cardinal_flag = true;
            return this;
        }

        //**
        // * Convert an element of domain to string.
        // *
        // * @param i Index of the element in question.
        // * @param sb Modifies StringBuffer with string representation.
        // * @pre The StringBuffer must be initialized.
        // */
        /// <summary>Convert an element of domain to string.</summary>
        /// <param name="i">Index of the element in question.</param>
        /// <param name="sb">Modifies StringBuffer with string representation.</param>
        /// <pre>The StringBuffer must be initialized.</pre>
        protected internal virtual string DomainToString(long i, StringBuffer sb)

        {
            // The lower bound is written first. For example, with Lb = {0} and Ub = {5}, every
            // element prints " in [ 0,5]".
            return sb.A(" in [ ").A(Get_lb_item(i)).A(",").A(Get_ub_item(i)).A("]").ToString();
        }

        //**
        // * Checks if the shape of the constraint matches the domain.
        // *
        // * @param shp The shape.
        // * @return Returns true if the shape matches the domain.
        // */
        /// <summary>Checks if the shape of the constraint matches the domain.</summary>
        /// <param name="shp">The shape.</param>
        /// <returns>Returns true if the shape matches the domain.</returns>
        protected internal virtual bool Match_shape(Set shp)
        {
            // A null Shape matches every shape.
            if (Shape == null)
                return true;
            else
                return Shape.Compare(shp);

        }

        //**
        // * Get the i'th upper bound.
        // *
        // * @param index Index of bound.
        // * @return
        // */

        /// <summary>Get the i'th upper bound.</summary>
        /// <param name="index">Index of bound.</param>
        /// <returns></returns>
        protected internal virtual double Get_ub_item(long index)
        {
            // In the sparse case, an index missing from Idxmap reads as 0.0, as does a null Ub.
            if (Idxmap != null)
            {
                if (Ub == null) return 0.0;
                else
                {
                    if (Idxmap.HasItem(index))
                        return Ub[Idxmap.GetItem(index)];
                    else
                        return 0.0;
                }
            }
            else
            {
                // A single-element Ub without Idxmap is broadcast, so Ub = {5} gives 5 for every
                // index.
                if (Ub != null && Ub.Length == 1)
                    return Ub[0];
                else
                    if (Ub != null)
                        return Ub[(int)index];
                    else
                        return 0.0;
            }
        }

        //**
        // * Get the i'th lower bound.
        // *
        // * @param index Index of bound.
        // * @return
        // */
        /// <summary>Get the i'th lower bound.</summary>
        /// <param name="index">Index of bound.</param>
        /// <returns></returns>
        protected internal virtual double Get_lb_item(long index)
        {
            // This mirrors Get_ub_item. An unlisted sparse index, or a null Lb, reads as 0.0.
            if (Idxmap != null)
            {
                if (Lb == null) return 0.0;
                else
                {
                    if (Idxmap.HasItem(index))
                        return Lb[Idxmap.GetItem(index)];
                    else
                        return 0.0;
                }
            }
            else
            {
                // A single-element Lb without Idxmap is broadcast to every index.
                if (Lb != null && Lb.Length == 1)
                    return Lb[0];
                else
                    if (Lb != null)
                        return Lb[(int)index];
                    else
                        return 0.0;
            }
        }
    } // RangeDomain class

    /// <summary>A ranged constraints domain, where the constraints must be symmetric</summary>
    public class SymmetricRangeDomain : RangeDomain
    {
        /// <summary>
        /// This is the side length of the square shape, or 0 when Shape is null.
        /// </summary>
        protected internal int Dim;

        //**
        // * 
        // * @param other
        // * @throws DimensionError
        // */
        /// <summary></summary>
        /// <param name="other"></param>
        protected internal SymmetricRangeDomain(RangeDomain other)
            : base(other)
        {
            // A null Shape skips the check. Otherwise the shape must be two-dimensional with equal
            // sides, so (3,3) passes and (3,4) throws.
            if (Shape != null)
                if (Shape.Nd != 2 || Shape.Dim(0) != other.Shape.Dim(1))
                    throw new DimensionError("Only square domains can be symmetric");
            Dim = (Shape == null) ? 0 : Shape.Dim(0);
        }
    }
}
