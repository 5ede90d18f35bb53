/*
 * Turns camelCase names into the integer codes of the library's enumerations and information
 * items. Every method takes one string and compares it in turn against a fixed list of names. The
 * comparison is ordinal and case-sensitive. Each method returns the integer of the first match, or
 * -1 when nothing matches. The methods share no state and keep nothing between calls, so the order
 * in which they are called does not matter. Most read the number from a named member, but the two
 * internal lookups return integer literals written in the code.
 */
using evnerel;
namespace evnerel.fusion
{
    public partial class Parameters
    {
        /// <summary>
        /// Maps a parameter-type name to its parametertype value. Each name is the camelCase form
        /// of the member name; for example, "douType" gives (int)parametertype.dou_type. Matching
        /// is exact, so "DouType", " douType" and the empty string fall through every test.
        /// </summary>
        static int String_to_parametertype_value(string v)
        {
            if (v == "invalidType") return (int)parametertype.invalid_type;
            if (v == "douType") return (int)parametertype.dou_type;
            if (v == "intType") return (int)parametertype.int_type;
            if (v == "strType") return (int)parametertype.str_type;
            // -1 is the no-match result of every lookup here. A null argument also ends here,
            // because == on strings returns false when only one side is null.
            return -1;
        }

        /// <summary>
        /// Maps a double-valued information item name to its dinfitem integer. The chain is linear,
        /// so a name near the end such as "primalRepairPenaltyObj" is first compared against every
        /// earlier string. Adding a name means adding one more if-line, and because each test
        /// compares a whole string, its position changes only how many comparisons run before it.
        /// </summary>
        static int String_to_dinfitem_value(string v)
        {
            // The string joins the underscore-separated parts of the member name in camelCase:
            // bi_time becomes "biTime" and bi_clean_primal_time becomes "biCleanPrimalTime". A
            // snake_case string such as "bi_time" is not accepted.
            if (v == "biTime") return (int)dinfitem.bi_time;
            if (v == "biPrimalTime") return (int)dinfitem.bi_primal_time;
            if (v == "biDualTime") return (int)dinfitem.bi_dual_time;
            if (v == "biCleanTime") return (int)dinfitem.bi_clean_time;
            if (v == "biCleanPrimalTime") return (int)dinfitem.bi_clean_primal_time;
            if (v == "biCleanDualTime") return (int)dinfitem.bi_clean_dual_time;
            if (v == "intpntTime") return (int)dinfitem.intpnt_time;
            if (v == "intpntOrderTime") return (int)dinfitem.intpnt_order_time;
            if (v == "intpntPrimalObj") return (int)dinfitem.intpnt_primal_obj;
            if (v == "intpntDualObj") return (int)dinfitem.intpnt_dual_obj;
            if (v == "intpntPrimalFeas") return (int)dinfitem.intpnt_primal_feas;
            if (v == "intpntDualFeas") return (int)dinfitem.intpnt_dual_feas;
            if (v == "intpntOptStatus") return (int)dinfitem.intpnt_opt_status;
            if (v == "simTime") return (int)dinfitem.sim_time;
            if (v == "simPrimalTime") return (int)dinfitem.sim_primal_time;
            if (v == "simDualTime") return (int)dinfitem.sim_dual_time;
            if (v == "simObj") return (int)dinfitem.sim_obj;
            if (v == "simFeas") return (int)dinfitem.sim_feas;
            if (v == "mioTime") return (int)dinfitem.mio_time;
            if (v == "mioRootPresolveTime") return (int)dinfitem.mio_root_presolve_time;
            if (v == "mioRootOptimizerTime") return (int)dinfitem.mio_root_optimizer_time;
            if (v == "mioOptimizerTime") return (int)dinfitem.mio_optimizer_time;
            if (v == "mioHeuristicTime") return (int)dinfitem.mio_heuristic_time;
            if (v == "toConicTime") return (int)dinfitem.to_conic_time;
            if (v == "mioConstructSolutionObj") return (int)dinfitem.mio_construct_solution_obj;
            if (v == "mioObjInt") return (int)dinfitem.mio_obj_int;
            if (v == "mioObjBound") return (int)dinfitem.mio_obj_bound;
            if (v == "mioObjRelGap") return (int)dinfitem.mio_obj_rel_gap;
            if (v == "mioObjAbsGap") return (int)dinfitem.mio_obj_abs_gap;
            if (v == "mioUserObjCut") return (int)dinfitem.mio_user_obj_cut;
            if (v == "mioCmirSeparationTime") return (int)dinfitem.mio_cmir_separation_time;
            if (v == "mioCliqueSeparationTime") return (int)dinfitem.mio_clique_separation_time;
            if (v == "mioKnapsackCoverSeparationTime") return (int)dinfitem.mio_knapsack_cover_separation_time;
            if (v == "mioGmiSeparationTime") return (int)dinfitem.mio_gmi_separation_time;
            if (v == "mioImpliedBoundTime") return (int)dinfitem.mio_implied_bound_time;
            if (v == "mioRootCutgenTime") return (int)dinfitem.mio_root_cutgen_time;
            if (v == "mioProbingTime") return (int)dinfitem.mio_probing_time;
            if (v == "optimizerTime") return (int)dinfitem.optimizer_time;
            if (v == "presolveTime") return (int)dinfitem.presolve_time;
            if (v == "mioDualBoundAfterPresolve") return (int)dinfitem.mio_dual_bound_after_presolve;
            if (v == "presolveEliTime") return (int)dinfitem.presolve_eli_time;
            if (v == "presolveLindepTime") return (int)dinfitem.presolve_lindep_time;
            if (v == "rdTime") return (int)dinfitem.rd_time;
            if (v == "solItrPrimalObj") return (int)dinfitem.sol_itr_primal_obj;
            if (v == "solItrPviolcon") return (int)dinfitem.sol_itr_pviolcon;
            if (v == "solItrPviolvar") return (int)dinfitem.sol_itr_pviolvar;
            if (v == "solItrPviolbarvar") return (int)dinfitem.sol_itr_pviolbarvar;
            if (v == "solItrPviolcones") return (int)dinfitem.sol_itr_pviolcones;
            if (v == "solItrDualObj") return (int)dinfitem.sol_itr_dual_obj;
            if (v == "solItrDviolcon") return (int)dinfitem.sol_itr_dviolcon;
            if (v == "solItrDviolvar") return (int)dinfitem.sol_itr_dviolvar;
            if (v == "solItrDviolbarvar") return (int)dinfitem.sol_itr_dviolbarvar;
            if (v == "solItrDviolcones") return (int)dinfitem.sol_itr_dviolcones;
            if (v == "solItrNrmXc") return (int)dinfitem.sol_itr_nrm_xc;
            if (v == "solItrNrmXx") return (int)dinfitem.sol_itr_nrm_xx;
            if (v == "solItrNrmBarx") return (int)dinfitem.sol_itr_nrm_barx;
            if (v == "solItrNrmY") return (int)dinfitem.sol_itr_nrm_y;
            if (v == "solItrNrmSlc") return (int)dinfitem.sol_itr_nrm_slc;
            if (v == "solItrNrmSuc") return (int)dinfitem.sol_itr_nrm_suc;
            if (v == "solItrNrmSlx") return (int)dinfitem.sol_itr_nrm_slx;
            if (v == "solItrNrmSux") return (int)dinfitem.sol_itr_nrm_sux;
            if (v == "solItrNrmSnx") return (int)dinfitem.sol_itr_nrm_snx;
            if (v == "solItrNrmBars") return (int)dinfitem.sol_itr_nrm_bars;
            if (v == "solBasPrimalObj") return (int)dinfitem.sol_bas_primal_obj;
            if (v == "solBasPviolcon") return (int)dinfitem.sol_bas_pviolcon;
            if (v == "solBasPviolvar") return (int)dinfitem.sol_bas_pviolvar;
            if (v == "solBasDualObj") return (int)dinfitem.sol_bas_dual_obj;
            if (v == "solBasDviolcon") return (int)dinfitem.sol_bas_dviolcon;
            if (v == "solBasDviolvar") return (int)dinfitem.sol_bas_dviolvar;
            if (v == "solBasNrmXc") return (int)dinfitem.sol_bas_nrm_xc;
            if (v == "solBasNrmXx") return (int)dinfitem.sol_bas_nrm_xx;
            if (v == "solBasNrmBarx") return (int)dinfitem.sol_bas_nrm_barx;
            if (v == "solBasNrmY") return (int)dinfitem.sol_bas_nrm_y;
            if (v == "solBasNrmSlc") return (int)dinfitem.sol_bas_nrm_slc;
            if (v == "solBasNrmSuc") return (int)dinfitem.sol_bas_nrm_suc;
            if (v == "solBasNrmSlx") return (int)dinfitem.sol_bas_nrm_slx;
            if (v == "solBasNrmSux") return (int)dinfitem.sol_bas_nrm_sux;
            if (v == "solItgPrimalObj") return (int)dinfitem.sol_itg_primal_obj;
            if (v == "solItgPviolcon") return (int)dinfitem.sol_itg_pviolcon;
            if (v == "solItgPviolvar") return (int)dinfitem.sol_itg_pviolvar;
            if (v == "solItgPviolbarvar") return (int)dinfitem.sol_itg_pviolbarvar;
            if (v == "solItgPviolcones") return (int)dinfitem.sol_itg_pviolcones;
            if (v == "solItgPviolitg") return (int)dinfitem.sol_itg_pviolitg;
            if (v == "solItgNrmXc") return (int)dinfitem.sol_itg_nrm_xc;
            if (v == "solItgNrmXx") return (int)dinfitem.sol_itg_nrm_xx;
            if (v == "solItgNrmBarx") return (int)dinfitem.sol_itg_nrm_barx;
            if (v == "intpntFactorNumFlops") return (int)dinfitem.intpnt_factor_num_flops;
            if (v == "qcqoReformulateTime") return (int)dinfitem.qcqo_reformulate_time;
            if (v == "qcqoReformulateMaxPerturbation") return (int)dinfitem.qcqo_reformulate_max_perturbation;
            if (v == "qcqoReformulateWorstCholeskyDiagScaling") return (int)dinfitem.qcqo_reformulate_worst_cholesky_diag_scaling;
            if (v == "qcqoReformulateWorstCholeskyColumnScaling") return (int)dinfitem.qcqo_reformulate_worst_cholesky_column_scaling;
            if (v == "primalRepairPenaltyObj") return (int)dinfitem.primal_repair_penalty_obj;
            // Reached for any name not listed above, including names handled by the integer-valued
            // lookups; for example, "rdNumanz" gives -1 here.
            return -1;
        }

