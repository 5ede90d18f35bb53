/*
 * Translates option names written in camel case into the integer codes of the matching enums, one
 * static lookup per category. Each function tests its input against the known names in turn with
 * exact, case-sensitive string equality and returns the code of the first match, or -1 when none
 * matches. Most integer-parameter names map to a cast of the iparam member spelled with the same
 * words in snake case, while a few return literal integers. The sensitivitytype and solveform
 * lookups return the int constants of those code tables directly, so they need no cast.
 */
namespace evnerel.fusion
{
    public partial class Parameters
    {
        /// <summary>
        /// "numThreads" returns (int)iparam.num_threads, but "NumThreads" and "num_threads" both
        /// fall through to -1. A null input also gives -1, because string equality with null is
        /// simply false and no test throws.
        /// </summary>
        static int String_to_iparam_value(string v)
        {
            // The tests run top to bottom, so a name near the end is compared with every earlier
            // entry before it is found; the cost of a lookup grows with the position of the name
            // in this chain.
            if (v == "autoUpdateSolInfo")
                return (int)iparam.auto_update_sol_info;
            if (v == "removeUnusedSolutions")
                return (int)iparam.remove_unused_solutions;
            if (v == "intpntHotstart")
                return (int)iparam.intpnt_hotstart;
            if (v == "mioMtUserCb")
                return (int)iparam.mio_mt_user_cb;
            if (v == "numThreads")
                return (int)iparam.num_threads;
            if (v == "intpntMultiThread")
                return (int)iparam.intpnt_multi_thread;
            if (v == "timingLevel")
                return (int)iparam.timing_level;
            if (v == "mtSpincount")
                return (int)iparam.mt_spincount;
            if (v == "maxNumWarnings")
                return (int)iparam.max_num_warnings;
            if (v == "optimizer")
                return (int)iparam.optimizer;
            if (v == "biMaxIterations")
                return (int)iparam.bi_max_iterations;
            // Returns a literal integer rather than casting an iparam member, so renumbering the
            // enum does not change this result and it has to be kept consistent by hand.
            if (v == "licenseTrhExpiryWrn")
                return 32;
            // Logging switches follow the general rule: "logBiFreq" becomes log_bi_freq, each
            // capital letter starting a new snake-case word.
            if (v == "logCutSecondOpt")
                return (int)iparam.log_cut_second_opt;
            if (v == "logAnaPro")
                return (int)iparam.log_ana_pro;
            if (v == "logResponse")
                return (int)iparam.log_response;
            if (v == "logBi")
                return (int)iparam.log_bi;
            if (v == "logBiFreq")
                return (int)iparam.log_bi_freq;
            if (v == "biCleanOptimizer")
                return (int)iparam.bi_clean_optimizer;
            if (v == "intpntMaxNumRefinementSteps")
                return (int)iparam.intpnt_max_num_refinement_steps;
            if (v == "intpntStartingPoint")
                return (int)iparam.intpnt_starting_point;
            if (v == "intpntDiffStep")
                return (int)iparam.intpnt_diff_step;
            if (v == "intpntScaling")
                return (int)iparam.intpnt_scaling;
            if (v == "intpntSolveForm")
                return (int)iparam.intpnt_solve_form;
            if (v == "logIntpnt")
                return (int)iparam.log_intpnt;
            if (v == "intpntMaxIterations")
                return (int)iparam.intpnt_max_iterations;
            if (v == "intpntOffColTrh")
                return (int)iparam.intpnt_off_col_trh;
            if (v == "intpntOrderMethod")
                return (int)iparam.intpnt_order_method;
            if (v == "intpntBasis")
                return (int)iparam.intpnt_basis;
            if (v == "biIgnoreMaxIter")
                return (int)iparam.bi_ignore_max_iter;
            if (v == "biIgnoreNumError")
                return (int)iparam.bi_ignore_num_error;
            if (v == "intpntMaxNumCor")
                return (int)iparam.intpnt_max_num_cor;
            // The presolve names map one to one as well, for example "presolveLindepUse" to
            // (int)iparam.presolve_lindep_use.
            if (v == "presolveUse")
                return (int)iparam.presolve_use;
            if (v == "presolveLevel")
                return (int)iparam.presolve_level;
            if (v == "logPresolve")
                return (int)iparam.log_presolve;
            if (v == "presolveLindepUse")
                return (int)iparam.presolve_lindep_use;
            if (v == "presolveEliminatorMaxNumTries")
                return (int)iparam.presolve_eliminator_max_num_tries;
            if (v == "presolveEliminatorMaxFill")
                return (int)iparam.presolve_eliminator_max_fill;
            if (v == "presolveMaxNumReductions")
                return (int)iparam.presolve_max_num_reductions;
            if (v == "simStabilityPriority")
                return (int)iparam.sim_stability_priority;
            if (v == "simPrimalCrash")
                return (int)iparam.sim_primal_crash;
            if (v == "logSim")
                return (int)iparam.log_sim;
            if (v == "logSimMinor")
                return (int)iparam.log_sim_minor;
            if (v == "logSimFreq")
                return (int)iparam.log_sim_freq;
            if (v == "simPrimalRestrictSelection")
                return (int)iparam.sim_primal_restrict_selection;
            if (v == "simPrimalSelection")
                return (int)iparam.sim_primal_selection;
            if (v == "simDualRestrictSelection")
                return (int)iparam.sim_dual_restrict_selection;
            if (v == "simDualSelection")
                return (int)iparam.sim_dual_selection;
            if (v == "simMaxIterations")
                return (int)iparam.sim_max_iterations;
            if (v == "simHotstartLu")
                return (int)iparam.sim_hotstart_lu;
            if (v == "simRefactorFreq")
                return (int)iparam.sim_refactor_freq;
            // Mixed-integer settings carry the mio prefix in both forms, so "mioNodeSelection"
            // returns (int)iparam.mio_node_selection.
            if (v == "mioMode")
                return (int)iparam.mio_mode;
            if (v == "logMio")
                return (int)iparam.log_mio;
            if (v == "logMioFreq")
                return (int)iparam.log_mio_freq;
            if (v == "mioMaxNumRelaxs")
                return (int)iparam.mio_max_num_relaxs;
            if (v == "mioMaxNumBranches")
                return (int)iparam.mio_max_num_branches;
            if (v == "mioMaxNumSolutions")
                return (int)iparam.mio_max_num_solutions;
            if (v == "mioNodeSelection")
                return (int)iparam.mio_node_selection;
            if (v == "mioHeuristicLevel")
                return (int)iparam.mio_heuristic_level;
            if (v == "mioProbingLevel")
                return (int)iparam.mio_probing_level;
            if (v == "mioCutSelectionLevel")
                return (int)iparam.mio_cut_selection_level;
            if (v == "mioVbDetectionLevel")
                return (int)iparam.mio_vb_detection_level;
            if (v == "mioBranchDir")
                return (int)iparam.mio_branch_dir;
            if (v == "mioRootOptimizer")
                return (int)iparam.mio_root_optimizer;
            if (v == "mioNodeOptimizer")
                return (int)iparam.mio_node_optimizer;
            if (v == "mioPerspectiveReformulate")
                return (int)iparam.mio_perspective_reformulate;
            if (v == "readDataFormat")
                return (int)iparam.read_data_format;
            if (v == "readDataCompressed")
                return (int)iparam.read_data_compressed;
            if (v == "readKeepFreeCon")
                return (int)iparam.read_keep_free_con;
            // Reading and writing names differ only in their first word, so "readMpsFormat" and
            // "writeMpsFormat" reach two separate iparam members and cannot be swapped.
            if (v == "readMpsFormat")
                return (int)iparam.read_mps_format;
            if (v == "writeMpsFormat")
                return (int)iparam.write_mps_format;
            if (v == "readMpsWidth")
                return (int)iparam.read_mps_width;
            if (v == "readDebug")
                return (int)iparam.read_debug;
            if (v == "readLpQuotedNames")
                return (int)iparam.read_lp_quoted_names;
            if (v == "writeDataFormat")
                return (int)iparam.write_data_format;
            if (v == "writeDataParam")
                return (int)iparam.write_data_param;
            if (v == "writeFreeCon")
                return (int)iparam.write_free_con;
            if (v == "writeGenericNames")
                return (int)iparam.write_generic_names;
            if (v == "writeGenericNamesIo")
                return (int)iparam.write_generic_names_io;
            if (v == "writeDataCompressed")
                return (int)iparam.write_data_compressed;
            if (v == "writeMpsInt")
                return (int)iparam.write_mps_int;
            if (v == "writeLpStrictFormat")
                return (int)iparam.write_lp_strict_format;
            if (v == "writeLpQuotedNames")
                return (int)iparam.write_lp_quoted_names;
            if (v == "writeLpLineWidth")
                return (int)iparam.write_lp_line_width;
            if (v == "writeLpTermsPerLine")
                return (int)iparam.write_lp_terms_per_line;
            if (v == "writeLpFullObj")
                return (int)iparam.write_lp_full_obj;
            if (v == "writePrecision")
                return (int)iparam.write_precision;
            if (v == "writeSolIgnoreInvalidNames")
                return (int)iparam.write_sol_ignore_invalid_names;
            if (v == "writeSolHead")
                return (int)iparam.write_sol_head;
            if (v == "writeSolConstraints")
                return (int)iparam.write_sol_constraints;
            if (v == "writeSolVariables")
                return (int)iparam.write_sol_variables;
            if (v == "writeSolBarvariables")
                return (int)iparam.write_sol_barvariables;
            if (v == "writeBasHead")
                return (int)iparam.write_bas_head;
            if (v == "writeBasConstraints")
                return (int)iparam.write_bas_constraints;
            if (v == "writeBasVariables")
                return (int)iparam.write_bas_variables;
            if (v == "writeIntHead")
                return (int)iparam.write_int_head;
            if (v == "writeIntConstraints")
                return (int)iparam.write_int_constraints;
            if (v == "writeIntVariables")
                return (int)iparam.write_int_variables;
            if (v == "solReadNameWidth")
                return (int)iparam.sol_read_name_width;
            if (v == "solReadWidth")
                return (int)iparam.sol_read_width;
            if (v == "infeasReportAuto")
                return (int)iparam.infeas_report_auto;
            if (v == "infeasReportLevel")
                return (int)iparam.infeas_report_level;
            if (v == "infeasGenericNames")
                return (int)iparam.infeas_generic_names;
            if (v == "logInfeasAna")
                return (int)iparam.log_infeas_ana;
            // Like licenseTrhExpiryWrn above, these four license names return literal integers
            // instead of iparam casts.
            if (v == "licenseWait")
                return 33;
            if (v == "licenseSuppressExpireWrns")
                return 31;
            if (v == "licensePauseTime")
                return 30;
            if (v == "licenseDebug")
                return 29;
            if (v == "solFilterKeepBasic")
                return (int)iparam.sol_filter_keep_basic;
            if (v == "solFilterKeepRanged")
                return (int)iparam.sol_filter_keep_ranged;
            if (v == "log")
                return (int)iparam.log;
            if (v == "logExpand")
                return (int)iparam.log_expand;
            if (v == "logFile")
                return (int)iparam.log_file;
            if (v == "logOrder")
                return (int)iparam.log_order;
            if (v == "logSensitivity")
                return (int)iparam.log_sensitivity;
            if (v == "logSensitivityOpt")
                return (int)iparam.log_sensitivity_opt;
            if (v == "readTaskIgnoreParam")
                return (int)iparam.read_task_ignore_param;
            if (v == "writeTaskIncSol")
                return (int)iparam.write_task_inc_sol;
            if (v == "paramReadCaseName")
                return (int)iparam.param_read_case_name;
            if (v == "paramReadIgnError")
                return (int)iparam.param_read_ign_error;
            if (v == "solutionCallback")
                return (int)iparam.solution_callback;
            if (v == "simScaling")
                return (int)iparam.sim_scaling;
            if (v == "simScalingMethod")
                return (int)iparam.sim_scaling_method;
            if (v == "simPrimalPhaseoneMethod")
                return (int)iparam.sim_primal_phaseone_method;
            if (v == "simDualPhaseoneMethod")
                return (int)iparam.sim_dual_phaseone_method;
            if (v == "simMaxNumSetbacks")
                return (int)iparam.sim_max_num_setbacks;
            if (v == "simHotstart")
                return (int)iparam.sim_hotstart;
            if (v == "simBasisFactorUse")
                return (int)iparam.sim_basis_factor_use;
            if (v == "simDegen")
                return (int)iparam.sim_degen;
            if (v == "simReformulation")
                return (int)iparam.sim_reformulation;
            if (v == "simExploitDupvec")
                return (int)iparam.sim_exploit_dupvec;
            if (v == "simSaveLu")
                return (int)iparam.sim_save_lu;
            if (v == "simNonSingular")
                return (int)iparam.sim_non_singular;
            if (v == "simDualCrash")
                return (int)iparam.sim_dual_crash;
            if (v == "logStorage")
                return (int)iparam.log_storage;
            if (v == "infeasPreferPrimal")
                return (int)iparam.infeas_prefer_primal;
            if (v == "readLpDropNewVarsInBou")
                return (int)iparam.read_lp_drop_new_vars_in_bou;
            // The opf names keep that prefix as one lowercase word; "opfWriteSolItg" gives
            // (int)iparam.opf_write_sol_itg.
            if (v == "opfMaxTermsPerLine")
                return (int)iparam.opf_max_terms_per_line;
            if (v == "opfWriteHints")
                return (int)iparam.opf_write_hints;
            if (v == "opfWriteParameters")
                return (int)iparam.opf_write_parameters;
            if (v == "opfWriteProblem")
                return (int)iparam.opf_write_problem;
            if (v == "opfWriteHeader")
                return (int)iparam.opf_write_header;
            if (v == "opfWriteSolutions")
                return (int)iparam.opf_write_solutions;
            if (v == "opfWriteSolBas")
                return (int)iparam.opf_write_sol_bas;
            if (v == "opfWriteSolItg")
                return (int)iparam.opf_write_sol_itg;
            if (v == "opfWriteSolItr")
                return (int)iparam.opf_write_sol_itr;
            if (v == "primalRepairOptimizer")
                return (int)iparam.primal_repair_optimizer;
            if (v == "mioRootRepeatPresolveLevel")
                return (int)iparam.mio_root_repeat_presolve_level;
            if (v == "mioCutCmir")
                return (int)iparam.mio_cut_cmir;
            if (v == "mioCutClique")
                return (int)iparam.mio_cut_clique;
            if (v == "mioCutImpliedBound")
                return (int)iparam.mio_cut_implied_bound;
            if (v == "mioCutKnapsackCover")
                return (int)iparam.mio_cut_knapsack_cover;
            // Abbreviations are written as one capital followed by lowercase letters, so
            // "mioCutGmi" maps to mio_cut_gmi; "mioCutGMI" would return -1.
            if (v == "mioCutGmi")
                return (int)iparam.mio_cut_gmi;
            if (v == "sensitivityType")
                return (int)iparam.sensitivity_type;
            if (v == "mioConstructSol")
                return (int)iparam.mio_construct_sol;
            if (v == "presolveLindepRelWorkTrh")
                return (int)iparam.presolve_lindep_rel_work_trh;
            if (v == "presolveLindepAbsWorkTrh")
                return (int)iparam.presolve_lindep_abs_work_trh;
            if (v == "sensitivityAll")
                return (int)iparam.sensitivity_all;
            if (v == "logFeasRepair")
                return (int)iparam.log_feas_repair;
            // Another literal integer in place of an iparam cast.
            if (v == "cacheLicense")
                return 9;
            if (v == "intpntRegularizationUse")
                return (int)iparam.intpnt_regularization_use;
            if (v == "simSolveForm")
                return (int)iparam.sim_solve_form;
            if (v == "simSwitchOptimizer")
                return (int)iparam.sim_switch_optimizer;
            if (v == "writeIgnoreIncompatibleItems")
                return (int)iparam.write_ignore_incompatible_items;
            if (v == "checkConvexity")
                return (int)iparam.check_convexity;
            if (v == "logCheckConvexity")
                return (int)iparam.log_check_convexity;
            // Even a one-letter word gets its own capital: "autoSortABeforeOpt" maps to
            // auto_sort_a_before_opt.
            if (v == "autoSortABeforeOpt")
                return (int)iparam.auto_sort_a_before_opt;
            if (v == "sensitivityOptimizer")
                return (int)iparam.sensitivity_optimizer;
            if (v == "writeXmlMode")
                return (int)iparam.write_xml_mode;
            if (v == "anaSolBasis")
                return (int)iparam.ana_sol_basis;
            if (v == "anaSolPrintViolated")
                return (int)iparam.ana_sol_print_violated;
            if (v == "basisSolveUsePlusOne")
                return (int)iparam.basis_solve_use_plus_one;
            if (v == "compressStatfile")
                return (int)iparam.compress_statfile;
            if (v == "mioRinsMaxNodes")
                return (int)iparam.mio_rins_max_nodes;
            // -1 is the no-match result; a caller must check for it before using the value as a
            // parameter code.
            return (-1);
        }
        /// <summary>
        /// Same scheme for string-valued parameters, mapping camel-case names onto sparam members;
        /// unknown or null names give -1.
        /// </summary>
        static int String_to_sparam_value(string v)
        {
            if (v == "dataFileName")
                return (int)sparam.data_file_name;
            if (v == "paramReadFileName")
                return (int)sparam.param_read_file_name;
            if (v == "paramWriteFileName")
                return (int)sparam.param_write_file_name;
            if (v == "paramCommentSign")
                return (int)sparam.param_comment_sign;
            if (v == "debugFileName")
                return (int)sparam.debug_file_name;
            if (v == "basSolFileName")
                return (int)sparam.bas_sol_file_name;
            if (v == "itrSolFileName")
                return (int)sparam.itr_sol_file_name;
            if (v == "intSolFileName")
                return (int)sparam.int_sol_file_name;
            if (v == "solFilterXcLow")
                return (int)sparam.sol_filter_xc_low;
            if (v == "solFilterXcUpr")
                return (int)sparam.sol_filter_xc_upr;
            if (v == "solFilterXxLow")
                return (int)sparam.sol_filter_xx_low;
            if (v == "solFilterXxUpr")
                return (int)sparam.sol_filter_xx_upr;
            if (v == "readMpsObjName")
                return (int)sparam.read_mps_obj_name;
            if (v == "readMpsRanName")
                return (int)sparam.read_mps_ran_name;
            if (v == "readMpsRhsName")
                return (int)sparam.read_mps_rhs_name;
            if (v == "readMpsBouName")
                return (int)sparam.read_mps_bou_name;
            if (v == "statFileName")
                return (int)sparam.stat_file_name;
            if (v == "statName")
                return (int)sparam.stat_name;
            if (v == "statKey")
                return (int)sparam.stat_key;
            if (v == "writeLpGenVarName")
                return (int)sparam.write_lp_gen_var_name;
            if (v == "sensitivityResFileName")
                return (int)sparam.sensitivity_res_file_name;
            if (v == "sensitivityFileName")
                return (int)sparam.sensitivity_file_name;
            if (v == "mioDebugString")
                return (int)sparam.mio_debug_string;
            if (v == "remoteAccessToken")
                return (int)sparam.remote_access_token;
            return (-1);
        }
        /// <summary>
        /// "primalDual" becomes intpnthotstart.primal_dual, so multiword values follow the same
        /// camel-case to snake-case rule as parameter names. There is no "free" entry here, so that
        /// name gives -1.
        /// </summary>
        static int String_to_intpnthotstart_value(string v)
        {
            if (v == "none")
                return (int)intpnthotstart.none;
            if (v == "primal")
                return (int)intpnthotstart.primal;
            if (v == "dual")
                return (int)intpnthotstart.dual;
            if (v == "primalDual")
                return (int)intpnthotstart.primal_dual;
            return (-1);
        }
        /// <summary>
        /// Only the exact strings "lo" and "up" are recognised; "LO" or "lower" give -1.
        /// </summary>
        static int String_to_uplo_value(string v)
        {
            if (v == "lo")
                return (int)uplo.lo;
            if (v == "up")
                return (int)uplo.up;
            return (-1);
        }
        /// <summary>
        /// Takes the int constants of the sensitivitytype table as they are, so "basis" gives 0 and
        /// "optimalPartition" gives 1.
        /// </summary>
        static int String_to_sensitivitytype_value(string v)
        {
            if (v == "basis")
                return sensitivitytype.basis;
            if (v == "optimalPartition")
                return sensitivitytype.optimal_partition;
            return (-1);
        }
        /// <summary>
        /// The problemitem lookup below also accepts "var" and "con"; which function is called
        /// decides which enum the result belongs to, and the two results need not be equal.
        /// </summary>
        static int String_to_accmode_value(string v)
        {
            if (v == "var")
                return (int)accmode.var;
            if (v == "con")
                return (int)accmode.con;
            return (-1);
        }
        /// <summary>
        /// Accepts the same "var" and "con" as the accmode lookup, plus "cone".
        /// </summary>
        static int String_to_problemitem_value(string v)
        {
            if (v == "var")
                return (int)problemitem.var;
            if (v == "con")
                return (int)problemitem.con;
            if (v == "cone")
                return (int)problemitem.cone;
            return (-1);
        }
        /// <summary>
        /// Returns the solveform constants, so "free" gives 0, "primal" 1 and "dual" 2. The
        /// intpnthotstart lookup also accepts "primal" and "dual" but returns intpnthotstart codes.
        /// </summary>
        static int String_to_solveform_value(string v)
        {
            if (v == "free")
                return solveform.free;
            if (v == "primal")
                return solveform.primal;
            if (v == "dual")
                return solveform.dual;
            // As in every lookup here, -1 means the name is not recognised.
            return (-1);
        }
    }
}
