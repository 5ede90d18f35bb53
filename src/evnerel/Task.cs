/*
 * Wraps one native optimization task handle. The constructors create or clone the handle. Each
 * wrapper locks the instance, checks array arguments for null and matching lengths, calls the
 * matching native entry point and sends the result code to handle_res, which throws Warning or
 * Error with the task's last error text. Streams and callbacks reach native code through GCHandles
 * stored in fields, so the delegates and their targets stay reachable while native code may call
 * them. Dispose deletes the native task and then frees every such handle.
 */
using System;
using System.Runtime.InteropServices;

namespace evnerel
{
  public partial class Task : IDisposable
  {
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate rescode ResponseCallbackType(IntPtr handle, rescode r, IntPtr msg);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void StreamCBType(IntPtr handle, IntPtr str);
    /// <summary>
    /// The three IntPtr arguments point at native arrays of double, int and long information items;
    /// callbackfunc copies them into the buffers sized by init.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate int CallbackType(IntPtr task, IntPtr handle, callbackcode caller, IntPtr douinf, IntPtr intinf, IntPtr lintinf);

    private Progress brkCB; // the model's break callback (ProgressCB); pgsCB holds the user's Progress

    /// <summary>
    /// Creates the native task inside env's environment, passing maxnumcon and maxnumvar unchanged;
    /// a non-ok result throws.
    /// </summary>
    public Task(Env env, int maxnumcon, int maxnumvar)
    {
      init();
      rescode res = MSK_XX_maketask(env.Native, maxnumcon, maxnumvar, out native_task);
      handle_res(res);
    }

    /// <summary>
    /// Clones under other's lock, so other cannot change or be disposed mid-clone. other.handle_res
    /// is used because the last-error text lives on other's task, not on this new one. The managed
    /// stream and callback fields of the copy start empty.
    /// </summary>
    public Task(Task other)
    {
      init();
      lock(other)
      {
        rescode res = MSK_XX_clonetask(other.Native, out native_task);
        other.handle_res(res);
      }
    }

    /// <summary>
    /// Sizes the per-stream arrays and the information buffers by enum member counts, so each enum
    /// value cast to int indexes its own slot.
    /// </summary>
    private void init()
    {
      int nstrm = Enum.GetValues(typeof(streamtype)).Length;
      strmCB = new Stream[nstrm];
      strmHandle = new GCHandle[nstrm];
      dinf_data = new double[Enum.GetValues(typeof(dinfitem)).Length];
      iinf_data = new int[Enum.GetValues(typeof(iinfitem)).Length];
      liinf_data = new long[Enum.GetValues(typeof(liinfitem)).Length];
    }

    /// <summary>
    /// Deletes the native task before freeing the GCHandles, so the native side no longer holds the
    /// handle pointers once their targets may be collected. A repeat call skips everything, because
    /// the pointer is zero and each freed handle reports IsAllocated false.
    /// </summary>
    public void Dispose()
    {
      lock(this)
      {
        if (native_task != IntPtr.Zero)
          MSK_XX_deletetask(ref native_task);
        native_task = IntPtr.Zero;
        if (strmHandle != null)
          for (int i = 0; i < strmHandle.Length; ++i)
          {
            if (strmHandle[i].IsAllocated) strmHandle[i].Free();
            strmCB[i] = null;
          }
        if (strmFuncHandle.IsAllocated) strmFuncHandle.Free();
        if (callbackHandle.IsAllocated) callbackHandle.Free();
        if (callbackFuncHandle.IsAllocated) callbackFuncHandle.Free();
        brkCB = null; pgsCB = null; dataCB = null;
      }
    }

    public IntPtr Native { get { return native_task; } }

    /// <summary>
    /// The first getlasterror64 call, with a null buffer, only asks for the message length. The
    /// second fills a buffer one byte longer for the terminator; for example, a 20-byte message
    /// gets a 21-byte buffer. If either call fails, or the task is already deleted, the message
    /// stays null. Codes in the wrn response class throw Warning and all others throw Error, so a
    /// warning also aborts the wrapper call.
    /// </summary>
    internal void handle_res(rescode r)
    {
      if (r == rescode.ok) return;
      string msg = null;
      rescode lastcode;
      ulong msglen;
      if (native_task != IntPtr.Zero && MSK_XX_getlasterror64(native_task, out lastcode, 0, out msglen, null) == rescode.ok)
      {
        byte[] buf = new byte[msglen + 1];
        if (MSK_XX_getlasterror64(native_task, out lastcode, msglen + 1, out msglen, buf) == rescode.ok)
          msg = Utils.UTF8_to_String(buf);
      }
      rescodetype rc;
      if (MSK_XX_getresponseclass(r, out rc) == rescode.ok && rc == rescodetype.wrn)
        throw new Warning(r, msg);
      throw new Error(r, msg);
    }

