/*
 * Reads and writes the status codes and value arrays of one solution (chosen by whichsol) held by
 * a Task, through native calls made with the handle from Native. Each method locks the Task, runs
 * its native calls inside that lock, and hands every returned rescode to handle_res. Whole-array
 * methods first ask the task how long the array must be: the constraint count from getnumcon, the
 * variable count from getnumvar, or the length of one bar variable j. Slice methods instead take
 * last - first as the required length and query nothing. An ArrayLengthException is thrown before
 * the main call when the caller's array is shorter than required; longer arrays pass.
 */
using System;

namespace evnerel
{
  public partial class Task: IDisposable
  {
    /// <summary>
    /// Reports the solution status of whichsol through the out parameter; no array is involved, so
    /// only the one native call and its result check take place.
    /// </summary>
    public void getsolsta(soltype whichsol, out solsta solsta)
    {
      // Holding the Task's monitor keeps this call from interleaving with any other method here on
      // the same instance, since every one of them locks this object.
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;
        // The status comes straight from the native call; solsta is assigned whatever that call
        // writes, before handle_res examines the result code.
        r = MSK_XX_getsolsta(task,whichsol,out solsta);
        handle_res(r);

      }

    }
    /// <summary>
    /// Returning form of the problem status query: it fills a local through the same native call as
    /// the out overload below and returns it after handle_res has seen the result code.
    /// </summary>
    public prosta getprosta(soltype whichsol)
    {
      prosta prosta;
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;
        r = MSK_XX_getprosta(task,whichsol,out prosta);
        handle_res(r);

      }

