//Namespace EVNEREL.Fusion
namespace evnerel.fusion
{
  // Interfaces
  public interface Expression {
    /// <summary>
    /// Redeclaring ToString makes it part of the contract, and the public ToString every class
    /// inherits from object already satisfies it.
    /// </summary>
    string ToString (); 
    /// <summary>
    /// <para>Applies a transpose operation to the expression. The user must be aware that  the resulting shape corresponds to an  optional transposition and a permutation of all dimensions. This permutation is significant e.g.  if the result is reshaped afterwards.</para>
    /// </summary>
    /// <returns>
    /// <para>The transposed expression.</para>
    /// </returns>
    evnerel.fusion.Expression Transpose();

    /// <summary>
    /// The two Pick forms take either a two-dimensional index table or a flat index array, and each
    /// returns a new Expression.
    /// </summary>
    evnerel.fusion.Expression Pick(int[,] indexrows ); 
    evnerel.fusion.Expression Pick(int[] indexes ); 
    evnerel.fusion.Expression Index(int[] indexes ); 
    evnerel.fusion.Expression Index(int i ); 
    evnerel.fusion.Expression Slice(int[] firsta, int[] lasta ); 
    evnerel.fusion.Expression Slice(int first, int last ); 

    /// <summary>
    /// Eval produces a FlatExpr, so callers that need flat data go through this member instead of
    /// the shape-changing ones above.
    /// </summary>
    evnerel.fusion.FlatExpr Eval (); 
    evnerel.fusion.Model GetModel (); 

    /// <summary>
    /// Shape and GetShape have the same signature, so every implementer must supply both.
    /// </summary>
    evnerel.fusion.Set Shape(); 
    evnerel.fusion.Set GetShape(); 
  }


  public interface Variable {
    evnerel.fusion.Utils.StringBuffer ElementDesc ( long index, evnerel.fusion.Utils.StringBuffer sb );
    void ElementName ( long index, evnerel.fusion.Utils.StringBuffer sb ); 

    string ToString(); 

    /// <summary>
    /// The output arrays are reference types, so implementations can fill caller-supplied buffers;
    /// the array overload reads indexes only between first_idx and last_idx.
    /// </summary>
    void Inst ( long[] indexes, int first_idx, int last_idx, long index_offset, long offset, int [] nindex, int [] nsubi, int [] nsubj ); 
    void Inst(long index, long offset, int[] nindex, int[] nsubi, int[] nsubj); 

    evnerel.fusion.Set Shape (); 
    evnerel.fusion.Set GetShape(); 
    evnerel.fusion.Model GetModel (); 
  
    long   Size();
    void   SetLevel(double[] v);
    /// <summary>
    /// Values can be written by an explicit index list or by a start, sizes and strides layout; the
    /// primal flag is passed through in both.
    /// </summary>
    void   Set_values(long[] idxs, double[] val, bool primal);
    void   Set_values(long start, int[] nsize, long[] strides, int offset, double[] val, bool primal);
    double[] Dual ();
    double[] Level ();

    /// <summary>
    /// Each Values overload writes into target from offset on, so target must have room past that
    /// offset.
    /// </summary>
    void   Values(int offset, double [] target, bool primal );
    void   Values (long [] idxs, int offset, double [] target, bool primal );
    void   Values (long start, int [] nsize, long [] strides, int offset, double [] target, bool primal);

    
    void   Make_continuous (long[] idxs); 
    void   Make_integer ( long[] idxs);

    /// <summary>
    /// The parameterless forms take no index list, unlike Make_continuous and Make_integer above.
    /// </summary>
    void MakeContinuous();
    void MakeInteger();

    evnerel.fusion.Variable 
         Transpose(); 

    evnerel.fusion.Variable  
         Pick(int[] i1, int[] i2, int[] i3); 
    evnerel.fusion.Variable 
         Pick(int[] i1, int[] i2); 
    evnerel.fusion.Variable 
         Pick(int[,] midxs); 
    evnerel.fusion.Variable 
         Pick(int[] idxs); 

    evnerel.fusion.Variable 
            Antidiag ();
    evnerel.fusion.Variable 
            Antidiag (int index );

    evnerel.fusion.Variable 
            Diag ();
    evnerel.fusion.Variable 
            Diag (int index);

    evnerel.fusion.Variable 
         Index(int[] idx); 
    evnerel.fusion.Variable 
         Index(int i1, int i2, int i3); 
    evnerel.fusion.Variable 
         Index(int i1, int i2); 
    evnerel.fusion.Variable 
         Index(int i1); 

    evnerel.fusion.Variable 
         Slice(int[] firsta, int[] lasta); 
    evnerel.fusion.Variable 
         Slice(int first, int last); 

    /// <summary>
    /// AsExpr turns a Variable into an Expression, so a variable can be used where the Expression
    /// members are needed.
    /// </summary>
    evnerel.fusion.Expression 
         AsExpr();
  }

  /// <summary>
  /// SymmetricVariable adds no members, so any Variable implementation also meets its contract.
  /// </summary>
  public interface SymmetricVariable : Variable
  {
  }

} // end of namespace evnerel.fusion