    #region Streams and callbacks
    /// <summary>
    /// Native stream entry point: it recovers the Stream from the GCHandle made in set_Stream and
    /// forwards the UTF-8 text, converted to a string, to streamCB.
    /// </summary>
    private static unsafe void streamfunc(IntPtr handle, IntPtr str)
    {
      ((Stream)GCHandle.FromIntPtr(handle).Target).streamCB(Utils.UTF8_to_String((byte*)str));
    }

    /// <summary>
    /// A null stream unlinks this stream type. Otherwise the shared delegate is registered together
    /// with a new GCHandle to stream, and that handle is freed at once if linking fails. Each
    /// stream type keeps at most one handle; after an unlink its slot holds an unallocated default
    /// handle.
    /// </summary>
    public void set_Stream(streamtype whichstream, Stream stream)
    {
      lock(this)
      {
        IntPtr task = Native;
        int w = (int)whichstream;
        GCHandle h = default(GCHandle);
        rescode res;
        if (stream == null)
          res = (rescode)MSK_XX_unlinkfuncfromtaskstream(task, whichstream);
        else
        {
          // One delegate serves every stream type and is allocated on first use; the GCHandle
          // keeps it from being collected while native code can still call it.
          if (!strmFuncHandle.IsAllocated)
            strmFuncHandle = GCHandle.Alloc(new StreamCBType(streamfunc));
          h = GCHandle.Alloc(stream);
          res = MSK_XX_linkfunctotaskstream(task, whichstream, GCHandle.ToIntPtr(h), (StreamCBType)strmFuncHandle.Target);
          if (res != rescode.ok) h.Free();
        }
        handle_res(res);
        // The old handle is freed only after the new link or unlink has succeeded, because until
        // then native code still uses it.
        if (strmHandle[w].IsAllocated) strmHandle[w].Free();
        strmHandle[w] = h;
        strmCB[w] = stream;
      }
    }

    /// <summary>
    /// Native progress entry point. It recovers the Task from the handle given in putcallback,
    /// refreshes the three information buffers, then calls each registered callback in turn. Every
    /// callback runs even after an earlier one asked to stop. It returns 1 if any callback returned
    /// non-zero, else 0; for example, brkCB 0 and pgsCB 2 give 1.
    /// </summary>
    private static int callbackfunc(IntPtr task, IntPtr handle, callbackcode caller, IntPtr douinf, IntPtr intinf, IntPtr lintinf)
    {
      Task t = (Task)GCHandle.FromIntPtr(handle).Target;
      // Copies exactly the lengths init chose, one value per enum member.
      Marshal.Copy(douinf, t.dinf_data, 0, t.dinf_data.Length);
      Marshal.Copy(intinf, t.iinf_data, 0, t.iinf_data.Length);
      Marshal.Copy(lintinf, t.liinf_data, 0, t.liinf_data.Length);
      int r = 0;
      if (t.brkCB != null && t.brkCB.progressCB(caller) != 0) r = 1;
      if (t.pgsCB != null && t.pgsCB.progressCB(caller) != 0) r = 1;
      if (t.dataCB != null && t.dataCB.callback(caller, t.dinf_data, t.iinf_data, t.liinf_data) != 0) r = 1;
      return r;
    }

    /// <summary>
    /// Runs under the lock taken by each setter. With no callback set, it unregisters by passing a
    /// null function and a zero handle. Otherwise it registers the shared delegate with a GCHandle
    /// to this task. Both handles are made once and are kept after an unregister; only Dispose
    /// frees them.
    /// </summary>
    private void putcallback()
    {
      IntPtr task = Native;
      rescode res;
      if (brkCB == null && pgsCB == null && dataCB == null)
        res = (rescode)MSK_XX_putcallbackfunc(task, null, IntPtr.Zero);
      else
      {
        if (!callbackFuncHandle.IsAllocated)
        {
          callbackFuncHandle = GCHandle.Alloc(new CallbackType(callbackfunc));
          // Allocated together with the delegate handle, so the single IsAllocated check covers
          // both.
          callbackHandle = GCHandle.Alloc(this);
        }
        res = (rescode)MSK_XX_putcallbackfunc(task, (CallbackType)callbackFuncHandle.Target, GCHandle.ToIntPtr(callbackHandle));
      }
      handle_res(res);
    }

