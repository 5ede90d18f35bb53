/*
 * Exposes the duals of one bound of a ranged variable as a sliceable variable. The flag given at
 * construction picks lower or upper bound duals, and every slice keeps the same origin and flag.
 */
namespace evnerel
{
  namespace fusion
  {
    // class allowing dual solutionof two stacked variables/interfaces
    public class BoundInterfaceVariable : SliceVariable
    {
      private RangedVariable Originvar;
      /// <summary>
      /// True sends dual queries to Dual_l of the origin; false sends them to Dual_u.
      /// </summary>
      private bool Islower;
      protected internal BoundInterfaceVariable(RangedVariable origin_,Set shape_,long first_,long[] strides_,bool islower_) :
        base(origin_,shape_,first_,strides_)
      {
        Originvar = origin_;
        Islower = islower_;
      }
      protected internal override Variable Slice_(Set shape_, long first_, long[] strides_) {
        return new BoundInterfaceVariable(Originvar,shape_,first_,strides_, Islower);
      }

      /// <summary>
      /// Both overloads pass the request on unchanged, so the origin fills target starting at
      /// offset.
      /// </summary>
      protected internal override void Dual_values(long start,int[] nsize, long[] strides,int offset, double[] target) {
        if(Islower) Originvar.Dual_l(start,nsize,strides,offset,target);
        else Originvar.Dual_u(start,nsize,strides,offset,target);
      }
      protected internal override void Dual_values(long[] idxs,int offset,double[] target) {
        if (Islower) Originvar.Dual_l(idxs,offset,target);
        else Originvar.Dual_u(idxs,offset,target);
      }
    }
  }
}