        /// <summary>
        /// Maps a miomode name to its integer. Unlike most lookups here, the members are returned
        /// without a cast, so miomode.ignored and miomode.satisfied must already convert implicitly
        /// to int. If that type became an enum, these lines would need (int) casts to compile.
        /// </summary>
        static int String_to_miomode_value(string v)
        {
            if (v == "ignored") return miomode.ignored;
            if (v == "satisfied") return miomode.satisfied;
            return -1;
        }

        /// <summary>
        /// Maps "row" or "col" to the xmlwriteroutputtype integer; any other text, including
        /// "column", returns -1.
        /// </summary>
        static int String_to_xmlwriteroutputtype_value(string v)
        {
            if (v == "row") return (int)xmlwriteroutputtype.row;
            if (v == "col") return (int)xmlwriteroutputtype.col;
            return -1;
        }

        /// <summary>
        /// Maps a simseltype name to its integer, with members returned uncast as in the miomode
        /// lookup. The name "free" also appears in the simhotstart and branchdir lookups. Each
        /// method resolves it only against its own type, so the result depends on which lookup is
        /// called.
        /// </summary>
        static int String_to_simseltype_value(string v)
        {
            if (v == "free") return simseltype.free;
            if (v == "full") return simseltype.full;
            if (v == "ase") return simseltype.ase;
            if (v == "devex") return simseltype.devex;
            if (v == "se") return simseltype.se;
            if (v == "partial") return simseltype.partial;
            return -1;
        }

