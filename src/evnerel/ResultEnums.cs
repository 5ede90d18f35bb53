[assembly: System.Reflection.AssemblyVersion("8.1.0.81")]

//Namespace EVNEREL
namespace evnerel
{
  // Result codes
  public enum rescode : int {
     /// <summary>
     /// ok is 0, so default(rescode), an unassigned field or a new array element all read as
     /// success. Codes are grouped by value: warnings from 50 to 960, errors from 1000 to 8003 and
     /// terminations from 10000 to 10031.
     /// </summary>
     ok = 0,
     /// <summary>
     /// The numbering has gaps. For example, 55 and 56 are unused after 54, and 58 to 61 are unused
     /// before 62. Casting a raw int to rescode therefore yields an unnamed value rather than an
     /// exception, so check it with Enum.IsDefined first. The explicit values are exactly what an
     /// int cast returns, so adding a member must not renumber existing ones.
     /// </summary>
     wrn_open_param_file = 50, 
     wrn_large_bound = 51, 
     wrn_large_lo_bound = 52, 
     wrn_large_up_bound = 53, 
     wrn_large_con_fx = 54, 
     wrn_large_cj = 57, 
     wrn_large_aij = 62, 
     wrn_zero_aij = 63, 
     /// <summary>
     /// wrn_name_max_len at 65 and err_name_max_len at 1750 share a suffix but not a value.
     /// </summary>
     wrn_name_max_len = 65, 
     wrn_spar_max_len = 66, 
     wrn_mps_split_rhs_vector = 70, 
     wrn_mps_split_ran_vector = 71, 
     wrn_mps_split_bou_vector = 72, 
     wrn_lp_old_quad_format = 80, 
     wrn_lp_drop_variable = 85, 
     wrn_nz_in_upr_tri = 200, 
     wrn_dropped_nz_qobj = 201, 
     wrn_ignore_integer = 250, 
     wrn_no_global_optimizer = 251, 
     wrn_mio_infeasible_final = 270, 
     wrn_sol_filter = 300, 
     wrn_undef_sol_file_name = 350, 
     wrn_sol_file_ignored_con = 351, 
     wrn_sol_file_ignored_var = 352, 
     wrn_too_few_basis_vars = 400, 
     wrn_too_many_basis_vars = 405, 
     wrn_no_nonlinear_function_write = 450, 
     wrn_license_expire = 500, 
     /// <summary>
     /// wrn_license_server is 501, whereas the error with the same suffix, err_license_server, is
     /// 1015.
     /// </summary>
     wrn_license_server = 501, 
     wrn_empty_name = 502, 
     wrn_using_generic_names = 503, 
     wrn_license_feature_expire = 505, 
     /// <summary>
     /// The matching errors err_param_name_dou, err_param_name_int and err_param_name_str are 1206
     /// to 1208, not 510 to 512.
     /// </summary>
     wrn_param_name_dou = 510, 
     wrn_param_name_int = 511, 
     wrn_param_name_str = 512, 
     wrn_param_str_value = 515, 
     wrn_param_ignored_cmio = 516, 
     wrn_zeros_in_sparse_row = 705, 
     wrn_zeros_in_sparse_col = 710, 
     wrn_incomplete_linear_dependency_check = 800, 
     wrn_eliminator_space = 801, 
     wrn_presolve_outofspace = 802, 
     wrn_write_changed_names = 803, 
     wrn_write_discarded_cfix = 804, 
     wrn_construct_solution_infeas = 805, 
     wrn_construct_invalid_sol_itg = 807, 
     wrn_construct_no_sol_itg = 810, 
     /// <summary>
     /// These are the warning counterparts of err_duplicate_constraint_names to
     /// err_duplicate_cone_names at 4500 to 4503. Each suffix has a different value in each group.
     /// </summary>
     wrn_duplicate_constraint_names = 850, 
     wrn_duplicate_variable_names = 851, 
     wrn_duplicate_barvariable_names = 852, 
     wrn_duplicate_cone_names = 853, 
     wrn_ana_large_bounds = 900, 
     wrn_ana_c_zero = 901, 
     wrn_ana_empty_cols = 902, 
     wrn_ana_close_bounds = 903, 
     wrn_ana_almost_int_bounds = 904, 
     wrn_quad_cones_with_root_fixed_at_zero = 930, 
     wrn_rquad_cones_with_root_fixed_at_zero = 931, 
     wrn_no_dualizer = 950, 
     wrn_sym_mat_large = 960, 
     /// <summary>
     /// This is the first error code. The license-related errors are not all in this block:
     /// err_size_license_numcores is 3900.
     /// </summary>
     err_license = 1000, 
     err_license_expired = 1001, 
     err_license_version = 1002, 
     err_size_license = 1005, 
     err_prob_license = 1006, 
     err_file_license = 1007, 
     err_missing_license_file = 1008, 
     err_size_license_con = 1010, 
     err_size_license_var = 1011, 
     err_size_license_intvar = 1012, 
     err_optimizer_license = 1013, 
     err_flexlm = 1014, 
     err_license_server = 1015, 
     err_license_max = 1016, 
     err_license_moseklm_daemon = 1017, 
     err_license_feature = 1018, 
     err_platform_not_licensed = 1019, 
     err_license_cannot_allocate = 1020, 
     err_license_cannot_connect = 1021, 
     err_license_invalid_hostid = 1025, 
     err_license_server_version = 1026, 
     err_license_no_server_support = 1027, 
     err_license_no_server_line = 1028, 
     err_open_dl = 1030, 
     err_older_dll = 1035, 
     err_newer_dll = 1036, 
     err_link_file_dll = 1040, 
     err_thread_mutex_init = 1045, 
     err_thread_mutex_lock = 1046, 
     err_thread_mutex_unlock = 1047, 
     err_thread_create = 1048, 
     err_thread_cond_init = 1049, 
     /// <summary>
     /// err_unknown is an error code, 1050. It is not the class rescodetype.unk, which is 4.
     /// </summary>
     err_unknown = 1050, 
     err_space = 1051, 
     err_file_open = 1052, 
     err_file_read = 1053, 
     err_file_write = 1054, 
     err_data_file_ext = 1055, 
     err_invalid_file_name = 1056, 
     err_invalid_sol_file_name = 1057, 
     err_end_of_file = 1059, 
     err_null_env = 1060, 
     err_null_task = 1061, 
     err_invalid_stream = 1062, 
     err_no_init_env = 1063, 
     err_invalid_task = 1064, 
     err_null_pointer = 1065, 
     err_living_tasks = 1066, 
     err_blank_name = 1070, 
     err_dup_name = 1071, 
     err_invalid_obj_name = 1075, 
     err_invalid_con_name = 1076, 
     err_invalid_var_name = 1077, 
     err_invalid_cone_name = 1078, 
     err_invalid_barvar_name = 1079, 
     err_space_leaking = 1080, 
     err_space_no_info = 1081, 
     err_read_format = 1090, 
     err_mps_file = 1100, 
     err_mps_inv_field = 1101, 
     err_mps_inv_marker = 1102, 
     err_mps_null_con_name = 1103, 
     err_mps_null_var_name = 1104, 
     err_mps_undef_con_name = 1105, 
     err_mps_undef_var_name = 1106, 
     err_mps_inv_con_key = 1107, 
     err_mps_inv_bound_key = 1108, 
     err_mps_inv_sec_name = 1109, 
     err_mps_no_objective = 1110, 
     err_mps_splitted_var = 1111, 
     err_mps_mul_con_name = 1112, 
     err_mps_mul_qsec = 1113, 
     err_mps_mul_qobj = 1114, 
     err_mps_inv_sec_order = 1115, 
     err_mps_mul_csec = 1116, 
     err_mps_cone_type = 1117, 
     err_mps_cone_overlap = 1118, 
     err_mps_cone_repeat = 1119, 
     err_mps_non_symmetric_q = 1120, 
     err_mps_duplicate_q_element = 1121, 
     err_mps_invalid_objsense = 1122, 
     err_mps_tab_in_field2 = 1125, 
     err_mps_tab_in_field3 = 1126, 
     err_mps_tab_in_field5 = 1127, 
     err_mps_invalid_obj_name = 1128, 
     err_lp_incompatible = 1150, 
     err_lp_empty = 1151, 
     err_lp_dup_slack_name = 1152, 
     err_write_mps_invalid_name = 1153, 
     err_lp_invalid_var_name = 1154, 
     err_lp_free_constraint = 1155, 
     err_write_opf_invalid_var_name = 1156, 
     err_lp_file_format = 1157, 
     err_write_lp_format = 1158, 
     err_read_lp_missing_end_tag = 1159, 
     err_lp_format = 1160, 
     err_write_lp_non_unique_name = 1161, 
     err_read_lp_nonexisting_name = 1162, 
     err_lp_write_conic_problem = 1163, 
     err_lp_write_geco_problem = 1164, 
     err_writing_file = 1166, 
     err_opf_format = 1168, 
     err_opf_new_variable = 1169, 
     err_invalid_name_in_sol_file = 1170, 
     err_lp_invalid_con_name = 1171, 
     err_opf_premature_eof = 1172, 
     err_json_syntax = 1175, 
     err_json_string = 1176, 
     err_json_number_overflow = 1177, 
     err_json_format = 1178, 
     err_json_data = 1179, 
     err_json_missing_data = 1180, 
     err_argument_lenneq = 1197, 
     err_argument_type = 1198, 
     err_nr_arguments = 1199, 
     err_in_argument = 1200, 
     err_argument_dimension = 1201, 
     err_index_is_too_small = 1203, 
     err_index_is_too_large = 1204, 
     err_param_name = 1205, 
     err_param_name_dou = 1206, 
     err_param_name_int = 1207, 
     err_param_name_str = 1208, 
     err_param_index = 1210, 
     err_param_is_too_large = 1215, 
     err_param_is_too_small = 1216, 
     err_param_value_str = 1217, 
     err_param_type = 1218, 
     err_inf_dou_index = 1219, 
     err_inf_int_index = 1220, 
     err_index_arr_is_too_small = 1221, 
     err_index_arr_is_too_large = 1222, 
     err_inf_lint_index = 1225, 
     err_arg_is_too_small = 1226, 
     err_arg_is_too_large = 1227, 
     err_invalid_whichsol = 1228, 
     err_inf_dou_name = 1230, 
     err_inf_int_name = 1231, 
     err_inf_type = 1232, 
     err_inf_lint_name = 1234, 
     err_index = 1235, 
     err_whichsol = 1236, 
     err_solitem = 1237, 
     err_whichitem_not_allowed = 1238, 
     err_maxnumcon = 1240, 
     err_maxnumvar = 1241, 
     err_maxnumbarvar = 1242, 
     err_maxnumqnz = 1243, 
     err_too_small_max_num_nz = 1245, 
     err_invalid_idx = 1246, 
     err_invalid_max_num = 1247, 
     err_numconlim = 1250, 
     err_numvarlim = 1251, 
     err_too_small_maxnumanz = 1252, 
     err_inv_aptre = 1253, 
     err_mul_a_element = 1254, 
     err_inv_bk = 1255, 
     err_inv_bkc = 1256, 
     err_inv_bkx = 1257, 
     err_inv_var_type = 1258, 
     err_solver_probtype = 1259, 
     err_objective_range = 1260, 
     /// <summary>
     /// err_first and err_last are ordinary error codes, 1261 and 1262, in the middle of the error
     /// block. They are not its bounds, so do not use them to test whether a code is an error.
     /// </summary>
     err_first = 1261, 
     err_last = 1262, 
     err_negative_surplus = 1263, 
     err_negative_append = 1264, 
     err_undef_solution = 1265, 
     err_basis = 1266, 
     err_inv_skc = 1267, 
     err_inv_skx = 1268, 
     err_inv_sk_str = 1269, 
     err_inv_sk = 1270, 
     err_inv_cone_type_str = 1271, 
     err_inv_cone_type = 1272, 
     err_inv_skn = 1274, 
     err_invalid_surplus = 1275, 
     err_inv_name_item = 1280, 
     err_pro_item = 1281, 
     err_invalid_format_type = 1283, 
     /// <summary>
     /// Likewise err_firsti, err_lasti, err_firstj and err_lastj are plain codes from 1285 to 1288,
     /// not range markers.
     /// </summary>
     err_firsti = 1285, 
     err_lasti = 1286, 
     err_firstj = 1287, 
     err_lastj = 1288, 
     err_max_len_is_too_small = 1289, 
     err_nonlinear_equality = 1290, 
     err_nonconvex = 1291, 
     err_nonlinear_ranged = 1292, 
     err_con_q_not_psd = 1293, 
     err_con_q_not_nsd = 1294, 
     err_obj_q_not_psd = 1295, 
     err_obj_q_not_nsd = 1296, 
     err_argument_perm_array = 1299, 
     err_cone_index = 1300, 
     err_cone_size = 1301, 
     err_cone_overlap = 1302, 
     err_cone_rep_var = 1303, 
     err_maxnumcone = 1304, 
     err_cone_type = 1305, 
     err_cone_type_str = 1306, 
     err_cone_overlap_append = 1307, 
     err_remove_cone_variable = 1310, 
     err_sol_file_invalid_number = 1350, 
     err_huge_c = 1375, 
     err_huge_aij = 1380, 
     err_duplicate_aij = 1385, 
     err_lower_bound_is_a_nan = 1390, 
     err_upper_bound_is_a_nan = 1391, 
     err_infinite_bound = 1400, 
     err_inv_qobj_subi = 1401, 
     err_inv_qobj_subj = 1402, 
     err_inv_qobj_val = 1403, 
     err_inv_qcon_subk = 1404, 
     err_inv_qcon_subi = 1405, 
     err_inv_qcon_subj = 1406, 
     err_inv_qcon_val = 1407, 
     err_qcon_subi_too_small = 1408, 
     err_qcon_subi_too_large = 1409, 
     err_qobj_upper_triangle = 1415, 
     err_qcon_upper_triangle = 1417, 
     err_fixed_bound_values = 1425, 
     err_nonlinear_functions_not_allowed = 1428, 
     err_user_func_ret = 1430, 
     err_user_func_ret_data = 1431, 
     err_user_nlo_func = 1432, 
     err_user_nlo_eval = 1433, 
     err_user_nlo_eval_hessubi = 1440, 
     err_user_nlo_eval_hessubj = 1441, 
     err_invalid_objective_sense = 1445, 
     err_undefined_objective_sense = 1446, 
     err_y_is_undefined = 1449, 
     /// <summary>
     /// NaN-related errors are not one interval: they are 1390, 1391, 1450 and 1461 to 1472. A
     /// check for them has to list the members.
     /// </summary>
     err_nan_in_double_data = 1450, 
     err_nan_in_blc = 1461, 
     err_nan_in_buc = 1462, 
     err_nan_in_c = 1470, 
     err_nan_in_blx = 1471, 
     err_nan_in_bux = 1472, 
     err_invalid_aij = 1473, 
     /// <summary>
     /// Symmetric-matrix codes are also spread out: wrn_sym_mat_large is 960, these are 1480 and
     /// 1482, and the rest are 3940 to 3944 and 3950.
     /// </summary>
     err_sym_mat_invalid = 1480, 
     err_sym_mat_huge = 1482, 
     err_inv_problem = 1500, 
     err_mixed_conic_and_nl = 1501, 
     err_global_inv_conic_problem = 1503, 
     err_inv_optimizer = 1550, 
     err_mio_no_optimizer = 1551, 
     err_no_optimizer_var_type = 1552, 
     err_final_solution = 1560, 
     err_postsolve = 1580, 
     err_overflow = 1590, 
     err_no_basis_sol = 1600, 
     err_basis_factor = 1610, 
     err_basis_singular = 1615, 
     err_factor = 1650, 
     err_feasrepair_cannot_relax = 1700, 
     err_feasrepair_solving_relaxed = 1701, 
     err_feasrepair_inconsistent_bound = 1702, 
     err_repair_invalid_problem = 1710, 
     err_repair_optimization_failed = 1711, 
     err_name_max_len = 1750, 
     err_name_is_null = 1760, 
     err_invalid_compression = 1800, 
     err_invalid_iomode = 1801, 
     err_no_primal_infeas_cer = 2000, 
     err_no_dual_infeas_cer = 2001, 
     err_no_solution_in_callback = 2500, 
     err_inv_marki = 2501, 
     err_inv_markj = 2502, 
     err_inv_numi = 2503, 
     err_inv_numj = 2504, 
     err_cannot_clone_nl = 2505, 
     err_cannot_handle_nl = 2506, 
     err_invalid_accmode = 2520, 
     err_task_incompatible = 2560, 
     err_task_invalid = 2561, 
     err_task_write = 2562, 
     err_lu_max_num_tries = 2800, 
     err_invalid_utf8 = 2900, 
     err_invalid_wchar = 2901, 
     err_no_dual_for_itg_sol = 2950, 
     err_no_snx_for_bas_sol = 2953, 
     err_internal = 3000, 
     err_api_array_too_small = 3001, 
     err_api_cb_connect = 3002, 
     err_api_fatal_error = 3005, 
     err_sen_format = 3050, 
     err_sen_undef_name = 3051, 
     err_sen_index_range = 3052, 
     err_sen_bound_invalid_up = 3053, 
     err_sen_bound_invalid_lo = 3054, 
     err_sen_index_invalid = 3055, 
     err_sen_invalid_regexp = 3056, 
     err_sen_solution_status = 3057, 
     err_sen_numerical = 3058, 
     err_sen_unhandled_problem_type = 3080, 
     err_unb_step_size = 3100, 
     err_identical_tasks = 3101, 
     err_ad_invalid_codelist = 3102, 
     err_internal_test_failed = 3500, 
     err_xml_invalid_problem_type = 3600, 
     err_invalid_ampl_stub = 3700, 
     err_int64_to_int32_cast = 3800, 
     err_size_license_numcores = 3900, 
     err_infeas_undefined = 3910, 
     err_no_barx_for_solution = 3915, 
     err_no_bars_for_solution = 3916, 
     err_bar_var_dim = 3920, 
     err_sym_mat_invalid_row_index = 3940, 
     err_sym_mat_invalid_col_index = 3941, 
     err_sym_mat_not_lower_tringular = 3942, 
     err_sym_mat_invalid_value = 3943, 
     err_sym_mat_duplicate = 3944, 
     err_invalid_sym_mat_dim = 3950, 
     err_api_internal = 3999, 
     err_invalid_file_format_for_sym_mat = 4000, 
     err_invalid_file_format_for_cones = 4005, 
     err_invalid_file_format_for_general_nl = 4010, 
     /// <summary>
     /// These four share their suffixes with wrn_duplicate_constraint_names to
     /// wrn_duplicate_cone_names at 850 to 853, while the err_ members are 4500 to 4503. Match on
     /// the whole member, never on the suffix.
     /// </summary>
     err_duplicate_constraint_names = 4500, 
     err_duplicate_variable_names = 4501, 
     err_duplicate_barvariable_names = 4502, 
     err_duplicate_cone_names = 4503, 
     err_non_unique_array = 5000, 
     err_argument_is_too_large = 5005, 
     err_mio_internal = 5010, 
     err_invalid_problem_type = 6000, 
     err_unhandled_solution_status = 6010, 
     err_upper_triangle = 6020, 
     err_lau_singular_matrix = 7000, 
     err_lau_not_positive_definite = 7001, 
     err_lau_invalid_lower_triangular_matrix = 7002, 
     err_lau_unknown = 7005, 
     err_lau_arg_m = 7010, 
     err_lau_arg_n = 7011, 
     err_lau_arg_k = 7012, 
     err_lau_arg_transa = 7015, 
     err_lau_arg_transb = 7016, 
     err_lau_arg_uplo = 7017, 
     err_lau_arg_trans = 7018, 
     err_lau_invalid_sparse_symmetric_matrix = 7019, 
     err_cbf_parse = 7100, 
     err_cbf_obj_sense = 7101, 
     err_cbf_no_variables = 7102, 
     err_cbf_too_many_constraints = 7103, 
     err_cbf_too_many_variables = 7104, 
     err_cbf_no_version_specified = 7105, 
     err_cbf_syntax = 7106, 
     err_cbf_duplicate_obj = 7107, 
     err_cbf_duplicate_con = 7108, 
     err_cbf_duplicate_var = 7109, 
     err_cbf_duplicate_int = 7110, 
     err_cbf_invalid_var_type = 7111, 
     err_cbf_invalid_con_type = 7112, 
     err_cbf_invalid_domain_dimension = 7113, 
     err_cbf_duplicate_objacoord = 7114, 
     err_cbf_duplicate_bcoord = 7115, 
     err_cbf_duplicate_acoord = 7116, 
     err_cbf_too_few_variables = 7117, 
     err_cbf_too_few_constraints = 7118, 
     err_cbf_too_few_ints = 7119, 
     err_cbf_too_many_ints = 7120, 
     err_cbf_invalid_int_index = 7121, 
     err_cbf_unsupported = 7122, 
     err_cbf_duplicate_psdvar = 7123, 
     err_cbf_invalid_psdvar_dimension = 7124, 
     err_cbf_too_few_psdvar = 7125, 
     err_mio_invalid_root_optimizer = 7130, 
     err_mio_invalid_node_optimizer = 7131, 
     err_toconic_constr_q_not_psd = 7150, 
     err_toconic_constraint_fx = 7151, 
     err_toconic_constraint_ra = 7152, 
     err_toconic_constr_not_conic = 7153, 
     err_toconic_objective_not_psd = 7155, 
     /// <summary>
     /// err_server_connect to err_server_token, 8000 to 8003, are the highest error codes. No code
     /// lies between 8004 and 9999.
     /// </summary>
     err_server_connect = 8000, 
     err_server_protocol = 8001, 
     err_server_status = 8002, 
     err_server_token = 8003, 
     /// <summary>
     /// This is the first termination code. rescodetype numbers its classes wrn 1, trm 2 and err 3,
     /// while the value blocks here run warnings, then errors, then terminations. The class value
     /// therefore does not rise with the code's magnitude.
     /// </summary>
     trm_max_iterations = 10000, 
     trm_max_time = 10001, 
     trm_objective_range = 10002, 
     trm_mio_near_rel_gap = 10003, 
     trm_mio_near_abs_gap = 10004, 
     trm_stall = 10006, 
     trm_user_callback = 10007, 
     trm_mio_num_relaxs = 10008, 
     trm_mio_num_branches = 10009, 
     trm_num_max_num_int_solutions = 10015, 
     trm_max_num_setbacks = 10020, 
     trm_numerical_problem = 10025, 
     /// <summary>
     /// trm_internal at 10030 is a termination code, separate from err_internal at 3000 and
     /// err_api_internal at 3999.
     /// </summary>
     trm_internal = 10030, 
     trm_internal_stop = 10031,
  }