    /// <summary>
    /// Write-only setter for the break callback; null clears it, and once all three callbacks are
    /// null the task is unregistered.
    /// </summary>
    public Progress ProgressCB { set { lock(this) { brkCB = value; putcallback(); } } }

    public void set_Progress(Progress callback)
    {
      lock(this) { pgsCB = callback; putcallback(); }
    }

    /// <summary>
    /// A DataCallback also receives the freshly copied information buffers on each call.
    /// </summary>
    public void set_Progress(DataCallback callback)
    {
      lock(this) { dataCB = callback; putcallback(); }
    }
    #endregion

    #region Wrappers
    /// <summary>
    /// dim.Length is passed as the count, so an empty array appends nothing.
    /// </summary>
    public void appendbarvars(int[] dim)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (dim == null) throw new NullArrayException("Array argument \"dim\" may not be null");
        rescode res = MSK_XX_appendbarvars(task, dim.Length, dim);
        handle_res(res);
      }
    }

    /// <summary>
    /// submem.Length is passed as the member count; conepar is forwarded unchanged.
    /// </summary>
    public void appendcone(conetype ct, double conepar, int[] submem)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (submem == null) throw new NullArrayException("Array argument \"submem\" may not be null");
        rescode res = MSK_XX_appendcone(task, ct, conepar, submem.Length, submem);
        handle_res(res);
      }
    }

    public void appendcons(int num)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_appendcons(task, num);
        handle_res(res);
      }
    }

    /// <summary>
    /// subi, subj and valij are parallel arrays checked to the same length, and subi.Length is the
    /// entry count; for example, three entries give count 3.
    /// </summary>
    public long appendsparsesymmat(int dim, int[] subi, int[] subj, double[] valij)
    {
      long idx;
      lock(this)
      {
        IntPtr task = Native;
        if (subi == null) throw new NullArrayException("Array argument \"subi\" may not be null");
        if (subj == null) throw new NullArrayException("Array argument \"subj\" may not be null");
        if (valij == null) throw new NullArrayException("Array argument \"valij\" may not be null");
        if (subj.Length != subi.Length) throw new ArrayLengthException("appendsparsesymmat", "subj");
        if (valij.Length != subi.Length) throw new ArrayLengthException("appendsparsesymmat", "valij");
        rescode res = MSK_XX_appendsparsesymmat(task, dim, subi.Length, subi, subj, valij, out idx);
        handle_res(res);
      }
      // idx was set by the native out parameter before the lock was released; no value is returned
      // if handle_res threw.
      return idx;
    }

    public void appendvars(int num)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_appendvars(task, num);
        handle_res(res);
      }
    }

    public int getdimbarvarj(int j)
    {
      int dimbarvarj;
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getdimbarvarj(task, j, out dimbarvarj);
        handle_res(res);
      }
      return dimbarvarj;
    }

    /// <summary>
    /// Queries the native task directly, whereas dinf_data only holds the values copied during the
    /// latest callback.
    /// </summary>
    public double getdouinf(dinfitem whichdinf)
    {
      double dvalue;
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getdouinf(task, whichdinf, out dvalue);
        handle_res(res);
      }
      return dvalue;
    }

    public void getdualobj(soltype whichsol, out double dualobj)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getdualobj(task, whichsol, out dualobj);
        handle_res(res);
      }
    }

    /// <summary>
    /// Same pattern for int items; iinf_data is likewise only refreshed inside callbacks.
    /// </summary>
    public int getintinf(iinfitem whichiinf)
    {
      int ivalue;
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getintinf(task, whichiinf, out ivalue);
        handle_res(res);
      }
      return ivalue;
    }

    /// <summary>
    /// Same pattern for long items, read live rather than from liinf_data.
    /// </summary>
    public long getlintinf(liinfitem whichliinf)
    {
      long ivalue;
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getlintinf(task, whichliinf, out ivalue);
        handle_res(res);
      }
      return ivalue;
    }

    public int getnumbarvar()
    {
      int numbarvar;
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getnumbarvar(task, out numbarvar);
        handle_res(res);
      }
      return numbarvar;
    }

    public int getnumcon()
    {
      int numcon;
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getnumcon(task, out numcon);
        handle_res(res);
      }
      return numcon;
    }

    public int getnumcone()
    {
      int numcone;
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getnumcone(task, out numcone);
        handle_res(res);
      }
      return numcone;
    }

    public int getnumvar()
    {
      int numvar;
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getnumvar(task, out numvar);
        handle_res(res);
      }
      return numvar;
    }

    /// <summary>
    /// The objective value comes back through the out parameter and is set only if handle_res does
    /// not throw.
    /// </summary>
    public void getprimalobj(soltype whichsol, out double primalobj)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_getprimalobj(task, whichsol, out primalobj);
        handle_res(res);
      }
    }

    // Every array may be null (passed as NULL); a non-null array must be long enough.
    public void getsolution(soltype whichsol, out prosta prosta, out solsta solsta,
                            stakey[] skc, stakey[] skx, stakey[] skn,
                            double[] xc, double[] xx, double[] y, double[] slc, double[] suc,
                            double[] slx, double[] sux, double[] snx)
    {
      // The counts are read first so that each non-null array can be checked against them:
      // constraint arrays need numcon entries, variable arrays numvar, and skn numcone. Longer
      // arrays are accepted. Counts and solution are read under one lock, so the sizes cannot
      // change between the check and the fetch. For example, with 2 constraints y may be null or
      // any length of at least 2.
      lock(this)
      {
        IntPtr task = Native;
        int numcon, numvar, numcone;
        rescode res = MSK_XX_getnumcon(task, out numcon);
        handle_res(res);
        res = MSK_XX_getnumvar(task, out numvar);
        handle_res(res);
        res = MSK_XX_getnumcone(task, out numcone);
        handle_res(res);
        if (skc != null && skc.Length < numcon) throw new ArrayLengthException("getsolution", "skc");
        if (skx != null && skx.Length < numvar) throw new ArrayLengthException("getsolution", "skx");
        if (skn != null && skn.Length < numcone) throw new ArrayLengthException("getsolution", "skn");
        if (xc != null && xc.Length < numcon) throw new ArrayLengthException("getsolution", "xc");
        if (xx != null && xx.Length < numvar) throw new ArrayLengthException("getsolution", "xx");
        if (y != null && y.Length < numcon) throw new ArrayLengthException("getsolution", "y");
        if (slc != null && slc.Length < numcon) throw new ArrayLengthException("getsolution", "slc");
        if (suc != null && suc.Length < numcon) throw new ArrayLengthException("getsolution", "suc");
        if (slx != null && slx.Length < numvar) throw new ArrayLengthException("getsolution", "slx");
        if (sux != null && sux.Length < numvar) throw new ArrayLengthException("getsolution", "sux");
        if (snx != null && snx.Length < numvar) throw new ArrayLengthException("getsolution", "snx");
        res = MSK_XX_getsolution(task, whichsol, out prosta, out solsta, skc, skx, skn, xc, xx, y, slc, suc, slx, sux, snx);
        handle_res(res);
      }
    }

    /// <summary>
    /// Two codes are involved: a non-ok result of the call itself throws via handle_res, while
    /// trmcode, reported by the run, is returned unchecked.
    /// </summary>
    public rescode optimize()
    {
      rescode trmcode;
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_optimizetrm(task, out trmcode);
        handle_res(res);
      }
      return trmcode;
    }

    /// <summary>
    /// Parallel arrays of equal length; subi.Length is the entry count.
    /// </summary>
    public void putaijlist(int[] subi, int[] subj, double[] valij)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (subi == null) throw new NullArrayException("Array argument \"subi\" may not be null");
        if (subj == null) throw new NullArrayException("Array argument \"subj\" may not be null");
        if (valij == null) throw new NullArrayException("Array argument \"valij\" may not be null");
        if (subj.Length != subi.Length) throw new ArrayLengthException("putaijlist", "subj");
        if (valij.Length != subi.Length) throw new ArrayLengthException("putaijlist", "valij");
        rescode res = MSK_XX_putaijlist64(task, subi.Length, subi, subj, valij);
        handle_res(res);
      }
    }

    /// <summary>
    /// ptrb and ptre must match sub in length, one entry each. asub and aval are only null-checked,
    /// since their needed length depends on the ranges in ptrb and ptre.
    /// </summary>
    public void putarowlist(int[] sub, long[] ptrb, long[] ptre, int[] asub, double[] aval)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (sub == null) throw new NullArrayException("Array argument \"sub\" may not be null");
        if (ptrb == null) throw new NullArrayException("Array argument \"ptrb\" may not be null");
        if (ptre == null) throw new NullArrayException("Array argument \"ptre\" may not be null");
        if (asub == null) throw new NullArrayException("Array argument \"asub\" may not be null");
        if (aval == null) throw new NullArrayException("Array argument \"aval\" may not be null");
        if (ptrb.Length != sub.Length) throw new ArrayLengthException("putarowlist", "ptrb");
        if (ptre.Length != sub.Length) throw new ArrayLengthException("putarowlist", "ptre");
        rescode res = MSK_XX_putarowlist64(task, sub.Length, sub, ptrb, ptre, asub, aval);
        handle_res(res);
      }
    }

    /// <summary>
    /// sub and weights must have equal length; sub.Length is the count.
    /// </summary>
    public void putbaraij(int i, int j, long[] sub, double[] weights)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (sub == null) throw new NullArrayException("Array argument \"sub\" may not be null");
        if (weights == null) throw new NullArrayException("Array argument \"weights\" may not be null");
        if (weights.Length != sub.Length) throw new ArrayLengthException("putbaraij", "weights");
        rescode res = MSK_XX_putbaraij(task, i, j, sub.Length, sub, weights);
        handle_res(res);
      }
    }

    public void putbarcj(int j, long[] sub, double[] weights)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (sub == null) throw new NullArrayException("Array argument \"sub\" may not be null");
        if (weights == null) throw new NullArrayException("Array argument \"weights\" may not be null");
        if (weights.Length != sub.Length) throw new ArrayLengthException("putbarcj", "weights");
        rescode res = MSK_XX_putbarcj(task, j, sub.Length, sub, weights);
        handle_res(res);
      }
    }

    /// <summary>
    /// Names go to native code as UTF-8 byte arrays, as in the other name setters.
    /// </summary>
    public void putbarvarname(int j, string name)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putbarvarname(task, j, Utils.String_to_UTF8(name));
        handle_res(res);
      }
    }

    /// <summary>
    /// The checks require at least last - first entries in each array; for example, first 2 and
    /// last 5 need length 3 or more. When last is less than first, the difference is negative and
    /// any length passes.
    /// </summary>
    public void putboundslice(accmode con, int first, int last, boundkey[] bk, double[] bl, double[] bu)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (bk == null) throw new NullArrayException("Array argument \"bk\" may not be null");
        if (bl == null) throw new NullArrayException("Array argument \"bl\" may not be null");
        if (bu == null) throw new NullArrayException("Array argument \"bu\" may not be null");
        if (bk.Length < last - first) throw new ArrayLengthException("putboundslice", "bk");
        if (bl.Length < last - first) throw new ArrayLengthException("putboundslice", "bl");
        if (bu.Length < last - first) throw new ArrayLengthException("putboundslice", "bu");
        rescode res = MSK_XX_putboundslice(task, con, first, last, bk, bl, bu);
        handle_res(res);
      }
    }

    public void putcfix(double cfix)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putcfix(task, cfix);
        handle_res(res);
      }
    }

    /// <summary>
    /// subj and val are parallel; subj.Length is the count.
    /// </summary>
    public void putclist(int[] subj, double[] val)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (subj == null) throw new NullArrayException("Array argument \"subj\" may not be null");
        if (val == null) throw new NullArrayException("Array argument \"val\" may not be null");
        if (val.Length != subj.Length) throw new ArrayLengthException("putclist", "val");
        rescode res = MSK_XX_putclist(task, subj.Length, subj, val);
        handle_res(res);
      }
    }

    public void putconename(int j, string name)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putconename(task, j, Utils.String_to_UTF8(name));
        handle_res(res);
      }
    }

    public void putconname(int i, string name)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putconname(task, i, Utils.String_to_UTF8(name));
        handle_res(res);
      }
    }

    public void putintparam(iparam param, int parvalue)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putintparam(task, param, parvalue);
        handle_res(res);
      }
    }

    /// <summary>
    /// The parameter is chosen by name; the wrapper does not validate the name, so only the native
    /// result code can reject it.
    /// </summary>
    public void putnadouparam(string paramname, double parvalue)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putnadouparam(task, Utils.String_to_UTF8(paramname), parvalue);
        handle_res(res);
      }
    }

    public void putnaintparam(string paramname, int parvalue)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putnaintparam(task, Utils.String_to_UTF8(paramname), parvalue);
        handle_res(res);
      }
    }

    public void putnastrparam(string paramname, string parvalue)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putnastrparam(task, Utils.String_to_UTF8(paramname), Utils.String_to_UTF8(parvalue));
        handle_res(res);
      }
    }

    public void putobjname(string objname)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putobjname(task, Utils.String_to_UTF8(objname));
        handle_res(res);
      }
    }

    public void putobjsense(objsense sense)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putobjsense(task, sense);
        handle_res(res);
      }
    }

    public void puttaskname(string taskname)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_puttaskname(task, Utils.String_to_UTF8(taskname));
        handle_res(res);
      }
    }

    /// <summary>
    /// Same length rule as putboundslice: each array needs at least last - first entries.
    /// </summary>
    public void putvarboundslice(int first, int last, boundkey[] bk, double[] bl, double[] bu)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (bk == null) throw new NullArrayException("Array argument \"bk\" may not be null");
        if (bl == null) throw new NullArrayException("Array argument \"bl\" may not be null");
        if (bu == null) throw new NullArrayException("Array argument \"bu\" may not be null");
        if (bk.Length < last - first) throw new ArrayLengthException("putvarboundslice", "bk");
        if (bl.Length < last - first) throw new ArrayLengthException("putvarboundslice", "bl");
        if (bu.Length < last - first) throw new ArrayLengthException("putvarboundslice", "bu");
        rescode res = MSK_XX_putvarboundslice(task, first, last, bk, bl, bu);
        handle_res(res);
      }
    }

    public void putvarname(int j, string name)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_putvarname(task, j, Utils.String_to_UTF8(name));
        handle_res(res);
      }
    }

    /// <summary>
    /// subj and vartype are parallel; subj.Length is the count.
    /// </summary>
    public void putvartypelist(int[] subj, variabletype[] vartype)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (subj == null) throw new NullArrayException("Array argument \"subj\" may not be null");
        if (vartype == null) throw new NullArrayException("Array argument \"vartype\" may not be null");
        if (vartype.Length != subj.Length) throw new ArrayLengthException("putvartypelist", "vartype");
        rescode res = MSK_XX_putvartypelist(task, subj.Length, subj, vartype);
        handle_res(res);
      }
    }

    /// <summary>
    /// subset.Length is the count, so an empty array removes nothing.
    /// </summary>
    public void removebarvars(int[] subset)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (subset == null) throw new NullArrayException("Array argument \"subset\" may not be null");
        rescode res = MSK_XX_removebarvars(task, subset.Length, subset);
        handle_res(res);
      }
    }

    public void removecones(int[] subset)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (subset == null) throw new NullArrayException("Array argument \"subset\" may not be null");
        rescode res = MSK_XX_removecones(task, subset.Length, subset);
        handle_res(res);
      }
    }

    public void removecons(int[] subset)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (subset == null) throw new NullArrayException("Array argument \"subset\" may not be null");
        rescode res = MSK_XX_removecons(task, subset.Length, subset);
        handle_res(res);
      }
    }

    /// <summary>
    /// Same pattern as the other remove wrappers; subset is passed as given.
    /// </summary>
    public void removevars(int[] subset)
    {
      lock(this)
      {
        IntPtr task = Native;
        if (subset == null) throw new NullArrayException("Array argument \"subset\" may not be null");
        rescode res = MSK_XX_removevars(task, subset.Length, subset);
        handle_res(res);
      }
    }

    /// <summary>
    /// isdef is an int written by the native out parameter, not a bool.
    /// </summary>
    public void solutiondef(soltype whichsol, out int isdef)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_solutiondef(task, whichsol, out isdef);
        handle_res(res);
      }
    }

    /// <summary>
    /// The summary goes to the given stream type on the native side; managed code receives it
    /// through streamfunc only if a Stream is linked for that type.
    /// </summary>
    public void solutionsummary(streamtype whichstream)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_solutionsummary(task, whichstream);
        handle_res(res);
      }
    }

    /// <summary>
    /// The file name is sent as UTF-8 bytes; a failed write surfaces as Warning or Error via
    /// handle_res.
    /// </summary>
    public void writedata(string filename)
    {
      lock(this)
      {
        IntPtr task = Native;
        rescode res = MSK_XX_writedata(task, Utils.String_to_UTF8(filename));
        handle_res(res);
      }
    }
    #endregion
  }
}