        /// <summary>
        /// Maps an internal long-integer information name to a literal index written in the method
        /// rather than read from a named member. The seven literals cover 0 through 6, each used
        /// once. The order of the tests does not follow the numbers: "intpntFactorGpOrderSparseLNz"
        /// gives 0, while the first test, "intpntLenbarvar", gives 5.
        /// </summary>
        static int String_to_internal_liinf_value(string v)
        {
            if (v == "intpntLenbarvar") return 5;
            if (v == "intpntFactorNumNzBefore") return 2;
            if (v == "intpntFactorMlOrderSparseLNz") return 1;
            if (v == "intpntFactorGpOrderSparseLNz") return 0;
            if (v == "presolveStackSize") return 6;
            if (v == "intpntFactorVNz") return 4;
            if (v == "intpntFactorUpdatedVNz") return 3;
            // Any other name returns -1, including liinfitem names such as "rdNumanz", since this
            // table and the liinfitem lookup test no name in common.
            return -1;
        }

        /// <summary>
        /// Maps "read", "write" or "readwrite" to the iomode integer, returned uncast. Each test
        /// compares the whole string, so "read" never matches the start of "readwrite", and the
        /// order of the three tests does not matter.
        /// </summary>
        static int String_to_iomode_value(string v)
        {
            if (v == "read") return iomode.read;
            if (v == "write") return iomode.write;
            if (v == "readwrite") return iomode.readwrite;
            return -1;
        }

