using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    /// <summary>Represents a domain of a quadratic cone</summary>
    public class QConeDomain
    {
        /// <summary>
        /// A null Shape means any constraint shape is accepted.
        /// </summary>
        protected internal Set Shape;
        /// <summary>
        /// Starts false. Integral() sets it on this same instance.
        /// </summary>
        protected internal bool Int_flag;
        /// <summary>
        /// Stored as given. It is not checked against the key or against Shape.
        /// </summary>
        protected internal int Axisidx;
        protected internal QConeKey Key;

        //**
        // * Construct a new quadratic cone domain with given shape.
        // *
        // * @param k Cone type
        // * @param d Shape of the constraint. The domain must match this.
        // * @param a Cone axis index (for rotated cones only)
        // */
        /// <summary>Construct a new quadratic cone domain with given shape.</summary>
        /// <param name="k">Cone type</param>
        /// <param name="d">Shape of the constraint. The domain must match this.</param>
        /// <param name="a">Cone axis index (for rotated cones only)</param>
        protected internal QConeDomain(QConeKey k, int[] d, int a)
            
        {
            // With no dims the Shape stays null.
            Shape = d != null?Set.Make(d):null;
            Key = k;
            Axisidx = a;
            Int_flag = false;
        }

        //**
        // * Converts and element of the domain to string.
        // *
        // * @param i Index of the element in question.
        // * @param sb Modifies StringBuffer with string representation.
        // */
        /// <summary>Converts and element of the domain to string.</summary>
        /// <param name="i">Index of the element in question.</param>
        /// <param name="sb">Modifies StringBuffer with string representation.</param>
        protected internal virtual string DomainToString(long i, StringBuffer sb)
        {
            // Only the two cone kinds below produce text. Any other key leaves sb unchanged, and
            // its current contents are still returned.
            if (Key == QConeKey.InQCone)
            {
                if (Shape != null)
                {
                    // Idxtokey returns Nd_p coordinates. The size list below uses the same count,
                    // so both tuples have equal length.
                    int[] coord = Shape.Idxtokey(i);
                    sb.A(" : element (").A(coord[0]);
                    for (int k = 1, n = coord.Length; k < n; ++k)
                        sb.A(",").A(coord[k]);
                    sb.A(") in a quadratic cone of size (").A(Shape.Dim(0));
                    for (int k = 1, n = coord.Length; k < n; ++k)
                        sb.A(",").A(Shape.Dim(k));
                    sb.A(")");
                }
                else
                    sb.A(" : element in a quadratic cone");
            }
            else if (Key == QConeKey.InRotatedQCone)
            {
                // This branch is the same as the one above, apart from the word "rotated".
                if (Shape != null)
                {
                    int[] coord = Shape.Idxtokey(i);
                    sb.A(" : element (").A(coord[0]);
                    for (int k = 1, n = coord.Length; k < n; ++k)
                        sb.A(",").A(coord[k]);
                    sb.A(") in a rotated quadratic cone of size (").A(Shape.Dim(0));
                    for (int k = 1, n = coord.Length; k < n; ++k)
                        sb.A(",").A(Shape.Dim(k));
                    sb.A(")");
                }
                else
                    sb.A(" : element in a rotated quadratic cone");
            }

            return sb.ToString();
        }

        //**
        // * Checks if the shape of the constraint given as argument
        // * matches the constraint.
        // *
        // * @param shp
        // * @return
        // */
        /// <summary>Checks if the shape of the constraint given as argument
        /// matches the constraint.</summary>
        /// <param name="shp">@return</param>
        protected internal virtual bool Match_shape(Set shp)
        {
            // A null Shape matches every shape. Otherwise Set.Compare ignores dimensions of size
            // 1.
            return Shape == null || Shape.Compare(shp);
        }

        //**
        // * Redefine as an integral domain.
        // * @return
        // */
        /// <summary>Redefine as an integral domain.</summary>
        /// <returns></returns>
        public virtual QConeDomain Integral()
        {
            // Mutates and returns this instance, so a domain shared between constraints changes
            // for all of them.
            this.Int_flag = true;
            return this;
        }

        //**
        // * Get axis index.
        // *
        // * @return
        // */
        /// <summary>Get axis index.</summary>
        /// <returns></returns>
        public virtual int GetAxis()
        {
            return Axisidx;
        }

        //**
        // * Redefine axis index.
        // *
        // * @param a
        // * @return
        // */
        /// <summary>Redefine axis index.</summary>
        /// <param name="a">@return</param>
        public virtual QConeDomain Axis(int a)
        {
            // The new axis is not validated. Like Integral(), it mutates the receiver.
            Axisidx = a;
            return this;
        }
    } // QConeDomain class
}