  /// <summary>
  /// <para>List of possible response code classes.</para>
  /// </summary>
  public enum rescodetype : int {
    /// <summary>
    /// <para>The response code is OK.</para>
    /// </summary>
    ok = 0,
    /// <summary>
    /// <para>The response code is a warning.</para>
    /// </summary>
    wrn = 1,
    /// <summary>
    /// <para>The response code corresponds to  a termination.</para>
    /// </summary>
    trm = 2,
    /// <summary>
    /// <para>The response code corresponds to an error.</para>
    /// </summary>
    err = 3,
    /// <summary>
    /// <para>The response code is unknown.</para>
    /// </summary>
    unk = 4,
  }

  /// <summary>
  /// The members are fixed at 0 to 3, and the default value is ent.
  /// </summary>
  public enum scopr : int {
    ent = 0,
    exp = 1,
    /// <summary>
    /// <para>Takes the logarithm of the arguments.</para>
    /// </summary>
    log = 2,
    /// <summary>
    /// <para>Raises the arguments to the power of the scaling.</para>
    /// </summary>
    pow = 3,
  }

  /// <summary>
  /// <para>Specifies the degeneration level of the LP problems being solved.</para>
  /// </summary>
  public enum simdegen : int {
    /// <summary>
    /// <para>The optimizer  performs only cautious iterations.</para>
    /// </summary>
    none = 0,
    /// <summary>
    /// <para>The optimizer  chooses the iteration types automatically.</para>
    /// </summary>
    free = 1,
    /// <summary>
    /// <para>The optimizer performs very aggressive iterations. Though this can be an advantage for the most  degenerate problems, it can actually be quite disadvantageous for a typical non-degenerate problem.</para>
    /// </summary>
    aggressive = 2,
    /// <summary>
    /// <para>The optimizer performs quite aggressive iterations. Though this can be an advantage for the most  degenerate problems, it can actually be worse for normal, non-degenerate problems.</para>
    /// </summary>
    moderate = 3,
    /// <summary>
    /// <para>The optimizer performs less aggressive iterations. In most situations this is the best  strategy.</para>
    /// </summary>
    minimum = 4,
  }

