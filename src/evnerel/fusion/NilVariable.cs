/*
 * Represents an empty variable. It belongs to no model, its shape comes from Set.Make(0) and its
 * size is zero. Every instantiation, value and integrality method returns without doing anything,
 * so code that handles variables uniformly can pass it through and nothing happens.
 */
namespace evnerel.fusion{
  using evnerel.fusion.Utils;

   public class NilVariable : BaseVariable, SymmetricVariable, Variable{

    /// <summary>
    /// Because the model is null, the model checks in Var.Stack and Var.Dstack let this variable
    /// sit beside variables of any model.
    /// </summary>
    protected internal NilVariable() : base((Model)(null),Set.Make(0)) {
    }

    public override StringBuffer ElementDesc(long index,StringBuffer sb) { return sb; }
    public override void ElementName(long index, StringBuffer sb) { }
    public override void Inst(long[] index,int first_idx, int last_idx,
        long index_offset,
        long dst_offset,int[] dst_nindex,int[] dst_nsubi,int[] dst_nsubj) { }
    public override void Inst(long index,
        long offset,int[] nindex,int[] nsubi,int[] nsubj) { }

    public override void Set_values(long[] idxs, double[] target, bool primal) {}
    public override void Set_values(long start, int[] nsize, long[] strides, int offset, double[] target, bool primal) {}

    public override void Values(long[] idxs, int offset, double [] target, bool primal) {}
    public override void Values(long start,int [] nsize,long[] strides,int offset, double [] target, bool primal) {}

    public override void Make_continuous(long[] idxs) {}
    public override void Make_integer(long[] idxs) {}

    /// <summary>
    /// Size() is zero, so the index list is empty and the no-op Make_continuous receives nothing to
    /// do; MakeInteger below works the same way.
    /// </summary>
    public override void MakeContinuous() {
      long size = Size();
      long[] idx = new long[size > 0 ? size : 0];
      for (long i = 0; i < size; ++i) idx[i] = i;
      Make_continuous(idx);
    }
    public override void MakeInteger() {
      long size = Size();
      long[] idx = new long[size > 0 ? size : 0];
      for (long i = 0; i < size; ++i) idx[i] = i;
      Make_integer(idx);
    }

      public override string ToString() { return "NilVariable"; }

    public override long Size() { return 0; }
    public override double[] Dual() { return new double[0]; }
    public override double [] Level() { return new double[0]; }

    /// <summary>
    /// Both Index overloads always throw, because an empty variable has no element to pick.
    /// </summary>
    public override Variable Index(int[] first) { throw new SliceError("Slice is out of bounds"); }
    public override Variable Index(int first) { throw new SliceError("Slice is out of bounds"); }
    /// <summary>
    /// Only empty ranges are accepted. Any dimension where last exceeds first throws, while equal
    /// or reversed bounds return this same instance.
    /// </summary>
    public override Variable Slice(int[] first,int[] last) {
      for (int i = 0;i < first.Length; ++i)
        if (last[i] > first[i]) throw new SliceError("Slice is out of bounds");
      return this;
    }
    public override Variable Slice(int first, int last) {
      if (last > first) throw new  SliceError("Slice is out of bounds");
      return this;
    }
  }
}
