/*
 * Holds the task wrapper's per-instance state and declares the P/Invoke entry points through which
 * it drives a native optimization task. All externs but two take a native task pointer first, so
 * each such call needs a pointer obtained from a create, clone or similar call and not yet
 * deleted; maketask takes an environment pointer and getresponseclass takes only a status code.
 * Data crosses as caller-allocated arrays, out and ref scalars, and byte arrays for text. Most
 * entry points return a rescode status; five return a plain int or nothing. The fields hold the
 * task pointer with delegates, GC handles and buffers that outlive single calls.
 */
using System;
using System.Runtime.InteropServices;

namespace evnerel
{
  public partial class Task : IDisposable
  {
    /// <summary>
    /// Task pointer passed as the first argument of the instance externs below. As a field it
    /// starts as IntPtr.Zero, so any call made before it is assigned hands native code a null task.
    /// </summary>
    private IntPtr native_task;
    private int numcbs;
    private Progress pgsCB;
    private DataCallback dataCB;
    private ItgSolutionCallback itgsolCB;
    private Stream[] strmCB;
    private IntPtr schandle;
    /// <summary>
    /// A GCHandle keeps its target reachable, and fixed in memory when allocated as Pinned, until
    /// Free is called. Each allocated entry in this array therefore needs its own Free, while a
    /// default, never-allocated entry must not be freed or read through Target, since both throw on
    /// it.
    /// </summary>
    private GCHandle[] strmHandle;
    /// <summary>
    /// Single handle beside the per-slot array above; checking IsAllocated before Free avoids the
    /// exception Free throws on a handle that was never allocated.
    /// </summary>
    private GCHandle strmFuncHandle;
    /// <summary>
    /// callbackHandle and callbackFuncHandle are separate handles, so each must be allocated and
    /// freed on its own; freeing one leaves the other's target reachable.
    /// </summary>
    private GCHandle callbackHandle;
    private GCHandle callbackFuncHandle;
    /// <summary>
    /// These three arrays have the widths double, int and long, the same value types that
    /// getdouinf, getintinf and getlintinf return.
    /// </summary>
    private double[] dinf_data;
    private int[] iinf_data;
    private long[] liinf_data;
    /// <summary>
    /// GCHandle.ToIntPtr turns a handle such as this into a pointer-sized value of the kind that
    /// the IntPtr handle parameters of putresponsefunc, linkfunctotaskstream and putcallbackfunc
    /// accept, and GCHandle.FromIntPtr turns it back; that value stays valid only until Free is
    /// called.
    /// </summary>
    private GCHandle task_handle;
    /// <summary>
    /// Another independently freed handle; a default GCHandle reports IsAllocated as false, which
    /// is the state each of these fields holds until it is assigned.
    /// </summary>
    private GCHandle exceptioncb_fun_handle;
    private Response response_obj;
    /// <summary>
    /// Holding the delegate in a field keeps it reachable. The runtime does not keep alive a
    /// delegate marshalled to native code as a function pointer, so if the only reference were a
    /// local, the collector could reclaim it while native code still calls the pointer.
    /// </summary>
    private Task.ResponseCallbackType responseFuncHandle;

    #region Native bindings: task handling and callbacks
    /// <summary>
    /// maxlen and msglen are ulong, a 64-bit count on every platform, unlike the int lengths of the
    /// other text calls. CharSet.Unicode affects only string and char parameters, so msg is passed
    /// as a plain pointer to raw bytes that the caller decodes; a null array is passed as a null
    /// pointer.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getlasterror64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getlasterror64(IntPtr task, out rescode lastrescode, ulong maxlen, out ulong msglen, byte[] msg);
    /// <summary>
    /// The delegate is converted to a native function pointer at call time, and that conversion
    /// does not root it, so a managed reference must stay alive for as long as the registration
    /// lasts. handle is passed as an opaque pointer-sized value.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putresponsefunc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putresponsefunc(IntPtr task, Task.ResponseCallbackType responsefunc, IntPtr handle);
    /// <summary>
    /// Here handle comes before func, the reverse of putresponsefunc and putcallbackfunc, so keep
    /// each declaration's order as written when editing any of the three. The StreamCBType delegate
    /// needs a managed reference for as long as native code may call it.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_linkfunctotaskstream", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_linkfunctotaskstream(IntPtr task, streamtype whichstream, IntPtr handle, Task.StreamCBType func);
    /// <summary>
    /// Returns int, not rescode, so its status is not typed as the rescode enum; a caller that
    /// wants a rescode must cast the raw value.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_unlinkfuncfromtaskstream", CharSet = CharSet.Unicode)]
    private static extern int MSK_XX_unlinkfuncfromtaskstream(IntPtr task, streamtype whichstream);
    /// <summary>
    /// Also returns int rather than rescode. As with the other callback registrations, the
    /// CallbackType delegate must stay reachable through a managed reference for as long as native
    /// code may call it.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putcallbackfunc", CharSet = CharSet.Unicode)]
    private static extern int MSK_XX_putcallbackfunc(IntPtr task, Task.CallbackType cb, IntPtr handle);
    /// <summary>
    /// Takes an environment pointer, not a task. The new task pointer comes back through out task,
    /// so judge success by the returned code rather than by the pointer's value.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_maketask", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_maketask(IntPtr env, int maxnumcon, int maxnumvar, out IntPtr task);
    /// <summary>
    /// The task pointer is passed by reference, so native code receives the address of the caller's
    /// variable and can overwrite it; passing native_task here lets native code update that field
    /// in place rather than a copy.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_deletetask", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_deletetask(ref IntPtr task);
    /// <summary>
    /// The void* parameter makes this declaration unsafe, so callers need an unsafe context. It
    /// returns nothing, so no failure can be reported back.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_freetask", CharSet = CharSet.Unicode)]
    private static extern unsafe void MSK_XX_freetask(IntPtr task, void* mem);
    /// <summary>
    /// Needs no task pointer, so it works on a status value alone, including one obtained after a
    /// task was deleted. The class comes back through out rc, and the function's own return is a
    /// separate status.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getresponseclass", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getresponseclass(rescode r, out rescodetype rc);
    /// <summary>
    /// The source pointer is passed by value and stays unchanged on the managed side; the clone
    /// arrives through clonedtask as a second pointer, distinct from native_task.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_clonetask", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_clonetask(IntPtr task, out IntPtr clonedtask);
    #endregion

