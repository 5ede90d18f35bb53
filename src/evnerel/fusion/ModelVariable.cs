/*
 * Base for variables that own their elements in a model. It holds a name and a Varid, which the
 * cloning constructor copies from the source. It builds element names from the name and the shape,
 * and it turns slice requests into SliceVariable views over itself that use row-major strides.
 */
namespace evnerel
{
    namespace fusion
    {
        public abstract class ModelVariable : BaseVariable
        {
            protected internal long Varid;
            protected internal string Name;
            protected internal abstract void FlushNames();
            protected internal abstract ModelVariable Clone(Model m);

            protected internal ModelVariable(ModelVariable v, Model m)
                : base(v, m)
            {
                this.Name = v.Name;
                this.Varid = v.Varid;
            }

            protected internal ModelVariable(Model model_, string name_,
                                           Set shape_p, long varid_)
                : base(model_, shape_p)
            {
                Name = name_;
                Varid = varid_;
            }


            /// <summary>
            /// An empty name is printed as "_", so element 5 of an unnamed variable prints as "_["
            /// plus the shape's text for index 5 plus "]".
            /// </summary>
            public override void ElementName(long index, Utils.StringBuffer sb)
            {
                sb.A((Name.Length == 0 ? "_" : Name) + "[").A(Shape_p.IndexToString(index)).A("]");
            }

            public override Variable Slice(int[] first, int[] last)
            {
                if (first.Length != last.Length)
                    throw new LengthError("Mismatching array lengths");

                Set resShape = Shape_p.Slice(first, last);

                // These are the row-major strides of this shape. For dims 3x4 they are [4,1], so
                // first = [1,2] gives the start offset 1*4 + 2*1 = 6.
                long[] stride = new long[Shape_p.Nd];
                stride[Shape_p.Nd - 1] = 1;
                for (int i = Shape_p.Nd - 1; i > 0; --i)
                    stride[i - 1] = stride[i] * Shape_p.Dim(i);

                long _first = 0;
                for (int i = 0; i < stride.Length; ++i)
                    _first += stride[i] * first[i];

                return new SliceVariable(this, resShape, _first, stride);
            }

            /// <summary>
            /// Only a one-dimensional variable can be sliced this way, and element i of the result
            /// is element first+i here.
            /// </summary>
            public override Variable Slice(int first, int last)
            {
                if (Shape_p.Nd != 1)
                    throw new DimensionError("Wrong size of slice");

                long[] strides = { 1 };
                return new SliceVariable(this, Shape_p.Slice(first, last), first, strides);
            }
        }
    }
}
