/*
 * Translates fixed camel-case names into the integer values of four code sets: result codes,
 * scaling types, problem statuses and result-code categories. Each of the four private static
 * methods takes one string and tests it against its own list of literals in order, using
 * whole-string, case-sensitive equality. Each returns the integer for the first literal that
 * matches, or -1 when none does. The methods read and write no fields, share no state and need no
 * particular call order. Each list is separate, so the same string can give different results
 * depending on which method is called.
 */
namespace evnerel.fusion
{
public partial class Parameters
{
  /// <summary>
  /// Maps a result-code name to an int through one long chain of if tests. Most keys are a rescode
  /// member name in camel case with the underscores removed and each following letter capitalised,
  /// so "wrnLargeBound" returns (int)rescode.wrn_large_bound. The cost depends on where a key sits:
  /// "ok" matches on the first comparison, while an unknown string is compared with every literal
  /// before -1 comes back. The first matching test wins, so if a key were listed twice, its later
  /// entry could never be reached.
  /// </summary>
  private static int String_to_rescode_value(string v)
  {
    // String == is an ordinal, case-sensitive comparison, so "OK", "Ok" or "ok " all fall through
    // to -1. A null v equals none of the literals and ends at -1 without throwing, and so does the
    // empty string.
    if (v == "ok")
      return (int)rescode.ok;
    // Keys beginning with "wrn" come first. They are grouped only for reading: the order of the
    // tests changes how many comparisons a lookup takes, not which value it returns, because every
    // literal is distinct from its neighbours.
    if (v == "wrnOpenParamFile")
      return (int)rescode.wrn_open_param_file;
    if (v == "wrnLargeBound")
      return (int)rescode.wrn_large_bound;
    if (v == "wrnLargeLoBound")
      return (int)rescode.wrn_large_lo_bound;
    if (v == "wrnLargeUpBound")
      return (int)rescode.wrn_large_up_bound;
    if (v == "wrnLargeConFx")
      return (int)rescode.wrn_large_con_fx;
    if (v == "wrnLargeCj")
      return (int)rescode.wrn_large_cj;
    if (v == "wrnLargeAij")
      return (int)rescode.wrn_large_aij;
    if (v == "wrnZeroAij")
      return (int)rescode.wrn_zero_aij;
    if (v == "wrnNameMaxLen")
      return (int)rescode.wrn_name_max_len;
    if (v == "wrnSparMaxLen")
      return (int)rescode.wrn_spar_max_len;
    // Names keep a digit joined to the word before it and turn an initial-cap run into one
    // lowercase word. For example, "wrnMpsSplitRhsVector" becomes rescode.wrn_mps_split_rhs_vector
    // and "wrnNzInUprTri" becomes rescode.wrn_nz_in_upr_tri.
    if (v == "wrnMpsSplitRhsVector")
      return (int)rescode.wrn_mps_split_rhs_vector;
    if (v == "wrnMpsSplitRanVector")
      return (int)rescode.wrn_mps_split_ran_vector;
    if (v == "wrnMpsSplitBouVector")
      return (int)rescode.wrn_mps_split_bou_vector;
    if (v == "wrnLpOldQuadFormat")
      return (int)rescode.wrn_lp_old_quad_format;
    if (v == "wrnLpDropVariable")
      return (int)rescode.wrn_lp_drop_variable;
    if (v == "wrnNzInUprTri")
      return (int)rescode.wrn_nz_in_upr_tri;
    if (v == "wrnDroppedNzQobj")
      return (int)rescode.wrn_dropped_nz_qobj;
    if (v == "wrnIgnoreInteger")
      return (int)rescode.wrn_ignore_integer;
    if (v == "wrnNoGlobalOptimizer")
      return (int)rescode.wrn_no_global_optimizer;
    if (v == "wrnMioInfeasibleFinal")
      return (int)rescode.wrn_mio_infeasible_final;
    if (v == "wrnSolFilter")
      return (int)rescode.wrn_sol_filter;
    if (v == "wrnUndefSolFileName")
      return (int)rescode.wrn_undef_sol_file_name;
    if (v == "wrnSolFileIgnoredCon")
      return (int)rescode.wrn_sol_file_ignored_con;
    if (v == "wrnSolFileIgnoredVar")
      return (int)rescode.wrn_sol_file_ignored_var;
    if (v == "wrnTooFewBasisVars")
      return (int)rescode.wrn_too_few_basis_vars;
    if (v == "wrnTooManyBasisVars")
      return (int)rescode.wrn_too_many_basis_vars;
    if (v == "wrnNoNonlinearFunctionWrite")
      return (int)rescode.wrn_no_nonlinear_function_write;
    // This key returns a bare number rather than a rescode member, as do the next license warning
    // and "wrnLicenseFeatureExpire". The value is fixed in this method, so a lookup of
    // "wrnLicenseExpire" yields 500 no matter what the rescode enum contains. Editing the enum
    // does not change these results.
    if (v == "wrnLicenseExpire")
      return 500;
    if (v == "wrnLicenseServer")
      return 501;
    // From here the warning keys go back to enum casts, so their values follow whatever rescode
    // defines.
    if (v == "wrnEmptyName")
      return (int)rescode.wrn_empty_name;
    if (v == "wrnUsingGenericNames")
      return (int)rescode.wrn_using_generic_names;
    // This is the third warning key with a literal result: "wrnLicenseFeatureExpire" always
    // returns 505.
    if (v == "wrnLicenseFeatureExpire")
      return 505;
    if (v == "wrnParamNameDou")
      return (int)rescode.wrn_param_name_dou;
    if (v == "wrnParamNameInt")
      return (int)rescode.wrn_param_name_int;
    if (v == "wrnParamNameStr")
      return (int)rescode.wrn_param_name_str;
    if (v == "wrnParamStrValue")
      return (int)rescode.wrn_param_str_value;
    if (v == "wrnParamIgnoredCmio")
      return (int)rescode.wrn_param_ignored_cmio;
    if (v == "wrnZerosInSparseRow")
      return (int)rescode.wrn_zeros_in_sparse_row;
    if (v == "wrnZerosInSparseCol")
      return (int)rescode.wrn_zeros_in_sparse_col;
    if (v == "wrnIncompleteLinearDependencyCheck")
      return (int)rescode.wrn_incomplete_linear_dependency_check;
    if (v == "wrnEliminatorSpace")
      return (int)rescode.wrn_eliminator_space;
    if (v == "wrnPresolveOutofspace")
      return (int)rescode.wrn_presolve_outofspace;
    if (v == "wrnWriteChangedNames")
      return (int)rescode.wrn_write_changed_names;
    if (v == "wrnWriteDiscardedCfix")
      return (int)rescode.wrn_write_discarded_cfix;
    if (v == "wrnConstructSolutionInfeas")
      return (int)rescode.wrn_construct_solution_infeas;
    if (v == "wrnConstructInvalidSolItg")
      return (int)rescode.wrn_construct_invalid_sol_itg;
    if (v == "wrnConstructNoSolItg")
      return (int)rescode.wrn_construct_no_sol_itg;
    if (v == "wrnDuplicateConstraintNames")
      return (int)rescode.wrn_duplicate_constraint_names;
    if (v == "wrnDuplicateVariableNames")
      return (int)rescode.wrn_duplicate_variable_names;
    if (v == "wrnDuplicateBarvariableNames")
      return (int)rescode.wrn_duplicate_barvariable_names;
    if (v == "wrnDuplicateConeNames")
      return (int)rescode.wrn_duplicate_cone_names;
    if (v == "wrnAnaLargeBounds")
      return (int)rescode.wrn_ana_large_bounds;
    if (v == "wrnAnaCZero")
      return (int)rescode.wrn_ana_c_zero;
    if (v == "wrnAnaEmptyCols")
      return (int)rescode.wrn_ana_empty_cols;
    if (v == "wrnAnaCloseBounds")
      return (int)rescode.wrn_ana_close_bounds;
    if (v == "wrnAnaAlmostIntBounds")
      return (int)rescode.wrn_ana_almost_int_bounds;
    // Single letters and short words each become their own segment.
    // "wrnQuadConesWithRootFixedAtZero" maps to rescode.wrn_quad_cones_with_root_fixed_at_zero,
    // and the "Rquad" variant on the next test maps to
    // rescode.wrn_rquad_cones_with_root_fixed_at_zero.
    if (v == "wrnQuadConesWithRootFixedAtZero")
      return (int)rescode.wrn_quad_cones_with_root_fixed_at_zero;
    if (v == "wrnRquadConesWithRootFixedAtZero")
      return (int)rescode.wrn_rquad_cones_with_root_fixed_at_zero;
    if (v == "wrnNoDualizer")
      return (int)rescode.wrn_no_dualizer;
    if (v == "wrnSymMatLarge")
      return (int)rescode.wrn_sym_mat_large;
    // Keys beginning with "err" start here, and a run of license-related error keys returns
    // literal integers from 1000 up to 1028 instead of enum casts. The literals rise in the order
    // they are listed, but the run is not contiguous: several numbers in that range are returned
    // by no literal. One key in the middle, "errFlexlm", still goes through the enum.
    if (v == "errLicense")
      return 1000;
    if (v == "errLicenseExpired")
      return 1001;
    if (v == "errLicenseVersion")
      return 1002;
    if (v == "errSizeLicense")
      return 1005;
    if (v == "errProbLicense")
      return 1006;
    if (v == "errFileLicense")
      return 1007;
    if (v == "errMissingLicenseFile")
      return 1008;
    if (v == "errSizeLicenseCon")
      return 1010;
    if (v == "errSizeLicenseVar")
      return 1011;
    if (v == "errSizeLicenseIntvar")
      return 1012;
    if (v == "errOptimizerLicense")
      return 1013;
    // Unlike the literal-returning keys on both sides, this one is cast from rescode.err_flexlm,
    // so its value moves if the enum changes.
    if (v == "errFlexlm")
      return (int)rescode.err_flexlm;
    if (v == "errLicenseServer")
      return 1015;
    if (v == "errLicenseMax")
      return 1016;
    if (v == "errLicenseMoseklmDaemon")
      return 1017;
    if (v == "errLicenseFeature")
      return 1018;
    if (v == "errPlatformNotLicensed")
      return 1019;
    if (v == "errLicenseCannotAllocate")
      return 1020;
    if (v == "errLicenseCannotConnect")
      return 1021;
    if (v == "errLicenseInvalidHostid")
      return 1025;
    if (v == "errLicenseServerVersion")
      return 1026;
    if (v == "errLicenseNoServerSupport")
      return 1027;
    if (v == "errLicenseNoServerLine")
      return 1028;
    // Enum casts resume here, and every remaining err key except "errSizeLicenseNumcores" returns
    // a rescode member value.
    if (v == "errOpenDl")
      return (int)rescode.err_open_dl;
    if (v == "errOlderDll")
      return (int)rescode.err_older_dll;
    if (v == "errNewerDll")
      return (int)rescode.err_newer_dll;
    if (v == "errLinkFileDll")
      return (int)rescode.err_link_file_dll;
    if (v == "errThreadMutexInit")
      return (int)rescode.err_thread_mutex_init;
    if (v == "errThreadMutexLock")
      return (int)rescode.err_thread_mutex_lock;
    if (v == "errThreadMutexUnlock")
      return (int)rescode.err_thread_mutex_unlock;
    if (v == "errThreadCreate")
      return (int)rescode.err_thread_create;
    if (v == "errThreadCondInit")
      return (int)rescode.err_thread_cond_init;
    if (v == "errUnknown")
      return (int)rescode.err_unknown;
    if (v == "errSpace")
      return (int)rescode.err_space;
    if (v == "errFileOpen")
      return (int)rescode.err_file_open;
    if (v == "errFileRead")
      return (int)rescode.err_file_read;
    if (v == "errFileWrite")
      return (int)rescode.err_file_write;
    if (v == "errDataFileExt")
      return (int)rescode.err_data_file_ext;
    if (v == "errInvalidFileName")
      return (int)rescode.err_invalid_file_name;
    if (v == "errInvalidSolFileName")
      return (int)rescode.err_invalid_sol_file_name;
    if (v == "errEndOfFile")
      return (int)rescode.err_end_of_file;
    if (v == "errNullEnv")
      return (int)rescode.err_null_env;
    if (v == "errNullTask")
      return (int)rescode.err_null_task;
    if (v == "errInvalidStream")
      return (int)rescode.err_invalid_stream;
    if (v == "errNoInitEnv")
      return (int)rescode.err_no_init_env;
    if (v == "errInvalidTask")
      return (int)rescode.err_invalid_task;
    if (v == "errNullPointer")
      return (int)rescode.err_null_pointer;
    if (v == "errLivingTasks")
      return (int)rescode.err_living_tasks;
    // The matching is by exact name, not by meaning. For example, "errBlankName" and
    // "errNameIsNull" are separate keys with separate rescode members, and neither is tried as a
    // fallback for the other.
    if (v == "errBlankName")
      return (int)rescode.err_blank_name;
    if (v == "errDupName")
      return (int)rescode.err_dup_name;
    if (v == "errInvalidObjName")
      return (int)rescode.err_invalid_obj_name;
    if (v == "errInvalidConName")
      return (int)rescode.err_invalid_con_name;
    if (v == "errInvalidVarName")
      return (int)rescode.err_invalid_var_name;
    if (v == "errInvalidConeName")
      return (int)rescode.err_invalid_cone_name;
    if (v == "errInvalidBarvarName")
      return (int)rescode.err_invalid_barvar_name;
    if (v == "errSpaceLeaking")
      return (int)rescode.err_space_leaking;
    if (v == "errSpaceNoInfo")
      return (int)rescode.err_space_no_info;
    if (v == "errReadFormat")
      return (int)rescode.err_read_format;
    // Keys starting "errMps" are grouped here. The digits in "errMpsTabInField2", "3" and "5" stay
    // attached to the final word, giving rescode.err_mps_tab_in_field2 and so on.
    if (v == "errMpsFile")
      return (int)rescode.err_mps_file;
    if (v == "errMpsInvField")
      return (int)rescode.err_mps_inv_field;
    if (v == "errMpsInvMarker")
      return (int)rescode.err_mps_inv_marker;
    if (v == "errMpsNullConName")
      return (int)rescode.err_mps_null_con_name;
    if (v == "errMpsNullVarName")
      return (int)rescode.err_mps_null_var_name;
    if (v == "errMpsUndefConName")
      return (int)rescode.err_mps_undef_con_name;
    if (v == "errMpsUndefVarName")
      return (int)rescode.err_mps_undef_var_name;
    if (v == "errMpsInvConKey")
      return (int)rescode.err_mps_inv_con_key;
    if (v == "errMpsInvBoundKey")
      return (int)rescode.err_mps_inv_bound_key;
    if (v == "errMpsInvSecName")
      return (int)rescode.err_mps_inv_sec_name;
    if (v == "errMpsNoObjective")
      return (int)rescode.err_mps_no_objective;
    if (v == "errMpsSplittedVar")
      return (int)rescode.err_mps_splitted_var;
    if (v == "errMpsMulConName")
      return (int)rescode.err_mps_mul_con_name;
    if (v == "errMpsMulQsec")
      return (int)rescode.err_mps_mul_qsec;
    if (v == "errMpsMulQobj")
      return (int)rescode.err_mps_mul_qobj;
    if (v == "errMpsInvSecOrder")
      return (int)rescode.err_mps_inv_sec_order;
    if (v == "errMpsMulCsec")
      return (int)rescode.err_mps_mul_csec;
    if (v == "errMpsConeType")
      return (int)rescode.err_mps_cone_type;
    if (v == "errMpsConeOverlap")
      return (int)rescode.err_mps_cone_overlap;
    if (v == "errMpsConeRepeat")
      return (int)rescode.err_mps_cone_repeat;
    if (v == "errMpsNonSymmetricQ")
      return (int)rescode.err_mps_non_symmetric_q;
    if (v == "errMpsDuplicateQElement")
      return (int)rescode.err_mps_duplicate_q_element;
    if (v == "errMpsInvalidObjsense")
      return (int)rescode.err_mps_invalid_objsense;
    if (v == "errMpsTabInField2")
      return (int)rescode.err_mps_tab_in_field2;
    if (v == "errMpsTabInField3")
      return (int)rescode.err_mps_tab_in_field3;
    if (v == "errMpsTabInField5")
      return (int)rescode.err_mps_tab_in_field5;
    if (v == "errMpsInvalidObjName")
      return (int)rescode.err_mps_invalid_obj_name;
    // The "errLp" keys are interleaved with "errWrite" and "errRead" keys. Lookup does not depend
    // on prefixes, so a key's position among its neighbours is free to change.
    if (v == "errLpIncompatible")
      return (int)rescode.err_lp_incompatible;
    if (v == "errLpEmpty")
      return (int)rescode.err_lp_empty;
    if (v == "errLpDupSlackName")
      return (int)rescode.err_lp_dup_slack_name;
    if (v == "errWriteMpsInvalidName")
      return (int)rescode.err_write_mps_invalid_name;
    if (v == "errLpInvalidVarName")
      return (int)rescode.err_lp_invalid_var_name;
    if (v == "errLpFreeConstraint")
      return (int)rescode.err_lp_free_constraint;
    if (v == "errWriteOpfInvalidVarName")
      return (int)rescode.err_write_opf_invalid_var_name;
    if (v == "errLpFileFormat")
      return (int)rescode.err_lp_file_format;
    if (v == "errWriteLpFormat")
      return (int)rescode.err_write_lp_format;
    if (v == "errReadLpMissingEndTag")
      return (int)rescode.err_read_lp_missing_end_tag;
    if (v == "errLpFormat")
      return (int)rescode.err_lp_format;
    if (v == "errWriteLpNonUniqueName")
      return (int)rescode.err_write_lp_non_unique_name;
    if (v == "errReadLpNonexistingName")
      return (int)rescode.err_read_lp_nonexisting_name;
    if (v == "errLpWriteConicProblem")
      return (int)rescode.err_lp_write_conic_problem;
    if (v == "errLpWriteGecoProblem")
      return (int)rescode.err_lp_write_geco_problem;
    if (v == "errWritingFile")
      return (int)rescode.err_writing_file;
    if (v == "errOpfFormat")
      return (int)rescode.err_opf_format;
    if (v == "errOpfNewVariable")
      return (int)rescode.err_opf_new_variable;
    if (v == "errInvalidNameInSolFile")
      return (int)rescode.err_invalid_name_in_sol_file;
    if (v == "errLpInvalidConName")
      return (int)rescode.err_lp_invalid_con_name;
    if (v == "errOpfPrematureEof")
      return (int)rescode.err_opf_premature_eof;
    // The JSON error keys map one to one onto rescode members, from "errJsonSyntax" to
    // "errJsonMissingData", each by the usual camel-to-underscore form.
    if (v == "errJsonSyntax")
      return (int)rescode.err_json_syntax;
    if (v == "errJsonString")
      return (int)rescode.err_json_string;
    if (v == "errJsonNumberOverflow")
      return (int)rescode.err_json_number_overflow;
    if (v == "errJsonFormat")
      return (int)rescode.err_json_format;
    if (v == "errJsonData")
      return (int)rescode.err_json_data;
    if (v == "errJsonMissingData")
      return (int)rescode.err_json_missing_data;
    if (v == "errArgumentLenneq")
      return (int)rescode.err_argument_lenneq;
    if (v == "errArgumentType")
      return (int)rescode.err_argument_type;
    if (v == "errNrArguments")
      return (int)rescode.err_nr_arguments;
    if (v == "errInArgument")
      return (int)rescode.err_in_argument;
    if (v == "errArgumentDimension")
      return (int)rescode.err_argument_dimension;
    if (v == "errIndexIsTooSmall")
      return (int)rescode.err_index_is_too_small;
    if (v == "errIndexIsTooLarge")
      return (int)rescode.err_index_is_too_large;
    // Keys starting "errParam" are grouped here. Their rescode members differ from the warning
    // keys "wrnParamName..." only in prefix, so "errParamNameInt" and "wrnParamNameInt" return
    // different values.
    if (v == "errParamName")
      return (int)rescode.err_param_name;
    if (v == "errParamNameDou")
      return (int)rescode.err_param_name_dou;
    if (v == "errParamNameInt")
      return (int)rescode.err_param_name_int;
    if (v == "errParamNameStr")
      return (int)rescode.err_param_name_str;
    if (v == "errParamIndex")
      return (int)rescode.err_param_index;
    if (v == "errParamIsTooLarge")
      return (int)rescode.err_param_is_too_large;
    if (v == "errParamIsTooSmall")
      return (int)rescode.err_param_is_too_small;
    if (v == "errParamValueStr")
      return (int)rescode.err_param_value_str;
    if (v == "errParamType")
      return (int)rescode.err_param_type;
    if (v == "errInfDouIndex")
      return (int)rescode.err_inf_dou_index;
    if (v == "errInfIntIndex")
      return (int)rescode.err_inf_int_index;
    if (v == "errIndexArrIsTooSmall")
      return (int)rescode.err_index_arr_is_too_small;
    if (v == "errIndexArrIsTooLarge")
      return (int)rescode.err_index_arr_is_too_large;
    if (v == "errInfLintIndex")
      return (int)rescode.err_inf_lint_index;
    if (v == "errArgIsTooSmall")
      return (int)rescode.err_arg_is_too_small;
    if (v == "errArgIsTooLarge")
      return (int)rescode.err_arg_is_too_large;
    if (v == "errInvalidWhichsol")
      return (int)rescode.err_invalid_whichsol;
    if (v == "errInfDouName")
      return (int)rescode.err_inf_dou_name;
    if (v == "errInfIntName")
      return (int)rescode.err_inf_int_name;
    if (v == "errInfType")
      return (int)rescode.err_inf_type;
    if (v == "errInfLintName")
      return (int)rescode.err_inf_lint_name;
    if (v == "errIndex")
      return (int)rescode.err_index;
    if (v == "errWhichsol")
      return (int)rescode.err_whichsol;
    if (v == "errSolitem")
      return (int)rescode.err_solitem;
    if (v == "errWhichitemNotAllowed")
      return (int)rescode.err_whichitem_not_allowed;
    // In names such as "errMaxnumcon", the lowercase run stays one segment, so the key maps to
    // rescode.err_maxnumcon and not err_max_num_con. This differs from "errTooSmallMaxNumNz",
    // which maps to rescode.err_too_small_max_num_nz.
    if (v == "errMaxnumcon")
      return (int)rescode.err_maxnumcon;
    if (v == "errMaxnumvar")
      return (int)rescode.err_maxnumvar;
    if (v == "errMaxnumbarvar")
      return (int)rescode.err_maxnumbarvar;
    if (v == "errMaxnumqnz")
      return (int)rescode.err_maxnumqnz;
    if (v == "errTooSmallMaxNumNz")
      return (int)rescode.err_too_small_max_num_nz;
    if (v == "errInvalidIdx")
      return (int)rescode.err_invalid_idx;
    if (v == "errInvalidMaxNum")
      return (int)rescode.err_invalid_max_num;
    if (v == "errNumconlim")
      return (int)rescode.err_numconlim;
    if (v == "errNumvarlim")
      return (int)rescode.err_numvarlim;
    if (v == "errTooSmallMaxnumanz")
      return (int)rescode.err_too_small_maxnumanz;
    if (v == "errInvAptre")
      return (int)rescode.err_inv_aptre;
    if (v == "errMulAElement")
      return (int)rescode.err_mul_a_element;
    if (v == "errInvBk")
      return (int)rescode.err_inv_bk;
    if (v == "errInvBkc")
      return (int)rescode.err_inv_bkc;
    if (v == "errInvBkx")
      return (int)rescode.err_inv_bkx;
    if (v == "errInvVarType")
      return (int)rescode.err_inv_var_type;
    if (v == "errSolverProbtype")
      return (int)rescode.err_solver_probtype;
    if (v == "errObjectiveRange")
      return (int)rescode.err_objective_range;
    // "errFirst" and "errLast" are looked up like any other key and return whatever values
    // rescode.err_first and rescode.err_last hold. This method does not use them as range limits.
    if (v == "errFirst")
      return (int)rescode.err_first;
    if (v == "errLast")
      return (int)rescode.err_last;
    if (v == "errNegativeSurplus")
      return (int)rescode.err_negative_surplus;
    if (v == "errNegativeAppend")
      return (int)rescode.err_negative_append;
    if (v == "errUndefSolution")
      return (int)rescode.err_undef_solution;
    if (v == "errBasis")
      return (int)rescode.err_basis;
    if (v == "errInvSkc")
      return (int)rescode.err_inv_skc;
    if (v == "errInvSkx")
      return (int)rescode.err_inv_skx;
    if (v == "errInvSkn")
      return (int)rescode.err_inv_skn;
    if (v == "errInvSkStr")
      return (int)rescode.err_inv_sk_str;
    if (v == "errInvSk")
      return (int)rescode.err_inv_sk;
    if (v == "errInvConeTypeStr")
      return (int)rescode.err_inv_cone_type_str;
    if (v == "errInvConeType")
      return (int)rescode.err_inv_cone_type;
    if (v == "errInvalidSurplus")
      return (int)rescode.err_invalid_surplus;
    if (v == "errInvNameItem")
      return (int)rescode.err_inv_name_item;
    if (v == "errProItem")
      return (int)rescode.err_pro_item;
    if (v == "errInvalidFormatType")
      return (int)rescode.err_invalid_format_type;
    if (v == "errFirsti")
      return (int)rescode.err_firsti;
    if (v == "errLasti")
      return (int)rescode.err_lasti;
    if (v == "errFirstj")
      return (int)rescode.err_firstj;
    if (v == "errLastj")
      return (int)rescode.err_lastj;
    if (v == "errMaxLenIsTooSmall")
      return (int)rescode.err_max_len_is_too_small;
    if (v == "errNonlinearEquality")
      return (int)rescode.err_nonlinear_equality;
    if (v == "errNonconvex")
      return (int)rescode.err_nonconvex;
    if (v == "errNonlinearRanged")
      return (int)rescode.err_nonlinear_ranged;
    if (v == "errConQNotPsd")
      return (int)rescode.err_con_q_not_psd;
    if (v == "errConQNotNsd")
      return (int)rescode.err_con_q_not_nsd;
    if (v == "errObjQNotPsd")
      return (int)rescode.err_obj_q_not_psd;
    if (v == "errObjQNotNsd")
      return (int)rescode.err_obj_q_not_nsd;
    if (v == "errArgumentPermArray")
      return (int)rescode.err_argument_perm_array;
    if (v == "errConeIndex")
      return (int)rescode.err_cone_index;
    if (v == "errConeSize")
      return (int)rescode.err_cone_size;
    if (v == "errConeOverlap")
      return (int)rescode.err_cone_overlap;
    if (v == "errConeRepVar")
      return (int)rescode.err_cone_rep_var;
    if (v == "errMaxnumcone")
      return (int)rescode.err_maxnumcone;
    if (v == "errConeType")
      return (int)rescode.err_cone_type;
    if (v == "errConeTypeStr")
      return (int)rescode.err_cone_type_str;
    if (v == "errConeOverlapAppend")
      return (int)rescode.err_cone_overlap_append;
    if (v == "errRemoveConeVariable")
      return (int)rescode.err_remove_cone_variable;
    if (v == "errSolFileInvalidNumber")
      return (int)rescode.err_sol_file_invalid_number;
    if (v == "errHugeC")
      return (int)rescode.err_huge_c;
    if (v == "errHugeAij")
      return (int)rescode.err_huge_aij;
    if (v == "errDuplicateAij")
      return (int)rescode.err_duplicate_aij;
    // A lone capital letter becomes its own segment: "errLowerBoundIsANan" maps to
    // rescode.err_lower_bound_is_a_nan, and "errYIsUndefined" further down maps to
    // rescode.err_y_is_undefined.
    if (v == "errLowerBoundIsANan")
      return (int)rescode.err_lower_bound_is_a_nan;
    if (v == "errUpperBoundIsANan")
      return (int)rescode.err_upper_bound_is_a_nan;
    if (v == "errInfiniteBound")
      return (int)rescode.err_infinite_bound;
    if (v == "errInvQobjSubi")
      return (int)rescode.err_inv_qobj_subi;
    if (v == "errInvQobjSubj")
      return (int)rescode.err_inv_qobj_subj;
    if (v == "errInvQobjVal")
      return (int)rescode.err_inv_qobj_val;
    if (v == "errInvQconSubk")
      return (int)rescode.err_inv_qcon_subk;
    if (v == "errInvQconSubi")
      return (int)rescode.err_inv_qcon_subi;
    if (v == "errInvQconSubj")
      return (int)rescode.err_inv_qcon_subj;
    if (v == "errInvQconVal")
      return (int)rescode.err_inv_qcon_val;
    if (v == "errQconSubiTooSmall")
      return (int)rescode.err_qcon_subi_too_small;
    if (v == "errQconSubiTooLarge")
      return (int)rescode.err_qcon_subi_too_large;
    if (v == "errQobjUpperTriangle")
      return (int)rescode.err_qobj_upper_triangle;
    if (v == "errQconUpperTriangle")
      return (int)rescode.err_qcon_upper_triangle;
    if (v == "errFixedBoundValues")
      return (int)rescode.err_fixed_bound_values;
    if (v == "errNonlinearFunctionsNotAllowed")
      return (int)rescode.err_nonlinear_functions_not_allowed;
    if (v == "errUserFuncRet")
      return (int)rescode.err_user_func_ret;
    if (v == "errUserFuncRetData")
      return (int)rescode.err_user_func_ret_data;
    if (v == "errUserNloFunc")
      return (int)rescode.err_user_nlo_func;
    if (v == "errUserNloEval")
      return (int)rescode.err_user_nlo_eval;
    if (v == "errUserNloEvalHessubi")
      return (int)rescode.err_user_nlo_eval_hessubi;
    if (v == "errUserNloEvalHessubj")
      return (int)rescode.err_user_nlo_eval_hessubj;
    if (v == "errInvalidObjectiveSense")
      return (int)rescode.err_invalid_objective_sense;
    if (v == "errUndefinedObjectiveSense")
      return (int)rescode.err_undefined_objective_sense;
    if (v == "errYIsUndefined")
      return (int)rescode.err_y_is_undefined;
    // Each "errNanIn" key names one kind of data, and each returns its own rescode member. For
    // example, "errNanInBlx" returns (int)rescode.err_nan_in_blx.
    if (v == "errNanInDoubleData")
      return (int)rescode.err_nan_in_double_data;
    if (v == "errNanInBlc")
      return (int)rescode.err_nan_in_blc;
    if (v == "errNanInBuc")
      return (int)rescode.err_nan_in_buc;
    if (v == "errNanInC")
      return (int)rescode.err_nan_in_c;
    if (v == "errNanInBlx")
      return (int)rescode.err_nan_in_blx;
    if (v == "errNanInBux")
      return (int)rescode.err_nan_in_bux;
    if (v == "errInvalidAij")
      return (int)rescode.err_invalid_aij;
    if (v == "errSymMatInvalid")
      return (int)rescode.err_sym_mat_invalid;
    if (v == "errSymMatHuge")
      return (int)rescode.err_sym_mat_huge;
    if (v == "errInvProblem")
      return (int)rescode.err_inv_problem;
    if (v == "errMixedConicAndNl")
      return (int)rescode.err_mixed_conic_and_nl;
    if (v == "errGlobalInvConicProblem")
      return (int)rescode.err_global_inv_conic_problem;
    if (v == "errInvOptimizer")
      return (int)rescode.err_inv_optimizer;
    if (v == "errMioNoOptimizer")
      return (int)rescode.err_mio_no_optimizer;
    if (v == "errNoOptimizerVarType")
      return (int)rescode.err_no_optimizer_var_type;
    if (v == "errFinalSolution")
      return (int)rescode.err_final_solution;
    if (v == "errPostsolve")
      return (int)rescode.err_postsolve;
    if (v == "errOverflow")
      return (int)rescode.err_overflow;
    if (v == "errNoBasisSol")
      return (int)rescode.err_no_basis_sol;
    if (v == "errBasisFactor")
      return (int)rescode.err_basis_factor;
    if (v == "errBasisSingular")
      return (int)rescode.err_basis_singular;
    if (v == "errFactor")
      return (int)rescode.err_factor;
    if (v == "errFeasrepairCannotRelax")
      return (int)rescode.err_feasrepair_cannot_relax;
    if (v == "errFeasrepairSolvingRelaxed")
      return (int)rescode.err_feasrepair_solving_relaxed;
    if (v == "errFeasrepairInconsistentBound")
      return (int)rescode.err_feasrepair_inconsistent_bound;
    if (v == "errRepairInvalidProblem")
      return (int)rescode.err_repair_invalid_problem;
    if (v == "errRepairOptimizationFailed")
      return (int)rescode.err_repair_optimization_failed;
    if (v == "errNameMaxLen")
      return (int)rescode.err_name_max_len;
    if (v == "errNameIsNull")
      return (int)rescode.err_name_is_null;
    if (v == "errInvalidCompression")
      return (int)rescode.err_invalid_compression;
    if (v == "errInvalidIomode")
      return (int)rescode.err_invalid_iomode;
    if (v == "errNoPrimalInfeasCer")
      return (int)rescode.err_no_primal_infeas_cer;
    if (v == "errNoDualInfeasCer")
      return (int)rescode.err_no_dual_infeas_cer;
    if (v == "errNoSolutionInCallback")
      return (int)rescode.err_no_solution_in_callback;
    if (v == "errInvMarki")
      return (int)rescode.err_inv_marki;
    if (v == "errInvMarkj")
      return (int)rescode.err_inv_markj;
    if (v == "errInvNumi")
      return (int)rescode.err_inv_numi;
    if (v == "errInvNumj")
      return (int)rescode.err_inv_numj;
    if (v == "errCannotCloneNl")
      return (int)rescode.err_cannot_clone_nl;
    if (v == "errCannotHandleNl")
      return (int)rescode.err_cannot_handle_nl;
    if (v == "errInvalidAccmode")
      return (int)rescode.err_invalid_accmode;
    if (v == "errTaskIncompatible")
      return (int)rescode.err_task_incompatible;
    if (v == "errTaskInvalid")
      return (int)rescode.err_task_invalid;
    if (v == "errTaskWrite")
      return (int)rescode.err_task_write;
    if (v == "errLuMaxNumTries")
      return (int)rescode.err_lu_max_num_tries;
    // Digits after letters stay in the same segment: "errInvalidUtf8" maps to
    // rescode.err_invalid_utf8, and "errInt64ToInt32Cast" further down maps to
    // rescode.err_int64_to_int32_cast.
    if (v == "errInvalidUtf8")
      return (int)rescode.err_invalid_utf8;
    if (v == "errInvalidWchar")
      return (int)rescode.err_invalid_wchar;
    if (v == "errNoDualForItgSol")
      return (int)rescode.err_no_dual_for_itg_sol;
    if (v == "errNoSnxForBasSol")
      return (int)rescode.err_no_snx_for_bas_sol;
    if (v == "errInternal")
      return (int)rescode.err_internal;
    if (v == "errApiArrayTooSmall")
      return (int)rescode.err_api_array_too_small;
    if (v == "errApiCbConnect")
      return (int)rescode.err_api_cb_connect;
    if (v == "errApiFatalError")
      return (int)rescode.err_api_fatal_error;
    if (v == "errApiInternal")
      return (int)rescode.err_api_internal;
    // Keys starting "errSen" are grouped here, and each is tested by whole-string equality like
    // the rest.
    if (v == "errSenFormat")
      return (int)rescode.err_sen_format;
    if (v == "errSenUndefName")
      return (int)rescode.err_sen_undef_name;
    if (v == "errSenIndexRange")
      return (int)rescode.err_sen_index_range;
    if (v == "errSenBoundInvalidUp")
      return (int)rescode.err_sen_bound_invalid_up;
    if (v == "errSenBoundInvalidLo")
      return (int)rescode.err_sen_bound_invalid_lo;
    if (v == "errSenIndexInvalid")
      return (int)rescode.err_sen_index_invalid;
    if (v == "errSenInvalidRegexp")
      return (int)rescode.err_sen_invalid_regexp;
    if (v == "errSenSolutionStatus")
      return (int)rescode.err_sen_solution_status;
    if (v == "errSenNumerical")
      return (int)rescode.err_sen_numerical;
    if (v == "errSenUnhandledProblemType")
      return (int)rescode.err_sen_unhandled_problem_type;
    if (v == "errUnbStepSize")
      return (int)rescode.err_unb_step_size;
    if (v == "errIdenticalTasks")
      return (int)rescode.err_identical_tasks;
    if (v == "errAdInvalidCodelist")
      return (int)rescode.err_ad_invalid_codelist;
    if (v == "errInternalTestFailed")
      return (int)rescode.err_internal_test_failed;
    if (v == "errXmlInvalidProblemType")
      return (int)rescode.err_xml_invalid_problem_type;
    if (v == "errInvalidAmplStub")
      return (int)rescode.err_invalid_ampl_stub;
    if (v == "errInt64ToInt32Cast")
      return (int)rescode.err_int64_to_int32_cast;
    // Among enum casts, this key alone returns a literal: "errSizeLicenseNumcores" always gives
    // 3900, independent of rescode.
    if (v == "errSizeLicenseNumcores")
      return 3900;
    if (v == "errInfeasUndefined")
      return (int)rescode.err_infeas_undefined;
    if (v == "errNoBarxForSolution")
      return (int)rescode.err_no_barx_for_solution;
    if (v == "errNoBarsForSolution")
      return (int)rescode.err_no_bars_for_solution;
    if (v == "errBarVarDim")
      return (int)rescode.err_bar_var_dim;
    if (v == "errSymMatInvalidRowIndex")
      return (int)rescode.err_sym_mat_invalid_row_index;
    if (v == "errSymMatInvalidColIndex")
      return (int)rescode.err_sym_mat_invalid_col_index;
    // The key string and the member name share the same spelling, so a lookup must pass
    // "errSymMatNotLowerTringular" exactly as written here to reach
    // rescode.err_sym_mat_not_lower_tringular.
    if (v == "errSymMatNotLowerTringular")
      return (int)rescode.err_sym_mat_not_lower_tringular;
    if (v == "errSymMatInvalidValue")
      return (int)rescode.err_sym_mat_invalid_value;
    if (v == "errSymMatDuplicate")
      return (int)rescode.err_sym_mat_duplicate;
    if (v == "errInvalidSymMatDim")
      return (int)rescode.err_invalid_sym_mat_dim;
    if (v == "errInvalidFileFormatForSymMat")
      return (int)rescode.err_invalid_file_format_for_sym_mat;
    if (v == "errInvalidFileFormatForCones")
      return (int)rescode.err_invalid_file_format_for_cones;
    if (v == "errInvalidFileFormatForGeneralNl")
      return (int)rescode.err_invalid_file_format_for_general_nl;
    // These four "errDuplicate...Names" keys mirror the "wrnDuplicate...Names" keys near the top.
    // The prefix alone picks which rescode member is returned.
    if (v == "errDuplicateConstraintNames")
      return (int)rescode.err_duplicate_constraint_names;
    if (v == "errDuplicateVariableNames")
      return (int)rescode.err_duplicate_variable_names;
    if (v == "errDuplicateBarvariableNames")
      return (int)rescode.err_duplicate_barvariable_names;
    if (v == "errDuplicateConeNames")
      return (int)rescode.err_duplicate_cone_names;
    if (v == "errNonUniqueArray")
      return (int)rescode.err_non_unique_array;
    if (v == "errArgumentIsTooLarge")
      return (int)rescode.err_argument_is_too_large;
    if (v == "errMioInternal")
      return (int)rescode.err_mio_internal;
    if (v == "errInvalidProblemType")
      return (int)rescode.err_invalid_problem_type;
    if (v == "errUnhandledSolutionStatus")
      return (int)rescode.err_unhandled_solution_status;
    if (v == "errUpperTriangle")
      return (int)rescode.err_upper_triangle;
    // Keys starting "errLau" are grouped here. "errLauArgTransa" and "errLauArgTransb" keep the
    // trailing letter inside the word, giving rescode.err_lau_arg_transa and
    // rescode.err_lau_arg_transb.
    if (v == "errLauSingularMatrix")
      return (int)rescode.err_lau_singular_matrix;
    if (v == "errLauNotPositiveDefinite")
      return (int)rescode.err_lau_not_positive_definite;
    if (v == "errLauInvalidLowerTriangularMatrix")
      return (int)rescode.err_lau_invalid_lower_triangular_matrix;
    if (v == "errLauUnknown")
      return (int)rescode.err_lau_unknown;
    if (v == "errLauArgM")
      return (int)rescode.err_lau_arg_m;
    if (v == "errLauArgN")
      return (int)rescode.err_lau_arg_n;
    if (v == "errLauArgK")
      return (int)rescode.err_lau_arg_k;
    if (v == "errLauArgTransa")
      return (int)rescode.err_lau_arg_transa;
    if (v == "errLauArgTransb")
      return (int)rescode.err_lau_arg_transb;
    if (v == "errLauArgUplo")
      return (int)rescode.err_lau_arg_uplo;
    if (v == "errLauArgTrans")
      return (int)rescode.err_lau_arg_trans;
    if (v == "errLauInvalidSparseSymmetricMatrix")
      return (int)rescode.err_lau_invalid_sparse_symmetric_matrix;
    // Keys starting "errCbf" are grouped here. Long names such as "errCbfInvalidPsdvarDimension"
    // keep "Psdvar" as one segment, giving rescode.err_cbf_invalid_psdvar_dimension.
    if (v == "errCbfParse")
      return (int)rescode.err_cbf_parse;
    if (v == "errCbfObjSense")
      return (int)rescode.err_cbf_obj_sense;
    if (v == "errCbfNoVariables")
      return (int)rescode.err_cbf_no_variables;
    if (v == "errCbfTooManyConstraints")
      return (int)rescode.err_cbf_too_many_constraints;
    if (v == "errCbfTooManyVariables")
      return (int)rescode.err_cbf_too_many_variables;
    if (v == "errCbfNoVersionSpecified")
      return (int)rescode.err_cbf_no_version_specified;
    if (v == "errCbfSyntax")
      return (int)rescode.err_cbf_syntax;
    if (v == "errCbfDuplicateObj")
      return (int)rescode.err_cbf_duplicate_obj;
    if (v == "errCbfDuplicateCon")
      return (int)rescode.err_cbf_duplicate_con;
    if (v == "errCbfDuplicateVar")
      return (int)rescode.err_cbf_duplicate_var;
    if (v == "errCbfDuplicateInt")
      return (int)rescode.err_cbf_duplicate_int;
    if (v == "errCbfInvalidVarType")
      return (int)rescode.err_cbf_invalid_var_type;
    if (v == "errCbfInvalidConType")
      return (int)rescode.err_cbf_invalid_con_type;
    if (v == "errCbfInvalidDomainDimension")
      return (int)rescode.err_cbf_invalid_domain_dimension;
    if (v == "errCbfDuplicateObjacoord")
      return (int)rescode.err_cbf_duplicate_objacoord;
    if (v == "errCbfDuplicateBcoord")
      return (int)rescode.err_cbf_duplicate_bcoord;
    if (v == "errCbfDuplicateAcoord")
      return (int)rescode.err_cbf_duplicate_acoord;
    if (v == "errCbfTooFewVariables")
      return (int)rescode.err_cbf_too_few_variables;
    if (v == "errCbfTooFewConstraints")
      return (int)rescode.err_cbf_too_few_constraints;
    if (v == "errCbfTooFewInts")
      return (int)rescode.err_cbf_too_few_ints;
    if (v == "errCbfTooManyInts")
      return (int)rescode.err_cbf_too_many_ints;
    if (v == "errCbfInvalidIntIndex")
      return (int)rescode.err_cbf_invalid_int_index;
    if (v == "errCbfUnsupported")
      return (int)rescode.err_cbf_unsupported;
    if (v == "errCbfDuplicatePsdvar")
      return (int)rescode.err_cbf_duplicate_psdvar;
    if (v == "errCbfInvalidPsdvarDimension")
      return (int)rescode.err_cbf_invalid_psdvar_dimension;
    if (v == "errCbfTooFewPsdvar")
      return (int)rescode.err_cbf_too_few_psdvar;
    if (v == "errMioInvalidRootOptimizer")
      return (int)rescode.err_mio_invalid_root_optimizer;
    if (v == "errMioInvalidNodeOptimizer")
      return (int)rescode.err_mio_invalid_node_optimizer;
    // Keys starting "errToconic" are grouped here. "Constr" and "Constraint" are kept as written,
    // so "errToconicConstrQNotPsd" and "errToconicConstraintFx" map to members whose names differ
    // in the same way.
    if (v == "errToconicConstrQNotPsd")
      return (int)rescode.err_toconic_constr_q_not_psd;
    if (v == "errToconicConstraintFx")
      return (int)rescode.err_toconic_constraint_fx;
    if (v == "errToconicConstraintRa")
      return (int)rescode.err_toconic_constraint_ra;
    if (v == "errToconicConstrNotConic")
      return (int)rescode.err_toconic_constr_not_conic;
    if (v == "errToconicObjectiveNotPsd")
      return (int)rescode.err_toconic_objective_not_psd;
    // The four "errServer" keys are the last err entries before the termination keys.
    if (v == "errServerConnect")
      return (int)rescode.err_server_connect;
    if (v == "errServerProtocol")
      return (int)rescode.err_server_protocol;
    if (v == "errServerStatus")
      return (int)rescode.err_server_status;
    if (v == "errServerToken")
      return (int)rescode.err_server_token;
    // Keys beginning with "trm" come last. For example, "trmMaxTime" returns
    // (int)rescode.trm_max_time and "trmNumMaxNumIntSolutions" returns
    // (int)rescode.trm_num_max_num_int_solutions.
    if (v == "trmMaxIterations")
      return (int)rescode.trm_max_iterations;
    if (v == "trmMaxTime")
      return (int)rescode.trm_max_time;
    if (v == "trmObjectiveRange")
      return (int)rescode.trm_objective_range;
    if (v == "trmMioNearRelGap")
      return (int)rescode.trm_mio_near_rel_gap;
    if (v == "trmMioNearAbsGap")
      return (int)rescode.trm_mio_near_abs_gap;
    if (v == "trmMioNumRelaxs")
      return (int)rescode.trm_mio_num_relaxs;
    if (v == "trmMioNumBranches")
      return (int)rescode.trm_mio_num_branches;
    if (v == "trmNumMaxNumIntSolutions")
      return (int)rescode.trm_num_max_num_int_solutions;
    if (v == "trmStall")
      return (int)rescode.trm_stall;
    if (v == "trmUserCallback")
      return (int)rescode.trm_user_callback;
    if (v == "trmMaxNumSetbacks")
      return (int)rescode.trm_max_num_setbacks;
    if (v == "trmNumericalProblem")
      return (int)rescode.trm_numerical_problem;
    if (v == "trmInternal")
      return (int)rescode.trm_internal;
    // "trmInternalStop" is tested after "trmInternal". Equality is whole-string, so the shorter
    // key never captures the longer one and their order does not matter.
    if (v == "trmInternalStop")
      return (int)rescode.trm_internal_stop;
    // This is reached only when no literal above equals v, including for null and the empty
    // string. The caller then gets -1 as the not-found result.
    return -1;
  }