    #region Native bindings: separable convex optimization
    /// <summary>
    /// This group binds to a second native library. P/Invoke resolves the library and entry point
    /// at the first call, so an absent library shows up as DllNotFoundException at the first call
    /// here, not when the class loads, and calls into the main library keep working.
    /// </summary>
    [DllImport("mosekscopt8_1", EntryPoint = "MSK_scattach", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_scattach(IntPtr ntask, IntPtr handle);
    /// <summary>
    /// Takes only the task pointer, unlike scattach, scend and scwritefile, which also take a
    /// handle.
    /// </summary>
    [DllImport("mosekscopt8_1", EntryPoint = "MSK_scdetach", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_scdetach(IntPtr ntask);
    /// <summary>
    /// Returns void, so it reports no status; handle is the second argument, in the same position
    /// as in scattach and scwritefile.
    /// </summary>
    [DllImport("mosekscopt8_1", EntryPoint = "MSK_scend", CharSet = CharSet.Unicode)]
    private static extern void MSK_scend(IntPtr ntask, IntPtr handle);
    /// <summary>
    /// MarshalAs(LPStr) overrides CharSet.Unicode for the two file names, so they are sent as
    /// null-terminated single-byte strings rather than UTF-16. On Windows that means the ANSI code
    /// page, where characters it cannot represent are replaced. Returns int rather than rescode.
    /// </summary>
    [DllImport("mosekscopt8_1", EntryPoint = "MSK_scwritefile", CharSet = CharSet.Unicode)]
    private static extern int MSK_scwritefile(IntPtr ntask, IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string scfile, [MarshalAs(UnmanagedType.LPStr)] string taskfile);
    /// <summary>
    /// Each array is passed as a bare pointer with no length, so native code learns their sizes
    /// only from numopro and numoprc, and a count larger than the arrays it covers lets native code
    /// read beyond them. sch is the only output and is the same pointer-sized kind of value that
    /// scend, scwritefile and scattach take as handle.
    /// </summary>
    [DllImport("mosekscopt8_1", EntryPoint = "MSK_scbegin", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_scbegin(IntPtr ntask, int numopro, int[] opro, int[] oprjo, double[] oprfo, double[] oprgo, double[] oprho, int numoprc, int[] oprc, int[] opric, int[] oprjc, double[] oprfc, double[] oprgc, double[] oprhc, out IntPtr sch);
    #endregion

    #region Native bindings: analysis and basis
    /// <summary>
    /// Has no out or array parameters, so the returned status is its only result on the managed
    /// side; whichstream selects the stream.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_analyzeproblem", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_analyzeproblem(IntPtr task, streamtype whichstream);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_analyzenames", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_analyzenames(IntPtr task, streamtype whichstream, nametype nametype);
    /// <summary>
    /// Like the two calls above, this one returns only a status; whichsol adds the choice of
    /// solution.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_analyzesolution", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_analyzesolution(IntPtr task, streamtype whichstream, soltype whichsol);
    /// <summary>
    /// int[] is blittable, so the marshaller pins the caller's array and passes its address instead
    /// of copying it; anything native code writes into basis is visible in the managed array when
    /// the call returns.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_initbasissolve", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_initbasissolve(IntPtr task, int[] basis);
    /// <summary>
    /// numnz is passed by reference: native code reads the count the caller supplies and may
    /// replace it, so read it again after the call rather than reusing the old value. transp is an
    /// int, so a C# bool must be converted by the caller. sub and val are pinned like basis above.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_solvewithbasis", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_solvewithbasis(IntPtr task, int transp, ref int numnz, int[] sub, double[] val);
    /// <summary>
    /// Both norms come back through out parameters, and the returned code says whether they hold
    /// results.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_basiscond", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_basiscond(IntPtr task, out double nrmbasis, out double nrminvbasis);
    #endregion

    #region Native bindings: problem structure
    /// <summary>
    /// num is an int count, so a single call adds at most int.MaxValue items; a negative value
    /// reaches native code unchanged, because the marshaller does no range check.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_appendcons", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_appendcons(IntPtr task, int num);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_appendvars", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_appendvars(IntPtr task, int num);
    /// <summary>
    /// Native code learns how many indices to read from num, not from subset.Length, so num must
    /// not exceed the array's length. The same rule holds for the other remove calls.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_removecons", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_removecons(IntPtr task, int num, int[] subset);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_removevars", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_removevars(IntPtr task, int num, int[] subset);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_removebarvars", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_removebarvars(IntPtr task, int num, int[] subset);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_removecones", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_removecones(IntPtr task, int num, int[] subset);
    /// <summary>
    /// dim is passed without its length, so num is the only size native code receives for it.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_appendbarvars", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_appendbarvars(IntPtr task, int num, int[] dim);
    /// <summary>
    /// nummem is the only length native code receives for submem; conepar travels as a plain double
    /// beside the cone type.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_appendcone", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_appendcone(IntPtr task, conetype ct, double conepar, int nummem, int[] submem);
    /// <summary>
    /// Takes a count and one index j in place of the submem array of appendcone, so no member list
    /// crosses the boundary.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_appendconeseq", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_appendconeseq(IntPtr task, conetype ct, double conepar, int nummem, int j);
    /// <summary>
    /// Three parallel arrays, ct, conepar and nummem, are passed with the single count num, so each
    /// must hold at least num entries.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_appendconesseq", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_appendconesseq(IntPtr task, int num, conetype[] ct, double[] conepar, int[] nummem, int j);
    /// <summary>
    /// lower and finite are C-style int flags rather than bool, so callers pass 0 or nonzero; no
    /// bool conversion happens for them.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_chgbound", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_chgbound(IntPtr task, accmode accmode, int i, int lower, int finite, double value);
    /// <summary>
    /// Same flags as chgbound without the accmode argument; the index is i here and j in
    /// chgvarbound, with otherwise identical parameter lists.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_chgconbound", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_chgconbound(IntPtr task, int i, int lower, int finite, double value);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_chgvarbound", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_chgvarbound(IntPtr task, int j, int lower, int finite, double value);
    #endregion

    #region Native bindings: constraint matrix and bounds queries
    /// <summary>
    /// The single value arrives through out aij, and the status arrives through the return.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getaij", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getaij(IntPtr task, int i, int j, out double aij);
    /// <summary>
    /// Four int bounds select a block, and the count comes back as int, unlike the long of
    /// getaslicenumnz64.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getapiecenumnz", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getapiecenumnz(IntPtr task, int firsti, int lasti, int firstj, int lastj, out int numnz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getacolnumnz", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getacolnumnz(IntPtr task, int i, out int nzj);
    /// <summary>
    /// nzj is out, so native code sets it. subj and valj are pinned caller arrays, and no capacity
    /// argument crosses with them, so callers size them beforehand; getacolnumnz returns a count
    /// through out for that purpose.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getacol", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getacol(IntPtr task, int j, out int nzj, int[] subj, double[] valj);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getarownumnz", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getarownumnz(IntPtr task, int i, out int nzi);
    /// <summary>
    /// Same shape as getacol: there is no capacity argument, so subi and vali must already be big
    /// enough, and getarownumnz supplies a count through out nzi.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getarow", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getarow(IntPtr task, int i, out int nzi, int[] subi, double[] vali);
    /// <summary>
    /// The count comes back as long, so a slice with more than int.MaxValue (2,147,483,647)
    /// nonzeros is representable, which the int maxnumnz and surp of getaslice cannot hold.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getaslicenumnz64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getaslicenumnz64(IntPtr task, accmode accmode, int first, int last, out long numnz);
    /// <summary>
    /// Unlike getacol, this call passes a capacity maxnumnz; surp is by reference, so native code
    /// both reads it and can change it. ptrb and ptre are int, which caps offsets at int.MaxValue.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getaslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getaslice(IntPtr task, accmode accmode, int first, int last, int maxnumnz, ref int surp, int[] ptrb, int[] ptre, int[] sub, double[] val);
    /// <summary>
    /// 64-bit twin of getaslice: maxnumnz, surp and the ptrb/ptre offsets are long while sub and
    /// val stay int and double, so only positions widen, not indices.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getaslice64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getaslice64(IntPtr task, accmode accmode, int first, int last, long maxnumnz, ref long surp, long[] ptrb, long[] ptre, int[] sub, double[] val);
    /// <summary>
    /// Triplet form: subi, subj and val are three parallel arrays in place of pointer arrays, all
    /// covered by the long capacity maxnumnz.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getarowslicetrip", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getarowslicetrip(IntPtr task, int first, int last, long maxnumnz, ref long surp, int[] subi, int[] subj, double[] val);
    /// <summary>
    /// Same parameter list as the row form, with only the entry point differing, so mixing up the
    /// two names compiles without complaint.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getacolslicetrip", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getacolslicetrip(IntPtr task, int first, int last, long maxnumnz, ref long surp, int[] subi, int[] subj, double[] val);
    /// <summary>
    /// Bound key and both limits come back through three outs in one call.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getconbound", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getconbound(IntPtr task, int i, out boundkey bk, out double bl, out double bu);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getvarbound", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getvarbound(IntPtr task, int i, out boundkey bk, out double bl, out double bu);
    /// <summary>
    /// accmode-selected form of the two calls above, with the index named i for both.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbound", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbound(IntPtr task, accmode accmode, int i, out boundkey bk, out double bl, out double bu);
    /// <summary>
    /// bk, bl and bu are pinned output arrays with no capacity argument, so first and last alone
    /// tell native code how many entries to write.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getconboundslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getconboundslice(IntPtr task, int first, int last, boundkey[] bk, double[] bl, double[] bu);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getvarboundslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getvarboundslice(IntPtr task, int first, int last, boundkey[] bk, double[] bl, double[] bu);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getboundslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getboundslice(IntPtr task, accmode accmode, int first, int last, boundkey[] bk, double[] bl, double[] bu);
    /// <summary>
    /// Input counterpart of getboundslice with the same parameter types, so the same three arrays
    /// fit both calls.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putboundslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putboundslice(IntPtr task, accmode con, int first, int last, boundkey[] bk, double[] bl, double[] bu);
    #endregion

    #region Native bindings: objective, information items and parameters
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getcj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getcj(IntPtr task, int j, out double cj);
    /// <summary>
    /// No length is passed, so c must already hold an entry for every value native code writes;
    /// getcslice limits the range with first and last instead.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getc(IntPtr task, double[] c);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getcfix", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getcfix(IntPtr task, out double cfix);
    /// <summary>
    /// nummem comes back through out while submem is a caller array with no capacity. getconeinfo
    /// returns the same ct, conepar and nummem without submem, so it can be called first to size
    /// the array.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getcone", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getcone(IntPtr task, int k, out conetype ct, out double conepar, out int nummem, int[] submem);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getconeinfo", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getconeinfo(IntPtr task, int k, out conetype ct, out double conepar, out int nummem);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getcslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getcslice(IntPtr task, int first, int last, double[] c);
    /// <summary>
    /// Information items come in three widths: double here, int from getintinf and long from
    /// getlintinf, each selected by its own enum so that item kind and value width stay matched at
    /// compile time.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getdouinf", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getdouinf(IntPtr task, dinfitem whichdinf, out double dvalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getdouparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getdouparam(IntPtr task, dparam param, out double parvalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getdualobj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getdualobj(IntPtr task, soltype whichsol, out double dualobj);
    /// <summary>
    /// infname is a byte array, so the name's encoding and any terminating zero come from the
    /// caller's bytes; the index returns through out.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getinfindex", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getinfindex(IntPtr task, inftype inftype, byte[] infname, out int infindex);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getintinf", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getintinf(IntPtr task, iinfitem whichiinf, out int ivalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getlintinf", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getlintinf(IntPtr task, liinfitem whichliinf, out long ivalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getintparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getintparam(IntPtr task, iparam param, out int parvalue);
    /// <summary>
    /// getmaxnumanz64 returns a long, while getmaxnumcon and getmaxnumvar return int.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getmaxnumanz64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getmaxnumanz64(IntPtr task, out long maxnumanz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getmaxnumcon", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getmaxnumcon(IntPtr task, out int maxnumcon);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getmaxnumvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getmaxnumvar(IntPtr task, out int maxnumvar);
    #endregion

    #region Native bindings: names
    /// <summary>
    /// Name reads come in pairs: a namelen call returns a length through out, and the matching name
    /// call takes a size and a byte buffer to fill, so the length call is the way to size that
    /// buffer.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarvarnamelen", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarvarnamelen(IntPtr task, int i, out int len);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarvarname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarvarname(IntPtr task, int i, int sizename, byte[] name);
    /// <summary>
    /// Lookup by name returns both asgn and index through outs; the name is given as bytes the
    /// caller has already encoded.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarvarnameindex", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarvarnameindex(IntPtr task, byte[] somename, out int asgn, out int index);
    /// <summary>
    /// Name writes take only the index and a byte array, with no length argument, so the caller's
    /// bytes alone decide where the name ends.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putconname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putconname(IntPtr task, int i, byte[] name);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putvarname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putvarname(IntPtr task, int j, byte[] name);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putconename", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putconename(IntPtr task, int j, byte[] name);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putbarvarname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putbarvarname(IntPtr task, int j, byte[] name);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getvarnamelen", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getvarnamelen(IntPtr task, int i, out int len);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getvarname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getvarname(IntPtr task, int j, int sizename, byte[] name);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getconnamelen", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getconnamelen(IntPtr task, int i, out int len);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getconname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getconname(IntPtr task, int i, int sizename, byte[] name);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getconnameindex", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getconnameindex(IntPtr task, byte[] somename, out int asgn, out int index);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getvarnameindex", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getvarnameindex(IntPtr task, byte[] somename, out int asgn, out int index);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getconenamelen", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getconenamelen(IntPtr task, int i, out int len);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getconename", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getconename(IntPtr task, int i, int sizename, byte[] name);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getconenameindex", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getconenameindex(IntPtr task, byte[] somename, out int asgn, out int index);
    #endregion

    #region Native bindings: problem size queries
    /// <summary>
    /// int and long forms of the same count; only the 64 form can report totals above int.MaxValue.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumanz", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumanz(IntPtr task, out int numanz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumanz64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumanz64(IntPtr task, out long numanz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumcon", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumcon(IntPtr task, out int numcon);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumcone", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumcone(IntPtr task, out int numcone);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumconemem", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumconemem(IntPtr task, int k, out int nummem);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumintvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumintvar(IntPtr task, out int numintvar);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumparam(IntPtr task, parametertype partype, out int numparam);
    /// <summary>
    /// Per-item long count, which can size the arrays passed to getqconk64.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumqconknz64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumqconknz64(IntPtr task, int k, out long numqcnz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumqobjnz64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumqobjnz64(IntPtr task, out long numqonz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumvar(IntPtr task, out int numvar);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumbarvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumbarvar(IntPtr task, out int numbarvar);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getmaxnumbarvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getmaxnumbarvar(IntPtr task, out int maxnumbarvar);
    /// <summary>
    /// The dimension comes back as int while getlenbarvarj returns a long length, so the two are
    /// not interchangeable in arithmetic without a cast.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getdimbarvarj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getdimbarvarj(IntPtr task, int j, out int dimbarvarj);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getlenbarvarj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getlenbarvarj(IntPtr task, int j, out long lenbarvarj);
    /// <summary>
    /// Takes a size and a buffer like the other name reads; getobjnamelen returns the length
    /// through out.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getobjname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getobjname(IntPtr task, int sizeobjname, byte[] objname);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getobjnamelen", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getobjnamelen(IntPtr task, out int len);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getprimalobj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getprimalobj(IntPtr task, soltype whichsol, out double primalobj);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getprobtype", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getprobtype(IntPtr task, out problemtype probtype);
    /// <summary>
    /// qcsurp is passed by reference and numqcnz as out: native code reads and may update the first
    /// and only writes the second. maxnumqcnz is the only capacity passed for the three parallel
    /// arrays.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getqconk64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getqconk64(IntPtr task, int k, long maxnumqcnz, ref long qcsurp, out long numqcnz, int[] qcsubi, int[] qcsubj, double[] qcval);
    /// <summary>
    /// Same shape as getqconk64 without the index k.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getqobj64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getqobj64(IntPtr task, long maxnumqonz, ref long qosurp, out long numqonz, int[] qosubi, int[] qosubj, double[] qoval);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getqobjij", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getqobjij(IntPtr task, int i, int j, out double qoij);
    #endregion

    #region Native bindings: solution queries
    /// <summary>
    /// Fifteen arguments map to the native prototype by position, and the marshaller cannot check
    /// names. All output arrays are pinned without capacities, so each must be sized before the
    /// call. Two statuses return through out prosta and out solsta besides the returned code.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsolution", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsolution(IntPtr task, soltype whichsol, out prosta prosta, out solsta solsta, stakey[] skc, stakey[] skx, stakey[] skn, double[] xc, double[] xx, double[] y, double[] slc, double[] suc, double[] slx, double[] sux, double[] snx);
    /// <summary>
    /// Reads a single position chosen by accmode and i; five outs carry its values.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsolutioni", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsolutioni(IntPtr task, accmode accmode, int i, soltype whichsol, out stakey sk, out double x, out double sl, out double su, out double sn);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsolsta", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsolsta(IntPtr task, soltype whichsol, out solsta solsta);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getprosta", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getprosta(IntPtr task, soltype whichsol, out prosta prosta);
    /// <summary>
    /// Whole-vector reads such as this one take only whichsol and a buffer, so the buffer must be
    /// as long as the full vector; the slice forms further down take first and last instead.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getskc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getskc(IntPtr task, soltype whichsol, stakey[] skc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getskx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getskx(IntPtr task, soltype whichsol, stakey[] skx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getxc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getxc(IntPtr task, soltype whichsol, double[] xc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getxx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getxx(IntPtr task, soltype whichsol, double[] xx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_gety", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_gety(IntPtr task, soltype whichsol, double[] y);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getslc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getslc(IntPtr task, soltype whichsol, double[] slc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsuc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsuc(IntPtr task, soltype whichsol, double[] suc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getslx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getslx(IntPtr task, soltype whichsol, double[] slx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsux", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsux(IntPtr task, soltype whichsol, double[] sux);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsnx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsnx(IntPtr task, soltype whichsol, double[] snx);
    /// <summary>
    /// Slice forms add first and last, and the buffer then needs to cover only the selected range.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getskcslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getskcslice(IntPtr task, soltype whichsol, int first, int last, stakey[] skc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getskxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getskxslice(IntPtr task, soltype whichsol, int first, int last, stakey[] skx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getxcslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getxcslice(IntPtr task, soltype whichsol, int first, int last, double[] xc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getxxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getxxslice(IntPtr task, soltype whichsol, int first, int last, double[] xx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getyslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getyslice(IntPtr task, soltype whichsol, int first, int last, double[] y);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getslcslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getslcslice(IntPtr task, soltype whichsol, int first, int last, double[] slc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsucslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsucslice(IntPtr task, soltype whichsol, int first, int last, double[] suc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getslxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getslxslice(IntPtr task, soltype whichsol, int first, int last, double[] slx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsuxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsuxslice(IntPtr task, soltype whichsol, int first, int last, double[] sux);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsnxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsnxslice(IntPtr task, soltype whichsol, int first, int last, double[] snx);
    /// <summary>
    /// barxj is a double buffer with no length; getlenbarvarj returns a long length through out
    /// that can size it.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarxj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarxj(IntPtr task, soltype whichsol, int j, double[] barxj);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarsj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarsj(IntPtr task, soltype whichsol, int j, double[] barsj);
    #endregion

    #region Native bindings: solution updates
    /// <summary>
    /// Write counterparts of the reads above with identical parameter types, so one buffer can be
    /// filled by a get call and passed to the matching put call.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putskc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putskc(IntPtr task, soltype whichsol, stakey[] skc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putskx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putskx(IntPtr task, soltype whichsol, stakey[] skx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putxc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putxc(IntPtr task, soltype whichsol, double[] xc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putxx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putxx(IntPtr task, soltype whichsol, double[] xx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_puty", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_puty(IntPtr task, soltype whichsol, double[] y);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putslc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putslc(IntPtr task, soltype whichsol, double[] slc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putsuc", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putsuc(IntPtr task, soltype whichsol, double[] suc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putslx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putslx(IntPtr task, soltype whichsol, double[] slx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putsux", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putsux(IntPtr task, soltype whichsol, double[] sux);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putsnx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putsnx(IntPtr task, soltype whichsol, double[] sux);
    /// <summary>
    /// Slice writes mirror the slice reads, taking first and last with a buffer.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putskcslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putskcslice(IntPtr task, soltype whichsol, int first, int last, stakey[] skc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putskxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putskxslice(IntPtr task, soltype whichsol, int first, int last, stakey[] skx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putxcslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putxcslice(IntPtr task, soltype whichsol, int first, int last, double[] xc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putxxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putxxslice(IntPtr task, soltype whichsol, int first, int last, double[] xx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putyslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putyslice(IntPtr task, soltype whichsol, int first, int last, double[] y);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putslcslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putslcslice(IntPtr task, soltype whichsol, int first, int last, double[] slc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putsucslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putsucslice(IntPtr task, soltype whichsol, int first, int last, double[] suc);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putslxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putslxslice(IntPtr task, soltype whichsol, int first, int last, double[] slx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putsuxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putsuxslice(IntPtr task, soltype whichsol, int first, int last, double[] sux);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putsnxslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putsnxslice(IntPtr task, soltype whichsol, int first, int last, double[] snx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putbarxj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putbarxj(IntPtr task, soltype whichsol, int j, double[] barxj);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putbarsj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putbarsj(IntPtr task, soltype whichsol, int j, double[] barsj);
    #endregion

    #region Native bindings: solution quality
    /// <summary>
    /// The violation calls take num indices in sub together with a viol buffer; both arrays are
    /// passed without a length, so each must hold at least num entries.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getpviolcon", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getpviolcon(IntPtr task, soltype whichsol, int num, int[] sub, double[] viol);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getpviolvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getpviolvar(IntPtr task, soltype whichsol, int num, int[] sub, double[] viol);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getpviolbarvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getpviolbarvar(IntPtr task, soltype whichsol, int num, int[] sub, double[] viol);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getpviolcones", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getpviolcones(IntPtr task, soltype whichsol, int num, int[] sub, double[] viol);
    /// <summary>
    /// Dual versions share the exact parameter list of the primal ones, so a mix-up between the
    /// pviol and dviol names compiles without complaint.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getdviolcon", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getdviolcon(IntPtr task, soltype whichsol, int num, int[] sub, double[] viol);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getdviolvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getdviolvar(IntPtr task, soltype whichsol, int num, int[] sub, double[] viol);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getdviolbarvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getdviolbarvar(IntPtr task, soltype whichsol, int num, int[] sub, double[] viol);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getdviolcones", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getdviolcones(IntPtr task, soltype whichsol, int num, int[] sub, double[] viol);
    /// <summary>
    /// Eleven out doubles map to native arguments purely by position; reordering them in this
    /// declaration still compiles but silently swaps the values callers receive.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsolutioninfo", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsolutioninfo(IntPtr task, soltype whichsol, out double pobj, out double pviolcon, out double pviolvar, out double pviolbarvar, out double pviolcone, out double pviolitg, out double dobj, out double dviolcon, out double dviolvar, out double dviolbarvar, out double dviolcone);
    /// <summary>
    /// Seven out doubles, also matched by position; getprimalsolutionnorms below returns three.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getdualsolutionnorms", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getdualsolutionnorms(IntPtr task, soltype whichsol, out double nrmy, out double nrmslc, out double nrmsuc, out double nrmslx, out double nrmsux, out double nrmsnx, out double nrmbars);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getprimalsolutionnorms", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getprimalsolutionnorms(IntPtr task, soltype whichsol, out double nrmxc, out double nrmxx, out double nrmbarx);
    /// <summary>
    /// solitem selects which vector fills the single values buffer, over the range from first to
    /// last.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsolutionslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsolutionslice(IntPtr task, soltype whichsol, solitem solitem, int first, int last, double[] values);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getreducedcosts", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getreducedcosts(IntPtr task, soltype whichsol, int first, int last, double[] redcosts);
    #endregion

    #region Native bindings: string parameters, task name and variable types
    /// <summary>
    /// maxlen caps what native code may write into parvalue and out len reports a length;
    /// getstrparamlen gives a length ahead of time for sizing the buffer.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getstrparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getstrparam(IntPtr task, sparam param, int maxlen, out int len, byte[] parvalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getstrparamlen", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getstrparamlen(IntPtr task, sparam param, out int len);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_gettasknamelen", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_gettasknamelen(IntPtr task, out int len);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_gettaskname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_gettaskname(IntPtr task, int sizetaskname, byte[] taskname);
    /// <summary>
    /// vartype comes back as the variabletype enum; getvartypelist fills a caller array for the num
    /// indices in subj.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getvartype", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getvartype(IntPtr task, int j, out variabletype vartype);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getvartypelist", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getvartypelist(IntPtr task, int num, int[] subj, variabletype[] vartype);
    /// <summary>
    /// Takes the whole problem in one call. aptrb and aptre are int offsets here, so inputdata64
    /// below, which takes long offsets, is the form that can address more than int.MaxValue
    /// entries.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_inputdata", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_inputdata(IntPtr task, int maxnumcon, int maxnumvar, int numcon, int numvar, double[] c, double cfix, int[] aptrb, int[] aptre, int[] asub, double[] aval, boundkey[] bkc, double[] blc, double[] buc, boundkey[] bkx, double[] blx, double[] bux);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_inputdata64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_inputdata64(IntPtr task, int maxnumcon, int maxnumvar, int numcon, int numvar, double[] c, double cfix, long[] aptrb, long[] aptre, int[] asub, double[] aval, boundkey[] bkc, double[] blc, double[] buc, boundkey[] bkx, double[] blx, double[] bux);
    /// <summary>
    /// The three parname lookups each return a different enum through out, so which call succeeds
    /// tells the caller the parameter's type.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_isdouparname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_isdouparname(IntPtr task, byte[] parname, out dparam param);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_isintparname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_isintparname(IntPtr task, byte[] parname, out iparam param);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_isstrparname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_isstrparname(IntPtr task, byte[] parname, out sparam param);
    /// <summary>
    /// append is an int flag rather than bool; filename is raw bytes, so the caller controls
    /// encoding and termination.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_linkfiletotaskstream", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_linkfiletotaskstream(IntPtr task, streamtype whichstream, byte[] filename, int append);
    /// <summary>
    /// Four weight arrays are passed without lengths.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_primalrepair", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_primalrepair(IntPtr task, double[] wlc, double[] wuc, double[] wlx, double[] wux);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_toconic", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_toconic(IntPtr task);
    /// <summary>
    /// Two codes come back, the function's return and trmcode through out, and they are distinct
    /// values.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_optimizetrm", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_optimizetrm(IntPtr task, out rescode trmcode);
    /// <summary>
    /// Fourteen int arguments follow whichstream, all positional, so passing one in the wrong place
    /// still compiles.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_printdata", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_printdata(IntPtr task, streamtype whichstream, int firsti, int lasti, int firstj, int lastj, int firstk, int lastk, int c, int qo, int a, int qc, int bc, int bx, int vartype, int cones);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_commitchanges", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_commitchanges(IntPtr task);
    #endregion

    #region Native bindings: constraint matrix input
    /// <summary>
    /// Single-entry write; the list form putaijlist64 takes a long count with three parallel
    /// arrays.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putaij", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putaij(IntPtr task, int i, int j, double aij);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putaijlist64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putaijlist64(IntPtr task, long num, int[] subi, int[] subj, double[] valij);
    /// <summary>
    /// nzj tells native code how many entries of subj and valj to read, since neither array carries
    /// its length across.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putacol", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putacol(IntPtr task, int j, int nzj, int[] subj, double[] valj);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putarow", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putarow(IntPtr task, int i, int nzi, int[] subi, double[] vali);
    /// <summary>
    /// ptrb and ptre are long arrays of offsets into asub and aval while sub lists num indices, so
    /// offsets are long but indices stay int.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putarowlist64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putarowlist64(IntPtr task, int num, int[] sub, long[] ptrb, long[] ptre, int[] asub, double[] aval);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putacollist64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putacollist64(IntPtr task, int num, int[] sub, long[] ptrb, long[] ptre, int[] asub, double[] aval);
    /// <summary>
    /// sub is a long array, the same width as the idx that appendsparsesymmat returns, and weights
    /// runs in parallel with it for num entries.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putbaraij", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putbaraij(IntPtr task, int i, int j, long num, long[] sub, double[] weights);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumbarcnz", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumbarcnz(IntPtr task, out long nz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumbaranz", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumbaranz(IntPtr task, out long nz);
    /// <summary>
    /// maxnumnz is the capacity of idxj and numnz reports the count through out; getnumbarcnz can
    /// supply the count beforehand.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarcsparsity", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarcsparsity(IntPtr task, long maxnumnz, out long numnz, long[] idxj);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarasparsity", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarasparsity(IntPtr task, long maxnumnz, out long numnz, long[] idxij);
    /// <summary>
    /// Per-index queries: getbarcidxinfo returns num, which can size the sub and weights arrays
    /// that getbarcidx fills, with maxnum as their capacity.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarcidxinfo", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarcidxinfo(IntPtr task, long idx, out long num);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarcidxj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarcidxj(IntPtr task, long idx, out int j);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarcidx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarcidx(IntPtr task, long idx, long maxnum, out int j, out long num, long[] sub, double[] weights);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbaraidxinfo", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbaraidxinfo(IntPtr task, long idx, out long num);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbaraidxij", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbaraidxij(IntPtr task, long idx, out int i, out int j);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbaraidx", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbaraidx(IntPtr task, long idx, long maxnum, out int i, out int j, out long num, long[] sub, double[] weights);
    /// <summary>
    /// Block triplets come as four parallel arrays (subj, subk, subl, valjkl) with a long count;
    /// getnumbarcblocktriplets gives the count for sizing the read side.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumbarcblocktriplets", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumbarcblocktriplets(IntPtr task, out long num);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putbarcblocktriplet", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putbarcblocktriplet(IntPtr task, long num, int[] subj, int[] subk, int[] subl, double[] valjkl);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarcblocktriplet", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarcblocktriplet(IntPtr task, long maxnum, out long num, int[] subj, int[] subk, int[] subl, double[] valjkl);
    /// <summary>
    /// This triplet form adds subi to the four arrays of putbarcblocktriplet, giving five parallel
    /// arrays.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putbarablocktriplet", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putbarablocktriplet(IntPtr task, long num, int[] subi, int[] subj, int[] subk, int[] subl, double[] valijkl);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumbarablocktriplets", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumbarablocktriplets(IntPtr task, out long num);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getbarablocktriplet", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getbarablocktriplet(IntPtr task, long maxnum, out long num, int[] subi, int[] subj, int[] subk, int[] subl, double[] valijkl);
    #endregion

    #region Native bindings: bounds and objective input
    /// <summary>
    /// accmode-selected single bound write; putconbound and putvarbound below take the same values
    /// without accmode.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putbound", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putbound(IntPtr task, accmode accmode, int i, boundkey bk, double bl, double bu);
    /// <summary>
    /// List forms pair a num count with an index array sub and three value arrays, all of which
    /// must hold num entries.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putboundlist", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putboundlist(IntPtr task, accmode accmode, int num, int[] sub, boundkey[] bk, double[] bl, double[] bu);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putconbound", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putconbound(IntPtr task, int i, boundkey bk, double bl, double bu);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putconboundlist", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putconboundlist(IntPtr task, int num, int[] sub, boundkey[] bk, double[] bl, double[] bu);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putconboundslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putconboundslice(IntPtr task, int first, int last, boundkey[] bk, double[] bl, double[] bu);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putvarbound", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putvarbound(IntPtr task, int j, boundkey bk, double bl, double bu);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putvarboundlist", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putvarboundlist(IntPtr task, int num, int[] sub, boundkey[] bkx, double[] blx, double[] bux);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putvarboundslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putvarboundslice(IntPtr task, int first, int last, boundkey[] bk, double[] bl, double[] bu);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putcfix", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putcfix(IntPtr task, double cfix);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putcj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putcj(IntPtr task, int j, double cj);
    /// <summary>
    /// Sense goes in by value here and comes back through out in getobjsense, using the same
    /// objsense enum.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putobjsense", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putobjsense(IntPtr task, objsense sense);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getobjsense", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getobjsense(IntPtr task, out objsense sense);
    /// <summary>
    /// num and subj pick positions, and val runs in parallel with subj.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putclist", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putclist(IntPtr task, int num, int[] subj, double[] val);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putcslice", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putcslice(IntPtr task, int first, int last, double[] slice);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putbarcj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putbarcj(IntPtr task, int j, long num, long[] sub, double[] weights);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putcone", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putcone(IntPtr task, int k, conetype ct, double conepar, int nummem, int[] submem);
    /// <summary>
    /// idx is returned as a long, the same width as the idx arguments of getsymmatinfo and
    /// getsparsesymmat and the sub arrays of putbarcj and putbaraij. nz is long while subi and subj
    /// stay int.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_appendsparsesymmat", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_appendsparsesymmat(IntPtr task, int dim, long nz, int[] subi, int[] subj, double[] valij, out long idx);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsymmatinfo", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsymmatinfo(IntPtr task, long idx, out int dim, out long nz, out symmattype type);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getnumsymmat", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getnumsymmat(IntPtr task, out long num);
    /// <summary>
    /// maxlen caps how many entries native code may write into the three parallel arrays;
    /// getsymmatinfo reports nz through out for sizing them.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getsparsesymmat", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getsparsesymmat(IntPtr task, long idx, long maxlen, int[] subi, int[] subj, double[] valij);
    #endregion

    #region Native bindings: parameters and capacities
    /// <summary>
    /// Typed parameter writes: the enum selects the parameter and the value type matches it, so a
    /// dparam cannot be passed to putintparam without a cast.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putdouparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putdouparam(IntPtr task, dparam param, double parvalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putintparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putintparam(IntPtr task, iparam param, int parvalue);
    /// <summary>
    /// Capacity setters take int for constraint, cone, variable and bar counts, and long for
    /// nonzero counts (putmaxnumanz, putmaxnumqnz).
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putmaxnumcon", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putmaxnumcon(IntPtr task, int maxnumcon);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putmaxnumcone", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putmaxnumcone(IntPtr task, int maxnumcone);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getmaxnumcone", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getmaxnumcone(IntPtr task, out int maxnumcone);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putmaxnumvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putmaxnumvar(IntPtr task, int maxnumvar);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putmaxnumbarvar", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putmaxnumbarvar(IntPtr task, int maxnumbarvar);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putmaxnumanz", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putmaxnumanz(IntPtr task, long maxnumanz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putmaxnumqnz", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putmaxnumqnz(IntPtr task, long maxnumqnz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getmaxnumqnz64", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getmaxnumqnz64(IntPtr task, out long maxnumqnz);
    /// <summary>
    /// Named forms identify the parameter by a byte-array name instead of an enum, so a misspelt
    /// name still compiles and can surface only through the returned code at run time.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putnadouparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putnadouparam(IntPtr task, byte[] paramname, double parvalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putnaintparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putnaintparam(IntPtr task, byte[] paramname, int parvalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putnastrparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putnastrparam(IntPtr task, byte[] paramname, byte[] parvalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putobjname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putobjname(IntPtr task, byte[] objname);
    /// <summary>
    /// Both name and value are byte arrays, so the value is sent as text rather than as a typed
    /// number.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putparam(IntPtr task, byte[] parname, byte[] parvalue);
    #endregion

    #region Native bindings: quadratic terms and solution input
    /// <summary>
    /// Quadratic entry counts here are int, while the readers getqconk64 and getqobj64 use long
    /// counts.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putqcon", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putqcon(IntPtr task, int numqcnz, int[] qcsubk, int[] qcsubi, int[] qcsubj, double[] qcval);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putqconk", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putqconk(IntPtr task, int k, int numqcnz, int[] qcsubi, int[] qcsubj, double[] qcval);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putqobj", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putqobj(IntPtr task, int numqonz, int[] qosubi, int[] qosubj, double[] qoval);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putqobjij", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putqobjij(IntPtr task, int i, int j, double qoij);
    /// <summary>
    /// Input counterpart of getsolution, with the same arrays in the same order and without prosta
    /// and solsta.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putsolution", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putsolution(IntPtr task, soltype whichsol, stakey[] skc, stakey[] skx, stakey[] skn, double[] xc, double[] xx, double[] y, double[] slc, double[] suc, double[] slx, double[] sux, double[] snx);
    /// <summary>
    /// Writes one position with sk and four values, in the same order getsolutioni returns them.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putsolutioni", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putsolutioni(IntPtr task, accmode accmode, int i, soltype whichsol, stakey sk, double x, double sl, double su, double sn);
    /// <summary>
    /// Writes a single y entry by index i.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putsolutionyi", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putsolutionyi(IntPtr task, int i, soltype whichsol, double y);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putstrparam", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putstrparam(IntPtr task, sparam param, byte[] parvalue);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_puttaskname", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_puttaskname(IntPtr task, byte[] taskname);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putvartype", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putvartype(IntPtr task, int j, variabletype vartype);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putvartypelist", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putvartypelist(IntPtr task, int num, int[] subj, variabletype[] vartype);
    #endregion

    #region Native bindings: files, memory and summaries
    /// <summary>
    /// format and compress are plain ints, not enums, so the compiler checks no range for them.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_readdataformat", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_readdataformat(IntPtr task, byte[] filename, int format, int compress);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_readdataautoformat", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_readdataautoformat(IntPtr task, byte[] filename);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_readparamfile", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_readparamfile(IntPtr task, byte[] filename);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_readsolution", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_readsolution(IntPtr task, soltype whichsol, byte[] filename);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_readsummary", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_readsummary(IntPtr task, streamtype whichstream);
    /// <summary>
    /// Mixes int capacities for counts with long capacities for nonzeros, covering all five in one
    /// call.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_resizetask", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_resizetask(IntPtr task, int maxnumcon, int maxnumvar, int maxnumcone, long maxnumanz, long maxnumqnz);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_checkmemtask", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_checkmemtask(IntPtr task, byte[] @file, int line);
    /// <summary>
    /// Both memory figures return as long outs.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getmemusagetask", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getmemusagetask(IntPtr task, out long meminuse, out long maxmemuse);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_setdefaults", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_setdefaults(IntPtr task);
    /// <summary>
    /// isdef is an int flag, not bool.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_solutiondef", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_solutiondef(IntPtr task, soltype whichsol, out int isdef);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_deletesolution", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_deletesolution(IntPtr task, soltype whichsol);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_onesolutionsummary", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_onesolutionsummary(IntPtr task, streamtype whichstream, soltype whichsol);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_solutionsummary", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_solutionsummary(IntPtr task, streamtype whichstream);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_updatesolutioninfo", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_updatesolutioninfo(IntPtr task, soltype whichsol);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_optimizersummary", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_optimizersummary(IntPtr task, streamtype whichstream);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_strtoconetype", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_strtoconetype(IntPtr task, byte[] str, out conetype conetype);
    /// <summary>
    /// Returns the status key as a plain int rather than stakey.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_strtosk", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_strtosk(IntPtr task, byte[] str, out int sk);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_writedata", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_writedata(IntPtr task, byte[] filename);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_writetask", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_writetask(IntPtr task, byte[] filename);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_readtask", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_readtask(IntPtr task, byte[] filename);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_writeparamfile", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_writeparamfile(IntPtr task, byte[] filename);
    /// <summary>
    /// Returns a new task pointer through inftask, separate from native_task; it is a raw IntPtr
    /// that the garbage collector will never release.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_getinfeasiblesubproblem", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_getinfeasiblesubproblem(IntPtr task, soltype whichsol, out IntPtr inftask);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_writesolution", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_writesolution(IntPtr task, soltype whichsol, byte[] filename);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_writejsonsol", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_writejsonsol(IntPtr task, byte[] filename);
    #endregion

    #region Native bindings: sensitivity analysis and optimization
    /// <summary>
    /// Two index groups, subi with marki and numi, and subj with markj and numj, each come with
    /// four output arrays, and every array must hold at least its group's count.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_primalsensitivity", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_primalsensitivity(IntPtr task, int numi, int[] subi, mark[] marki, int numj, int[] subj, mark[] markj, double[] leftpricei, double[] rightpricei, double[] leftrangei, double[] rightrangei, double[] leftpricej, double[] rightpricej, double[] leftrangej, double[] rightrangej);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_sensitivityreport", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_sensitivityreport(IntPtr task, streamtype whichstream);
    /// <summary>
    /// Single-group form with four output arrays sized by numj.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_dualsensitivity", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_dualsensitivity(IntPtr task, int numj, int[] subj, double[] leftpricej, double[] rightpricej, double[] leftrangej, double[] rightrangej);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_checkconvexity", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_checkconvexity(IntPtr task);
    /// <summary>
    /// server and port are byte arrays, so the caller encodes them; the termination code returns
    /// through out trmcode as with optimizetrm.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_optimizermt", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_optimizermt(IntPtr task, byte[] server, byte[] port, out rescode trmcode);
    /// <summary>
    /// token is byte data the caller supplies, and the same server, port and token triple appears
    /// in asyncstop, asyncpoll and asyncgetresult.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_asyncoptimize", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_asyncoptimize(IntPtr task, byte[] server, byte[] port, byte[] token);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_asyncstop", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_asyncstop(IntPtr task, byte[] server, byte[] port, byte[] token);
    /// <summary>
    /// Three outs: respavailable as an int flag plus two rescode values; asyncgetresult has the
    /// identical list.
    /// </summary>
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_asyncpoll", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_asyncpoll(IntPtr task, byte[] server, byte[] port, byte[] token, out int respavailable, out rescode resp, out rescode trm);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_asyncgetresult", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_asyncgetresult(IntPtr task, byte[] server, byte[] port, byte[] token, out int respavailable, out rescode resp, out rescode trm);
    #endregion
  }
}