  /// <summary>
  /// <para>List of duplicate elements exploitation detecion methods.</para>
  /// </summary>
  public enum simdupvec : int {
    /// <summary>
    /// <para>Disallow EVNEREL from exploiting duplicate structures.</para>
    /// </summary>
    off = 0,
    /// <summary>
    /// <para> Allow EVNEREL to exploit duplicate structures.</para>
    /// </summary>
    on = 1,
    /// <summary>
    /// <para>Let EVNEREL decide.</para>
    /// </summary>
    free = 2,
  }

  /// <summary>
  /// <para>Hot-start type employed by the simplex optimizer.</para>
  /// </summary>
  public enum simhotstart : int {
    /// <summary>
    /// <para>The simplex optimizer performs a coldstart.</para>
    /// </summary>
    none = 0,
    /// <summary>
    /// <para>The simplex optimizer  chooses the type of hot-start.</para>
    /// </summary>
    free = 1,
    /// <summary>
    /// <para>The initial basis is constructed from the status keys.</para>
    /// </summary>
    status_keys = 2,
  }

  /// <summary>
  /// <para>Controls whether the simplex optimizer is allowed to replace one type of bound with another  as part of the simplex algorithm.</para>
  /// </summary>
  public enum simreform : int {
    /// <summary>
    /// <para>No problem reformulation takes place.</para>
    /// </summary>
    off = 0,
    /// <summary>
    /// <para>The simplex optimizer  is allowed to reformulate the problem.</para>
    /// </summary>
    on = 1,
    /// <summary>
    /// free is numbered between on and aggressive. Comparing values therefore does not order these
    /// settings by strength.
    /// </summary>
    free = 2,
    /// <summary>
    /// <para>The simplex optimizer  uses an aggressive reformulation strategy.</para>
    /// </summary>
    aggressive = 3,
  }

