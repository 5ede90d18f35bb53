namespace evnerel
{
  namespace fusion
  {
    public class Domain
    {
      #region All kinds of domains

      // PRIVATE HELPER FUNCTIONS

      /// <summary>
      /// Compute the number of elements in an ndarray
      /// </summary>
      /// <param name="dims">The dimensions of the array.</param>
      /// <returns>The number of elements in the array.</returns>
      static private long Dimsize(int[] dims)
      {
        // Starts at 1, so an empty dims gives 1 and any zero dimension gives 0; {2,3,4} gives 24.
        // The product is kept in long even though each factor is an int.
        long sz = 1;
        for (int i = 0; i < dims.Length; ++i)
        {
          sz *= dims[i];
        }

        return sz;
      }

      /// <summary>
      /// Make a linear domain from a sparse Matrix
      /// </summary>
      /// <param name="k">This value defines the domain in question</param>
      /// <param name="mx">The sparse Matrix supplied</param>
      /// <returns>A LinearDomain</returns>
      static private LinearDomain MkLinearDomain(RelationKey k, Matrix mx)
      {
        // A sparse matrix passes only its stored entries plus their flat indexes. A dense one
        // passes every value in row-major order with a null index array, and DenseMatrix always
        // takes this branch because it never reports itself as sparse.
        if (mx.IsSparse())
        {
          // Each output array gets exactly NumNonzeros slots, which is the minimum
          // GetDataAsTriplets accepts.
          int[] subi = new int[mx.NumNonzeros()];
          int[] subj = new int[mx.NumNonzeros()];
          double[] vals = new double[mx.NumNonzeros()];

          mx.GetDataAsTriplets(subi, subj, vals);

          long[] asub = new long[subi.Length];

          // The cast to long comes before the multiply so that i*Dimj is formed in 64 bits; with
          // Dimj 5, entry (3,2) becomes flat row-major index 17.
          for (int i = 0; i < subi.Length; ++i)
            asub[i] = (long)subi[i] * mx.Dimj + subj[i];

          return new LinearDomain(k, vals, asub, new int[] { mx.Dimi, mx.Dimj });
        }
        else
          return new LinearDomain(k, mx.GetDataAsArray(), null, new int[] { mx.Dimi, mx.Dimj });
      }

      /// <summary>
      /// Make a linear domain out of a 2-dimensional array
      /// </summary>
      /// <param name="k">Relation key to use for this domain</param>
      /// <param name="a2">A two dimensional array</param>
      /// <returns>A LinearDomain</returns>
      static private LinearDomain MkLinearDomain(RelationKey k, double[,] a2)
      {
        int n = 0;
        double[] vs = new double[1024];

        for (int i = 0, m = a2.GetLength(0); i < m; ++i)
          for (int j = 0, o = a2.GetLength(1); j < o; ++j)
          {
            // The values come out row-major, so {{1,2},{3,4}} flattens to 1,2,3,4. The 1024-slot
            // buffer doubles when full and is trimmed to exactly rows*columns entries.
            if (n >= vs.Length)
            {
              double[] tmp = new double[vs.Length * 2];
              System.Array.Copy(vs, 0, tmp, 0, vs.Length);
              vs = tmp;
            }
            vs[n] = a2[i, j]; ++n;
          }

        if (vs.Length > n)
        {
          double[] v1 = new double[n];
          System.Array.Copy(vs, 0, v1, 0, n);
          vs = v1;
        }

        int[] shape = new int[] { a2.GetLength(0), a2.GetLength(1) };

        return new LinearDomain(k, vs, null, shape);
      }

      /// <summary>
      /// Make a linear domain out of a 1-dimensional array
      /// </summary>
      /// <param name="k">Relation key to use for this domain</param>
      /// <param name="a1">A 1 dimensional array</param>
      /// <param name="dims">The domains dimensions</param>
      /// <returns>A LinearDomain</returns>
      static private LinearDomain MkLinearDomain(RelationKey k, double[] a1, int[] dims)
      {
        // Copy the array a1 to make a proper copy rather than just a reference copy
        double[] d1 = new double[a1.Length]; a1.CopyTo(d1, 0);
        // Make a copy of the dimensions for the domain 
        int[] d2 = new int[dims.Length]; dims.CopyTo(d2, 0);
        return new LinearDomain(k, d1, null, d2);
      }
      /// <summary>
      /// Make a linear domain out of a 1-dimensional array
      /// </summary>
      /// <param name="k">Relation key to use for this domain</param>
      /// <param name="a1">A 1 dimensional array</param>
      /// <returns>A LinearDomain</returns>
      static private LinearDomain MkLinearDomain(RelationKey k, double[] a1)
      {
        // Copy the array a1 to make a proper copy rather than just a reference copy
        double[] d1 = new double[a1.Length]; a1.CopyTo(d1, 0);
        // The domain is one dimensional with the length of the array
        int[] d2 = new int[] { a1.Length };
        return new LinearDomain(k, d1, null, d2);
      }

      /// <summary>
      /// Make a linear domain out of a single number
      /// </summary>
      /// <param name="k">Relation key to use for this domain</param>
      /// <param name="b">A number</param>
      /// <param name="dims">The domains dimensions</param>
      /// <returns>A LinearDomain</returns>
      private static LinearDomain MkLinearDomain(RelationKey k, double b, int[] dims)
      {
        // Make an array out of the single element
        double[] a1 = new double[Dimsize(dims)];
        // Writes Dimsize(dims) copies of b: dims {2,3} gives six copies, an empty dims gives one
        // copy, and a dims that contains zero gives none.
        for (int i = 0; i < a1.Length; ++i)
          a1[i] = b;
        // Make a copy of the dimensions for the domain 
        int[] d2 = new int[dims.Length]; dims.CopyTo(d2, 0);
        return new LinearDomain(k, a1, null, d2);
      }

      /// <summary>
      /// Make a linear domain out of a single number
      /// </summary>
      /// <param name="k">Relation key to use for this domain</param>
      /// <param name="b">A number</param>
      /// <returns>A LinearDomain</returns>
      private static LinearDomain MkLinearDomain(RelationKey k, double b)
      {
        // A single value with a null shape, unlike the dims overloads, which always pass a shape.
        return new LinearDomain(k, new double[] { b }, null, null);
      }

      /// <summary>
      /// Create an RangeDomain, checking that the parameters fit
      /// </summary>
      /// <param name="lb">The lower bounds specified</param>
      /// <param name="ub">The upper bounds specified</param>
      /// <param name="dims">THe dimensions of the domain</param>
      /// <returns>The RangeDomain built</returns>
      static private RangeDomain InRange(double[] lb, double[] ub, int[] dims)
      {
        // The checks run in this order: equal lengths, then lb[i] <= ub[i] for each i, then the
        // dims product. Equal bounds pass, so a range can pin a value.
        if (lb.Length != ub.Length) throw new LengthError("Mismatching lengths of upper and lower bounds.");

        for (int i = 0, n = ub.Length; i < n; ++i)
          if (lb[i] > ub[i]) throw new DomainError("Invalid range specified");

        // A null dims skips the size check and is passed on as the shape, which is what the scalar
        // InRange overload relies on.
        if (dims != null && Dimsize(dims) != lb.Length)
          throw new LengthError("Mismatching dimensions.");

        return new RangeDomain(lb, ub, dims, null);
      }

      // STATIC DOMAIN CONSTRUCTORS

      /// <summary>
      /// Construct a symmetric rectangular linear domain.
      /// </summary>
      /// <param name="rd">A rectangular domain</param>
      /// <returns>A new SymmetricRangeDomain</returns>
      public static SymmetricRangeDomain Symmetric(RangeDomain rd)
      {
        return rd.Symmetric();
      }

      /// <summary>
      /// Construct a symmetric linear domain
      /// </summary>
      /// <param name="ld">A linear domain</param>
      /// <returns>A new SymmetricLinearDomain</returns>
      public static SymmetricLinearDomain Symmetric(LinearDomain ld)
      {
        return ld.Symmetric();
      }

      /// <summary>
      /// Construct a sparse rectangular linear domain.
      /// </summary>
      /// <param name="rd">A rectangular domain</param>
      /// <returns>A new RangeDomain</returns>
      public static RangeDomain Sparse(RangeDomain rd)
      {
        return rd.Sparse();
      }

      /// <summary>
      /// Construct a sparse linear domain
      /// </summary>
      /// <param name="ld">A linear domain</param>
      /// <returns>A new LinearDomain</returns>
      public static LinearDomain Sparse(LinearDomain ld)
      {
        return ld.Sparse();
      }

      /// <summary>
      /// Construct an rectangular integral domain.
      /// </summary>
      /// <param name="rd">A rectangular domain</param>
      /// <returns>A new RangeDomain</returns>
      public static RangeDomain Integral(RangeDomain rd)
      {
        return rd.Integral();
      }

      /// <summary>
      /// Construct a linear integral domain
      /// </summary>
      /// <param name="ld">A linear domain</param>
      /// <returns>A new LinearDomain</returns>
      public static LinearDomain Integral(LinearDomain ld)
      {
        return ld.Integral();
      }

      /// <summary>
      /// Construct a quadratic cone domain with integral values only.
      /// </summary>
      /// <param name="c">Quadratic cone domain to base result on</param>
      /// <returns>The integral domain thus constructed</returns>
      public static QConeDomain Integral(QConeDomain c)
      {
        return c.Integral();
      }

      /// <summary>
      /// Construct a quadratic cone domain with the given cone axis.
      /// </summary>
      /// <param name="c">Quadratic cone domain to base result on</param>
      /// <param name="a">The axis to use</param>
      /// <returns>The domain thus constructed</returns>
      public static QConeDomain Axis(QConeDomain c, int a)
      {
        return c.Axis(a);
      }

      /// <summary>
      /// Construct a rotated quadratic cone domain
      /// </summary>
      /// <param name="dims">Dimensions in the result</param>
      /// <returns>The cone domain thus initialized</returns>
      public static QConeDomain InRotatedQCone(int[] dims)
      {
        // Make a copy of the dimensions of the quadratic cone for safety
        int[] d1 = new int[dims.Length];
        dims.CopyTo(d1, 0);

        // The last argument is dims.Length - 1, the index of the last dimension; dims {4,10} gives
        // 1 and an empty dims gives -1.
        return new QConeDomain(QConeKey.InRotatedQCone, d1, dims.Length - 1);
      }

      /// <summary>
      /// Construct an m-dimensional quadratic cone domains over n domains
      /// </summary>
      /// <param name="m">Dimension of each rotated cone</param>
      /// <param name="n">Number of cones</param>
      /// <returns>The cone domain thus initialized</returns>
      public static QConeDomain InRotatedQCone(int m, int n)
      {
        int[] d = new int[] { m, n };

        // Passes 1, the index of n in {m, n}.
        return new QConeDomain(QConeKey.InRotatedQCone, d, 1);
      }

      /// <summary>
      /// Construct a one dimensional quadratic cone domain
      /// </summary>
      /// <param name="n">Dimension of cone</param>
      /// <returns>The cone domain thus initialized</returns>
      public static QConeDomain InRotatedQCone(int n)
      {
        int[] d = new int[] { n };

        // Passes 0, the only index of a one-dimensional shape.
        return new QConeDomain(QConeKey.InRotatedQCone, d, 0);
      }

      /// <summary>
      /// Construct am umbounded quadratic domain
      /// </summary>
      /// <returns>The cone domain thus initialized</returns>
      public static QConeDomain InRotatedQCone()
      {
        // Null shape, with 0 as the last argument.
        return new QConeDomain(QConeKey.InRotatedQCone, null, 0);
      }

      /// <summary>
      /// Construct an ND quadratic cone domain
      /// </summary>
      /// <param name="dims">Dimensions in the result</param>
      /// <returns>The cone domain thus initialized</returns>
      public static QConeDomain InQCone(int[] dims)
      {
        // Make a copy of the dimensions of the quadratic cone for safety
        int[] d1 = new int[dims.Length];
        dims.CopyTo(d1, 0);

        // Same shape copy and last-index argument as InRotatedQCone(int[]), but under the plain
        // quadratic cone key.
        return new QConeDomain(QConeKey.InQCone, d1, dims.Length - 1);
      }

      /// <summary>
      /// Construct an m-dimensional ND cone domains over n domains
      /// </summary>
      /// <param name="m">Dimension of each ND cone</param>
      /// <param name="n">Number of cones</param>
      /// <returns>The cone domain thus initialized</returns>
      public static QConeDomain InQCone(int m, int n)
      {
        int[] d = new int[] { m, n };

        return new QConeDomain(QConeKey.InQCone, d, 1);
      }

      /// <summary>
      /// Construct a one dimensional ND cone domain
      /// </summary>
      /// <param name="n">Dimension of cone</param>
      /// <returns>The cone domain thus initialized</returns>
      public static QConeDomain InQCone(int n)
      {
        int[] d = new int[] { n };

        return new QConeDomain(QConeKey.InQCone, d, 0);
      }

      /// <summary>
      /// Construct an umbounded ND domain
      /// </summary>
      /// <returns>The ND domain thus constructed</returns>
      public static QConeDomain InQCone()
      {
        return new QConeDomain(QConeKey.InQCone, null, 0);
      }

      /// <summary>
      /// Construct a linear symmetric PSD domain
      /// </summary>
      /// <param name="n">Dimension of each cone</param>
      /// <param name="m">Number of cones</param>
      /// <returns>Domain thus constructed</returns>
      public static LinPSDDomain IsLinPSD(int n, int m)
      {
        // n*(n+1)/2 is the number of entries on and below the diagonal of an n x n symmetric
        // matrix, so n 3 gives 6. The cone count m comes last in the set.
        return new LinPSDDomain(new NDSet(n * (n + 1) / 2, m));
      }

      /// <summary>
      /// Construct a linear symmetric PSD domain
      /// </summary>
      /// <param name="n">Dimension of each cone</param>
      /// <returns>Domain thus constructed</returns>
      public static LinPSDDomain IsLinPSD(int n)
      {
        // Same triangular count with no cone count; n 4 gives 10.
        return new LinPSDDomain(new IntSet(n * (n + 1) / 2));
      }

      /// <summary>
      /// Construct an umbounded linear symmetric PSD domain
      /// </summary>
      /// <returns>Domain thus constructed</returns>
      public static LinPSDDomain IsLinPSD()
      {
        return new LinPSDDomain();
      }

      /// <summary>
      /// Construct a domain of triangular symmetric PSD matrices
      /// </summary>
      /// <param name="n">Dimension of each cone</param>
      /// <param name="m">Number of cones</param>
      /// <returns>Domain thus constructed</returns>
      public static PSDDomain IsTrilPSD(int n, int m)
      {
        // The cone count m comes first here, as NDSet(m, n, n), which reverses both the argument
        // order and the layout of IsLinPSD(n, m).
        return new PSDDomain(PSDKey.IsTrilPSD, new NDSet(m, n, n));
      }

      /// <summary>
      /// Construct a single triangular symmetric PSD domain
      /// </summary>
      /// <param name="n">Dimension of the cone</param>
      /// <returns>Domain thus constructed</returns>
      public static PSDDomain IsTrilPSD(int n)
      {
        return new PSDDomain(PSDKey.IsTrilPSD, new NDSet(n, n));
      }

      /// <summary>
      /// Construct an unbounded domain of triangular symmetric PSD matrices
      /// </summary>
      /// <returns>Domain thus constructed</returns>
      public static PSDDomain IsTrilPSD()
      {
        return new PSDDomain(PSDKey.IsTrilPSD);
      }

      /// <summary>
      /// Construct a domain of symmetric PSD matrices
      /// </summary>
      /// <param name="n">Dimension of each cone</param>
      /// <param name="m">Number of cones</param>
      /// <returns>Domain thus constructed</returns>
      public static PSDDomain InPSDCone(int n, int m)
      {
        // Same layout as IsTrilPSD(n, m) under the symmetric key: m first, then the n x n matrix
        // shape.
        return new PSDDomain(PSDKey.IsSymPSD, new NDSet(m, n, n));
      }

      /// <summary>
      /// Construct a single symmetric PSD domain
      /// </summary>
      /// <param name="n">Dimension of the cone</param>
      /// <returns>Domain thus constructed</returns>
      public static PSDDomain InPSDCone(int n)
      {
        return new PSDDomain(PSDKey.IsSymPSD, new NDSet(n, n));
      }

      /// <summary>
      /// Construct an unbounded domain of symmetric PSD matrices
      /// </summary>
      /// <returns>Domain thus constructed</returns>
      public static PSDDomain InPSDCone()
      {
        return new PSDDomain(PSDKey.IsSymPSD);
      }

      /// <summary>
      /// Make a domain where all elements are bound by a scalar lower and upper bound.
      /// </summary>
      /// <returns>A range domain with a constant lower and upper bound</returns>
      public static RangeDomain Binary() { return Domain.InRange(0.0, 1.0).Integral(); }

      /// <summary>
      /// Make a domain where all elements are bound by a scalar lower and upper bound.
      /// </summary>
      /// <param name="dims">The shape of the domain</param>
      /// <returns>A range domain with a constant lower and upper bound</returns>
      public static RangeDomain Binary(int[] dims)
      {
        // The length comes from Dimsize(dims), so the dims check in InRange always passes here; a
        // zero dimension gives empty bounds.
        double[] lb = new double[Dimsize(dims)];
        for (int i = 0; i < lb.Length; i++)
          lb[i] = 0.0;


        double[] ub = new double[Dimsize(dims)];
        for (int i = 0; i < ub.Length; i++)
          ub[i] = 1.0;

        int[] shape = dims;
        RangeDomain return_value = Domain.InRange(lb, ub, shape);

        // Integral is applied only after the range is built, so the 0 and 1 bounds go through the
        // same checks as any other range.
        return return_value.Integral();
      }

      /// <summary>
      /// Make a domain where all elements are bound by a scalar lower and upper bound.
      /// </summary>
      /// <param name="m">The first dimension of the domain</param>
      /// <param name="n">The second dimension of the domain</param>
      /// <returns>A range domain with a constant lower and upper bound</returns>
      public static RangeDomain Binary(int m , int n)
      {
        // n * m is an int product; the shape below is {m, n}, which means m rows in row-major
        // order.
        double[] lb = new double[n * m];
        for (int i = 0; i < lb.Length; i++)
          lb[i] = 0.0;


        double[] ub = new double[n * m];
        for (int i = 0; i < ub.Length; i++)
          ub[i] = 1.0;

        int[] dims = new int[] { m , n };
        RangeDomain return_value = Domain.InRange(lb, ub, dims);

        return return_value.Integral();
      }

      /// <summary>
      /// Make a domain where all elements are bound by a scalar lower and upper bound.
      /// </summary>
      /// <param name="n">The dimension of the domain</param>
      /// <returns>A range domain with a constant lower and upper bound</returns>
      public static RangeDomain Binary(int n)
      {
        double[] lb = new double[n];
        for (int i = 0; i < lb.Length; i++)
          lb[i] = 0.0;


        double[] ub = new double[n];
        for (int i = 0; i < ub.Length; i++)
          ub[i] = 1.0;

        int[] shape = new int[] { n };
        RangeDomain return_value = Domain.InRange(lb, ub, shape);

        return return_value.Integral();
      }

      /// <summary>
      /// Make a rectangular domain with given lower and upper bounds for a matrix.
      /// </summary>
      /// <param name="lbm">Lower bounds as a Matrix object</param>
      /// <param name="ubm">Upper bounds as a Matrix object</param>
      /// <returns>A range domain with the given lower and upper bounds</returns>
      public static RangeDomain InRange(Matrix lbm, Matrix ubm)
      {
        // The shape comes from lbm alone, and InRange compares only element counts. A 2x3 lower
        // bound with a 3x2 upper bound therefore passes and takes lbm's shape.
        return Domain.InRange(lbm.GetDataAsArray(), ubm.GetDataAsArray(), new int[] { lbm.Dimi, lbm.Dimj });
      }

      /// <summary>
      /// Make a rectangular domain with given lower and upper bounds for a matrix.
      /// </summary>
      /// <param name="lbm">Lower bounds as a Matrix object</param>
      /// <param name="ub">Constant upper bound as a double</param>
      /// <returns>A range domain with the given lower and upper bounds</returns>
      public static RangeDomain InRange(Matrix lbm, double ub)
      {
        double[] lower = lbm.GetDataAsArray();


        // The constant bound is repeated Dimi*Dimj times so that both arrays match lbm's element
        // count.
        double[] upper = new double[lbm.Dimi * lbm.Dimj];
        for (int i = 0; i < upper.Length; i++)
          upper[i] = ub;

        int[] shape = new int[] { lbm.Dimi , lbm.Dimj };
        RangeDomain return_value = Domain.InRange(lower, upper, shape);

        return return_value;
      }

      /// <summary>
      /// Make a rectangular domain with given lower and upper bounds for a matrix.
      /// </summary>
      /// <param name="lb">Constant lower bound as a double</param>
      /// <param name="ubm">Upper bounds as a Matrix object</param>
      /// <returns>A range domain with the given lower and upper bounds</returns>
      public static RangeDomain InRange(double lb, Matrix ubm)
      {
        // The constant bound is repeated Dimi*Dimj times so that both arrays match ubm's element
        // count.
        double[] lower = new double[ubm.Dimi * ubm.Dimj];
        for (int i = 0; i < lower.Length; i++)
          lower[i] = lb;


        double[] upper = ubm.GetDataAsArray();

        int[] shape = new int[] { ubm.Dimi , ubm.Dimj };
        RangeDomain return_value = Domain.InRange(lower, upper, shape);

        return return_value;
      }

      /// <summary>
      /// Make a range (rectangular) domain with a given lower and upper bound.
      /// </summary>
      /// <param name="lba">Lower bound as an array</param>
      /// <param name="uba">Upper bound as an array</param>
      /// <returns>A range domain with the given lower and upper bounds</returns>
      public static RangeDomain InRange(double[] lba , double[] uba)
      {
        // The shape is one-dimensional with lba's length. A uba of another length throws
        // LengthError before any bound is compared.
        return Domain.InRange(lba, uba, new int[] { lba.Length });
      }

      /// <summary>
      /// Make a range (rectangular) domain with a given lower and upper bound.
      /// </summary>
      /// <param name="lba">Lower bound as an array</param>
      /// <param name="ub">Constant upper bound as a double</param>
      /// <returns>A range domain with the given lower and upper bounds</returns>
      public static RangeDomain InRange(double[] lba, double ub)
      {
        double[] lower = lba;


        double[] upper = new double[lba.Length];
        for (int i = 0; i < upper.Length; i++)
          upper[i] = ub;

        // upper is built from lba.Length, so the length and dims checks in InRange always pass,
        // and only lba[i] > ub can throw.
        int[] shape = new int[] { lba.Length };
        RangeDomain return_value = Domain.InRange(lower, upper, shape);

        return return_value;
      }

      /// <summary>
      /// Make a range domain with a given lower and upper bound.
      /// </summary>
      /// <param name="lb">Constant lower bound as a double</param>
      /// <param name="uba">Upper bound as an array</param>
      /// <returns>A range domain with the given lower and upper bounds</returns>
      public static RangeDomain InRange(double lb, double[] uba)
      {
        double[] lower = new double[uba.Length];
        for (int i = 0; i < lower.Length; i++)
          lower[i] = lb;


        double[] upper = uba;

        int[] shape = new int[] { uba.Length };
        RangeDomain return_value = Domain.InRange(lower, upper, shape);

        return return_value;
      }

      /// <summary>
      /// Construct a range domain with a constant lower and upper bound.
      /// </summary>
      /// <param name="lb">The shared lower bound as a double</param>
      /// <param name="ub">The shared upper bound as a double</param>
      /// <returns>A range domain with constant lower and upper bounds</returns>
      public static RangeDomain InRange(double lb, double ub)
      {
        // Length-1 bounds with a null shape skip the dims check; lb greater than ub throws
        // DomainError.
        double[] lower = new double[] { lb };

        double[] upper = new double[] { ub };
        RangeDomain return_value = Domain.InRange(lower, upper, null);

        return return_value;
      }

      /// <summary>
      /// Make a linear domain of the form a1 <= expr
      /// </summary>
      /// <param name="mx">The constant value for a1</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain GreaterThan(Matrix mx)
      {
        return MkLinearDomain(RelationKey.GreaterThan, mx);
      }

      /// <summary>
      /// Make a linear domain of the form a1 <= expr
      /// </summary>
      /// <param name="a1">The constant value for a1</param>
      /// <param name="dims">Dimensions of expression</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain GreaterThan(double[] a1, int[] dims)
      {
        return MkLinearDomain(RelationKey.GreaterThan, a1, dims);
      }

      /// <summary>
      /// Make a linear domain of the form a2 <= expr
      /// </summary>
      /// <param name="a2">The constant value for a2</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain GreaterThan(double[,] a2)
      {
        // The array is flattened row-major and its shape is taken from GetLength, so a 2x3 array
        // gives six values and shape {2,3}.
        return MkLinearDomain(RelationKey.GreaterThan, a2);
      }

      /// <summary>
      /// Make a linear domain of the form a1 <= expr
      /// </summary>
      /// <param name="a1">The constant value for a1</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain GreaterThan(double[] a1)
      {
        // The shape is {a1.Length}, and a1 is copied before use.
        return MkLinearDomain(RelationKey.GreaterThan, a1);
      }

      /// <summary>
      /// Make a linear domain of the form b <= expr
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <param name="dims">The domains dimensions</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain GreaterThan(double b, int[] dims)
      {
        return MkLinearDomain(RelationKey.GreaterThan, b, dims);
      }

      /// <summary>
      /// Make a linear domain of the form b <= expr
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <param name="m">Number of rows</param>
      /// <param name="n">Number of columns</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain GreaterThan(double b, int m, int n)
      {
        // Fills m*n copies of b under shape {m, n}.
        return MkLinearDomain(RelationKey.GreaterThan, b, new int[] { m, n });
      }

      /// <summary>
      /// Make a linear domain of the form b <= expr
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <param name="n">Size of the domain</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain GreaterThan(double b, int n)
      {
        return MkLinearDomain(RelationKey.GreaterThan, b, new int[] { n });
      }

      /// <summary>
      /// Make a linear domain of the form b <= expr
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain GreaterThan(double b)
      {
        return MkLinearDomain(RelationKey.GreaterThan, b);
      }

      /// <summary>
      /// Make a linear domain of the form expr <= a1 
      /// </summary>
      /// <param name="mx">The constant value for a1</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain LessThan(Matrix mx)
      {
        return MkLinearDomain(RelationKey.LessThan, mx);
      }

      /// <summary>
      /// Make a linear domain of the form expr <= a1 
      /// </summary>
      /// <param name="a1">The constant value for a1</param>
      /// <param name="dims">Dimensions of domain</param>
      /// <returns>The LinearDomain constructed thus</returns>
      public static LinearDomain LessThan(double[] a1, int[] dims)
      {
        return MkLinearDomain(RelationKey.LessThan, a1, dims);
      }

      /// <summary>
      /// Make a linear domain of the form expr <= a2
      /// </summary>
      /// <param name="a2">The constant value for a2</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain LessThan(double[,] a2)
      {
        return MkLinearDomain(RelationKey.LessThan, a2);
      }

      /// <summary>
      /// Make a linear domain of the form expr <= a1 
      /// </summary>
      /// <param name="a1">The constant value for a1</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain LessThan(double[] a1)
      {
        return MkLinearDomain(RelationKey.LessThan, a1);
      }

      /// <summary>
      /// Make a linear domain of the form expr <= b
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <param name="dims">Domain dimensions</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain LessThan(double b, int[] dims)
      {
        return MkLinearDomain(RelationKey.LessThan, b, dims);
      }

      /// <summary>
      /// Make a linear domain of the form expr <= b
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <param name="m">Number of rows</param>
      /// <param name="n">Number of columns</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain LessThan(double b, int m, int n)
      {
        return MkLinearDomain(RelationKey.LessThan, b, new int[] { m, n });
      }

      /// <summary>
      /// Make a linear domain of the form expr <= b
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <param name="n">Size of the domain</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain LessThan(double b, int n)
      {
        return MkLinearDomain(RelationKey.LessThan, b, new int[] { n });
      }

      /// <summary>
      /// Make a linear domain of the form expr <= b
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain LessThan(double b)
      {
        return MkLinearDomain(RelationKey.LessThan, b);
      }

      /// <summary>
      /// Make a linear domain of the form expr = a1 
      /// </summary>
      /// <param name="mx">The constant value for a1</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain EqualsTo(Matrix mx)
      {
        return MkLinearDomain(RelationKey.EqualsTo, mx);
      }

      /// <summary>
      /// Make a linear domain of the form expr = a1 
      /// </summary>
      /// <param name="a1">The constant value for a1</param>
      /// <param name="dims">Dimensions of domain</param>
      /// <returns>The LinearDomain constructed thus</returns>
      public static LinearDomain EqualsTo(double[] a1, int[] dims)
      {
        return MkLinearDomain(RelationKey.EqualsTo, a1, dims);
      }

      /// <summary>
      /// Make a linear domain of the form expr = a2
      /// </summary>
      /// <param name="a2">The constant value for a2</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain EqualsTo(double[,] a2)
      {
        return MkLinearDomain(RelationKey.EqualsTo, a2);
      }

      /// <summary>
      /// Make a linear domain of the form expr = a1
      /// </summary>
      /// <param name="a1">The constant value for a1</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain EqualsTo(double[] a1)
      {
        return MkLinearDomain(RelationKey.EqualsTo, a1);
      }

      /// <summary>
      /// Make a linear domain of the form expr = b
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <param name="dims">Domains dimensions</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain EqualsTo(double b, int[] dims)
      {
        return MkLinearDomain(RelationKey.EqualsTo, b, dims);
      }

      /// <summary>
      /// Make a linear domain of the form expr = b
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <param name="m">Number of rows</param>
      /// <param name="n">Number of columns</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain EqualsTo(double b, int m, int n)
      {
        return MkLinearDomain(RelationKey.EqualsTo, b, new int[] { m, n });
      }

      /// <summary>
      /// Make a linear domain of the form expr = b
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <param name="n">Size of the domain</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain EqualsTo(double b, int n)
      {
        return MkLinearDomain(RelationKey.EqualsTo, b, new int[] { n });
      }

      /// <summary>
      /// Make a linear domain of the form expr = b
      /// </summary>
      /// <param name="b">The constant value for b</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain EqualsTo(double b)
      {
        return MkLinearDomain(RelationKey.EqualsTo, b);
      }


      /// <summary>
      /// Make a linear unbounded domain of given dimemsions.  Note that the primary use of this 
      /// is to define a domain that can contain any elements.
      /// </summary>
      /// <param name="dims">Dimensions of the domain</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain Unbounded(int[] dims)
      {
        // Make a copy of the dimensions for our own safety
        int[] d = new int[dims.Length];
        dims.CopyTo(d, 0);

        // Values and index arrays are null; a free domain carries only its shape.
        return new LinearDomain(RelationKey.IsFree, null, null, d);
      }

      /// <summary>
      /// Make a rectangular unbounded domain
      /// </summary>
      /// <param name="m">First dimension of resulting domain</param>
      /// <param name="n">Second dimension of resulting domain</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain Unbounded(int m, int n)
      {
        return new LinearDomain(RelationKey.IsFree, null, null, new int[] { m, n });
      }

      /// <summary>
      /// Make a linear unbounded domain of given dimemsions.  Note that the primary use of this 
      /// is to define a domain that can contain any elements.
      /// </summary>
      /// <param name="n">Dimensions of the domain</param>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain Unbounded(int n)
      {
        return new LinearDomain(RelationKey.IsFree, null, null, new int[] { n });
      }

      /// <summary>
      /// Make a linear an unbounded domain.
      /// </summary>
      /// <returns>A LinearDomain constructed thus</returns>
      public static LinearDomain Unbounded()
      {
        // Values, index array and shape are all null.
        return new LinearDomain(RelationKey.IsFree, null, null, null);
      }

      #endregion
    }
  }
} // evnerel.fusion
