/*
 * Builds views of existing variables. Reshapes, flips and permutations become SliceVariable
 * objects, which map each new position through an offset plus strides into the source. Repetition
 * becomes a RepeatVariable, and stacking wraps the parts in CompoundVariable along one dimension.
 * The stacking methods first check that all variables that have a model share that model, then
 * return a NilVariable for no input and the input itself for one.
 */
namespace evnerel.fusion{
  using evnerel.fusion.Utils;


/// <summary>
/// Defines a number of useful function operating on variables, like reshaping and slicing.
/// </summary>
public class Var {

/// <summary>
/// The loop copies each extent greater than one into shp, which has Realnd entries. For shape
/// (3,1,4) with two such extents, the result is shaped (3,4).
/// </summary>
public static Variable Compress(Variable v) {
  int rnd = v.GetShape().Realnd();
  if (rnd == v.GetShape().Nd) return v;
  if (rnd == 1) return Reshape(v,(int)v.GetShape().Size);

  int [] shp = new int[rnd];
  int j = 0;
  for (int i = 0;i < v.GetShape().Nd; ++i) if (v.GetShape().Dim(i) > 1)
    { shp[j] = v.GetShape().Dim(i); ++j; }

  return Reshape(v,(Set)new NDSet(shp));
}

  /// <summary>
  /// Reshape variable to a one-dimensional variable
  /// </summary>
  public static Variable Reshape(Variable v,int d1) {
    if (d1 != v.GetShape().Size) throw new  DimensionError("New shape has wrong number of elements");
    return new SliceVariable(v,new IntSet(d1),0,new long [] { 1
    });
  }

  /// <summary>
  /// Reshape variable to a two-dimensional variable
  /// </summary>
  public static Variable Reshape(Variable v,int d1,int d2) {
    // Strides {d2, 1} lay the source out row by row. For d1=2 and d2=3, position (1,2) reads
    // source element 1*3+2 = 5.
    if (d1*d2 != v.GetShape().Size) throw new DimensionError("New shape has wrong number of elements");
    return new SliceVariable(v,new NDSet(d1,d2),0,new long [] { d2, 1
    });
  }

  /// <summary>
  /// Flatten a variable (equivalent to single dim reshape).
  /// </summary>
  public static Variable Flatten(Variable v){
    if (v.GetShape().Nd == 1) return v;
    return Reshape(v,Set.Make((int)v.GetShape().Size));
  }

  public static Variable Reshape(Variable v, int [] dims) {
    Set s = Set.Make(dims);
    return Reshape(v,s);
  }


  /// <summary>
  /// Strides are taken from the new set itself. Only the total element count must match, not the
  /// individual extents.
  /// </summary>
  public static Variable Reshape(Variable v, Set s) {
    if (s.Size != v.GetShape().Size) throw new DimensionError("New shape has wrong number of elements");

    long [] strd = new long[s.Nd > 0 ? s.Nd : 0];
    for (int i = 0; i < s.Nd; ++i) strd[i] = s.Stride(i);
    return new SliceVariable(v,s,0,strd);
  }

  /// <summary>
  /// This is Reshape(v, s) without the element count check, so callers must make sure the sizes
  /// already agree.
  /// </summary>
  protected internal static Variable Reshape_(Variable v, Set s) {
    long [] strd = new long[s.Nd > 0 ? s.Nd : 0];
    for (int i = 0; i < s.Nd; ++i) strd[i] = s.Stride(i);
    return new SliceVariable(v,s,0,strd);
  }