  /// <summary>
  /// <para>List of possible groups of solution values.</para>
  /// </summary>
  public enum solitem : int {
    /// <summary>
    /// <para>The solution item referring to the constraint activity.</para>
    /// </summary>
    xc = 0,
    /// <summary>
    /// <para>The solution item referring to the activity.</para>
    /// </summary>
    xx = 1,
    /// <summary>
    /// <para>Solution item corresponding to the lagrange multipliers for equality constraints.</para>
    /// </summary>
    y = 2,
    /// <summary>
    /// <para>Solution item corresponding to the dual variable associated with a lower bound on a constraint.</para>
    /// </summary>
    slc = 3,
    /// <summary>
    /// <para>Solution item corresponding to the dual variable associated with a upper bound on a constraint.</para>
    /// </summary>
    suc = 4,
    /// <summary>
    /// <para>Solution item corresponding to the dual variable associated with a lower bound on a variable.</para>
    /// </summary>
    slx = 5,
    /// <summary>
    /// <para>Solution item corresponding to the dual variable associated with a upper bound on a variable.</para>
    /// </summary>
    sux = 6,
    /// <summary>
    /// snx is the highest member at 7, so a table with one slot per solution item needs eight
    /// entries, 0 through 7.
    /// </summary>
    snx = 7,
  }

