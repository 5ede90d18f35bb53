using System;
using System.Text;

using System.Runtime.InteropServices;

namespace evnerel
{
  /// <summary>
  /// Represents a Task instance.
  /// </summary>
  public partial class Task : IDisposable {
    /// <summary>
    ///  Sets the \(x^u\) vector for a sequence of
    /// variables.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="first">
    /// First element in `sux` to be set.
    /// </param>
    /// <param name="last">
    /// Last element plus 1 in `sux` to be set.
    /// </param>
    /// <param name="sux">
    /// Input array of solution values.
    /// </param>
    public void putsuxslice(evnerel.soltype whichsol,int first,int last,double[] sux)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // A null sux is rejected before any length arithmetic.
        if (sux == null)
          throw new evnerel.NullArrayException("Array argument \"" + "sux" + "\" may not be null");
        int sux_tmp = 0;

        int sux_copylen = 0;

        {
          // The required length is last minus first, because last is one past the final index.
          // Example: first 2 and last 7 need sux.Length of at least 5; a longer array is accepted.
          int sux_tmp_i = last - first;
          sux_tmp = sux_tmp_i;
          sux_copylen = sux_tmp;
          if (sux_copylen > sux.Length)
          {
            throw new evnerel.ArrayLengthException("putsuxslice","sux");
          }
        }
          
        // The lock covers the length check and the native call, so no other locked member of this
        // Task runs between them.
        res = MSK_XX_putsuxslice(task_,whichsol,(int)first,(int)last,sux);