        /// <summary>
        /// Maps a stream name to its streamtype integer. Only the four short lowercase spellings
        /// match, so "error" or "warning" give -1.
        /// </summary>
        static int String_to_streamtype_value(string v)
        {
            if (v == "log") return (int)streamtype.log;
            if (v == "msg") return (int)streamtype.msg;
            if (v == "err") return (int)streamtype.err;
            if (v == "wrn") return (int)streamtype.wrn;
            return -1;
        }

        /// <summary>
        /// Maps "quad" or "rquad" to the conetype integer; "Quad", "rQuad" and longer forms return
        /// -1.
        /// </summary>
        static int String_to_conetype_value(string v)
        {
            if (v == "quad") return (int)conetype.quad;
            if (v == "rquad") return (int)conetype.rquad;
            return -1;
        }

        /// <summary>
        /// Maps "lo" or "up" to the mark integer. The same two strings are also accepted by the
        /// boundkey lookup, which returns boundkey members instead. Nothing here ties the numeric
        /// results of the two lookups together.
        /// </summary>
        static int String_to_mark_value(string v)
        {
            if (v == "lo") return (int)mark.lo;
            if (v == "up") return (int)mark.up;
            return -1;
        }

        /// <summary>
        /// Maps "pts" or "pton" to the feature integer. Because the whole string is compared, "pts"
        /// is not a prefix match for "pton".
        /// </summary>
        static int String_to_feature_value(string v)
        {
            if (v == "pts") return (int)feature.pts;
            if (v == "pton") return (int)feature.pton;
            return -1;
        }

        /// <summary>
        /// Only "sparse" is recognized, so this lookup returns either (int)symmattype.sparse or -1.
        /// </summary>
        static int String_to_symmattype_value(string v)
        {
            if (v == "sparse") return (int)symmattype.sparse;
            return -1;
        }