  /// <summary>
  /// <para>Describes the solution status.</para>
  /// </summary>
  public enum solsta : int {
    /// <summary>
    /// <para>Unknown solution status.</para>
    /// </summary>
    unknown = 0,
    /// <summary>
    /// <para>The solution is optimal.</para>
    /// </summary>
    optimal = 1,
    /// <summary>
    /// <para>The solution is primal feasible.</para>
    /// </summary>
    prim_feas = 2,
    /// <summary>
    /// <para>The solution is dual feasible.</para>
    /// </summary>
    dual_feas = 3,
    /// <summary>
    /// <para>The solution is both primal and dual feasible.</para>
    /// </summary>
    prim_and_dual_feas = 4,
    /// <summary>
    /// <para>The solution is a certificate of primal infeasibility.</para>
    /// </summary>
    prim_infeas_cer = 5,
    /// <summary>
    /// <para>The solution is a certificate of dual infeasibility.</para>
    /// </summary>
    dual_infeas_cer = 6,
    /// <summary>
    /// <para>The primal solution is nearly optimal.</para>
    /// </summary>
    near_optimal = 7,
    /// <summary>
    /// <para>The primal solution is nearly feasible.</para>
    /// </summary>
    near_prim_feas = 8,
    /// <summary>
    /// <para>The dual solution is nearly feasible.</para>
    /// </summary>
    near_dual_feas = 9,
    /// <summary>
    /// <para>nearly both primal  and dual feasible.</para>
    /// </summary>
    near_prim_and_dual_feas = 10,
    /// <summary>
    /// <para>The solution is almost  a certificate of primal infeasibility.</para>
    /// </summary>
    near_prim_infeas_cer = 11,
    /// <summary>
    /// <para>The solution is almost  a certificate of dual infeasibility.</para>
    /// </summary>
    near_dual_infeas_cer = 12,
    /// <summary>
    /// Together with prim_infeas_cer at 5, dual_infeas_cer at 6 and the near forms at 11 and 12,
    /// these give six members ending in _cer that are not contiguous. A test for certificates must
    /// list them rather than check one interval.
    /// </summary>
    prim_illposed_cer = 13,
    /// <summary>
    /// This value is 14, so integer_optimal stays at 15.
    /// </summary>
    dual_illposed_cer = 14,
    /// <summary>
    /// <para>The primal solution is integer optimal.</para>
    /// </summary>
    integer_optimal = 15,
    /// <summary>
    /// <para>The primal solution is near  integer optimal.</para>
    /// </summary>
    near_integer_optimal = 16,
  }