  /// <summary>
  /// Maps the scaling-type names "free", "none", "moderate" and "aggressive" to their values, or -1
  /// for anything else. Unlike the other three methods, it returns the scalingtype members with no
  /// (int) cast, so for this to compile with an int return type, those members must convert to int
  /// implicitly. Matching is exact and case-sensitive: "Free" returns -1.
  /// </summary>
  private static int String_to_scalingtype_value(string v)
  {
    if (v == "free")
      return scalingtype.free;
    if (v == "none")
      return scalingtype.none;
    if (v == "moderate")
      return scalingtype.moderate;
    if (v == "aggressive")
      return scalingtype.aggressive;
    // Any unlisted name, null or the empty string reaches this line.
    return -1;
  }

  /// <summary>
  /// Maps problem-status names to prosta values using the same camel-case-to-underscore pattern as
  /// the result codes. For example, "primInfeasOrUnbounded" returns
  /// (int)prosta.prim_infeas_or_unbounded, and "unknown" matches on the first test. Strings from
  /// the other methods' lists, such as "ok", are not found here and return -1.
  /// </summary>
  private static int String_to_prosta_value(string v)
  {
    if (v == "unknown")
      return (int)prosta.unknown;
    if (v == "primAndDualFeas")
      return (int)prosta.prim_and_dual_feas;
    if (v == "primFeas")
      return (int)prosta.prim_feas;
    if (v == "dualFeas")
      return (int)prosta.dual_feas;
    // The "near" variants are separate keys, so "nearPrimFeas" returns (int)prosta.near_prim_feas
    // and never (int)prosta.prim_feas.
    if (v == "nearPrimAndDualFeas")
      return (int)prosta.near_prim_and_dual_feas;
    if (v == "nearPrimFeas")
      return (int)prosta.near_prim_feas;
    if (v == "nearDualFeas")
      return (int)prosta.near_dual_feas;
    if (v == "primInfeas")
      return (int)prosta.prim_infeas;
    if (v == "dualInfeas")
      return (int)prosta.dual_infeas;
    if (v == "primAndDualInfeas")
      return (int)prosta.prim_and_dual_infeas;
    if (v == "illPosed")
      return (int)prosta.ill_posed;
    if (v == "primInfeasOrUnbounded")
      return (int)prosta.prim_infeas_or_unbounded;
    // Any name not listed above returns -1.
    return -1;
  }

  /// <summary>
  /// Maps the five category names "ok", "wrn", "trm", "err" and "unk" to rescodetype values. These
  /// match the prefixes that the rescode keys begin with, but the method only tests whole strings:
  /// "wrnLargeBound" returns -1 here because it does not split or trim its input.
  /// </summary>
  private static int String_to_rescodetype_value(string v)
  {
    // "ok" is also the first key of String_to_rescode_value. Which enum's value comes back depends
    // only on which of the two methods is called.
    if (v == "ok")
      return (int)rescodetype.ok;
    if (v == "wrn")
      return (int)rescodetype.wrn;
    if (v == "trm")
      return (int)rescodetype.trm;
    if (v == "err")
      return (int)rescodetype.err;
    if (v == "unk")
      return (int)rescodetype.unk;
    // Any other string, including a full result-code name, null or the empty string, returns -1.
    return -1;
  }
}

}