  /// <summary>
  /// Flipping dimension d adds stride*(extent-1) to the offset and negates the stride, so index 0
  /// reads the last element. For example, a length-4 vector with stride 1 gets offset 3 and stride
  /// -1, which maps i to 3-i. Listing a dimension twice undoes the flip: the second pass adds -3
  /// and restores stride 1.
  /// </summary>
  protected internal static Variable Index_flip_(Variable v, int[] idxs) {
    long [] strd = (0<v.GetShape().Nd-0?v.GetShape().Nd-0:0) > 0?new long[(0<v.GetShape().Nd-0?v.GetShape().Nd-0:0)]:null;{
int pos=0; for(int d = 0;d < v.GetShape().Nd;++d,++pos){strd[pos] = v.GetShape().Stride(d);}}
    int [] dim = (0<v.GetShape().Nd-0?v.GetShape().Nd-0:0) > 0?new int[(0<v.GetShape().Nd-0?v.GetShape().Nd-0:0)]:null;{
int pos=0; for(int d = 0;d < v.GetShape().Nd;++d,++pos){dim[pos] = v.GetShape().Dim(d);}}

    long ofs = 0;

    for (int i = 0;i < idxs.Length; ++i) {
      ofs += strd[idxs[i]]*(dim[idxs[i]]-1);
      strd[idxs[i]] = -strd[idxs[i]];
    }

    return new SliceVariable(v,v.GetShape(),ofs,strd);
  }

  /// <summary>
  /// New dimension d takes the extent and stride of source dimension perm[d], with offset 0. For
  /// shape (2,3) with strides (3,1) and perm {1,0}, the result is shape (3,2) with strides (1,3), a
  /// transpose.
  /// </summary>
  protected internal static Variable Index_permute_(Variable v, int[] perm) {
    long [] strd = (0<v.GetShape().Nd-0?v.GetShape().Nd-0:0) > 0?new long[(0<v.GetShape().Nd-0?v.GetShape().Nd-0:0)]:null;{
int pos=0; for(int d = 0;d < v.GetShape().Nd;++d,++pos){strd[pos] = v.GetShape().Stride(perm[d]);}}
    int [] dim = (0<v.GetShape().Nd-0?v.GetShape().Nd-0:0) > 0?new int[(0<v.GetShape().Nd-0?v.GetShape().Nd-0:0)]:null;{
int pos=0; for(int d = 0;d < v.GetShape().Nd;++d,++pos){dim[pos] = v.GetShape().Dim(perm[d]);}}

    return new SliceVariable(v,new NDSet(dim),0,strd);
  }

  /// <summary>
  /// Repeat variable horizontally
  /// </summary>
  public static Variable Hrepeat(Variable v, int n) { return Drepeat(v,1,n); }

  /// <summary>
  /// Repeat variable vertically
  /// </summary>
  public static Variable Vrepeat(Variable v, int n) { return Drepeat(v,0,n); }

  /// <summary>
  /// Repeat variable
  /// </summary>
  public static Variable Repeat(Variable v, int n) { return Drepeat(v,0,n); }

  /// <summary>
  /// Repeat variable
  /// </summary>
  public static Variable Repeat(Variable v, int dim,int n) { return Drepeat(v,dim,n); }

  /// <summary>
  /// A negative count throws, zero repeats give a NilVariable, and one repeat returns v itself
  /// rather than a wrapper.
  /// </summary>
  private static Variable Drepeat(Variable v, int dim, int n) {
    if (n < 0)
      throw new LengthError("Cannot repeat less than 0 times");
    if (n == 0)
      return new NilVariable();
    if (n == 1)
      return v;

    return new RepeatVariable(v,dim,n);
  }


  /// <summary>
  /// General form of stacking.
  /// </summary>
  public static Variable Stack(Variable[][] vlist) {
    // Variables without a model are skipped, and m is taken from the first one that has a model.
    Model m = null;
    for (int i = 0;i < vlist.Length; ++i)
      for (int j = 0;j < vlist[i].Length; ++j)
        if (m == null) m = vlist[i][j].GetModel();
        else if (vlist[i][j].GetModel() != null && vlist[i][j].GetModel() != m) throw new ModelError("Variables belong to different models");

    int n = 0;
    for (int i = 0;i < vlist.Length; ++i)
      if (vlist[i].Length > 0) n++;

    Variable [] comp = new Variable[n];
    if (n == 0)
      return new NilVariable();

    int l =  0;
    for (int i = 0;i < vlist.Length; ++i)
      if (vlist[i].Length != 0)
        if (vlist[i].Length == 1) {
          Variable c = vlist[i][0];
          // A one-dimensional entry becomes an (n,1) column, so that it lines up with the rows
          // built from several entries.
          comp[l] = c.GetShape().Nd == 1 ? Reshape(c,c.GetShape().Dim(0),1) : c;
          ++l;
        } else {
          // Entries with no elements are dropped. The rest become columns if they are
          // one-dimensional and are joined along dimension 1.
          int k = 0;
          for (int j = 0;j < vlist[i].Length; ++j) if (vlist[i][j].GetShape().Size > 0) ++k;

          Variable [] vars = new Variable[k];

          int kk = 0;
          for (int j = 0;j < vlist[i].Length; ++j) {
            Variable c = vlist[i][j];

            if (c.GetShape().Size > 0) {
              vars[kk] = ( (c.GetShape().Nd == 1)? Reshape(c,c.GetShape().Dim(0),1):c );
              ++kk;
            }
          }

          comp[l] = new CompoundVariable(vars,1); ++l;
        }

    // Rows are joined along dimension 0, except that a single row is returned as it is.
    return ( (comp.Length!=1)? new CompoundVariable(comp,0):comp[0]);
  }