  /// <summary>
  /// <para>An enumeration of the types of possible solutions.</para>
  /// </summary>
  public enum soltype : int {
    /// <summary>
    /// <para>The interior solution.</para>
    /// </summary>
    itr = 0,
    /// <summary>
    /// <para>The basic solution.</para>
    /// </summary>
    bas = 1,
    /// <summary>
    /// <para>The integer solution.</para>
    /// </summary>
    itg = 2,
  }

  /// <summary>
  /// <para>List of parameter types.</para>
  /// </summary>
  public enum sparam : int {
    /// <summary>
    /// <para>Name of the bas solution file.</para>
    /// </summary>
    bas_sol_file_name = 0,
    /// <summary>
    /// <para>Data file name.</para>
    /// </summary>
    data_file_name = 1,
    /// <summary>
    /// <para>Debug file name.</para>
    /// </summary>
    debug_file_name = 2,
    /// <summary>
    /// The three solution file names are 0 for bas, 3 here and 4 for itr, so they are not adjacent.
    /// soltype numbers bas as 1, not 0, so one value cannot be cast into the other.
    /// </summary>
    int_sol_file_name = 3,
    /// <summary>
    /// <para>Name of the itr solution file.</para>
    /// </summary>
    itr_sol_file_name = 4,
    mio_debug_string = 5,
    param_comment_sign = 6,
    /// <summary>
    /// <para>Parameter file name.</para>
    /// </summary>
    param_read_file_name = 7,
    /// <summary>
    /// <para>Controls where the parameter database is written.</para>
    /// </summary>
    param_write_file_name = 8,
    /// <summary>
    /// Members of sparam are numbered in alphabetical order of their names. Inserting a new member
    /// in that order would shift every value after it, so new members must take the next free
    /// number instead.
    /// </summary>
    read_mps_bou_name = 9,
    read_mps_obj_name = 10,
    read_mps_ran_name = 11,
    read_mps_rhs_name = 12,
    /// <summary>
    /// <para>Controls the remote acccess to a job manager.</para>
    /// </summary>
    remote_access_token = 13,
    /// <summary>
    /// <para>Sensitivity report file name.</para>
    /// </summary>
    sensitivity_file_name = 14,
    /// <summary>
    /// <para>Sensitivity report file name.</para>
    /// </summary>
    sensitivity_res_file_name = 15,
    /// <summary>
    /// <para>Solution filter for  the xc vector.</para>
    /// </summary>
    sol_filter_xc_low = 16,
    /// <summary>
    /// <para>Solution filter for the xc vector.</para>
    /// </summary>
    sol_filter_xc_upr = 17,
    /// <summary>
    /// <para>Solution filter for  the xx vector.</para>
    /// </summary>
    sol_filter_xx_low = 18,
    /// <summary>
    /// <para>Solution filter for the xx vector.</para>
    /// </summary>
    sol_filter_xx_upr = 19,
    /// <summary>
    /// <para>OBSOLETE! Name of the summary file.</para>
    /// </summary>
    stat_file_name = 20,
    /// <summary>
    /// <para>The key of the summary file.</para>
    /// </summary>
    stat_key = 21,
    /// <summary>
    /// <para>Name used in the header of the summary file.</para>
    /// </summary>
    stat_name = 22,
    /// <summary>
    /// <para>Text used for generic variable names in LP files.</para>
    /// </summary>
    write_lp_gen_var_name = 23,
  }