        /// <summary>
        /// Maps a callback-code name to its callbackcode integer. The names come in families such
        /// as beginX, imX, updateX and endX. Each string must match its member's camelCase form
        /// character for character. For example, "imPrimalSensivity" and "beginPrimalSensitivity"
        /// are spelled differently, and only those exact forms are accepted.
        /// </summary>
        static int String_to_callbackcode_value(string v)
        {
            if (v == "beginRootCutgen") return (int)callbackcode.begin_root_cutgen;
            if (v == "imRootCutgen") return (int)callbackcode.im_root_cutgen;
            if (v == "endRootCutgen") return (int)callbackcode.end_root_cutgen;
            if (v == "beginOptimizer") return (int)callbackcode.begin_optimizer;
            if (v == "endOptimizer") return (int)callbackcode.end_optimizer;
            if (v == "beginPresolve") return (int)callbackcode.begin_presolve;
            if (v == "updatePresolve") return (int)callbackcode.update_presolve;
            if (v == "imPresolve") return (int)callbackcode.im_presolve;
            if (v == "endPresolve") return (int)callbackcode.end_presolve;
            if (v == "beginIntpnt") return (int)callbackcode.begin_intpnt;
            if (v == "intpnt") return (int)callbackcode.intpnt;
            if (v == "imIntpnt") return (int)callbackcode.im_intpnt;
            if (v == "endIntpnt") return (int)callbackcode.end_intpnt;
            if (v == "beginConic") return (int)callbackcode.begin_conic;
            if (v == "conic") return (int)callbackcode.conic;
            if (v == "imConic") return (int)callbackcode.im_conic;
            if (v == "endConic") return (int)callbackcode.end_conic;
            if (v == "primalSimplex") return (int)callbackcode.primal_simplex;
            if (v == "dualSimplex") return (int)callbackcode.dual_simplex;
            if (v == "beginBi") return (int)callbackcode.begin_bi;
            if (v == "imBi") return (int)callbackcode.im_bi;
            if (v == "endBi") return (int)callbackcode.end_bi;
            if (v == "beginPrimalBi") return (int)callbackcode.begin_primal_bi;
            if (v == "imPrimalBi") return (int)callbackcode.im_primal_bi;
            if (v == "updatePrimalBi") return (int)callbackcode.update_primal_bi;
            if (v == "endPrimalBi") return (int)callbackcode.end_primal_bi;
            if (v == "beginDualBi") return (int)callbackcode.begin_dual_bi;
            if (v == "imDualBi") return (int)callbackcode.im_dual_bi;
            if (v == "updateDualBi") return (int)callbackcode.update_dual_bi;
            if (v == "endDualBi") return (int)callbackcode.end_dual_bi;
            if (v == "beginSimplexBi") return (int)callbackcode.begin_simplex_bi;
            if (v == "imSimplexBi") return (int)callbackcode.im_simplex_bi;
            if (v == "beginPrimalSimplexBi") return (int)callbackcode.begin_primal_simplex_bi;
            if (v == "updatePrimalSimplexBi") return (int)callbackcode.update_primal_simplex_bi;
            if (v == "endPrimalSimplexBi") return (int)callbackcode.end_primal_simplex_bi;
            if (v == "beginDualSimplexBi") return (int)callbackcode.begin_dual_simplex_bi;
            if (v == "updateDualSimplexBi") return (int)callbackcode.update_dual_simplex_bi;
            if (v == "endDualSimplexBi") return (int)callbackcode.end_dual_simplex_bi;
            if (v == "endSimplexBi") return (int)callbackcode.end_simplex_bi;
            if (v == "beginMio") return (int)callbackcode.begin_mio;
            if (v == "imMio") return (int)callbackcode.im_mio;
            if (v == "newIntMio") return (int)callbackcode.new_int_mio;
            if (v == "endMio") return (int)callbackcode.end_mio;
            if (v == "beginSimplex") return (int)callbackcode.begin_simplex;
            if (v == "beginDualSimplex") return (int)callbackcode.begin_dual_simplex;
            if (v == "imDualSimplex") return (int)callbackcode.im_dual_simplex;
            if (v == "updateDualSimplex") return (int)callbackcode.update_dual_simplex;
            if (v == "endDualSimplex") return (int)callbackcode.end_dual_simplex;
            if (v == "beginPrimalSimplex") return (int)callbackcode.begin_primal_simplex;
            if (v == "imPrimalSimplex") return (int)callbackcode.im_primal_simplex;
            if (v == "updatePrimalSimplex") return (int)callbackcode.update_primal_simplex;
            if (v == "endPrimalSimplex") return (int)callbackcode.end_primal_simplex;
            if (v == "endSimplex") return (int)callbackcode.end_simplex;
            if (v == "beginInfeasAna") return (int)callbackcode.begin_infeas_ana;
            if (v == "endInfeasAna") return (int)callbackcode.end_infeas_ana;
            if (v == "imPrimalSensivity") return (int)callbackcode.im_primal_sensivity;
            if (v == "imDualSensivity") return (int)callbackcode.im_dual_sensivity;
            if (v == "imMioIntpnt") return (int)callbackcode.im_mio_intpnt;
            if (v == "imMioPrimalSimplex") return (int)callbackcode.im_mio_primal_simplex;
            if (v == "imMioDualSimplex") return (int)callbackcode.im_mio_dual_simplex;
            if (v == "beginPrimalSetupBi") return (int)callbackcode.begin_primal_setup_bi;
            if (v == "endPrimalSetupBi") return (int)callbackcode.end_primal_setup_bi;
            if (v == "beginDualSetupBi") return (int)callbackcode.begin_dual_setup_bi;
            if (v == "endDualSetupBi") return (int)callbackcode.end_dual_setup_bi;
            if (v == "beginPrimalSensitivity") return (int)callbackcode.begin_primal_sensitivity;
            if (v == "endPrimalSensitivity") return (int)callbackcode.end_primal_sensitivity;
            if (v == "beginDualSensitivity") return (int)callbackcode.begin_dual_sensitivity;
            if (v == "endDualSensitivity") return (int)callbackcode.end_dual_sensitivity;
            if (v == "beginLicenseWait") return (int)callbackcode.begin_license_wait;
            if (v == "endLicenseWait") return (int)callbackcode.end_license_wait;
            if (v == "imLicenseWait") return (int)callbackcode.im_license_wait;
            if (v == "beginQcqoReformulate") return (int)callbackcode.begin_qcqo_reformulate;
            if (v == "endQcqoReformulate") return (int)callbackcode.end_qcqo_reformulate;
            if (v == "imQoReformulate") return (int)callbackcode.im_qo_reformulate;
            if (v == "beginToConic") return (int)callbackcode.begin_to_conic;
            if (v == "endToConic") return (int)callbackcode.end_to_conic;
            if (v == "beginFullConvexityCheck") return (int)callbackcode.begin_full_convexity_check;
            if (v == "endFullConvexityCheck") return (int)callbackcode.end_full_convexity_check;
            if (v == "imFullConvexityCheck") return (int)callbackcode.im_full_convexity_check;
            if (v == "beginPrimalRepair") return (int)callbackcode.begin_primal_repair;
            if (v == "endPrimalRepair") return (int)callbackcode.end_primal_repair;
            if (v == "beginRead") return (int)callbackcode.begin_read;
            if (v == "imRead") return (int)callbackcode.im_read;
            if (v == "endRead") return (int)callbackcode.end_read;
            if (v == "beginWrite") return (int)callbackcode.begin_write;
            if (v == "endWrite") return (int)callbackcode.end_write;
            if (v == "readOpfSection") return (int)callbackcode.read_opf_section;
            if (v == "imLu") return (int)callbackcode.im_lu;
            if (v == "imOrder") return (int)callbackcode.im_order;
            if (v == "imSimplex") return (int)callbackcode.im_simplex;
            if (v == "readOpf") return (int)callbackcode.read_opf;
            if (v == "writeOpf") return (int)callbackcode.write_opf;
            if (v == "solvingRemote") return (int)callbackcode.solving_remote;
            // For example, "endMio" returns (int)callbackcode.end_mio, while "end_mio" or "EndMio"
            // return -1.
            return -1;
        }

