/*
   File:      Task.BarDataAndBounds.cs

   Description :  Implementation of the task class.

*/

namespace evnerel
{
  public partial class Task
    : System.IDisposable
  {
    /// <summary>
    /// Wraps the task's native MSK_XX_ calls for sparsity patterns, per-index entries, block
    /// triplets and bounds, and every method follows the same path: lock the Task instance, read
    /// the handle from Native, call native code, and pass each returned rescode to handle_res.
    /// Methods that fill caller arrays work in two steps. First they ask the native side for an
    /// element count, then they require each output array to be non-null and at least that long,
    /// and they pass the count as the capacity of the fill call. Setters with a count check each
    /// input array against it, while list setters without one derive the count from array lengths
    /// that must agree. Paired overloads that return a value or use an out parameter make the same
    /// native call.
    /// </summary>
    public void getnumbaranz(out long nz)
    {
        // Every method here locks this same object, so calls on one Task instance from different
        // threads run one at a time.
        lock (this)
        {
            rescode res_ = rescode.ok;
        
            // Native supplies the handle that is passed as the first argument to each MSK_XX_ call
            // in these methods.
            global::System.IntPtr task_ = Native;
        
            // nz is filled by the native call, and the status goes to handle_res straight after,
            // before the method returns.
            res_ = MSK_XX_getnumbaranz(task_,out nz);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Fills idxj with values read from the native side and reports in numnz how many were written,
    /// so idxj must be non-null and have room for at least the count given by MSK_XX_getnumbarcnz.
    /// </summary>
    public void getbarcsparsity(out long numnz,
      long[] idxj)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            long numidxj_tmp;
            numidxj_tmp = 0;
            rescode subres_ = rescode.ok;

            // The count is read first because it sets both the shortest idxj accepted and the
            // capacity given to the fill call. Both native calls run under the same lock, so no
            // other locked method on this instance can change the count in between.
            subres_ = MSK_XX_getnumbarcnz(task_, out numidxj_tmp);
            handle_res(subres_);

            long maxnumidxj_tmp = numidxj_tmp;
            if (idxj == null)
              throw new NullArrayException("Array argument \"idxj\" may not be null");
            if (idxj == null) throw new ArrayLengthException("getbarcsparsity", "idxj");
            // Example: with a count of 5, an idxj of length 3 throws ArrayLengthException because
            // 5 > 3. Lengths 5 and 8 both pass, and the native call is still told the capacity is
            // 5.
            if (idxj != null) { long tmp_len = maxnumidxj_tmp; if (tmp_len > idxj.Length) throw new ArrayLengthException("getbarcsparsity", "idxj"); }
            // maxnumidxj_tmp is the capacity, and numnz receives the number of entries actually
            // written.
            res_ = MSK_XX_getbarcsparsity(task_,maxnumidxj_tmp,out numnz,idxj);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Same two-step pattern as getbarcsparsity, but the count comes from MSK_XX_getnumbaranz, the
    /// same native call getnumbaranz makes, and the fill goes through MSK_XX_getbarasparsity.
    /// </summary>
    public void getbarasparsity(out long numnz,
      long[] idxij)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            long numidxij_tmp;
            numidxij_tmp = 0;
            rescode subres_ = rescode.ok;

            // A count of zero lets any non-null idxij through, an empty array included, and the
            // fill call then gets a capacity of 0.
            subres_ = MSK_XX_getnumbaranz(task_, out numidxij_tmp);
            handle_res(subres_);

            long maxnumidxij_tmp = numidxij_tmp;
            if (idxij == null)
              throw new NullArrayException("Array argument \"idxij\" may not be null");
            if (idxij == null) throw new ArrayLengthException("getbarasparsity", "idxij");
            if (idxij != null) { long tmp_len = maxnumidxij_tmp; if (tmp_len > idxij.Length) throw new ArrayLengthException("getbarasparsity", "idxij"); }
            // numnz reports how many of the maxnumidxij_tmp slots were filled.
            res_ = MSK_XX_getbarasparsity(task_,maxnumidxij_tmp,out numnz,idxij);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Returns the count MSK_XX_getbarcidxinfo reports for idx, and idx goes to native code with no
    /// range check on this side. num is declared outside the lock so it can be returned after the
    /// lock is released.
    /// </summary>
    public long getbarcidxinfo(long idx)
    {
        long num;
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getbarcidxinfo(task_,idx,out num);
            handle_res(res_);
        }
        return num;
    }

    /// <summary>
    /// Out-parameter form of the overload above, with the same native call and the same value in
    /// num.
    /// </summary>
    public void getbarcidxinfo
      (long  idx , out long  num)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getbarcidxinfo(task_,idx,out num);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Hands idx to MSK_XX_getbarcidxj unchecked and returns its answer through j.
    /// </summary>
    public void getbarcidxj
      (long  idx , out int  j)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getbarcidxj(task_,idx,out j);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Reads the entry at idx. j and num come back from native code, and sub and weights are filled
    /// side by side, so both arrays must hold at least the count getbarcidxinfo gives for the same
    /// idx.
    /// </summary>
    public void getbarcidx(long idx, out int j, out long num, long[] sub, double[] weights)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;
            global::System.IntPtr task_ = Native;

            long numnzj_tmp;
            numnzj_tmp = 0;
            rescode subres_ = rescode.ok;


            // The count is looked up for this idx, not for the whole task, because it is what
            // sizes sub and weights for this one entry.
            subres_ = MSK_XX_getbarcidxinfo(task_, idx, out numnzj_tmp);
            handle_res(subres_);


            long maxnumnzj_tmp = numnzj_tmp;
            if (sub == null)
              throw new NullArrayException("Array argument \"sub\" may not be null");
            if (sub == null) throw new ArrayLengthException("getbarcidx", "sub");
            // Arrays are checked in order, sub then weights, so the first one too short is the one
            // named in the exception.
            if (sub != null) { long tmp_len = maxnumnzj_tmp; if (tmp_len > sub.Length) throw new ArrayLengthException("getbarcidx", "sub"); }
            if (weights == null)
              throw new NullArrayException("Array argument \"weights\" may not be null");
            if (weights == null) throw new ArrayLengthException("getbarcidx", "weights");
            // Example: with a count of 4, a sub of length 4 passes, and then a weights of length 3
            // throws ArrayLengthException naming weights.
            if (weights != null) { long tmp_len = maxnumnzj_tmp; if (tmp_len > weights.Length) throw new ArrayLengthException("getbarcidx", "weights"); }
            // maxnumnzj_tmp tells native code how much room sub and weights have, and num receives
            // how many entries were written.
            res_ = MSK_XX_getbarcidx(task_,idx,maxnumnzj_tmp,out j,out num,sub,weights);
            handle_res(res_);
        }
    }