      // The return happens outside the lock; the value has already been copied into the local, so
      // no further native access is needed.
      return prosta;
    }
    /// <summary>
    /// Out-parameter form of getprosta, doing the same single native call as the returning
    /// overload; callers can use either.
    /// </summary>
    public void getprosta(soltype whichsol,out prosta prosta)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;
        r = MSK_XX_getprosta(task,whichsol,out prosta);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads the constraint status keys of whichsol into skc. Unlike the value getters below, a
    /// null skc is not rejected here: the length check is skipped and null goes on to the native
    /// call.
    /// </summary>
    public void getskc(soltype whichsol,stakey[] skc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* skc.len(num = numcon) */
        int num = 0;
        int _skc_len  = 0;

        // The count query and length check only run when an array was given, so a null skc costs
        // no getnumcon call.
        if(skc != null)
        {
          rescode res;
          // The required length is the task's current number of constraints, read under the same
          // lock as the copy that follows, so another locked call on this Task cannot change it in
          // between.
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _skc_len = (num);

          // Only a shorter array is rejected. With 4 constraints, a 3-element skc throws here,
          // while a 4- or 10-element array passes and keeps any entries beyond index 3 untouched
          // by this check.
          if ( _skc_len > skc.Length )
            throw new evnerel.ArrayLengthException("getskc", "skc");
        }
        // skc is passed as the buffer the native side fills; its result code still goes through
        // handle_res even when the array was null.
        r = MSK_XX_getskc(task,whichsol,skc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Variable-side counterpart of getskc: the required length of skx is the variable count from
    /// getnumvar, and a null skx likewise skips the check and is passed on.
    /// </summary>
    public void getskx(soltype whichsol,stakey[] skx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* skx.len(num = numvar) */
        int num = 0;
        int _skx_len  = 0;

        // Same null-tolerant shape as getskc; only a non-null skx triggers the getnumvar query.
        if(skx != null)
        {
          rescode res;
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _skx_len = (num);

          if ( _skx_len > skx.Length )
            throw new evnerel.ArrayLengthException("getskx", "skx");
        }
        r = MSK_XX_getskx(task,whichsol,skx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads the constraint activity values of whichsol into xc, whose required length is the
    /// constraint count. A null xc is refused with NullArrayException before any native call is
    /// made.
    /// </summary>
    public void getxc(soltype whichsol,double[] xc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* xc.len(num = numcon) */
        int num = 0;
        int _xc_len  = 0;

        if(xc == null)
          throw new evnerel.NullArrayException("Array argument \"xc\" may not be null");
        if ( xc == null )
          throw new evnerel.ArrayLengthException("getxc", "xc");
        if(xc != null)
        {
          rescode res;
          // The count is fetched only after the null test, so a rejected call never touches the
          // task.
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _xc_len = (num);

          // With 6 constraints, xc must hold at least 6 doubles; xc.Length 5 throws, 6 or more
          // proceeds to the copy.
          if ( _xc_len > xc.Length )
            throw new evnerel.ArrayLengthException("getxc", "xc");
        }
        r = MSK_XX_getxc(task,whichsol,xc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads the variable values of whichsol into xx. Same pattern as getxc, but sized by the
    /// variable count from getnumvar instead of the constraint count.
    /// </summary>
    public void getxx(soltype whichsol,double[] xx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* xx.len(num = numvar) */
        int num = 0;
        int _xx_len  = 0;

        if(xx == null)
          throw new evnerel.NullArrayException("Array argument \"xx\" may not be null");
        if ( xx == null )
          throw new evnerel.ArrayLengthException("getxx", "xx");
        if(xx != null)
        {
          rescode res;
          // numvar, not numcon, decides the length here; passing an array sized for constraints
          // fails whenever the task has more variables than constraints.
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _xx_len = (num);

          if ( _xx_len > xx.Length )
            throw new evnerel.ArrayLengthException("getxx", "xx");
        }
        r = MSK_XX_getxx(task,whichsol,xx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads the constraint-side y values of whichsol; null is refused, and the array must be at
    /// least numcon long.
    /// </summary>
    public void gety(soltype whichsol,double[] y)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* y.len(num = numcon) */
        int num = 0;
        int _y_len  = 0;

        if(y == null)
          throw new evnerel.NullArrayException("Array argument \"y\" may not be null");
        if ( y == null )
          throw new evnerel.ArrayLengthException("gety", "y");
        if(y != null)
        {
          rescode res;
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _y_len = (num);

          if ( _y_len > y.Length )
            throw new evnerel.ArrayLengthException("gety", "y");
        }
        r = MSK_XX_gety(task,whichsol,y);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads slc for whichsol, one entry per constraint; null is refused and the length is checked
    /// against getnumcon before the copy.
    /// </summary>
    public void getslc(soltype whichsol,double[] slc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* slc.len(num = numcon) */
        int num = 0;
        int _slc_len  = 0;

        if(slc == null)
          throw new evnerel.NullArrayException("Array argument \"slc\" may not be null");
        if ( slc == null )
          throw new evnerel.ArrayLengthException("getslc", "slc");
        if(slc != null)
        {
          rescode res;
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _slc_len = (num);

          if ( _slc_len > slc.Length )
            throw new evnerel.ArrayLengthException("getslc", "slc");
        }
        r = MSK_XX_getslc(task,whichsol,slc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads suc for whichsol, sized like slc by the constraint count, with the same null refusal
    /// and minimum-length check.
    /// </summary>
    public void getsuc(soltype whichsol,double[] suc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* suc.len(num = numcon) */
        int num = 0;
        int _suc_len  = 0;

        if(suc == null)
          throw new evnerel.NullArrayException("Array argument \"suc\" may not be null");
        if ( suc == null )
          throw new evnerel.ArrayLengthException("getsuc", "suc");
        if(suc != null)
        {
          rescode res;
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _suc_len = (num);

          if ( _suc_len > suc.Length )
            throw new evnerel.ArrayLengthException("getsuc", "suc");
        }
        r = MSK_XX_getsuc(task,whichsol,suc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads slx for whichsol, one entry per variable; the minimum length comes from getnumvar.
    /// </summary>
    public void getslx(soltype whichsol,double[] slx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* slx.len(num = numvar) */
        int num = 0;
        int _slx_len  = 0;

        if(slx == null)
          throw new evnerel.NullArrayException("Array argument \"slx\" may not be null");
        if ( slx == null )
          throw new evnerel.ArrayLengthException("getslx", "slx");
        if(slx != null)
        {
          rescode res;
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _slx_len = (num);

          if ( _slx_len > slx.Length )
            throw new evnerel.ArrayLengthException("getslx", "slx");
        }
        r = MSK_XX_getslx(task,whichsol,slx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads sux for whichsol, sized by the variable count; null or short arrays stop the call
    /// before the native read.
    /// </summary>
    public void getsux(soltype whichsol,double[] sux)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* sux.len(num = numvar) */
        int num = 0;
        int _sux_len  = 0;

        if(sux == null)
          throw new evnerel.NullArrayException("Array argument \"sux\" may not be null");
        if ( sux == null )
          throw new evnerel.ArrayLengthException("getsux", "sux");
        if(sux != null)
        {
          rescode res;
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _sux_len = (num);

          if ( _sux_len > sux.Length )
            throw new evnerel.ArrayLengthException("getsux", "sux");
        }
        r = MSK_XX_getsux(task,whichsol,sux);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads snx for whichsol, sized by the variable count, following the same null, count and
    /// length steps as getslx and getsux.
    /// </summary>
    public void getsnx(soltype whichsol,double[] snx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* snx.len(num = numvar) */
        int num = 0;
        int _snx_len  = 0;

        if(snx == null)
          throw new evnerel.NullArrayException("Array argument \"snx\" may not be null");
        if ( snx == null )
          throw new evnerel.ArrayLengthException("getsnx", "snx");
        if(snx != null)
        {
          rescode res;
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _snx_len = (num);

          if ( _snx_len > snx.Length )
            throw new evnerel.ArrayLengthException("getsnx", "snx");
        }
        r = MSK_XX_getsnx(task,whichsol,snx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads constraint status keys for the index range first to last into skc. The required length
    /// is last - first, so no count query is made and the range itself is left to the native call
    /// and handle_res.
    /// </summary>
    public void getskcslice(soltype whichsol,int first,int last,stakey[] skc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* skc.len(num = last-first) */
        int _skc_len  = 0;

        // As with getskc, a null skc skips the length check and is passed through unchanged.
        if(skc != null)
        {
          // Example: first 2 and last 5 give a required length of 3, so skc must have at least 3
          // entries. If last is less than first the difference is negative and passes the check
          // below.
          _skc_len = (last - first);

          // Only the span is checked here, not whether first and last lie within the task's
          // constraint count.
          if ( _skc_len > skc.Length )
            throw new evnerel.ArrayLengthException("getskcslice", "skc");
        }
        // first and last are forwarded as given; the native side receives the same bounds used for
        // the length test above.
        r = MSK_XX_getskcslice(task,whichsol,first,last,skc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Variable-side slice of status keys: skx must hold at least last - first entries when
    /// non-null, and null skips the check.
    /// </summary>
    public void getskxslice(soltype whichsol,int first,int last,stakey[] skx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* skx.len(num = last-first) */
        int _skx_len  = 0;

        if(skx != null)
        {
          _skx_len = (last - first);

          if ( _skx_len > skx.Length )
            throw new evnerel.ArrayLengthException("getskxslice", "skx");
        }
        r = MSK_XX_getskxslice(task,whichsol,first,last,skx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads constraint activity values for first to last into xc; unlike getxc, a null xc is not
    /// refused here and only a non-null array is length-checked.
    /// </summary>
    public void getxcslice(soltype whichsol,int first,int last,double[] xc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* xc.len(num = last-first) */
        int _xc_len  = 0;

        if(xc != null)
        {
          _xc_len = (last - first);

          if ( _xc_len > xc.Length )
            throw new evnerel.ArrayLengthException("getxcslice", "xc");
        }
        r = MSK_XX_getxcslice(task,whichsol,first,last,xc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads variable values for the slice first to last into xx; needs at least last - first
    /// entries when non-null. With first 0 and last 10, xx.Length 9 throws.
    /// </summary>
    public void getxxslice(soltype whichsol,int first,int last,double[] xx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* xx.len(num = last-first) */
        int _xx_len  = 0;

        if(xx != null)
        {
          _xx_len = (last - first);

          if ( _xx_len > xx.Length )
            throw new evnerel.ArrayLengthException("getxxslice", "xx");
        }
        r = MSK_XX_getxxslice(task,whichsol,first,last,xx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Slice read of y over constraints first to last; the check uses last - first, and a null y
    /// reaches the native call.
    /// </summary>
    public void getyslice(soltype whichsol,int first,int last,double[] y)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* y.len(num = last-first) */
        int _y_len  = 0;

        if(y != null)
        {
          _y_len = (last - first);

          if ( _y_len > y.Length )
            throw new evnerel.ArrayLengthException("getyslice", "y");
        }
        r = MSK_XX_getyslice(task,whichsol,first,last,y);
        handle_res(r);

      }

    }
    /// <summary>
    /// Slice read of slc; the required length is last - first, with no constraint count lookup.
    /// </summary>
    public void getslcslice(soltype whichsol,int first,int last,double[] slc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* slc.len(num = last-first) */
        int _slc_len  = 0;

        if(slc != null)
        {
          _slc_len = (last - first);

          if ( _slc_len > slc.Length )
            throw new evnerel.ArrayLengthException("getslcslice", "slc");
        }
        r = MSK_XX_getslcslice(task,whichsol,first,last,slc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Slice read of suc over first to last, checked only when suc is non-null.
    /// </summary>
    public void getsucslice(soltype whichsol,int first,int last,double[] suc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* suc.len(num = last-first) */
        int _suc_len  = 0;

        if(suc != null)
        {
          _suc_len = (last - first);

          if ( _suc_len > suc.Length )
            throw new evnerel.ArrayLengthException("getsucslice", "suc");
        }
        r = MSK_XX_getsucslice(task,whichsol,first,last,suc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Slice read of slx over variables first to last, needing at least last - first entries.
    /// </summary>
    public void getslxslice(soltype whichsol,int first,int last,double[] slx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* slx.len(num = last-first) */
        int _slx_len  = 0;

        if(slx != null)
        {
          _slx_len = (last - first);

          if ( _slx_len > slx.Length )
            throw new evnerel.ArrayLengthException("getslxslice", "slx");
        }
        r = MSK_XX_getslxslice(task,whichsol,first,last,slx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Slice read of sux over first to last, with the same span-only length rule.
    /// </summary>
    public void getsuxslice(soltype whichsol,int first,int last,double[] sux)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* sux.len(num = last-first) */
        int _sux_len  = 0;

        if(sux != null)
        {
          _sux_len = (last - first);

          if ( _sux_len > sux.Length )
            throw new evnerel.ArrayLengthException("getsuxslice", "sux");
        }
        r = MSK_XX_getsuxslice(task,whichsol,first,last,sux);
        handle_res(r);

      }

    }
    /// <summary>
    /// Slice read of snx; like the other slice getters it checks only last - first against
    /// snx.Length.
    /// </summary>
    public void getsnxslice(soltype whichsol,int first,int last,double[] snx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* snx.len(num = last-first) */
        int _snx_len  = 0;

        if(snx != null)
        {
          _snx_len = (last - first);

          if ( _snx_len > snx.Length )
            throw new evnerel.ArrayLengthException("getsnxslice", "snx");
        }
        r = MSK_XX_getsnxslice(task,whichsol,first,last,snx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Reads the values of bar variable j for whichsol into barxj. The required length is that
    /// variable's own length from getlenbarvarj, so it differs per j.
    /// </summary>
    public void getbarxj(soltype whichsol,int j,double[] barxj)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* barxj.len(num = getlenbarvarj(j)) */
        // Lengths are held as long because getlenbarvarj reports a long; the comparison with
        // barxj.Length promotes the int length to long.
        long num = 0;
        long _barxj_len  = 0;

        if(barxj == null)
          throw new evnerel.NullArrayException("Array argument \"barxj\" may not be null");
        if ( barxj == null )
          throw new evnerel.ArrayLengthException("getbarxj", "barxj");
        if(barxj != null)
        {
          rescode res;
          // j is passed unchecked to the length query; an invalid j gets its result code from that
          // call through handle_res before any copy.
          res = MSK_XX_getlenbarvarj(task,j,out num);
          handle_res(res);
          _barxj_len = (num);

          if ( _barxj_len > barxj.Length )
            throw new evnerel.ArrayLengthException("getbarxj", "barxj");
        }
        // The copy uses the same j whose length was just checked, so barxj is sized for exactly
        // that bar variable.
        r = MSK_XX_getbarxj(task,whichsol,j,barxj);
        handle_res(r);

      }

    }
    /// <summary>
    /// Same as getbarxj for barsj: length from getlenbarvarj(j), null refused, shorter arrays
    /// rejected before the native read.
    /// </summary>
    public void getbarsj(soltype whichsol,int j,double[] barsj)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* barsj.len(num = getlenbarvarj(j)) */
        long num = 0;
        long _barsj_len  = 0;

        if(barsj == null)
          throw new evnerel.NullArrayException("Array argument \"barsj\" may not be null");
        if ( barsj == null )
          throw new evnerel.ArrayLengthException("getbarsj", "barsj");
        if(barsj != null)
        {
          rescode res;
          res = MSK_XX_getlenbarvarj(task,j,out num);
          handle_res(res);
          _barsj_len = (num);

          if ( _barsj_len > barsj.Length )
            throw new evnerel.ArrayLengthException("getbarsj", "barsj");
        }
        r = MSK_XX_getbarsj(task,whichsol,j,barsj);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes constraint status keys for whichsol from skc. Unlike getskc, a null skc is refused,
    /// and the array must cover every constraint reported by getnumcon.
    /// </summary>
    public void putskc(soltype whichsol,stakey[] skc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* skc.len(num = numcon) */
        int num = 0;
        int _skc_len  = 0;

        // Null is rejected before the count query, so a refused call does no native work.
        if(skc == null)
          throw new evnerel.NullArrayException("Array argument \"skc\" may not be null");
        if ( skc == null )
          throw new evnerel.ArrayLengthException("putskc", "skc");
        if(skc != null)
        {
          rescode res;
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _skc_len = (num);

          // Extra entries past numcon pass the check; with 3 constraints, a 5-element skc is
          // accepted and handed whole to the native call.
          if ( _skc_len > skc.Length )
            throw new evnerel.ArrayLengthException("putskc", "skc");
        }
        r = MSK_XX_putskc(task,whichsol,skc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes variable status keys from skx; null is refused and at least numvar entries are
    /// required.
    /// </summary>
    public void putskx(soltype whichsol,stakey[] skx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* skx.len(num = numvar) */
        int num = 0;
        int _skx_len  = 0;

        if(skx == null)
          throw new evnerel.NullArrayException("Array argument \"skx\" may not be null");
        if ( skx == null )
          throw new evnerel.ArrayLengthException("putskx", "skx");
        if(skx != null)
        {
          rescode res;
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _skx_len = (num);

          if ( _skx_len > skx.Length )
            throw new evnerel.ArrayLengthException("putskx", "skx");
        }
        r = MSK_XX_putskx(task,whichsol,skx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes constraint activity values from xc, requiring a non-null array of at least numcon
    /// doubles.
    /// </summary>
    public void putxc(soltype whichsol,double[] xc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* xc.len(num = numcon) */
        int num = 0;
        int _xc_len  = 0;

        if(xc == null)
          throw new evnerel.NullArrayException("Array argument \"xc\" may not be null");
        if ( xc == null )
          throw new evnerel.ArrayLengthException("putxc", "xc");
        if(xc != null)
        {
          rescode res;
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _xc_len = (num);

          if ( _xc_len > xc.Length )
            throw new evnerel.ArrayLengthException("putxc", "xc");
        }
        r = MSK_XX_putxc(task,whichsol,xc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes variable values from xx, requiring at least numvar entries; the count is read under
    /// the lock just before the write.
    /// </summary>
    public void putxx(soltype whichsol,double[] xx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* xx.len(num = numvar) */
        int num = 0;
        int _xx_len  = 0;

        if(xx == null)
          throw new evnerel.NullArrayException("Array argument \"xx\" may not be null");
        if ( xx == null )
          throw new evnerel.ArrayLengthException("putxx", "xx");
        if(xx != null)
        {
          rescode res;
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _xx_len = (num);

          if ( _xx_len > xx.Length )
            throw new evnerel.ArrayLengthException("putxx", "xx");
        }
        r = MSK_XX_putxx(task,whichsol,xx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes y for whichsol, sized by the constraint count.
    /// </summary>
    public void puty(soltype whichsol,double[] y)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* y.len(num = numcon) */
        int num = 0;
        int _y_len  = 0;

        if(y == null)
          throw new evnerel.NullArrayException("Array argument \"y\" may not be null");
        if ( y == null )
          throw new evnerel.ArrayLengthException("puty", "y");
        if(y != null)
        {
          rescode res;
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _y_len = (num);

          if ( _y_len > y.Length )
            throw new evnerel.ArrayLengthException("puty", "y");
        }
        r = MSK_XX_puty(task,whichsol,y);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes slc, one value per constraint, after the null and length checks.
    /// </summary>
    public void putslc(soltype whichsol,double[] slc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* slc.len(num = numcon) */
        int num = 0;
        int _slc_len  = 0;

        if(slc == null)
          throw new evnerel.NullArrayException("Array argument \"slc\" may not be null");
        if ( slc == null )
          throw new evnerel.ArrayLengthException("putslc", "slc");
        if(slc != null)
        {
          rescode res;
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _slc_len = (num);

          if ( _slc_len > slc.Length )
            throw new evnerel.ArrayLengthException("putslc", "slc");
        }
        r = MSK_XX_putslc(task,whichsol,slc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes suc, checked against the constraint count like slc.
    /// </summary>
    public void putsuc(soltype whichsol,double[] suc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* suc.len(num = numcon) */
        int num = 0;
        int _suc_len  = 0;

        if(suc == null)
          throw new evnerel.NullArrayException("Array argument \"suc\" may not be null");
        if ( suc == null )
          throw new evnerel.ArrayLengthException("putsuc", "suc");
        if(suc != null)
        {
          rescode res;
          res = MSK_XX_getnumcon(task,out num);
          handle_res(res);
          _suc_len = (num);

          if ( _suc_len > suc.Length )
            throw new evnerel.ArrayLengthException("putsuc", "suc");
        }
        r = MSK_XX_putsuc(task,whichsol,suc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes slx, checked against the variable count.
    /// </summary>
    public void putslx(soltype whichsol,double[] slx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* slx.len(num = numvar) */
        int num = 0;
        int _slx_len  = 0;

        if(slx == null)
          throw new evnerel.NullArrayException("Array argument \"slx\" may not be null");
        if ( slx == null )
          throw new evnerel.ArrayLengthException("putslx", "slx");
        if(slx != null)
        {
          rescode res;
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _slx_len = (num);

          if ( _slx_len > slx.Length )
            throw new evnerel.ArrayLengthException("putslx", "slx");
        }
        r = MSK_XX_putslx(task,whichsol,slx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes sux, one value per variable.
    /// </summary>
    public void putsux(soltype whichsol,double[] sux)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* sux.len(num = numvar) */
        int num = 0;
        int _sux_len  = 0;

        if(sux == null)
          throw new evnerel.NullArrayException("Array argument \"sux\" may not be null");
        if ( sux == null )
          throw new evnerel.ArrayLengthException("putsux", "sux");
        if(sux != null)
        {
          rescode res;
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _sux_len = (num);

          if ( _sux_len > sux.Length )
            throw new evnerel.ArrayLengthException("putsux", "sux");
        }
        r = MSK_XX_putsux(task,whichsol,sux);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes the snx values for whichsol from the array passed as sux; its length is checked
    /// against the variable count, and the error messages name the argument sux.
    /// </summary>
    public void putsnx(soltype whichsol,double[] sux)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* sux.len(num = numvar) */
        int num = 0;
        int _sux_len  = 0;

        if(sux == null)
          throw new evnerel.NullArrayException("Array argument \"sux\" may not be null");
        if ( sux == null )
          throw new evnerel.ArrayLengthException("putsnx", "sux");
        if(sux != null)
        {
          rescode res;
          res = MSK_XX_getnumvar(task,out num);
          handle_res(res);
          _sux_len = (num);

          if ( _sux_len > sux.Length )
            throw new evnerel.ArrayLengthException("putsnx", "sux");
        }
        r = MSK_XX_putsnx(task,whichsol,sux);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes status keys for constraints first to last from skc; the length rule is last - first,
    /// and a null skc goes on to the native call without a check.
    /// </summary>
    public void putskcslice(soltype whichsol,int first,int last,stakey[] skc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* skc.len(num = last-first) */
        int _skc_len  = 0;

        // Unlike the other put slice methods, no null refusal comes first here.
        if(skc != null)
        {
          _skc_len = (last - first);

          if ( _skc_len > skc.Length )
            throw new evnerel.ArrayLengthException("putskcslice", "skc");
        }
        r = MSK_XX_putskcslice(task,whichsol,first,last,skc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes variable status keys for first to last; null skx is refused, then skx must hold last
    /// - first entries.
    /// </summary>
    public void putskxslice(soltype whichsol,int first,int last,stakey[] skx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* skx.len(num = last-first) */
        int _skx_len  = 0;

        if(skx == null)
          throw new evnerel.NullArrayException("Array argument \"skx\" may not be null");
        if ( skx == null )
          throw new evnerel.ArrayLengthException("putskxslice", "skx");
        if(skx != null)
        {
          _skx_len = (last - first);

          if ( _skx_len > skx.Length )
            throw new evnerel.ArrayLengthException("putskxslice", "skx");
        }
        r = MSK_XX_putskxslice(task,whichsol,first,last,skx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes activity values for constraints first to last from xc; null is refused and at least
    /// last - first entries are needed.
    /// </summary>
    public void putxcslice(soltype whichsol,int first,int last,double[] xc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* xc.len(num = last-first) */
        int _xc_len  = 0;

        if(xc == null)
          throw new evnerel.NullArrayException("Array argument \"xc\" may not be null");
        if ( xc == null )
          throw new evnerel.ArrayLengthException("putxcslice", "xc");
        if(xc != null)
        {
          _xc_len = (last - first);

          if ( _xc_len > xc.Length )
            throw new evnerel.ArrayLengthException("putxcslice", "xc");
        }
        r = MSK_XX_putxcslice(task,whichsol,first,last,xc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes variable values for first to last from xx. Example: first 4 and last 7 require 3
    /// entries, so a 2-element xx throws.
    /// </summary>
    public void putxxslice(soltype whichsol,int first,int last,double[] xx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* xx.len(num = last-first) */
        int _xx_len  = 0;

        if(xx == null)
          throw new evnerel.NullArrayException("Array argument \"xx\" may not be null");
        if ( xx == null )
          throw new evnerel.ArrayLengthException("putxxslice", "xx");
        if(xx != null)
        {
          _xx_len = (last - first);

          if ( _xx_len > xx.Length )
            throw new evnerel.ArrayLengthException("putxxslice", "xx");
        }
        r = MSK_XX_putxxslice(task,whichsol,first,last,xx);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes y over constraints first to last, with null refusal and the span-based length check.
    /// </summary>
    public void putyslice(soltype whichsol,int first,int last,double[] y)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* y.len(num = last-first) */
        int _y_len  = 0;

        if(y == null)
          throw new evnerel.NullArrayException("Array argument \"y\" may not be null");
        if ( y == null )
          throw new evnerel.ArrayLengthException("putyslice", "y");
        if(y != null)
        {
          _y_len = (last - first);

          if ( _y_len > y.Length )
            throw new evnerel.ArrayLengthException("putyslice", "y");
        }
        r = MSK_XX_putyslice(task,whichsol,first,last,y);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes slc over first to last; null is refused before the length check.
    /// </summary>
    public void putslcslice(soltype whichsol,int first,int last,double[] slc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* slc.len(num = last-first) */
        int _slc_len  = 0;

        if(slc == null)
          throw new evnerel.NullArrayException("Array argument \"slc\" may not be null");
        if ( slc == null )
          throw new evnerel.ArrayLengthException("putslcslice", "slc");
        if(slc != null)
        {
          _slc_len = (last - first);

          if ( _slc_len > slc.Length )
            throw new evnerel.ArrayLengthException("putslcslice", "slc");
        }
        r = MSK_XX_putslcslice(task,whichsol,first,last,slc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes suc over first to last with the same checks as putslcslice.
    /// </summary>
    public void putsucslice(soltype whichsol,int first,int last,double[] suc)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* suc.len(num = last-first) */
        int _suc_len  = 0;

        if(suc == null)
          throw new evnerel.NullArrayException("Array argument \"suc\" may not be null");
        if ( suc == null )
          throw new evnerel.ArrayLengthException("putsucslice", "suc");
        if(suc != null)
        {
          _suc_len = (last - first);

          if ( _suc_len > suc.Length )
            throw new evnerel.ArrayLengthException("putsucslice", "suc");
        }
        r = MSK_XX_putsucslice(task,whichsol,first,last,suc);
        handle_res(r);

      }

    }
    /// <summary>
    /// Writes slx over variables first to last; null is refused, then slx must hold at least last -
    /// first values.
    /// </summary>
    public void putslxslice(soltype whichsol,int first,int last,double[] slx)
    {
      lock(this)
      {
        rescode    r   = rescode.ok;
        IntPtr     task    = Native;      /* slx.len(num = last-first) */
        int _slx_len  = 0;

        if(slx == null)
          throw new evnerel.NullArrayException("Array argument \"slx\" may not be null");
        if ( slx == null )
          throw new evnerel.ArrayLengthException("putslxslice", "slx");
        if(slx != null)
        {
          // A reversed range gives a negative length that no array fails, so bounds checking falls
          // to the native call and handle_res.
          _slx_len = (last - first);

          if ( _slx_len > slx.Length )
            throw new evnerel.ArrayLengthException("putslxslice", "slx");
        }
        r = MSK_XX_putslxslice(task,whichsol,first,last,slx);
        handle_res(r);

      }

    }
  }
}
