/*
 * Presents a chosen list of another variable's elements as a one-dimensional variable, where
 * element i is origin element Indexes[i]. The constructor checks every index against the origin's
 * size. Every other operation rewrites its indexes through Indexes and forwards them to the
 * origin. Reading, writing, naming and changing the type of a picked element therefore act on the
 * origin's own element.
 */
namespace evnerel
{
    namespace fusion
    {

        public class PickVariable : BaseVariable
        {
            /// <summary>
            /// These are linear indexes into Origin, one per element of this variable. Nothing
            /// rejects duplicates, so one origin element may appear several times.
            /// </summary>
            private long[] Indexes;
            private Variable Origin;

            protected internal PickVariable(Variable origin, long[] idxs) :
                base(origin.GetModel(), Set.Make(idxs.Length))
            {
                this.Origin = origin;
                // Each index must lie in [0, origin size), and any index outside that range raises
                // IndexError with the offending value.
                long originsize = origin.GetShape().GetSize();
                for (int i = 0; i < idxs.Length; ++i)
                    if (idxs[i] < 0 || idxs[i] >= originsize)
                        throw new IndexError(new Utils.StringBuffer().A("Index (").A(idxs[i]).A(") is out of bounds").ToString());
                this.Indexes = idxs;
            }

            public override void Inst(long index, long offset,
                                      int[] nindex, int[] nsubi, int[] nsubj)
            {
                Origin.Inst(Indexes[(int)index], offset, nindex, nsubi, nsubj);
            }
            public override void Set_values
                (long start, int[] nsize, long[] strides, int offset,
                 double[] val, bool primal)
            {
                // Only the first entry of nsize and strides is used. For start 2, stride 3 and
                // nsize [4], the own indexes are 2, 5, 8, 11. A count of zero or less gives an
                // empty list.
                long[] idxs = new long[nsize[0] > 0 ? nsize[0] : 0];
                for (int v = 0; v < nsize[0]; ++v)
                    idxs[v] = start + strides[0] * v;
                double[] vals;
                // With a nonzero offset, the values are copied from val[offset..] into a fresh
                // array, so the indexed overload sees them from position 0.
                if (offset == 0)
                    vals = val;
                else
                {
                    vals = new double[nsize[0] > 0 ? nsize[0] : 0];
                    for (int v = 0; v < nsize[0]; ++v)
                        vals[v] = val[v + offset];
                }
                Set_values(idxs, vals, primal);
            }
            /// <summary>
            /// Each own index is replaced by its origin index. With Indexes [7,2,9], the indexes
            /// [2,0] become [9,7], and val keeps its order.
            /// </summary>
            public override void Set_values(long[] idxs, double[] val, bool primal)
            {
                long[] oidxs = new long[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                    oidxs[i] = Indexes[(int)idxs[i]];
                this.Origin.Set_values(oidxs, val, primal);
            }
            public override Utils.StringBuffer
                 ElementDesc(long index, Utils.StringBuffer sb)
            {
                return Origin.ElementDesc(Indexes[(int)index], sb);
            }
            public override void ElementName(long index, Utils.StringBuffer sb)
            {
                Origin.ElementName(Indexes[(int)index], sb);
            }
            /// <summary>
            /// Builds a new pick over the same origin from Indexes[first..last) instead of nesting
            /// one pick inside another. If last &lt;= first the result is an empty pick, and the
            /// constructor checks the copied indexes again.
            /// </summary>
            public override Variable Slice(int first, int last)
            {
                long[] idxs = new long[last > first ? last - first : 0];
                for (int i = first; i < last; ++i)
                    idxs[i - first] = Indexes[i];
                return new PickVariable(this.Origin, idxs);
            }
            public override void Values
                (long start, int[] nsize, long[] strides, int offset,
                 double[] target, bool primal)
            {
                // Builds the same index list as Set_values, but offset is passed on unchanged for
                // the origin to apply to target.
                long[] idxs = new long[nsize[0] > 0 ? nsize[0] : 0];
                for (int v = 0; v < nsize[0]; ++v)
                    idxs[v] = start + v * strides[0];
                Values(idxs, offset, target, primal);
            }
            public override void Values(long[] idxs, int offset,
                                        double[] target, bool primal)
            {
                long[] oidxs = new long[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                    oidxs[i] = Indexes[(int)idxs[i]];
                this.Origin.Values(oidxs, offset, target, primal);
            }
            /// <summary>
            /// Both type changes translate indexes exactly as Set_values does, so they act on the
            /// picked origin elements.
            /// </summary>
            public override void Make_continuous(long[] idxs)
            {
                long[] oidxs = new long[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                    oidxs[i] = Indexes[(int)idxs[i]];
                this.Origin.Make_continuous(oidxs);
            }
            public override void Make_integer(long[] idxs)
            {
                long[] oidxs = new long[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                    oidxs[i] = Indexes[(int)idxs[i]];
                this.Origin.Make_integer(oidxs);
            }
        }
    }
}