    /// <summary>
    /// Returns the count MSK_XX_getbaraidxinfo reports for idx. That count is also the minimum
    /// array length getbaraidx demands for the same idx.
    /// </summary>
    public long getbaraidxinfo
      (long  idx)
    {
        long num;
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getbaraidxinfo(task_,idx,out num);
            handle_res(res_);
        }
        return num;
    }

    /// <summary>
    /// Out-parameter form of the overload above, making the same native call.
    /// </summary>
    public void getbaraidxinfo
      (long  idx , out long  num)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getbaraidxinfo(task_,idx,out num);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Returns through i and j the pair MSK_XX_getbaraidxij reports for idx, with no check of idx
    /// here.
    /// </summary>
    public void getbaraidxij
      (long  idx , out int  i , out int  j)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getbaraidxij(task_,idx,out i,out j);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Counterpart of getbarcidx that yields both i and j and returns num. sub and weights are
    /// sized by the count getbaraidxinfo gives for this idx.
    /// </summary>
    public long getbaraidx(long idx, out int i, out int j, long[] sub, double[] weights)
    {
        long num;
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            long numzk_tmp;
            numzk_tmp = 0;
            rescode subres_ = rescode.ok;

            // Read under the same lock as the fill call below, so the capacity checked against the
            // arrays is the one the native side sees.
            subres_ = MSK_XX_getbaraidxinfo(task_, idx, out numzk_tmp);
            handle_res(subres_);

            long maxnumzk_tmp = numzk_tmp;
            if (sub == null)
              throw new NullArrayException("Array argument \"sub\" may not be null");
            if (sub == null) throw new ArrayLengthException("getbaraidx", "sub");
            // Example: a count of 6 with a sub of length 5 throws ArrayLengthException naming sub
            // before weights is looked at.
            if (sub != null) { long tmp_len = maxnumzk_tmp; if (tmp_len > sub.Length) throw new ArrayLengthException("getbaraidx", "sub"); }
            if (weights == null)
              throw new NullArrayException("Array argument \"weights\" may not be null");
            if (weights == null) throw new ArrayLengthException("getbaraidx", "weights");
            if (weights != null) { long tmp_len = maxnumzk_tmp; if (tmp_len > weights.Length) throw new ArrayLengthException("getbaraidx", "weights"); }
            // num is assigned here and returned only after the lock is released.
            res_ = MSK_XX_getbaraidx(task_,idx,maxnumzk_tmp,out i,out j,out num,sub,weights);
            handle_res(res_);

        }
        return num;
    }

    /// <summary>
    /// Out-parameter form of the overload above, with the same checks in the same order and the
    /// same native call.
    /// </summary>
    public void getbaraidx(long idx, out int i, out int j, out long num, long[] sub, double[] weights)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            long numzk_tmp;
            numzk_tmp = 0;
            rescode subres_ = rescode.ok;

            subres_ = MSK_XX_getbaraidxinfo(task_, idx, out numzk_tmp);
            handle_res(subres_);

            long maxnumzk_tmp = numzk_tmp;
            if (sub == null)
              throw new NullArrayException("Array argument \"sub\" may not be null");
            if (sub == null) throw new ArrayLengthException("getbaraidx", "sub");
            if (sub != null) { long tmp_len = maxnumzk_tmp; if (tmp_len > sub.Length) throw new ArrayLengthException("getbaraidx", "sub"); }
            if (weights == null)
              throw new NullArrayException("Array argument \"weights\" may not be null");
            if (weights == null) throw new ArrayLengthException("getbaraidx", "weights");
            if (weights != null) { long tmp_len = maxnumzk_tmp; if (tmp_len > weights.Length) throw new ArrayLengthException("getbaraidx", "weights"); }
            res_ = MSK_XX_getbaraidx(task_,idx,maxnumzk_tmp,out i,out j,out num,sub,weights);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Returns the number of stored entries. The getbarcblocktriplet overloads read this same count
    /// and use it as the minimum length of all four arrays.
    /// </summary>
    public long getnumbarcblocktriplets()
    {
        long num;
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getnumbarcblocktriplets(task_,out num);
            handle_res(res_);
        }
        return num;
    }

    /// <summary>
    /// Out-parameter form of the overload above.
    /// </summary>
    public void getnumbarcblocktriplets
      (out long num)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getnumbarcblocktriplets(task_,out num);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Passes num entries, spread over the four parallel arrays, to native code. Each array must be
    /// non-null and at least num long.
    /// </summary>
    public void putbarcblocktriplet(long num, int[] subj, int[] subk, int[] subl, double[] valjkl)
    {
        lock(this)
        {
          rescode res_ = rescode.ok;
          global::System.IntPtr task_ = Native;
          
          {
            if (subj == null)
              throw new NullArrayException("Array argument \"subj\" may not be null");
            if (subj == null) throw new ArrayLengthException("putbarcblocktriplet", "subj");
            // Longer arrays are accepted and only the count says how much is used. A negative num
            // is never greater than a length, so it passes these checks and reaches the native
            // call unchanged.
            if (subj != null) { long tmp_len = num; if (tmp_len > subj.Length) throw new ArrayLengthException("putbarcblocktriplet", "subj"); }
          }

          {
            if (subk == null)
              throw new NullArrayException("Array argument \"subk\" may not be null");
            if (subk == null) throw new ArrayLengthException("putbarcblocktriplet", "subk");
            // Checks run subj, subk, subl, valjkl, so the first failing array is the one reported.
            if (subk != null) { long tmp_len = num; if (tmp_len > subk.Length) throw new ArrayLengthException("putbarcblocktriplet", "subk"); }
          }

          {
            if (subl == null)
              throw new NullArrayException("Array argument \"subl\" may not be null");
            if (subl == null) throw new ArrayLengthException("putbarcblocktriplet", "subl");
            if (subl != null) { long tmp_len = num; if (tmp_len > subl.Length) throw new ArrayLengthException("putbarcblocktriplet", "subl"); }
          }

          {
            if (valjkl == null)
              throw new NullArrayException("Array argument \"valjkl\" may not be null");
            if (valjkl == null) throw new ArrayLengthException("putbarcblocktriplet", "valjkl");
            if (valjkl != null) { long tmp_len = num; if (tmp_len > valjkl.Length) throw new ArrayLengthException("putbarcblocktriplet", "valjkl"); }
          }


          // The arrays go out as given, with num as the shared count.
          res_ = MSK_XX_putbarcblocktriplet(task_,num,subj,subk,subl,valjkl);
          handle_res(res_);
        }
    }

    /// <summary>
    /// Reads every stored entry into the four arrays and returns how many were written. The
    /// capacity is the count from MSK_XX_getnumbarcblocktriplets, and every array must be at least
    /// that long.
    /// </summary>
    public long getbarcblocktriplet(int[] subj, int[] subk, int[] subl, double[] valjkl)
    {
      long num;
      lock(this)
        {
         rescode res_ = rescode.ok;
         global::System.IntPtr task_ = Native;
         long maxnum_tmp;
         maxnum_tmp = 0;
         rescode  subres_ = rescode.ok;
         
        
         // The count must come first, since it is both the minimum length checked below and the
         // capacity given to the fill call.
         subres_ = MSK_XX_getnumbarcblocktriplets(task_,out maxnum_tmp);
         handle_res(subres_);

         {
            if (subj == null)
              throw new NullArrayException("Array argument \"subj\" may not be null");
            if (subj == null) throw new ArrayLengthException("getbarcblocktriplet", "subj");
            if (subj != null) { long tmp_len = maxnum_tmp; if (tmp_len > subj.Length) throw new ArrayLengthException("getbarcblocktriplet", "subj"); }
          }

          {
            if (subk == null)
              throw new NullArrayException("Array argument \"subk\" may not be null");
            if (subk == null) throw new ArrayLengthException("getbarcblocktriplet", "subk");
            if (subk != null) { long tmp_len = maxnum_tmp; if (tmp_len > subk.Length) throw new ArrayLengthException("getbarcblocktriplet", "subk"); }
          }

          {
            if (subl == null)
              throw new NullArrayException("Array argument \"subl\" may not be null");
            if (subl == null) throw new ArrayLengthException("getbarcblocktriplet", "subl");
            // Example: with a count of 10 and arrays of length 10, 10, 9 and 10, the check on subl
            // throws ArrayLengthException and valjkl is never checked.
            if (subl != null) { long tmp_len = maxnum_tmp; if (tmp_len > subl.Length) throw new ArrayLengthException("getbarcblocktriplet", "subl"); }
          }

          {
            if (valjkl == null)
              throw new NullArrayException("Array argument \"valjkl\" may not be null");
            if (valjkl == null) throw new ArrayLengthException("getbarcblocktriplet", "valjkl");
            if (valjkl != null) { long tmp_len = maxnum_tmp; if (tmp_len > valjkl.Length) throw new ArrayLengthException("getbarcblocktriplet", "valjkl"); }
          }


         // maxnum_tmp is the room available in each array, and num receives how many entries
         // native code wrote.
         res_ = MSK_XX_getbarcblocktriplet(task_,maxnum_tmp,out num,subj,subk,subl,valjkl);
         handle_res(res_);
        }
        return num;
    }

    /// <summary>
    /// Out-parameter form of the overload above, with identical checks and the same native call.
    /// </summary>
    public void getbarcblocktriplet(out long num, int[] subj, int[] subk, int[] subl, double[] valjkl)
    {
      lock(this)
        {
         rescode res_ = rescode.ok;
         global::System.IntPtr task_ = Native;
         long maxnum_tmp;
         maxnum_tmp = 0;
         rescode  subres_ = rescode.ok;
         
        
         subres_ = MSK_XX_getnumbarcblocktriplets(task_,out maxnum_tmp);
         handle_res(subres_);

         {
            if (subj == null)
              throw new NullArrayException("Array argument \"subj\" may not be null");
            if (subj == null) throw new ArrayLengthException("getbarcblocktriplet", "subj");
            if (subj != null) { long tmp_len = maxnum_tmp; if (tmp_len > subj.Length) throw new ArrayLengthException("getbarcblocktriplet", "subj"); }
          }

          {
            if (subk == null)
              throw new NullArrayException("Array argument \"subk\" may not be null");
            if (subk == null) throw new ArrayLengthException("getbarcblocktriplet", "subk");
            if (subk != null) { long tmp_len = maxnum_tmp; if (tmp_len > subk.Length) throw new ArrayLengthException("getbarcblocktriplet", "subk"); }
          }

          {
            if (subl == null)
              throw new NullArrayException("Array argument \"subl\" may not be null");
            if (subl == null) throw new ArrayLengthException("getbarcblocktriplet", "subl");
            if (subl != null) { long tmp_len = maxnum_tmp; if (tmp_len > subl.Length) throw new ArrayLengthException("getbarcblocktriplet", "subl"); }
          }

          {
            if (valjkl == null)
              throw new NullArrayException("Array argument \"valjkl\" may not be null");
            if (valjkl == null) throw new ArrayLengthException("getbarcblocktriplet", "valjkl");
            if (valjkl != null) { long tmp_len = maxnum_tmp; if (tmp_len > valjkl.Length) throw new ArrayLengthException("getbarcblocktriplet", "valjkl"); }
          }


         res_ = MSK_XX_getbarcblocktriplet(task_,maxnum_tmp,out num,subj,subk,subl,valjkl);
         handle_res(res_);
        }
    }



    /// <summary>
    /// Same as putbarcblocktriplet with a fifth index array, subi, placed first. All five arrays
    /// must be non-null and at least num long.
    /// </summary>
    public void putbarablocktriplet(long num, int[] subi, int[] subj, int[] subk, int[] subl, double[] valijkl)
    {
        lock(this)
        {
          rescode res_ = rescode.ok;
          global::System.IntPtr task_ = Native;
          
          {
            if (subi == null)
              throw new NullArrayException("Array argument \"subi\" may not be null");
            if (subi == null) throw new ArrayLengthException("putbarablocktriplet", "subi");
            // As with the four-array setter, a negative num passes every length check here.
            if (subi != null) { long tmp_len = num; if (tmp_len > subi.Length) throw new ArrayLengthException("putbarablocktriplet", "subi"); }
          }

          {
            if (subj == null)
              throw new NullArrayException("Array argument \"subj\" may not be null");
            if (subj == null) throw new ArrayLengthException("putbarablocktriplet", "subj");
            if (subj != null) { long tmp_len = num; if (tmp_len > subj.Length) throw new ArrayLengthException("putbarablocktriplet", "subj"); }
          }

          {
            if (subk == null)
              throw new NullArrayException("Array argument \"subk\" may not be null");
            if (subk == null) throw new ArrayLengthException("putbarablocktriplet", "subk");
            // Checks run subi, subj, subk, subl, valijkl, so the first failing array is the one
            // named.
            if (subk != null) { long tmp_len = num; if (tmp_len > subk.Length) throw new ArrayLengthException("putbarablocktriplet", "subk"); }
          }

          {
            if (subl == null)
              throw new NullArrayException("Array argument \"subl\" may not be null");
            if (subl == null) throw new ArrayLengthException("putbarablocktriplet", "subl");
            if (subl != null) { long tmp_len = num; if (tmp_len > subl.Length) throw new ArrayLengthException("putbarablocktriplet", "subl"); }
          }

          {
            if (valijkl == null)
              throw new NullArrayException("Array argument \"valijkl\" may not be null");
            if (valijkl == null) throw new ArrayLengthException("putbarablocktriplet", "valijkl");
            if (valijkl != null) { long tmp_len = num; if (tmp_len > valijkl.Length) throw new ArrayLengthException("putbarablocktriplet", "valijkl"); }
          }


          // All five arrays go out together with num as their shared count.
          res_ = MSK_XX_putbarablocktriplet(task_,num,subi,subj,subk,subl,valijkl);
          handle_res(res_);
        }
    }

    /// <summary>
    /// Returns the stored count. The getbarablocktriplet overloads use it as the minimum length of
    /// their five arrays.
    /// </summary>
    public long getnumbarablocktriplets()
    {
        long num;
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getnumbarablocktriplets(task_,out num);
            handle_res(res_);
        }
        return num;
    }

    /// <summary>
    /// Out-parameter form of the overload above.
    /// </summary>
    public void getnumbarablocktriplets
      (out long num)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;

            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_getnumbarablocktriplets(task_,out num);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Reads every stored entry into five parallel arrays, sized by the count from
    /// MSK_XX_getnumbarablocktriplets, and returns how many were written.
    /// </summary>
    public long getbarablocktriplet(int[] subi, int[] subj, int[] subk, int[] subl, double[] valijkl)
    {
        long num;
        lock (this)
        {
        rescode res_ = rescode.ok;
        global::System.IntPtr task_ = Native;
        long maxnum_tmp;
        maxnum_tmp = 0;
        rescode subres_ = rescode.ok;


        // Read under the same lock as the fill call, so the length checks and the capacity agree.
        subres_ = MSK_XX_getnumbarablocktriplets(task_, out maxnum_tmp);
        handle_res(subres_);

            if (subi == null)
              throw new NullArrayException("Array argument \"subi\" may not be null");
            if (subi == null) throw new ArrayLengthException("getbarablocktriplet", "subi");
            // Example: with a count of 3, a subi of length 2 throws ArrayLengthException naming
            // subi, and the other four arrays are not checked.
            if (subi != null) { long tmp_len = maxnum_tmp; if (tmp_len > subi.Length) throw new ArrayLengthException("getbarablocktriplet", "subi"); }

            if (subj == null)
              throw new NullArrayException("Array argument \"subj\" may not be null");
            if (subj == null) throw new ArrayLengthException("getbarablocktriplet", "subj");
            if (subj != null) { long tmp_len = maxnum_tmp; if (tmp_len > subj.Length) throw new ArrayLengthException("getbarablocktriplet", "subj"); }

            if (subk == null)
              throw new NullArrayException("Array argument \"subk\" may not be null");
            if (subk == null) throw new ArrayLengthException("getbarablocktriplet", "subk");
            if (subk != null) { long tmp_len = maxnum_tmp; if (tmp_len > subk.Length) throw new ArrayLengthException("getbarablocktriplet", "subk"); }

            if (subl == null)
              throw new NullArrayException("Array argument \"subl\" may not be null");
            if (subl == null) throw new ArrayLengthException("getbarablocktriplet", "subl");
            if (subl != null) { long tmp_len = maxnum_tmp; if (tmp_len > subl.Length) throw new ArrayLengthException("getbarablocktriplet", "subl"); }

            if (valijkl == null)
              throw new NullArrayException("Array argument \"valijkl\" may not be null");
            if (valijkl == null) throw new ArrayLengthException("getbarablocktriplet", "valijkl");
            if (valijkl != null) { long tmp_len = maxnum_tmp; if (tmp_len > valijkl.Length) throw new ArrayLengthException("getbarablocktriplet", "valijkl"); }

            // num receives the number written, which is at most maxnum_tmp.
            res_ = MSK_XX_getbarablocktriplet(task_,maxnum_tmp,out num,subi,subj,subk,subl,valijkl);
            handle_res(res_);
        }
        return num;
    }

    /// <summary>
    /// Out-parameter form of the overload above, with the same checks and native call.
    /// </summary>
    public void getbarablocktriplet(out long num, int[] subi, int[] subj, int[] subk, int[] subl, double[] valijkl)
    {
        lock (this)
        {
        rescode res_ = rescode.ok;
        global::System.IntPtr task_ = Native;
        long maxnum_tmp;
        maxnum_tmp = 0;
        rescode subres_ = rescode.ok;


        subres_ = MSK_XX_getnumbarablocktriplets(task_, out maxnum_tmp);
        handle_res(subres_);

            if (subi == null)
              throw new NullArrayException("Array argument \"subi\" may not be null");
            if (subi == null) throw new ArrayLengthException("getbarablocktriplet", "subi");
            if (subi != null) { long tmp_len = maxnum_tmp; if (tmp_len > subi.Length) throw new ArrayLengthException("getbarablocktriplet", "subi"); }

            if (subj == null)
              throw new NullArrayException("Array argument \"subj\" may not be null");
            if (subj == null) throw new ArrayLengthException("getbarablocktriplet", "subj");
            if (subj != null) { long tmp_len = maxnum_tmp; if (tmp_len > subj.Length) throw new ArrayLengthException("getbarablocktriplet", "subj"); }

            if (subk == null)
              throw new NullArrayException("Array argument \"subk\" may not be null");
            if (subk == null) throw new ArrayLengthException("getbarablocktriplet", "subk");
            if (subk != null) { long tmp_len = maxnum_tmp; if (tmp_len > subk.Length) throw new ArrayLengthException("getbarablocktriplet", "subk"); }

            if (subl == null)
              throw new NullArrayException("Array argument \"subl\" may not be null");
            if (subl == null) throw new ArrayLengthException("getbarablocktriplet", "subl");
            if (subl != null) { long tmp_len = maxnum_tmp; if (tmp_len > subl.Length) throw new ArrayLengthException("getbarablocktriplet", "subl"); }

            if (valijkl == null)
              throw new NullArrayException("Array argument \"valijkl\" may not be null");
            if (valijkl == null) throw new ArrayLengthException("getbarablocktriplet", "valijkl");
            if (valijkl != null) { long tmp_len = maxnum_tmp; if (tmp_len > valijkl.Length) throw new ArrayLengthException("getbarablocktriplet", "valijkl"); }

            res_ = MSK_XX_getbarablocktriplet(task_,maxnum_tmp,out num,subi,subj,subk,subl,valijkl);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Sets one bound. accmode, i, bk, bl and bu go to native code unchanged, and nothing is
    /// range-checked on this side.
    /// </summary>
    public void putbound(accmode accmode,
      int i,
      boundkey bk,
      double bl,
      double bu)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;
            
            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_putbound(task_,accmode,i,bk,bl,bu);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Takes the count from the arrays themselves. The first non-null array, in the order sub, bk,
    /// bl, bu, sets num_tmp, and each later non-null array must have exactly that length.
    /// </summary>
    public void putboundlist(accmode accmode,
      int[] sub,
      boundkey[] bk,
      double[] bl,
      double[] bu)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;
            
            global::System.IntPtr task_ = Native;

              int num_tmp = 0;
              // Skipped when all four are null, which leaves num_tmp at 0, and the null check on
              // sub below then throws NullArrayException.
              if (sub != null || bk != null || bl != null || bu != null)
              {
                // firstmatch_ records whether num_tmp has been taken from an array yet, so later
                // arrays are compared rather than assigned.
                bool firstmatch_ = false;
                if(sub != null)
                {
                  if(!firstmatch_)
                  {
                    num_tmp = sub.Length;
                    firstmatch_ = true;
                  }
                  else
                  {
                    // Example: sub and bk of length 3 and bl of length 2 throw
                    // ArrayLengthException naming bl, and bu is never examined.
                    if (num_tmp != sub.Length)
                      throw new ArrayLengthException("putboundlist", "sub");
                  }
                }

                if(bk != null)
                {
                  if(!firstmatch_)
                  {
                    num_tmp = bk.Length;
                    firstmatch_ = true;
                  }
                  else
                  {
                    if (num_tmp != bk.Length)
                      throw new ArrayLengthException("putboundlist", "bk");
                  }
                }

                if(bl != null)
                {
                  if(!firstmatch_)
                  {
                    num_tmp = bl.Length;
                    firstmatch_ = true;
                  }
                  else
                  {
                    if (num_tmp != bl.Length)
                      throw new ArrayLengthException("putboundlist", "bl");
                  }
                }

                if(bu != null)
                {
                  if(!firstmatch_)
                  {
                    num_tmp = bu.Length;
                    firstmatch_ = true;
                  }
                  else
                  {
                    if (num_tmp != bu.Length)
                      throw new ArrayLengthException("putboundlist", "bu");
                  }
                }

              }
        
            // The null checks come after the length checks. With sub null, bk of length 3 and bl
            // of length 2, the error is ArrayLengthException for bl rather than NullArrayException
            // for sub.
            if (sub == null)
              throw new NullArrayException("Array argument \"sub\" may not be null");
            if (sub == null) throw new ArrayLengthException("putboundlist", "sub");
            if (bk == null)
              throw new NullArrayException("Array argument \"bk\" may not be null");
            if (bk == null) throw new ArrayLengthException("putboundlist", "bk");
            if (bl == null)
              throw new NullArrayException("Array argument \"bl\" may not be null");
            if (bl == null) throw new ArrayLengthException("putboundlist", "bl");
            if (bu == null)
              throw new NullArrayException("Array argument \"bu\" may not be null");
            if (bu == null) throw new ArrayLengthException("putboundlist", "bu");
            // By this point all four arrays are non-null and equal in length, and num_tmp is that
            // common length.
            res_ = MSK_XX_putboundlist(task_,accmode,num_tmp,sub,bk,bl,bu);
            handle_res(res_);
        }
    }

    /// <summary>
    /// The caller gives num. Each array must be at least num long, so unlike the overload above,
    /// arrays of different lengths are fine as long as none is shorter than num.
    /// </summary>
    public void putboundlist(accmode accmode,
      int num,
      int[] sub,
      boundkey[] bk,
      double[] bl,
      double[] bu)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;
            
            global::System.IntPtr task_ = Native;
            
            // A null array fails this same test and gets ArrayLengthException, not
            // NullArrayException. Example: with num 2, a sub of length 5 passes and a bk of length
            // 1 throws naming bk.
            if (sub == null || sub.Length < num)
              throw new ArrayLengthException("putboundlist", "sub");
            if (bk == null || bk.Length < num)
              throw new ArrayLengthException("putboundlist", "bk");
            if (bl == null || bl.Length < num)
              throw new ArrayLengthException("putboundlist", "bl");
            // As with the block-triplet setters, a negative num satisfies all four comparisons.
            if (bu == null || bu.Length < num)
              throw new ArrayLengthException("putboundlist", "bu");
            if (sub == null)
              throw new NullArrayException("Array argument \"sub\" may not be null");
            if (sub == null) throw new ArrayLengthException("putboundlist", "sub");
            if (bk == null)
              throw new NullArrayException("Array argument \"bk\" may not be null");
            if (bk == null) throw new ArrayLengthException("putboundlist", "bk");
            if (bl == null)
              throw new NullArrayException("Array argument \"bl\" may not be null");
            if (bl == null) throw new ArrayLengthException("putboundlist", "bl");
            if (bu == null)
              throw new NullArrayException("Array argument \"bu\" may not be null");
            if (bu == null) throw new ArrayLengthException("putboundlist", "bu");
            // Only the count num is passed, so elements past num in longer arrays are handed over
            // but not covered by the count.
            res_ = MSK_XX_putboundlist(task_,accmode,num,sub,bk,bl,bu);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Counterpart of putbound without accmode. i, bk, bl and bu go straight to MSK_XX_putconbound
    /// with no checks here.
    /// </summary>
    public void putconbound(int i,
      boundkey bk,
      double bl,
      double bu)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;
            
            global::System.IntPtr task_ = Native;

            res_ = MSK_XX_putconbound(task_,i,bk,bl,bu);
            handle_res(res_);
        }
    }

    /// <summary>
    /// Same length rules as the four-array putboundlist, without accmode. The first non-null array
    /// sets the count, the rest must match it exactly, and then each array must be non-null.
    /// </summary>
    public void putconboundlist(int[] sub,
      boundkey[] bk,
      double[] bl,
      double[] bu)
    {
        lock (this)
        {
            rescode res_ = rescode.ok;
            
            global::System.IntPtr task_ = Native;

              int num_tmp = 0;
              // When all four arrays are null, num_tmp stays 0 and the later check on sub throws
              // NullArrayException.
              if (sub != null || bk != null || bl != null || bu != null)
              {
                bool firstmatch_ = false;
                if(sub != null)
                {
                  if(!firstmatch_)
                  {
                    num_tmp = sub.Length;
                    firstmatch_ = true;
                  }
                  else
                  {
                    if (num_tmp != sub.Length)
                      throw new ArrayLengthException("putconboundlist", "sub");
                  }
                }

                if(bk != null)
                {
                  if(!firstmatch_)
                  {
                    num_tmp = bk.Length;
                    firstmatch_ = true;
                  }
                  else
                  {
                    // Example: sub of length 4 and bk of length 5 throw ArrayLengthException
                    // naming bk, and bl and bu are not examined.
                    if (num_tmp != bk.Length)
                      throw new ArrayLengthException("putconboundlist", "bk");
                  }
                }

                if(bl != null)
                {
                  if(!firstmatch_)
                  {
                    num_tmp = bl.Length;
                    firstmatch_ = true;
                  }
                  else
                  {
                    if (num_tmp != bl.Length)
                      throw new ArrayLengthException("putconboundlist", "bl");
                  }
                }

                if(bu != null)
                {
                  if(!firstmatch_)
                  {
                    num_tmp = bu.Length;
                    firstmatch_ = true;
                  }
                  else
                  {
                    if (num_tmp != bu.Length)
                      throw new ArrayLengthException("putconboundlist", "bu");
                  }
                }

              }
        
            // Reached only when every non-null array has passed the length comparison, so a null
            // here gets NullArrayException for the first null array in the order sub, bk, bl, bu.
            if (sub == null)
              throw new NullArrayException("Array argument \"sub\" may not be null");
            if (sub == null) throw new ArrayLengthException("putconboundlist", "sub");
            if (bk == null)
              throw new NullArrayException("Array argument \"bk\" may not be null");
            if (bk == null) throw new ArrayLengthException("putconboundlist", "bk");
            if (bl == null)
              throw new NullArrayException("Array argument \"bl\" may not be null");
            if (bl == null) throw new ArrayLengthException("putconboundlist", "bl");
            if (bu == null)
              throw new NullArrayException("Array argument \"bu\" may not be null");
            if (bu == null) throw new ArrayLengthException("putconboundlist", "bu");
            // num_tmp is the common length of the four arrays and is the count native code
            // receives.
            res_ = MSK_XX_putconboundlist(task_,num_tmp,sub,bk,bl,bu);
            handle_res(res_);
        }
    }

  } // class Task
} // namespace evnerel