        handle_res(res);
      }
    } //putsuxslice

    /// <summary>
    ///  Sets the \({\bar s}^x\) vector for a sequence of variables.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="first">
    /// First element in `snx` to be set.
    /// </param>
    /// <param name="last">
    /// Last element plus 1 in `snx` to be set.
    /// </param>
    /// <param name="snx">
    /// Input array of solution values.
    /// </param>
    public void putsnxslice(evnerel.soltype whichsol,int first,int last,double[] snx)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        if (snx == null)
          throw new evnerel.NullArrayException("Array argument \"" + "snx" + "\" may not be null");
        int snx_tmp = 0;

        int snx_copylen = 0;

        {
          // Same rule as putsuxslice: snx needs at least last - first elements, for example 10 for
          // first 0 and last 10.
          int snx_tmp_i = last - first;
          snx_tmp = snx_tmp_i;
          snx_copylen = snx_tmp;
          if (snx_copylen > snx.Length)
          {
            throw new evnerel.ArrayLengthException("putsnxslice","snx");
          }
        }
          
        res = MSK_XX_putsnxslice(task_,whichsol,(int)first,(int)last,snx);

        handle_res(res);
      }
    } //putsnxslice

    /// <summary>
    ///  Sets the \(\barx\) vector for one symmetric
    /// matrix variable.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="j">
    /// Index of the semidefinite variable.
    /// </param>
    /// <param name="barxj">
    /// Input array used to initialize new solution value. barxj should have length of at least \((d(d+1))/2\), where `d` is the dimension of the semidefinite variable.
    /// </param>
    public void putbarxj(evnerel.soltype whichsol,int j,double[] barxj)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        if (barxj == null)
          throw new evnerel.NullArrayException("Array argument \"" + "barxj" + "\" may not be null");
        long barxj_tmp = 0;

        long barxj_copylen = 0;

        {
          {
            rescode e_0 = rescode.ok;int t_0 = (int)(j);
            // The required length is asked of the native task for variable j rather than computed
            // here. By the formula in the summary, a dimension of 4 gives 4*5/2 = 10 elements.
            e_0 = MSK_XX_getlenbarvarj(task_,t_0,out barxj_tmp);
            handle_res(e_0);
          }
          barxj_copylen = barxj_tmp;
          // A longer barxj is accepted; only a shorter one throws.
          if (barxj_copylen > barxj.Length)
          {
            throw new evnerel.ArrayLengthException("putbarxj","barxj");
          }
        }
          
        res = MSK_XX_putbarxj(task_,whichsol,(int)j,barxj);

        handle_res(res);
      }
    } //putbarxj

    /// <summary>
    ///  Sets the \({\bar s}\) vector for one symmetric
    /// matrix variable.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="j">
    /// Index of the semidefinite variable.
    /// </param>
    /// <param name="barsj">
    /// Input array used to initialize new solution value. barsj should have length of at least \((d(d+1))/2\), where `d` is the dimension of the semidefinite variable.
    /// </param>
    public void putbarsj(evnerel.soltype whichsol,int j,double[] barsj)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        if (barsj == null)
          throw new evnerel.NullArrayException("Array argument \"" + "barsj" + "\" may not be null");
        long barsj_tmp = 0;

        long barsj_copylen = 0;

        {
          {
            rescode e_0 = rescode.ok;int t_0 = (int)(j);
            // Same length query as putbarxj. barsj must hold at least the length reported for j.
            e_0 = MSK_XX_getlenbarvarj(task_,t_0,out barsj_tmp);
            handle_res(e_0);
          }
          barsj_copylen = barsj_tmp;
          if (barsj_copylen > barsj.Length)
          {
            throw new evnerel.ArrayLengthException("putbarsj","barsj");
          }
        }
          
        res = MSK_XX_putbarsj(task_,whichsol,(int)j,barsj);

        handle_res(res);
      }
    } //putbarsj

    /// <summary>
    ///  Computes the violation of explicitly specified primal constraints for a given solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="sub">
    /// A list of indexes of the constraints for which violation should be computed.
    /// </param>
    /// <param name="viol">
    /// Violation of the specified primal constraints.
    /// </param>
    public void getpviolcon(evnerel.soltype whichsol,int[] sub,double[] viol)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // The count passed to the native call is sub.Length; there is no separate count parameter.
        int subsize = 0;
        if (sub != null)
        {
          bool first_call = false;

          if (sub != null)
          {
            if (!first_call)
            {
              subsize = sub.Length;
            }
            else if (subsize != sub.Length)
            {
              throw new evnerel.ArrayLengthException("getpviolcon","sub");
            }
          }
        }
        // A null sub leaves subsize at 0 above, but it is rejected here before viol is examined. A
        // null sub is therefore reported ahead of a null viol.
        if (sub == null)
          throw new evnerel.NullArrayException("Array argument \"" + "sub" + "\" may not be null");

        if (viol == null)
          throw new evnerel.NullArrayException("Array argument \"" + "viol" + "\" may not be null");
        int viol_tmp = 0;

        int viol_copylen = 0;

        {
          // viol must hold one value per entry of sub. Example: sub {0, 4, 9} needs viol.Length of
          // 3 or more, and an empty sub accepts an empty viol.
          int viol_tmp_i = subsize;
          viol_tmp = viol_tmp_i;
          viol_copylen = viol_tmp;
          if (viol_copylen > viol.Length)
          {
            throw new evnerel.ArrayLengthException("getpviolcon","viol");
          }
        }
          
        res = MSK_XX_getpviolcon(task_,whichsol,(int)subsize,sub,viol);

        handle_res(res);
      }
    } //getpviolcon

    /// <summary>
    ///  Computes the violations of primal variables bounds for a given solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="sub">
    /// A list of indexes of variables for which violation should be computed.
    /// </param>
    /// <param name="viol">
    /// Violations of the bounds specified by the primal variables.
    /// </param>
    public void getpviolvar(evnerel.soltype whichsol,int[] sub,double[] viol)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // Same rules as getpviolcon: sub sets the count, and viol needs at least sub.Length
        // elements.
        int subsize = 0;
        if (sub != null)
        {
          bool first_call = false;

          if (sub != null)
          {
            if (!first_call)
            {
              subsize = sub.Length;
            }
            else if (subsize != sub.Length)
            {
              throw new evnerel.ArrayLengthException("getpviolvar","sub");
            }
          }
        }
        if (sub == null)
          throw new evnerel.NullArrayException("Array argument \"" + "sub" + "\" may not be null");

        if (viol == null)
          throw new evnerel.NullArrayException("Array argument \"" + "viol" + "\" may not be null");
        int viol_tmp = 0;

        int viol_copylen = 0;

        {
          int viol_tmp_i = subsize;
          viol_tmp = viol_tmp_i;
          viol_copylen = viol_tmp;
          if (viol_copylen > viol.Length)
          {
            throw new evnerel.ArrayLengthException("getpviolvar","viol");
          }
        }
          
        res = MSK_XX_getpviolvar(task_,whichsol,(int)subsize,sub,viol);

        handle_res(res);
      }
    } //getpviolvar

    /// <summary>
    ///  Computes the violation of primal bounds on semidefinite variables for a given solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="sub">
    /// A list of indexes of semidefinite variables for which violation should be computed.
    /// </param>
    /// <param name="viol">
    /// Violations of the bounds specified by the primal semidefinite variables.
    /// </param>
    public void getpviolbarvar(evnerel.soltype whichsol,int[] sub,double[] viol)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // The count is sub.Length here too, and viol must be at least that long.
        int subsize = 0;
        if (sub != null)
        {
          bool first_call = false;

          if (sub != null)
          {
            if (!first_call)
            {
              subsize = sub.Length;
            }
            else if (subsize != sub.Length)
            {
              throw new evnerel.ArrayLengthException("getpviolbarvar","sub");
            }
          }
        }
        if (sub == null)
          throw new evnerel.NullArrayException("Array argument \"" + "sub" + "\" may not be null");

        if (viol == null)
          throw new evnerel.NullArrayException("Array argument \"" + "viol" + "\" may not be null");
        int viol_tmp = 0;

        int viol_copylen = 0;

        {
          int viol_tmp_i = subsize;
          viol_tmp = viol_tmp_i;
          viol_copylen = viol_tmp;
          if (viol_copylen > viol.Length)
          {
            throw new evnerel.ArrayLengthException("getpviolbarvar","viol");
          }
        }
          
        res = MSK_XX_getpviolbarvar(task_,whichsol,(int)subsize,sub,viol);

        handle_res(res);
      }
    } //getpviolbarvar

    /// <summary>
    ///  Computes the violations of the conic constraints for a given solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="sub">
    /// A list of indexes of conic constraints for which violation should be computed.
    /// </param>
    /// <param name="viol">
    /// Violations of the selected conic constraints.
    /// </param>
    public void getpviolcones(evnerel.soltype whichsol,int[] sub,double[] viol)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // The count comes from sub.Length; viol needs at least as many elements as sub has.
        int subsize = 0;
        if (sub != null)
        {
          bool first_call = false;

          if (sub != null)
          {
            if (!first_call)
            {
              subsize = sub.Length;
            }
            else if (subsize != sub.Length)
            {
              throw new evnerel.ArrayLengthException("getpviolcones","sub");
            }
          }
        }
        if (sub == null)
          throw new evnerel.NullArrayException("Array argument \"" + "sub" + "\" may not be null");

        if (viol == null)
          throw new evnerel.NullArrayException("Array argument \"" + "viol" + "\" may not be null");
        int viol_tmp = 0;

        int viol_copylen = 0;

        {
          int viol_tmp_i = subsize;
          viol_tmp = viol_tmp_i;
          viol_copylen = viol_tmp;
          if (viol_copylen > viol.Length)
          {
            throw new evnerel.ArrayLengthException("getpviolcones","viol");
          }
        }
          
        res = MSK_XX_getpviolcones(task_,whichsol,(int)subsize,sub,viol);

        handle_res(res);
      }
    } //getpviolcones

    /// <summary>
    ///  Computes the violation of explicitly specified dual constraints for a given solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="sub">
    /// A list of indexes of the dual constraints for which violation should be computed.
    /// </param>
    /// <param name="viol">
    /// Dual constraint violations.
    /// </param>
    public void getdviolcon(evnerel.soltype whichsol,int[] sub,double[] viol)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // As in the primal forms, sub.Length is the count passed on, and viol must be at least
        // that long.
        int subsize = 0;
        if (sub != null)
        {
          bool first_call = false;

          if (sub != null)
          {
            if (!first_call)
            {
              subsize = sub.Length;
            }
            else if (subsize != sub.Length)
            {
              throw new evnerel.ArrayLengthException("getdviolcon","sub");
            }
          }
        }
        if (sub == null)
          throw new evnerel.NullArrayException("Array argument \"" + "sub" + "\" may not be null");

        if (viol == null)
          throw new evnerel.NullArrayException("Array argument \"" + "viol" + "\" may not be null");
        int viol_tmp = 0;

        int viol_copylen = 0;

        {
          int viol_tmp_i = subsize;
          viol_tmp = viol_tmp_i;
          viol_copylen = viol_tmp;
          if (viol_copylen > viol.Length)
          {
            throw new evnerel.ArrayLengthException("getdviolcon","viol");
          }
        }
          
        res = MSK_XX_getdviolcon(task_,whichsol,(int)subsize,sub,viol);

        handle_res(res);
      }
    } //getdviolcon

    /// <summary>
    ///  Computes the violations of dual variable bounds for a given solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="sub">
    /// A list of indexes of dual variables for which the violation should be computed.
    /// </param>
    /// <param name="viol">
    /// Dual variable bound violations.
    /// </param>
    public void getdviolvar(evnerel.soltype whichsol,int[] sub,double[] viol)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // sub.Length is the count; viol needs at least that many slots.
        int subsize = 0;
        if (sub != null)
        {
          bool first_call = false;

          if (sub != null)
          {
            if (!first_call)
            {
              subsize = sub.Length;
            }
            else if (subsize != sub.Length)
            {
              throw new evnerel.ArrayLengthException("getdviolvar","sub");
            }
          }
        }
        if (sub == null)
          throw new evnerel.NullArrayException("Array argument \"" + "sub" + "\" may not be null");

        if (viol == null)
          throw new evnerel.NullArrayException("Array argument \"" + "viol" + "\" may not be null");
        int viol_tmp = 0;

        int viol_copylen = 0;

        {
          int viol_tmp_i = subsize;
          viol_tmp = viol_tmp_i;
          viol_copylen = viol_tmp;
          if (viol_copylen > viol.Length)
          {
            throw new evnerel.ArrayLengthException("getdviolvar","viol");
          }
        }
          
        res = MSK_XX_getdviolvar(task_,whichsol,(int)subsize,sub,viol);

        handle_res(res);
      }
    } //getdviolvar

    /// <summary>
    ///  Computes the violation of dual bounds on semidefinite variables for a given solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="sub">
    /// A list of indexes of semidefinite dual variables for which violation should be computed.
    /// </param>
    /// <param name="viol">
    /// Dual bound violations for dual semidefinite variables.
    /// </param>
    public void getdviolbarvar(evnerel.soltype whichsol,int[] sub,double[] viol)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // The count is sub.Length, and viol must hold at least that many values.
        int subsize = 0;
        if (sub != null)
        {
          bool first_call = false;

          if (sub != null)
          {
            if (!first_call)
            {
              subsize = sub.Length;
            }
            else if (subsize != sub.Length)
            {
              throw new evnerel.ArrayLengthException("getdviolbarvar","sub");
            }
          }
        }
        if (sub == null)
          throw new evnerel.NullArrayException("Array argument \"" + "sub" + "\" may not be null");

        if (viol == null)
          throw new evnerel.NullArrayException("Array argument \"" + "viol" + "\" may not be null");
        int viol_tmp = 0;

        int viol_copylen = 0;

        {
          int viol_tmp_i = subsize;
          viol_tmp = viol_tmp_i;
          viol_copylen = viol_tmp;
          if (viol_copylen > viol.Length)
          {
            throw new evnerel.ArrayLengthException("getdviolbarvar","viol");
          }
        }
          
        res = MSK_XX_getdviolbarvar(task_,whichsol,(int)subsize,sub,viol);

        handle_res(res);
      }
    } //getdviolbarvar

    /// <summary>
    ///  Computes the violations of the dual conic constraints for a given solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="sub">
    /// A list of indexes of dual conic constraints for which the violation should be computed.
    /// </param>
    /// <param name="viol">
    /// Dual conic violations.
    /// </param>
    public void getdviolcones(evnerel.soltype whichsol,int[] sub,double[] viol)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // The count is sub.Length, and viol must hold at least that many values.
        int subsize = 0;
        if (sub != null)
        {
          bool first_call = false;

          if (sub != null)
          {
            if (!first_call)
            {
              subsize = sub.Length;
            }
            else if (subsize != sub.Length)
            {
              throw new evnerel.ArrayLengthException("getdviolcones","sub");
            }
          }
        }
        if (sub == null)
          throw new evnerel.NullArrayException("Array argument \"" + "sub" + "\" may not be null");

        if (viol == null)
          throw new evnerel.NullArrayException("Array argument \"" + "viol" + "\" may not be null");
        int viol_tmp = 0;

        int viol_copylen = 0;

        {
          int viol_tmp_i = subsize;
          viol_tmp = viol_tmp_i;
          viol_copylen = viol_tmp;
          if (viol_copylen > viol.Length)
          {
            throw new evnerel.ArrayLengthException("getdviolcones","viol");
          }
        }
          
        res = MSK_XX_getdviolcones(task_,whichsol,(int)subsize,sub,viol);

        handle_res(res);
      }
    } //getdviolcones

    /// <summary>
    ///  Obtains information about the solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="pobj">
    /// The primal objective value corresponding to the solution.
    /// </param>
    /// <param name="pviolcon">
    /// Maximal primal bound violation for `xc`.
    /// </param>
    /// <param name="pviolvar">
    /// Maximal primal bound violation for `xx`.
    /// </param>
    /// <param name="pviolbarvar">
    /// Maximal primal bound violation for `barx`.
    /// </param>
    /// <param name="pviolcone">
    /// Maximal primal violation for primal conic constraints.
    /// </param>
    /// <param name="pviolitg">
    /// Maximal violation for the integer constraints.
    /// </param>
    /// <param name="dobj">
    /// The dual objective value corresponding to the solution.
    /// </param>
    /// <param name="dviolcon">
    /// Maximal dual bound violation for `y`.
    /// </param>
    /// <param name="dviolvar">
    /// Maximal dual bound violation for `xx`.
    /// </param>
    /// <param name="dviolbarvar">
    /// Maximal dual bound violation for `barx`.
    /// </param>
    /// <param name="dviolcone">
    /// Maximal dual violation for dual conic constraints.
    /// </param>
    public void getsolutioninfo(evnerel.soltype whichsol,out double pobj,out double pviolcon,out double pviolvar,out double pviolbarvar,out double pviolcone,out double pviolitg,out double dobj,out double dviolcon,out double dviolvar,out double dviolbarvar,out double dviolcone)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // All eleven values come from one native call made under the lock, so no other locked
        // member of this Task runs between them.
        res = MSK_XX_getsolutioninfo(task_,whichsol,out pobj,out pviolcon,out pviolvar,out pviolbarvar,out pviolcone,out pviolitg,out dobj,out dviolcon,out dviolvar,out dviolbarvar,out dviolcone);

        handle_res(res);
      }
    } //getsolutioninfo

    /// <summary>
    ///  Compute norms of the dual solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="nrmy">
    /// The norm of the y vector.
    /// </param>
    /// <param name="nrmslc">
    /// The norm of the slc vector.
    /// </param>
    /// <param name="nrmsuc">
    /// The norm of the suc vector.
    /// </param>
    /// <param name="nrmslx">
    /// The norm of the slx vector.
    /// </param>
    /// <param name="nrmsux">
    /// The norm of the sux vector.
    /// </param>
    /// <param name="nrmsnx">
    /// The norm of the snx vector.
    /// </param>
    /// <param name="nrmbars">
    /// The norm of the `bars` vector.
    /// </param>
    public void getdualsolutionnorms(evnerel.soltype whichsol,out double nrmy,out double nrmslc,out double nrmsuc,out double nrmslx,out double nrmsux,out double nrmsnx,out double nrmbars)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // All seven norms come from a single native call under the lock.
        res = MSK_XX_getdualsolutionnorms(task_,whichsol,out nrmy,out nrmslc,out nrmsuc,out nrmslx,out nrmsux,out nrmsnx,out nrmbars);

        handle_res(res);
      }
    } //getdualsolutionnorms

    /// <summary>
    ///  Compute norms of the primal solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    public void getprimalsolutionnorms(evnerel.soltype whichsol,out double nrmxc,out double nrmxx,out double nrmbarx)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        res = MSK_XX_getprimalsolutionnorms(task_,whichsol,out nrmxc,out nrmxx,out nrmbarx);

        handle_res(res);
      }
    } //getprimalsolutionnorms

    /// <summary>
    ///  Obtains a subset of the solution values of a solution.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="solitem">
    /// Which part of the solution is required.
    /// </param>
    /// <param name="first">
    /// Index of the first solution value required.
    /// </param>
    /// <param name="last">
    /// Index of the last solution value plus one.
    /// </param>
    /// <param name="values">
    /// The values.
    /// </param>
    public void getsolutionslice(evnerel.soltype whichsol,evnerel.solitem solitem,int first,int last,double[] values)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // A null values array skips the length check and is handed to the native call as it is.
        // Otherwise it needs at least last - first elements, for example 3 for first 5 and last 8.
        if (values != null)
        {
          int values_tmp_i = last - first;
          int values_tmp = values_tmp_i;
          int values_copylen = values_tmp;
          if (values_copylen > values.Length)
          {
            throw new evnerel.ArrayLengthException("getsolutionslice","values");
          }
        }
        res = MSK_XX_getsolutionslice(task_,whichsol,solitem,(int)first,(int)last,values);

        handle_res(res);
      }
    } //getsolutionslice

    /// <summary>
    ///  Obtains the reduced costs for a sequence of variables.
    /// </summary>
    /// <param name="whichsol">Selects a solution (`intpnt`, `bas`, `itg`).</param>
    /// <param name="first">
    /// First reduced cost to be obtained.
    /// </param>
    /// <param name="last">
    /// Last reduced cost plus 1 to be obtained.
    /// </param>
    /// <param name="redcosts">
    /// The required reduced costs. Must have length at least `last-first`
    /// </param>
    public void getreducedcosts(evnerel.soltype whichsol,int first,int last,double[] redcosts)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // Same rule as getsolutionslice: a null redcosts skips the check, and otherwise it needs
        // at least last - first elements.
        if (redcosts != null)
        {
          int redcosts_tmp_i = last - first;
          int redcosts_tmp = redcosts_tmp_i;
          int redcosts_copylen = redcosts_tmp;
          if (redcosts_copylen > redcosts.Length)
          {
            throw new evnerel.ArrayLengthException("getreducedcosts","redcosts");
          }
        }
        res = MSK_XX_getreducedcosts(task_,whichsol,(int)first,(int)last,redcosts);

        handle_res(res);
      }
    } //getreducedcosts

    /// <summary>
    ///  Obtains a string type parameter.
    /// </summary>
    /// <param name="param">
    /// Which parameter.
    /// </param>
    /// <param name="len">
    /// The length of the string, not including a terminating zero character.
    /// </param>
    /// <returns>
    /// The parameter value.
    /// </returns>
    
    public string getstrparam(evnerel.sparam param,out int len)
    {
      string res__tmp;
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        int parvalue_len_2;
        {
          rescode e_0 = rescode.ok;
          sparam t_0 = (sparam)(param);
          // The length is read first so the buffer can be sized. It does not count the terminating
          // zero.
          e_0 = MSK_XX_getstrparamlen(task_,t_0,out parvalue_len_2);
          handle_res(e_0);
        }byte[] parvalue_ = null;
        // One extra byte for the terminating zero. Example: a reported length of 10 gives an
        // 11-byte buffer, and 11 is the capacity passed on.
        int parvalue_len = 1 + parvalue_len_2;
        int parvalue_alloc = parvalue_len;
        parvalue_ = new byte[parvalue_alloc];
        // Both native calls run under one lock, so no other locked member of this Task can change
        // the parameter between the length query and the read.
        res = MSK_XX_getstrparam(task_,param,parvalue_alloc,out len,parvalue_);

        handle_res(res);
        res__tmp = Utils.UTF8_to_String(parvalue_);
      }
      return (res__tmp);
    } //getstrparam

    /// <summary>
    ///  Obtains a string type parameter.
    /// </summary>
    /// <param name="param">
    /// Which parameter.
    /// </param>
    /// <param name="len">
    /// The length of the string, not including a terminating zero character.
    /// </param>
    /// <param name="parvalue">
    /// Receives the parameter value.
    /// </param>
    
    public void getstrparam(evnerel.sparam param,out int len,[MarshalAs(UnmanagedType.LPStr)] StringBuilder parvalue)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        int parvalue_len_2;
        {
          rescode e_0 = rescode.ok;
          sparam t_0 = (sparam)(param);
          e_0 = MSK_XX_getstrparamlen(task_,t_0,out parvalue_len_2);
          handle_res(e_0);
        }byte[] parvalue_ = null;
        // Same sizing as the returning overload: the reported length plus one byte.
        int parvalue_len = 1 + parvalue_len_2;
        int parvalue_alloc = parvalue_len;
        parvalue_ = new byte[parvalue_alloc];
        res = MSK_XX_getstrparam(task_,param,parvalue_alloc,out len,parvalue_);

        handle_res(res);
        // The builder's previous contents are discarded, so parvalue holds only the value read
        // here.
        parvalue.Length = 0;
        parvalue.Append(Utils.UTF8_to_String(parvalue_));
      }
    } //getstrparam

    /// <summary>
    ///  Obtains the length of a string parameter.
    /// </summary>
    /// <param name="param">
    /// Which parameter.
    /// </param>
    /// <returns>
    /// Returns the length of the parameter value.
    /// </returns>
    
    public int getstrparamlen(evnerel.sparam param)
    {
      int len__tmp;
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // The result does not count the terminating zero, so a buffer needs one more byte than
        // this.
        res = MSK_XX_getstrparamlen(task_,param,out len__tmp);
        handle_res(res);
      }
      return (len__tmp);
    } //getstrparamlen

    /// <summary>
    ///  Obtains the length of a string parameter.
    /// </summary>
    /// <param name="param">
    /// Which parameter.
    /// </param>
    /// <param name="len">
    /// Returns the length of the parameter value.
    /// </param>
    
    public void getstrparamlen(evnerel.sparam param,out int len)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        res = MSK_XX_getstrparamlen(task_,param,out len);
        handle_res(res);
      }
    } //getstrparamlen

    /// <summary>
    ///  Obtains the length the current task name.
    /// </summary>
    /// <returns>
    /// Returns the length of the task name.
    /// </returns>
    
    
    public int gettasknamelen()
    {
      int len__tmp;
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        res = MSK_XX_gettasknamelen(task_,out len__tmp);
        handle_res(res);
      }
      return (len__tmp);
    } //gettasknamelen

    /// <summary>
    ///  Obtains the length the current task name.
    /// </summary>
    /// <param name="len">
    /// Returns the length of the task name.
    /// </param>
    
    
    public void gettasknamelen(out int len)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        res = MSK_XX_gettasknamelen(task_,out len);
        handle_res(res);
      }
    } //gettasknamelen

    /// <summary>
    ///  Obtains the name assigned to the task.
    /// </summary>
    /// <returns>
    /// The name of the task.
    /// </returns>
    
    
    
    public string gettaskname()
    {
      string taskname__tmp;
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        int taskname_len_1;
        {
          rescode e_0 = rescode.ok;
          // Sized the same way as in getstrparam: the name length plus one byte for the
          // terminating zero, for example 11 bytes for a 10-character name.
          e_0 = MSK_XX_gettasknamelen(task_,out taskname_len_1);
          handle_res(e_0);
        }int taskname_len_2 = taskname_len_1;
        byte[] taskname_ = null;
        int taskname_len = 1 + taskname_len_2;
        int taskname_alloc = taskname_len;
        taskname_ = new byte[taskname_alloc];
        // The length query and the read share the lock, so the buffer size matches the name that
        // is read.
        res = MSK_XX_gettaskname(task_,taskname_alloc,taskname_);

        handle_res(res);
        taskname__tmp = Utils.UTF8_to_String(taskname_);
      }
      return (taskname__tmp);
    } //gettaskname

    /// <summary>
    ///  Obtains the name assigned to the task.
    /// </summary>
    /// <param name="taskname">
    /// Receives the name of the task.
    /// </param>
    
    
    
    public void gettaskname([MarshalAs(UnmanagedType.LPStr)] StringBuilder taskname)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        int taskname_len_1;
        {
          rescode e_0 = rescode.ok;
          e_0 = MSK_XX_gettasknamelen(task_,out taskname_len_1);
          handle_res(e_0);
        }int taskname_len_2 = taskname_len_1;
        byte[] taskname_ = null;
        int taskname_len = 1 + taskname_len_2;
        // A null builder throws ArrayLengthException, not NullArrayException. It does so after the
        // length query but before any buffer is allocated.
        if (taskname == null)
        {
          throw new evnerel.ArrayLengthException("gettaskname","taskname");
        }
        int taskname_alloc = taskname_len;
        taskname_ = new byte[taskname_alloc];
        res = MSK_XX_gettaskname(task_,taskname_alloc,taskname_);

        handle_res(res);
        // Previous contents of taskname are cleared before the name is appended.
        taskname.Length = 0;
        taskname.Append(Utils.UTF8_to_String(taskname_));
      }
    } //gettaskname

    /// <summary>
    ///  Gets the variable type of one variable.
    /// </summary>
    /// <param name="j">
    /// Index of the variable.
    /// </param>
    /// <returns>
    /// Returns the variable type of variable `j`.
    /// </returns>
    
    
    
    public variabletype getvartype(int j)
    {
      variabletype vartype__tmp;
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        res = MSK_XX_getvartype(task_,(int)j,out vartype__tmp);
        handle_res(res);
      }
      // The cast does not change the value; vartype__tmp already has this type.
      return ((variabletype)vartype__tmp);
    } //getvartype

    /// <summary>
    ///  Gets the variable type of one variable.
    /// </summary>
    /// <param name="j">
    /// Index of the variable.
    /// </param>
    /// <param name="vartype">
    /// Returns the variable type of variable `j`.
    /// </param>
    
    
    
    public void getvartype(int j,out variabletype vartype)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        res = MSK_XX_getvartype(task_,(int)j,out vartype);
        handle_res(res);
      }
    } //getvartype

    /// <summary>
    /// Reads the types of the variables listed in subj into vartype. The count is subj.Length, so
    /// vartype needs at least that many slots.
    /// </summary>
    public void getvartypelist(int[] subj,variabletype[] vartype)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        int num = 0;
        if (subj != null)
        {
          bool first_call = false;

          if (subj != null)
          {
            if (!first_call)
            {
              num = subj.Length;
            }
            else if (num != subj.Length)
            {
              throw new evnerel.ArrayLengthException("getvartypelist","subj");
            }
          }
        }
        // subj must not be null. When it is, num stays 0 above and this check throws.
        if (subj == null)
          throw new evnerel.NullArrayException("Array argument \"" + "subj" + "\" may not be null");

        // A null vartype skips the length check and is passed to the native call unchanged.
        // Example: subj {2, 5} needs vartype.Length of 2 or more.
        if (vartype != null)
        {
          int vartype_tmp_i = num;
          int vartype_tmp = vartype_tmp_i;
          int vartype_copylen = vartype_tmp;
          if (vartype_copylen > vartype.Length)
          {
            throw new evnerel.ArrayLengthException("getvartypelist","vartype");
          }
        }
        res = MSK_XX_getvartypelist(task_,(int)num,subj,vartype);

        handle_res(res);
      }
    } //getvartypelist

    /// <summary>
    ///  Input of linear data.
    /// </summary>
    /// <param name="maxnumcon">
    /// Number of preallocated constraints in the optimization task.
    /// </param>
    /// <param name="maxnumvar">
    /// Number of preallocated variables in the optimization task.
    /// </param>
    /// <param name="c">
    /// Linear terms of the objective as a dense vector. The length is the number of variables.
    /// </param>
    /// <param name="cfix">
    /// Fixed term in the objective.
    /// </param>
    /// <param name="aptrb">
    /// Row or column start pointers.
    /// </param>
    /// <param name="aptre">
    /// Row or column end pointers.
    /// </param>
    /// <param name="asub">
    /// Coefficient subscripts.
    /// </param>
    /// <param name="aval">
    /// Coefficient values.
    /// </param>
    /// <param name="bkc">
    /// Bound keys for the constraints.
    /// </param>
    /// <param name="blc">
    /// Lower bounds for the constraints.
    /// </param>
    /// <param name="buc">
    /// Upper bounds for the constraints.
    /// </param>
    /// <param name="bkx">
    /// Bound keys for the variables.
    /// </param>
    /// <param name="blx">
    /// Lower bounds for the variables.
    /// </param>
    /// <param name="bux">
    /// Upper bounds for the variables.
    /// </param>
    public void inputdata(int maxnumcon,int maxnumvar,double[] c,double cfix,int[] aptrb,int[] aptre,int[] asub,double[] aval,boundkey[] bkc,double[] blc,double[] buc,boundkey[] bkx,double[] blx,double[] bux)
    {
      lock(this)
      {
        evnerel.rescode res;
        IntPtr task_ = this.Native;
        // numcon is not passed in. It is the length of the first non-null array among buc, blc and
        // bkc, and the other non-null ones must match it exactly.
        int numcon = 0;
        if (buc != null || blc != null || bkc != null)
        {
          bool first_call = false;

          if (buc != null)
          {
            if (!first_call)
            {
              // Setting first_call here makes every later non-null array be compared with this
              // length instead of overwriting it.
              numcon = buc.Length; first_call = true;
            }
            else if (numcon != buc.Length)
            {
              throw new evnerel.ArrayLengthException("inputdata","buc");
            }
          }
          if (blc != null)
          {
            if (!first_call)
            {
              numcon = blc.Length; first_call = true;
            }
            else if (numcon != blc.Length)
            {
              throw new evnerel.ArrayLengthException("inputdata","blc");
            }
          }
          if (bkc != null)
          {
            if (!first_call)
            {
              numcon = bkc.Length; first_call = true;
            }
            else if (numcon != bkc.Length)
            {
              throw new evnerel.ArrayLengthException("inputdata","bkc");
            }
          }
        }
        // numvar is taken the same way from c, bux, blx, bkx, aptrb and aptre, in that order.
        // Example: three constraints and four variables need buc, blc and bkc of length 3, and c,
        // bux, blx, bkx, aptrb and aptre of length 4.
        int numvar = 0;
        // c takes part in the length agreement but has no null check below. A null c is passed on
        // as it is, and numvar then comes from the other arrays.
        if (c != null || bux != null || blx != null || bkx != null || aptrb != null || aptre != null)
        {
          bool first_call = false;

          if (c != null)
          {
            if (!first_call)
            {
              numvar = c.Length; first_call = true;
            }
            else if (numvar != c.Length)
            {
              throw new evnerel.ArrayLengthException("inputdata","c");
            }
          }
          if (bux != null)
          {
            if (!first_call)
            {
              numvar = bux.Length; first_call = true;
            }
            else if (numvar != bux.Length)
            {
              throw new evnerel.ArrayLengthException("inputdata","bux");
            }
          }
          if (blx != null)
          {
            if (!first_call)
            {
              numvar = blx.Length; first_call = true;
            }
            else if (numvar != blx.Length)
            {
              throw new evnerel.ArrayLengthException("inputdata","blx");
            }
          }
          if (bkx != null)
          {
            if (!first_call)
            {
              numvar = bkx.Length; first_call = true;
            }
            else if (numvar != bkx.Length)
            {
              throw new evnerel.ArrayLengthException("inputdata","bkx");
            }
          }
          if (aptrb != null)
          {
            if (!first_call)
            {
              numvar = aptrb.Length; first_call = true;
            }
            else if (numvar != aptrb.Length)
            {
              throw new evnerel.ArrayLengthException("inputdata","aptrb");
            }
          }
          if (aptre != null)
          {
            if (!first_call)
            {
              numvar = aptre.Length; first_call = true;
            }
            else if (numvar != aptre.Length)
            {
              throw new evnerel.ArrayLengthException("inputdata","aptre");
            }
          }
        }
        // Length agreement is checked before these null checks. A mismatch among non-null arrays
        // therefore throws ArrayLengthException even when one of these arrays is null.
        if (aptrb == null)
          throw new evnerel.NullArrayException("Array argument \"" + "aptrb" + "\" may not be null");

        if (aptre == null)
          throw new evnerel.NullArrayException("Array argument \"" + "aptre" + "\" may not be null");

        // asub and aval are only checked for null; their lengths are not compared with numcon,
        // numvar or the pointer arrays here.
        if (asub == null)
          throw new evnerel.NullArrayException("Array argument \"" + "asub" + "\" may not be null");

        if (aval == null)
          throw new evnerel.NullArrayException("Array argument \"" + "aval" + "\" may not be null");

        if (bkc == null)
          throw new evnerel.NullArrayException("Array argument \"" + "bkc" + "\" may not be null");

        if (blc == null)
          throw new evnerel.NullArrayException("Array argument \"" + "blc" + "\" may not be null");

        if (buc == null)
          throw new evnerel.NullArrayException("Array argument \"" + "buc" + "\" may not be null");

        if (bkx == null)
          throw new evnerel.NullArrayException("Array argument \"" + "bkx" + "\" may not be null");

        if (blx == null)
          throw new evnerel.NullArrayException("Array argument \"" + "blx" + "\" may not be null");

        if (bux == null)
          throw new evnerel.NullArrayException("Array argument \"" + "bux" + "\" may not be null");

        // maxnumcon and maxnumvar go to the native call unchanged and are not compared with numcon
        // or numvar.
        res = MSK_XX_inputdata(task_,(int)maxnumcon,(int)maxnumvar,(int)numcon,(int)numvar,c,cfix,aptrb,aptre,asub,aval,bkc,blc,buc,bkx,blx,bux);

        handle_res(res);
      }
    } //inputdata
  } //class Task
} // namespace evnerel