  /// <summary>
  /// Vertically stack 3 variables.
  /// </summary>
  public static  Variable Vstack(Variable v1,Variable v2,Variable v3) { return Dstack(new Variable[] { v1,v2,v3
  },0); }
  public static  Variable Vstack(Variable v1,Variable v2) { return Dstack(new Variable[] { v1,v2
  },0); }
  public static  Variable Vstack(Variable [] v) { return Dstack(v,0); }

  public static  Variable Hstack(Variable v1,Variable v2,Variable v3) { return Dstack(new Variable[] { v1,v2,v3
  },1); }
  public static  Variable Hstack(Variable v1,Variable v2) { return Dstack(new Variable[] { v1,v2
  },1); }
  public static  Variable Hstack(Variable [] v) { return Dstack(v,1); }

  public static  Variable Stack(Variable v1,Variable v2,Variable v3, int dim) { return Dstack(new Variable[] { v1,v2,v3
  },dim); }
  public static  Variable Stack(Variable v1,Variable v2, int dim) { return Dstack(new Variable[] { v1,v2
  },dim); }
  public static  Variable Stack(Variable [] v, int dim) { return Dstack(v,dim); }


  protected internal static Variable Dstack(Variable [] v, int dim) {
    Model m = null;
    for (int i = 0;i < v.Length; ++i)
      if (m == null) m = v[i].GetModel();
      else if (v[i].GetModel() != null && v[i].GetModel() != m) {
        StringBuffer buf = new StringBuffer();
        // A model with an empty name shows as '?' in the message.
        string name1 = (m.GetName().Length > 0)?m.GetName():"?";
        string name2 = (v[i].GetModel().GetName().Length > 0)?v[i].GetModel().GetName():"?";

        buf.A("Variables belong to different models: '").A(name1).A("' and '").A(name2).A("'");
        throw new ModelError(buf.ToString());
      }

    if (v.Length == 0)
      return new NilVariable();
    if (v.Length == 1)
      return v[0];

    int k = v.Length;

    // Every part is reshaped to dims dimensions, where dims is the larger of dim+1 and the highest
    // input rank.
    int dims = dim+1;
    for (int i = 0;i < k; ++i) if  (v[i].GetShape().Nd > dims) dims = v[i].GetShape().Nd;

    int [] shp = (0<dims-0?dims-0:0) > 0?new int[(0<dims-0?dims-0:0)]:null;{
int pos=0; for(int d = 0;d < dims;++d,++pos){shp[pos] = v[0].GetShape().Dim(d);}}

    Variable [] comp = new Variable[k];

    // The first variable fixes every extent except the stacked one. For parts (2,3) and (4,3)
    // stacked along dimension 0, shp starts as (2,3); the second part matches on extent 3 and is
    // reshaped to (4,3).
    comp[0] = Reshape(v[0],(Set)new NDSet(shp));

    for (int i = 1;i < k; ++i) {
      for (int j = 0;j < dims; ++j) if (j != dim) if (v[i].GetShape().Dim(j) != shp[j]) throw new DimensionError("Variable dimensions do not match");
      shp[dim] = v[i].GetShape().Dim(dim);

      comp[i] = Reshape(v[i],(Set)new NDSet(shp));
    }

    return new CompoundVariable(comp,dim);
  }

}
}