        /// <summary>
        /// Maps a hot-start name to its simhotstart integer, with "statusKeys" mapping to the
        /// status_keys member. Here "free" yields simhotstart.free, not the simseltype or branchdir
        /// value of the same name.
        /// </summary>
        static int String_to_simhotstart_value(string v)
        {
            if (v == "none") return (int)simhotstart.none;
            if (v == "free") return (int)simhotstart.free;
            if (v == "statusKeys") return (int)simhotstart.status_keys;
            return -1;
        }

        /// <summary>
        /// Maps a long-integer information item name to its liinfitem integer, using the same
        /// camelCase spelling rule as the dinfitem lookup; for example, "mioSimMaxiterSetbacks"
        /// gives mio_sim_maxiter_setbacks.
        /// </summary>
        static int String_to_liinfitem_value(string v)
        {
            if (v == "mioPresolvedAnz") return (int)liinfitem.mio_presolved_anz;
            if (v == "mioSimplexIter") return (int)liinfitem.mio_simplex_iter;
            if (v == "mioIntpntIter") return (int)liinfitem.mio_intpnt_iter;
            if (v == "biPrimalIter") return (int)liinfitem.bi_primal_iter;
            if (v == "biDualIter") return (int)liinfitem.bi_dual_iter;
            if (v == "biCleanPrimalIter") return (int)liinfitem.bi_clean_primal_iter;
            if (v == "biCleanDualIter") return (int)liinfitem.bi_clean_dual_iter;
            if (v == "biCleanPrimalDegIter") return (int)liinfitem.bi_clean_primal_deg_iter;
            if (v == "biCleanDualDegIter") return (int)liinfitem.bi_clean_dual_deg_iter;
            if (v == "intpntFactorNumNz") return (int)liinfitem.intpnt_factor_num_nz;
            if (v == "rdNumanz") return (int)liinfitem.rd_numanz;
            if (v == "rdNumqnz") return (int)liinfitem.rd_numqnz;
            if (v == "mioSimMaxiterSetbacks") return (int)liinfitem.mio_sim_maxiter_setbacks;
            return -1;
        }

        /// <summary>
        /// Maps a branching-direction name to its branchdir integer. The members are returned
        /// uncast, so they must already convert to int. "rootLp" maps to root_lp.
        /// </summary>
        static int String_to_branchdir_value(string v)
        {
            if (v == "free") return branchdir.free;
            if (v == "up") return branchdir.up;
            if (v == "down") return branchdir.down;
            if (v == "near") return branchdir.near;
            if (v == "far") return branchdir.far;
            if (v == "rootLp") return branchdir.root_lp;
            if (v == "guided") return branchdir.guided;
            if (v == "pseudocost") return branchdir.pseudocost;
            return -1;
        }

        /// <summary>
        /// Maps a basindtype name to its integer, uncast like the branchdir lookup. "noError" and
        /// "ifFeasible" map to no_error and if_feasible, and the string "reservered" matches the
        /// member of that exact spelling.
        /// </summary>
        static int String_to_basindtype_value(string v)
        {
            if (v == "never") return basindtype.never;
            if (v == "always") return basindtype.always;
            if (v == "noError") return basindtype.no_error;
            if (v == "ifFeasible") return basindtype.if_feasible;
            if (v == "reservered") return basindtype.reservered;
            return -1;
        }