  /// <summary>
  /// <para>Status keys used to denote the status of constraints and bounds.</para>
  /// </summary>
  public enum stakey : int {
    /// <summary>
    /// <para>Unknown status.</para>
    /// </summary>
    unk = 0,
    /// <summary>
    /// <para>The constraint or variable is in the basis.</para>
    /// </summary>
    bas = 1,
    /// <summary>
    /// <para>The constraint or variable is super basic.</para>
    /// </summary>
    supbas = 2,
    /// <summary>
    /// <para>The constraint or variable is at its lower bound.</para>
    /// </summary>
    low = 3,
    /// <summary>
    /// <para>The constraint or variable is at its upper bound.</para>
    /// </summary>
    upr = 4,
    /// <summary>
    /// <para>The constraint or variable is fixed.</para>
    /// </summary>
    fix = 5,
    /// <summary>
    /// <para>The constraint or variable is infinite.</para>
    /// </summary>
    inf = 6,
  }

  /// <summary>
  /// <para>List of stream types.</para>
  /// </summary>
  public enum streamtype : int {
    /// <summary>
    /// <para>Log stream. Verbose log information is written to the stream..</para>
    /// </summary>
    log = 0,
    /// <summary>
    /// <para>Message stream. Short informational messages are written to the stream.</para>
    /// </summary>
    msg = 1,
    /// <summary>
    /// <para>Error stream. Error messages are written to the stream.</para>
    /// </summary>
    err = 2,
    /// <summary>
    /// <para>Warning. Warning messages are written to the stream.</para>
    /// </summary>
    wrn = 3,
  }

  /// <summary>
  /// <para>List of possible representations of a symmetric matrix.</para>
  /// </summary>
  public enum symmattype : int {
    /// <summary>
    /// <para> Specifies that the  matrix is a sparse matrix.</para>
    /// </summary>
    sparse = 0,
  }

  /// <summary>
  /// <para>List of possible values for transpose flag.</para>
  /// </summary>
  public enum transpose : int {
    /// <summary>
    /// <para>No tranposition.</para>
    /// </summary>
    no = 0,
    /// <summary>
    /// Only 0 and 1 are defined. Any other int cast to transpose gives an unnamed value rather than
    /// an error.
    /// </summary>
    yes = 1,
  }

  /// <summary>
  /// <para>Whether a symmetric matrix is lower or upper triangular.</para>
  /// </summary>
  public enum uplo : int {
    /// <summary>
    /// <para>Lower part.</para>
    /// </summary>
    lo = 0,
    /// <summary>
    /// <para>Upper part.</para>
    /// </summary>
    up = 1,
  }

  /// <summary>
  /// <para>Variable types</para>
  /// </summary>
  public enum variabletype : int {
    /// <summary>
    /// <para>Is a continuous variable.</para>
    /// </summary>
    type_cont = 0,
    /// <summary>
    /// <para>Is an integer variable.</para>
    /// </summary>
    type_int = 1,
  }

  /// <summary>
  /// <para>XML output mode.</para>
  /// </summary>
  public enum xmlwriteroutputtype : int {
    /// <summary>
    /// <para>XML output is row-wise (row major order).</para>
    /// </summary>
    row = 0,
    /// <summary>
    /// <para>XML output is column-wise (column major order)..</para>
    /// </summary>
    col = 1,
  }

} // end of namespace evnerel


//Namespace EVNEREL.Fusion
namespace evnerel.fusion
{

  /// <summary>
  /// <para>Defines or queries, which solutions are acceptable</para>
  /// </summary>
  public enum AccSolutionStatus : int {
    /// <summary>
    /// <para>Also undefined/unknown solutions</para>
    /// </summary>
    Anything = 0,
    /// <summary>
    /// <para>Optimal solutions</para>
    /// </summary>
    Optimal = 1,
    /// <summary>
    /// <para>Optimal or near-optimal solution</para>
    /// </summary>
    NearOptimal = 2,
    /// <summary>
    /// <para>Feasible solution</para>
    /// </summary>
    Feasible = 3,
    /// <summary>
    /// <para>A certificate for the problem, rather than a solution</para>
    /// </summary>
    Certificate = 4,
  }

  /// <summary>
  /// Undefined is 0, so a default-initialised field of this type reads as Undefined rather than
  /// Minimize.
  /// </summary>
  public enum ObjectiveSense : int {
    /// <summary>
    /// <para>objective sense undefined</para>
    /// </summary>
    Undefined = 0,
    /// <summary>
    /// <para>minimize</para>
    /// </summary>
    Minimize = 1,
    /// <summary>
    /// <para>maximize</para>
    /// </summary>
    Maximize = 2,
  }

