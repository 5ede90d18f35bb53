/*
 * Wraps one native environment handle. The constructor creates the handle and throws Error on any
 * non-ok result, and the license setters forward their arguments to that same handle. Dispose and
 * the finalizer both go through dispose, which deletes the handle and zeroes the pointer, so a
 * second call finds nothing left to delete. Every operation locks the instance, which serializes
 * the license calls against disposal.
 */
using System;
using System.Runtime.InteropServices;

namespace evnerel
{
  public class Env : IDisposable
  {
    /// <summary>
    /// Native environment pointer, handed to Task through Native; it is IntPtr.Zero after disposal.
    /// </summary>
    private IntPtr native_env;

    #region Native bindings: environment
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_makeenv", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_makeenv(out IntPtr env, byte[] dbgfile);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_deleteenv", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_deleteenv(ref IntPtr env);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putlicensecode", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putlicensecode(IntPtr env, int[] code);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putlicensepath", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putlicensepath(IntPtr env, byte[] licensepath);
    [DllImport("mosekxx8_1", EntryPoint = "MSK_XX_putlicensewait", CharSet = CharSet.Unicode)]
    private static extern rescode MSK_XX_putlicensewait(IntPtr env, int licwait);
    #endregion

    public Env()
    {
      rescode res = MSK_XX_makeenv(out native_env, null);
      handle_res(res);
    }

    /// <summary>
    /// Fallback for when Dispose is never called; Dispose suppresses it.
    /// </summary>
    ~Env() { dispose(); }

    public void Dispose()
    {
      dispose();
      GC.SuppressFinalize(this);
    }

    private void dispose()
    {
      lock(this)
      {
        if (native_env != IntPtr.Zero)
          MSK_XX_deleteenv(ref native_env);
        native_env = IntPtr.Zero;
      }
    }

    internal IntPtr Native { get { return native_env; } }

    private static void handle_res(rescode r)
    {
      // Every code other than ok, including warnings, becomes an Error with no message text.
      // Task.handle_res, by contrast, separates warnings and attaches the last native error
      // message.
      if (r != rescode.ok)
        throw new Error(r);
    }

    public void putlicensecode(int[] code)
    {
      lock(this)
      {
        IntPtr env = Native;
        if (code == null) throw new NullArrayException("Array argument \"code\" may not be null");
        // code must hold at least license_buffer_length entries; longer arrays pass this check.
        if (code.Length < value.license_buffer_length) throw new ArrayLengthException("putlicensecode", "code");
        rescode res = MSK_XX_putlicensecode(env, code);
        handle_res(res);
      }
    }

    public void putlicensepath(string licensepath)
    {
      lock(this)
      {
        IntPtr env = Native;
        rescode res = MSK_XX_putlicensepath(env, Utils.String_to_UTF8(licensepath));
        handle_res(res);
      }
    }

    public void putlicensewait(int licwait)
    {
      lock(this)
      {
        IntPtr env = Native;
        rescode res = MSK_XX_putlicensewait(env, licwait);
        handle_res(res);
      }
    }
  }
}