        /// <summary>
        /// Maps an internal integer information name to a literal index. The 91 tests return 0
        /// through 90, each number once, in no numeric order; for instance, "optObjectiveSense"
        /// gives 28 and "optimizer" gives 29. To keep the indexes distinct, a new name needs a
        /// number not yet used here.
        /// </summary>
        static int String_to_internal_iinf_value(string v)
        {
            // Tests run top to bottom and stop at the first equal string.
            // "presolveCompressedStackSize" is therefore answered after one comparison, and
            // "presolveLindepNumTruncTries" only after all 91.
            if (v == "presolveCompressedStackSize") return 31;
            if (v == "presolveLindepWork") return 59;
            if (v == "presolveLindepPivots") return 57;
            if (v == "presolveLindepSkipped") return 58;
            if (v == "presolveOutofspace") return 77;
            if (v == "presolveBadPrecision") return 30;
            if (v == "optObjectiveSense") return 28;
            if (v == "optimizer") return 29;
            if (v == "intpntFirRefIter") return 9;
            if (v == "intpntNumRefSteps") return 14;
            if (v == "intpntFactorDim") return 2;
            if (v == "intpntFactorNumDenseA") return 4;
            if (v == "intpntFactorNumDenseADup") return 5;
            if (v == "intpntFactorNumDenseW") return 6;
            if (v == "intpntFactorNumDenseWANull") return 7;
            if (v == "intpntNumcon") return 21;
            if (v == "intpntNumvar") return 26;
            if (v == "intpntNumbarvar") return 15;
            if (v == "intpntNumblo") return 18;
            if (v == "intpntNumbup") return 20;
            if (v == "intpntNumbfr") return 16;
            if (v == "intpntNumbfx") return 17;
            if (v == "intpntNumcone") return 22;
            if (v == "intpntNumconevar") return 23;
            if (v == "intpntNumbndcone") return 19;
            if (v == "intpntNumrqcones") return 25;
            if (v == "intpntNumqcones") return 24;
            if (v == "intpntMinconedim") return 13;
            if (v == "intpntMaxconedim") return 12;
            if (v == "intpntMaxbarvardim") return 11;
            if (v == "presolveNumcon") return 66;
            if (v == "presolveNumcfr") return 62;
            if (v == "presolveNumcfx") return 63;
            if (v == "presolveNumclo") return 64;
            if (v == "presolveNumcup") return 68;
            if (v == "presolveNumcra") return 67;
            if (v == "presolveNumcnl") return 65;
            if (v == "presolveNumvar") return 70;
            if (v == "presolveNumvfr") return 71;
            if (v == "presolveNumvfx") return 72;
            if (v == "presolveNumvlo") return 73;
            if (v == "presolveNumvup") return 76;
            if (v == "presolveNumvra") return 75;
            if (v == "presolveNumvnl") return 74;
            if (v == "presolveNumnza") return 69;
            if (v == "presolveFnumcon") return 39;
            if (v == "presolveFnumcfr") return 35;
            if (v == "presolveFnumcfx") return 36;
            if (v == "presolveFnumclo") return 37;
            if (v == "presolveFnumcup") return 41;
            if (v == "presolveFnumcra") return 40;
            if (v == "presolveFnumcnl") return 38;
            if (v == "presolveFnumvar") return 43;
            if (v == "presolveFnumvfr") return 44;
            if (v == "presolveFnumvfx") return 45;
            if (v == "presolveFnumvlo") return 46;
            if (v == "presolveFnumvup") return 49;
            if (v == "presolveFnumvra") return 48;
            if (v == "presolveFnumvnl") return 47;
            if (v == "presolveFnumnza") return 42;
            if (v == "presolveNumElimns") return 61;
            if (v == "presolveEliNumTries") return 34;
            if (v == "presolveEliNumFreedCon") return 32;
            if (v == "presolveEliNumFreedConTotal") return 33;
            if (v == "presolveLindepNumTries") return 55;
            if (v == "presolveLindepNum") return 54;
            if (v == "presolveForceConNum") return 50;
            if (v == "presolveForceConNumVar") return 51;
            if (v == "presolveForceVarNum") return 52;
            if (v == "presolveForceVarNumCon") return 53;
            if (v == "presolvePivOnConNum") return 78;
            if (v == "presolveNumDouBlocks") return 60;
            if (v == "intpntFactorNum") return 3;
            if (v == "intpntFactorNumSolve") return 8;
            if (v == "simPrimalHotstartNumBasics") return 88;
            if (v == "simPrimalHotstartBasisRank") return 87;
            if (v == "simDualHotstartNumBasics") return 80;
            if (v == "simDualHotstartBasisRank") return 79;
            if (v == "intpntGpOrderEmployed") return 10;
            if (v == "numLuFactorizations") return 27;
            if (v == "simPrimalTrust") return 90;
            if (v == "simDualTrust") return 82;
            if (v == "simPrimalNumSetbacks") return 89;
            if (v == "simDualNumSetbacks") return 81;
            if (v == "simNumDupvec") return 85;
            if (v == "simNumPrimalBoundswaps") return 86;
            if (v == "simNumDualBoundswaps") return 83;
            if (v == "simNumDualIntegerPivots") return 84;
            if (v == "biPrimalInfo") return 1;
            if (v == "biDualInfo") return 0;
            if (v == "presolveLindepNumTruncTries") return 56;
            // An unknown name, the empty string or null reaches this line; for example,
            // "OptObjectiveSense" with a capital O returns -1.
            return -1;
        }