  /// <summary>
  /// <para>PSD matrix construction keys</para>
  /// </summary>
  public enum PSDKey : int {
    /// <summary>
    /// IsSymPSD is 0, so it is what a default-initialised PSDKey holds.
    /// </summary>
    IsSymPSD = 0,
    IsTrilPSD = 1,
  }

  /// <summary>
  /// <para>High-level Problem status keys</para>
  /// </summary>
  public enum ProblemStatus : int {
    /// <summary>
    /// <para>Status of primal and dual problem is unknown.</para>
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// <para>The problem is primal and dual feasible</para>
    /// </summary>
    PrimalAndDualFeasible = 1,
    /// <summary>
    /// <para>The problem is primal feasible</para>
    /// </summary>
    PrimalFeasible = 2,
    /// <summary>
    /// <para>The problem is dual feasible</para>
    /// </summary>
    DualFeasible = 3,
    /// <summary>
    /// <para>The problem is primal infeasible</para>
    /// </summary>
    PrimalInfeasible = 4,
    /// <summary>
    /// <para>The problem is dual infeasible</para>
    /// </summary>
    DualInfeasible = 5,
    /// <summary>
    /// <para>The problem is primal and dual infeasible</para>
    /// </summary>
    PrimalAndDualInfeasible = 6,
    /// <summary>
    /// <para>The problem is illposed (loosely speaking, it means that the solutions cannot be reliably computed due to numerical problems)</para>
    /// </summary>
    IllPosed = 7,
    /// <summary>
    /// <para>At least one of the problems will be either primal or dual infeasible.</para>
    /// </summary>
    PrimalInfeasibleOrUnbounded = 8,
  }

  /// <summary>
  /// <para>Quadratic cone construction keys</para>
  /// </summary>
  public enum QConeKey : int {
    /// <summary>
    /// InQCone is 0, so it is what a default-initialised QConeKey holds.
    /// </summary>
    InQCone = 0,
    InRotatedQCone = 1,
  }

  /// <summary>
  /// EqualsTo is 0, so a default-initialised RelationKey reads as an equality, not as IsFree.
  /// </summary>
  public enum RelationKey : int {
    /// <summary>
    /// <para>&#61;&#61;</para>
    /// </summary>
    EqualsTo = 0,
    /// <summary>
    /// <para>&#60;&#61;</para>
    /// </summary>
    LessThan = 1,
    /// <summary>
    /// <para>&gt;&#61;</para>
    /// </summary>
    GreaterThan = 2,
    /// <summary>
    /// <para>free</para>
    /// </summary>
    IsFree = 3,
    /// <summary>
    /// <para>ranged</para>
    /// </summary>
    InRange = 4,
  }

  /// <summary>
  /// <para>High-level solution status keys.</para>
  /// </summary>
  public enum SolutionStatus : int {
    /// <summary>
    /// <para>The solution is undefined.</para>
    /// </summary>
    Undefined = 0,
    /// <summary>
    /// <para>Solution status is unknown.</para>
    /// </summary>
    Unknown = 1,
    /// <summary>
    /// <para>The solution is optimal.</para>
    /// </summary>
    Optimal = 2,
    /// <summary>
    /// <para>The solution is (nearly) reliable, but slightly infeasible.</para>
    /// </summary>
    NearOptimal = 3,
    /// <summary>
    /// <para>The solution is feasible.</para>
    /// </summary>
    Feasible = 4,
    /// <summary>
    /// <para>The solution is (nearly) reliable, but considerably infeasible.</para>
    /// </summary>
    NearFeasible = 5,
    /// <summary>
    /// <para>The solution is correct certificate.</para>
    /// </summary>
    Certificate = 6,
    /// <summary>
    /// <para>The solution is (nearly) a reliable certificate.</para>
    /// </summary>
    NearCertificate = 7,
    /// <summary>
    /// This is the highest member at 8, so a table indexed by SolutionStatus needs nine entries.
    /// The default, 0, is Undefined, which is a different member from Unknown at 1. solsta has two
    /// members, prim_illposed_cer and dual_illposed_cer, where this enum has one.
    /// </summary>
    IllposedCert = 8,
  }

  /// <summary>
  /// <para>Solution types</para>
  /// </summary>
  public enum SolutionType : int {
    /// <summary>
    /// <para>The nonbranching solution, which could be basic.</para>
    /// </summary>
    Default = 0,
    /// <summary>
    /// <para>The basic solution.</para>
    /// </summary>
    Basic = 1,
    /// <summary>
    /// <para>The interior-point solution.</para>
    /// </summary>
    Interior = 2,
    /// <summary>
    /// <para>The integer solution.</para>
    /// </summary>
    Integer = 3,
  }

  /// <summary>
  /// Unknown is 0 and is the default. stakey has seven members numbered differently. stakey.low and
  /// OnBound are both 3, but stakey.inf is 6 while Infinity is 4, so values cannot be cast from one
  /// enum to the other.
  /// </summary>
  public enum StatusKey : int {
    /// <summary>
    /// <para>Variable status is unknown</para>
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// <para>Variable is basic</para>
    /// </summary>
    Basic = 1,
    /// <summary>
    /// <para>Variable is superbasic</para>
    /// </summary>
    SuperBasic = 2,
    /// <summary>
    /// <para>Variable is on one of its bounds</para>
    /// </summary>
    OnBound = 3,
    /// <summary>
    /// <para>Variable is +/- infinity</para>
    /// </summary>
    Infinity = 4,
  }

} // end of namespace evnerel.fusion
