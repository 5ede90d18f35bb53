/*
 * Converts between .NET strings and zero-terminated UTF-8 byte buffers, and defines integer code
 * tables for option categories. String_to_UTF8 appends a terminating zero byte, and both
 * UTF8_to_String overloads scan for the first zero byte to find the length; the pointer overload
 * copies the bytes into a managed array and hands it to the array overload. The small classes each
 * group the codes of one category, and Val repeats those same codes under prefixed names in a
 * single class.
 */
using System.Text;

namespace evnerel
{
    public class Utils
    {
        /// <summary>
        /// Precondition: s is not null, since UTF8Encoding.GetByteCount throws
        /// ArgumentNullException on a null string.
        /// </summary>
        public static byte[] String_to_UTF8(string s)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            // One byte beyond the encoded length holds the terminator; for "hé" GetByteCount gives
            // 3 because é takes two bytes in UTF-8, so the array has 4 elements.
            byte[] bytes = new byte[encoding.GetByteCount(s) + 1];
            int    len   = encoding.GetBytes(s, 0, s.Length, bytes, 0);
            // GetBytes fills indices 0 to len - 1, where len equals the count used for the size,
            // so index len is the spare last slot and becomes the terminating zero.
            bytes[len] = 0;
            return bytes;
        }

        /// <summary>
        /// Precondition: b holds a zero byte. The scan stops at the first one and ignores
        /// everything after it; with no zero byte the index runs past the end and throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string UTF8_to_String(byte[] b)
        {  
            int len = 0;
            while (b[len] != 0) len++;
            int ncarray;
            char[] carray;
            System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
            // Decoding only the first len bytes keeps the terminator out of the result; for the
            // bytes 0x68, 0xC3, 0xA9, 0 the count is 3 and the string is "hé".
            ncarray = decoder.GetCharCount(b, 0, len);
            carray = new char[ncarray];

            decoder.GetChars(b, 0, len, carray, 0);
            return new string(carray);
        }
        /// <summary>
        /// The caller must pass a pointer to a zero-terminated buffer that stays valid for the
        /// whole call; using this overload needs unsafe code enabled.
        /// </summary>
        public unsafe static string UTF8_to_String(byte *b)
        {
            // A null pointer produces the literal text "(null)" instead of an exception.
            if (b == null) 
                return "(null)";

            int len = 0;
            while (b[len] != 0) len++;
            // Copies len + 1 bytes so the terminator comes along, because the array overload
            // relies on finding it to stop its scan.
            byte[] barray = new byte[len + 1];
            for (int i = 0; i < len + 1; i++) barray[i] = b[i];
            return UTF8_to_String(barray);
        }
    }

    /// <summary>
    /// The codes are plain int constants rather than an enum, so nothing ties a value to its
    /// category once it is passed as an int. Val holds a prefixed copy of every member in these
    /// tables, so a change here needs the matching change there.
    /// </summary>
    public class solveform
    {
        public const int free = 0;
        public const int primal = 1;
        public const int dual = 2;
    }

    public class sensitivitytype
    {
        public const int basis = 0;
        public const int optimal_partition = 1;
    }

    public class basindtype
    {
        public const int never = 0;
        public const int always = 1;
        public const int no_error = 2;
        public const int if_feasible = 3;
        public const int reservered = 4;
    }

    public class branchdir
    {
        public const int free = 0;
        public const int up = 1;
        public const int down = 2;
        public const int near = 3;
        public const int far = 4;
        public const int root_lp = 5;
        public const int guided = 6;
        public const int pseudocost = 7;
    }

    public class iomode
    {
        public const int read = 0;
        public const int write = 1;
        public const int readwrite = 2;
    }

    public class simseltype
    {
        public const int free = 0;
        public const int full = 1;
        public const int ase = 2;
        public const int devex = 3;
        public const int se = 4;
        public const int partial = 5;
    }

    public class miomode
    {
        public const int ignored = 0;
        public const int satisfied = 1;
    }

    public class scalingtype
    {
        public const int free = 0;
        public const int none = 1;
        public const int moderate = 2;
        public const int aggressive = 3;
    }

    public class mionodeseltype
    {
        public const int free = 0;
        public const int first = 1;
        public const int best = 2;
        public const int worst = 3;
        public const int hybrid = 4;
        public const int pseudo = 5;
    }

    public class onoffkey
    {
        public const int off = 0;
        public const int on = 1;
    }

    public class dataformat
    {
        public const int extension        = 0;
        public const int mps              = 1;
        public const int lp               = 2;
        public const int op               = 3;
        public const int xml              = 4;
        public const int free_mps         = 5;
        public const int task             = 6;
        public const int cb               = 7;
        public const int json_task        = 8;
    }

    public class orderingtype
    {
        public const int free           = 0;
        public const int appminloc      = 1;
        public const int experimental   = 2;
        public const int try_graphpar   = 3;
        public const int force_graphpar = 4;
        public const int none           = 5;
    }

    /// <summary>
    /// The value of free differs between tables: 0 in solveform and scalingtype, 1 here and in
    /// scalingmethod, 2 in optimizertype and presolvemode, so a code must come from the table for
    /// the setting it is used with.
    /// </summary>
    public class compresstype
    {
        public const int none     = 0;
        public const int free     = 1;
        public const int gzip     = 2;
    }

    public class mpsformat
    {
        public const int strict   = 0;
        public const int relaxed  = 1;
        public const int free     = 2;
        public const int cplex    = 3;
    }

    public class checkconvexitytype
    {
        public const int none     = 0;
        public const int simple   = 1;
        public const int full     = 2;
    }

    public class startpointtype
    {
        public const int free            = 0;
        public const int guess           = 1;
        public const int constant        = 2;
        public const int satisfy_bounds  = 3;
    }

    public class scalingmethod
    {
        public const int pow2  = 0;
        public const int free  = 1;
    }

    /// <summary>
    /// Val repeats both constants as Val.license_buffer_length and Val.max_str_len with the same
    /// values.
    /// </summary>
    public class value
    {
        public const int license_buffer_length = 21;
        public const int max_str_len = 1024;
    }

    public class optimizertype
    {
        public const int conic           = 0;
        public const int dual_simplex    = 1;
        public const int free            = 2;
        public const int free_simplex    = 3;
        public const int intpnt          = 4;
        public const int mixed_int       = 5;
        public const int primal_simplex  = 6;
    }

    public class presolvemode
    {
        public const int off     = 0;
        public const int on      = 1;
        public const int free    = 2;
    }

    public class miocontsoltype
    {
        public const int none     = 0;
        public const int root     = 1;
        public const int itg      = 2;
        public const int itg_rel  = 3;
    }

    /// <summary>
    /// Each name is a table member with its category as prefix; for example branch_dir_near equals
    /// branchdir.near, which is 3. Because values repeat across categories, Val.off, Val.solve_free
    /// and Val.optimizer_conic are all 0 and cannot be told apart once passed as an int.
    /// </summary>
    public class Val
    {
        public const int solve_free             = 0;
        public const int solve_primal           = 1;
        public const int solve_dual             = 2;
        public const int sensitivity_type_basis = 0;
        public const int sensitivity_type_optimal_partition= 1;
        public const int bi_never               = 0;
        public const int bi_always              = 1;
        public const int bi_no_error            = 2;
        public const int bi_if_feasible         = 3;
        public const int bi_reservered          = 4;
        public const int branch_dir_free        = 0;
        public const int branch_dir_up          = 1;
        public const int branch_dir_down        = 2;
        public const int branch_dir_near        = 3;
        public const int branch_dir_far         = 4;
        public const int branch_dir_root_lp     = 5;
        public const int branch_dir_guided      = 6;
        public const int branch_dir_pseudocost  = 7;
        public const int iomode_read            = 0;
        public const int iomode_write           = 1;
        public const int iomode_readwrite       = 2;
        public const int sim_selection_free     = 0;
        public const int sim_selection_full     = 1;
        public const int sim_selection_ase      = 2;
        public const int sim_selection_devex    = 3;
        public const int sim_selection_se       = 4;
        public const int sim_selection_partial  = 5;
        public const int mio_mode_ignored       = 0;
        public const int mio_mode_satisfied     = 1;
        public const int scaling_free           = 0;
        public const int scaling_none           = 1;
        public const int scaling_moderate       = 2;
        public const int scaling_aggressive     = 3;
        public const int mio_node_selection_free = 0;
        public const int mio_node_selection_first = 1;
        public const int mio_node_selection_best  = 2;
        public const int mio_node_selection_worst = 3;
        public const int mio_node_selection_hybrid = 4;
        public const int mio_node_selection_pseudo = 5;
        /// <summary>
        /// These two copy onoffkey.off and onoffkey.on and, unlike the other entries, carry no
        /// category prefix.
        /// </summary>
        public const int off                    = 0;
        public const int on                     = 1;
        public const int data_format_extension  = 0;
        public const int data_format_mps        = 1;
        public const int data_format_lp         = 2;
        public const int data_format_op         = 3;
        public const int data_format_xml        = 4;
        public const int data_format_free_mps   = 5;
        public const int data_format_task       = 6;
        public const int data_format_cb         = 7;
        public const int data_format_json_task  = 8;
        public const int order_method_free          = 0;
        public const int order_method_appminloc     = 1;
        public const int order_method_experimental  = 2;
        public const int order_method_try_graphpar  = 3;
        public const int order_method_force_graphpar= 4;
        public const int order_method_none          = 5;
        public const int compress_none          = 0;
        public const int compress_free          = 1;
        public const int compress_gzip          = 2;
        public const int mps_format_strict      = 0;
        public const int mps_format_relaxed     = 1;
        public const int mps_format_free        = 2;
        public const int mps_format_cplex       = 3;
        public const int check_convexity_none   = 0;
        public const int check_convexity_simple = 1;
        public const int check_convexity_full   = 2;
        public const int starting_point_free            = 0;
        public const int starting_point_guess           = 1;
        public const int starting_point_constant        = 2;
        public const int starting_point_satisfy_bounds  = 3;
        public const int scaling_method_pow2    = 0;
        public const int scaling_method_free    = 1;
        public const int license_buffer_length  = 21;
        public const int max_str_len             = 1024;
        public const int optimizer_conic          = 0;
        public const int optimizer_dual_simplex   = 1;
        public const int optimizer_free           = 2;
        public const int optimizer_free_simplex   = 3;
        public const int optimizer_intpnt         = 4;
        public const int optimizer_mixed_int      = 5;
        public const int optimizer_primal_simplex = 6;
        public const int presolve_mode_off        = 0;
        public const int presolve_mode_on         = 1;
        public const int presolve_mode_free       = 2;
        public const int mio_cont_sol_none        = 0;
        public const int mio_cont_sol_root        = 1;
        public const int mio_cont_sol_itg         = 2;
        public const int mio_cont_sol_itg_rel     = 3;
    }
}