        /// <summary>
        /// Maps a bound-key name to its boundkey integer: "lo", "up", "fx", "fr" or "ra". The
        /// two-letter codes must be exact and lowercase, so "FX" returns -1.
        /// </summary>
        static int String_to_boundkey_value(string v)
        {
            if (v == "lo") return (int)boundkey.lo;
            if (v == "up") return (int)boundkey.up;
            if (v == "fx") return (int)boundkey.fx;
            if (v == "fr") return (int)boundkey.fr;
            if (v == "ra") return (int)boundkey.ra;
            return -1;
        }

        /// <summary>
        /// Maps a solution-item name to its solitem integer. The one-letter "y" works like the
        /// others, since the whole string is compared, so "yy" or "Y" return -1.
        /// </summary>
        static int String_to_solitem_value(string v)
        {
            if (v == "xc") return (int)solitem.xc;
            if (v == "xx") return (int)solitem.xx;
            if (v == "y") return (int)solitem.y;
            if (v == "slc") return (int)solitem.slc;
            if (v == "suc") return (int)solitem.suc;
            if (v == "slx") return (int)solitem.slx;
            if (v == "sux") return (int)solitem.sux;
            if (v == "snx") return (int)solitem.snx;
            return -1;
        }

        /// <summary>
        /// Maps "minimize" or "maximize" to the objsense integer; abbreviations such as "min"
        /// return -1.
        /// </summary>
        static int String_to_objsense_value(string v)
        {
            if (v == "minimize") return (int)objsense.minimize;
            if (v == "maximize") return (int)objsense.maximize;
            return -1;
        }

        /// <summary>
        /// Maps a solution-status name to its solsta integer; for example, "primAndDualFeas"
        /// returns (int)solsta.prim_and_dual_feas. Because each test compares the whole string,
        /// "optimal", "nearOptimal" and "integerOptimal" never shadow one another, whatever their
        /// order.
        /// </summary>
        static int String_to_solsta_value(string v)
        {
            if (v == "unknown") return (int)solsta.unknown;
            if (v == "optimal") return (int)solsta.optimal;
            if (v == "primFeas") return (int)solsta.prim_feas;
            if (v == "dualFeas") return (int)solsta.dual_feas;
            if (v == "primAndDualFeas") return (int)solsta.prim_and_dual_feas;
            if (v == "nearOptimal") return (int)solsta.near_optimal;
            if (v == "nearPrimFeas") return (int)solsta.near_prim_feas;
            if (v == "nearDualFeas") return (int)solsta.near_dual_feas;
            if (v == "nearPrimAndDualFeas") return (int)solsta.near_prim_and_dual_feas;
            if (v == "primInfeasCer") return (int)solsta.prim_infeas_cer;
            if (v == "dualInfeasCer") return (int)solsta.dual_infeas_cer;
            if (v == "nearPrimInfeasCer") return (int)solsta.near_prim_infeas_cer;
            if (v == "nearDualInfeasCer") return (int)solsta.near_dual_infeas_cer;
            if (v == "primIllposedCer") return (int)solsta.prim_illposed_cer;
            if (v == "dualIllposedCer") return (int)solsta.dual_illposed_cer;
            if (v == "integerOptimal") return (int)solsta.integer_optimal;
            if (v == "nearIntegerOptimal") return (int)solsta.near_integer_optimal;
            // Falls through for any name outside the seventeen tested, such as "near_optimal" or
            // "Optimal".
            return -1;
        }
    }
}
