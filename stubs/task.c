/* Stand-in for the native optimizer library "mosekxx8_1" that the C# code binds through DllImport
   (src/evnerel/Task.Natives.cs). It stores the whole task, so every getter
   returns what was put, and hands the solving to CSDP (stubs/solver.c, contract in stubs/solver.h).
   Exports exactly the MSK_XX_* natives the C# wrappers call; enum values of the C# side are hard-coded.
   Build (all stubs C files): cc -shared -fPIC -o libmosekxx8_1.so stubs/task.c stubs/solver.c -lsdp -llapack -lblas -lm */
#include <stdarg.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include "solver.h"

enum { /* rescode values (src/evnerel/ResultEnums.cs) */
  ERR_SPACE = 1051, ERR_FILE_OPEN = 1052, ERR_FILE_WRITE = 1054, ERR_NULL_ENV = 1060, ERR_NULL_TASK = 1061,
  ERR_INVALID_STREAM = 1062, ERR_NULL_POINTER = 1065, ERR_PARAM_NAME = 1205, ERR_PARAM_NAME_DOU = 1206,
  ERR_PARAM_NAME_INT = 1207, ERR_PARAM_NAME_STR = 1208, ERR_PARAM_INDEX = 1210, ERR_INF_DOU_INDEX = 1219,
  ERR_INF_INT_INDEX = 1220, ERR_INF_LINT_INDEX = 1225, ERR_INVALID_WHICHSOL = 1228, ERR_INDEX = 1235,
  ERR_SOLITEM = 1237, ERR_TOO_SMALL_MAX_NUM_NZ = 1245, ERR_INV_BK = 1255, ERR_INV_VAR_TYPE = 1258,
  ERR_NEGATIVE_APPEND = 1264, ERR_UNDEF_SOLUTION = 1265, ERR_INV_SK = 1270, ERR_CONE_SIZE = 1301,
  ERR_CONE_OVERLAP = 1302, ERR_CONE_REP_VAR = 1303, ERR_CONE_TYPE = 1305, ERR_INVALID_OBJECTIVE_SENSE = 1445,
  ERR_INVALID_ACCMODE = 2520, ERR_BAR_VAR_DIM = 3920, ERR_SYM_MAT_INVALID_ROW_INDEX = 3940,
  ERR_SYM_MAT_INVALID_COL_INDEX = 3941, ERR_SYM_MAT_NOT_LOWER_TRINGULAR = 3942, ERR_INVALID_SYM_MAT_DIM = 3950
};
enum { SK_UNK = 0, SK_BAS = 1, SK_LOW = 3, SK_UPR = 4, SK_FIX = 5 };   /* stakey */
enum { NIPAR = 173, NDPAR = 70, NSPAR = 24, NDINF = 92, NIINF = 79, NLIINF = 13 };

/* Member names of iparam, dparam (src/evnerel/Enums.cs) and sparam (src/evnerel/ResultEnums.cs), in enum order. */
static const char *const iparam_names[173] = { /* enum iparam, "MSK_IPAR_" + upper-cased */
  "ana_sol_basis", "ana_sol_print_violated", "auto_sort_a_before_opt", "auto_update_sol_info",
  "basis_solve_use_plus_one", "bi_clean_optimizer", "bi_ignore_max_iter", "bi_ignore_num_error",
  "bi_max_iterations", "cache_license", "check_convexity", "compress_statfile", "infeas_generic_names",
  "infeas_prefer_primal", "infeas_report_auto", "infeas_report_level", "intpnt_basis", "intpnt_diff_step",
  "intpnt_hotstart", "intpnt_max_iterations", "intpnt_max_num_cor", "intpnt_max_num_refinement_steps",
  "intpnt_multi_thread", "intpnt_off_col_trh", "intpnt_order_method", "intpnt_regularization_use",
  "intpnt_scaling", "intpnt_solve_form", "intpnt_starting_point", "license_debug", "license_pause_time",
  "license_suppress_expire_wrns", "license_trh_expiry_wrn", "license_wait", "log", "log_ana_pro", "log_bi",
  "log_bi_freq", "log_check_convexity", "log_cut_second_opt", "log_expand", "log_feas_repair", "log_file",
  "log_infeas_ana", "log_intpnt", "log_mio", "log_mio_freq", "log_order", "log_presolve", "log_response",
  "log_sensitivity", "log_sensitivity_opt", "log_sim", "log_sim_freq", "log_sim_minor", "log_storage",
  "max_num_warnings", "mio_branch_dir", "mio_construct_sol", "mio_cut_clique", "mio_cut_cmir", "mio_cut_gmi",
  "mio_cut_implied_bound", "mio_cut_knapsack_cover", "mio_cut_selection_level", "mio_heuristic_level",
  "mio_max_num_branches", "mio_max_num_relaxs", "mio_max_num_solutions", "mio_mode", "mio_mt_user_cb",
  "mio_node_optimizer", "mio_node_selection", "mio_perspective_reformulate", "mio_probing_level",
  "mio_rins_max_nodes", "mio_root_optimizer", "mio_root_repeat_presolve_level", "mio_vb_detection_level",
  "mt_spincount", "num_threads", "opf_max_terms_per_line", "opf_write_header", "opf_write_hints",
  "opf_write_parameters", "opf_write_problem", "opf_write_sol_bas", "opf_write_sol_itg", "opf_write_sol_itr",
  "opf_write_solutions", "optimizer", "param_read_case_name", "param_read_ign_error",
  "presolve_eliminator_max_fill", "presolve_eliminator_max_num_tries", "presolve_level",
  "presolve_lindep_abs_work_trh", "presolve_lindep_rel_work_trh", "presolve_lindep_use",
  "presolve_max_num_reductions", "presolve_use", "primal_repair_optimizer", "read_data_compressed",
  "read_data_format", "read_debug", "read_keep_free_con", "read_lp_drop_new_vars_in_bou",
  "read_lp_quoted_names", "read_mps_format", "read_mps_width", "read_task_ignore_param",
  "remove_unused_solutions", "sensitivity_all", "sensitivity_optimizer", "sensitivity_type",
  "sim_basis_factor_use", "sim_degen", "sim_dual_crash", "sim_dual_phaseone_method",
  "sim_dual_restrict_selection", "sim_dual_selection", "sim_exploit_dupvec", "sim_hotstart",
  "sim_hotstart_lu", "sim_max_iterations", "sim_max_num_setbacks", "sim_non_singular", "sim_primal_crash",
  "sim_primal_phaseone_method", "sim_primal_restrict_selection", "sim_primal_selection", "sim_refactor_freq",
  "sim_reformulation", "sim_save_lu", "sim_scaling", "sim_scaling_method", "sim_solve_form",
  "sim_stability_priority", "sim_switch_optimizer", "sol_filter_keep_basic", "sol_filter_keep_ranged",
  "sol_read_name_width", "sol_read_width", "solution_callback", "timing_level", "write_bas_constraints",
  "write_bas_head", "write_bas_variables", "write_data_compressed", "write_data_format", "write_data_param",
  "write_free_con", "write_generic_names", "write_generic_names_io", "write_ignore_incompatible_items",
  "write_int_constraints", "write_int_head", "write_int_variables", "write_lp_full_obj",
  "write_lp_line_width", "write_lp_quoted_names", "write_lp_strict_format", "write_lp_terms_per_line",
  "write_mps_format", "write_mps_int", "write_precision", "write_sol_barvariables", "write_sol_constraints",
  "write_sol_head", "write_sol_ignore_invalid_names", "write_sol_variables", "write_task_inc_sol",
  "write_xml_mode" };
static const char *const dparam_names[70] = { /* enum dparam, "MSK_DPAR_" + upper-cased */
  "ana_sol_infeas_tol", "basis_rel_tol_s", "basis_tol_s", "basis_tol_x", "check_convexity_rel_tol",
  "data_sym_mat_tol", "data_sym_mat_tol_huge", "data_sym_mat_tol_large", "data_tol_aij", "data_tol_aij_huge",
  "data_tol_aij_large", "data_tol_bound_inf", "data_tol_bound_wrn", "data_tol_c_huge", "data_tol_cj_large",
  "data_tol_qij", "data_tol_x", "intpnt_co_tol_dfeas", "intpnt_co_tol_infeas", "intpnt_co_tol_mu_red",
  "intpnt_co_tol_near_rel", "intpnt_co_tol_pfeas", "intpnt_co_tol_rel_gap", "intpnt_nl_merit_bal",
  "intpnt_nl_tol_dfeas", "intpnt_nl_tol_mu_red", "intpnt_nl_tol_near_rel", "intpnt_nl_tol_pfeas",
  "intpnt_nl_tol_rel_gap", "intpnt_nl_tol_rel_step", "intpnt_qo_tol_dfeas", "intpnt_qo_tol_infeas",
  "intpnt_qo_tol_mu_red", "intpnt_qo_tol_near_rel", "intpnt_qo_tol_pfeas", "intpnt_qo_tol_rel_gap",
  "intpnt_tol_dfeas", "intpnt_tol_dsafe", "intpnt_tol_infeas", "intpnt_tol_mu_red", "intpnt_tol_path",
  "intpnt_tol_pfeas", "intpnt_tol_psafe", "intpnt_tol_rel_gap", "intpnt_tol_rel_step",
  "intpnt_tol_step_size", "lower_obj_cut", "lower_obj_cut_finite_trh", "mio_disable_term_time",
  "mio_max_time", "mio_near_tol_abs_gap", "mio_near_tol_rel_gap", "mio_rel_gap_const", "mio_tol_abs_gap",
  "mio_tol_abs_relax_int", "mio_tol_feas", "mio_tol_rel_dual_bound_improvement", "mio_tol_rel_gap",
  "optimizer_max_time", "presolve_tol_abs_lindep", "presolve_tol_aij", "presolve_tol_rel_lindep",
  "presolve_tol_s", "presolve_tol_x", "qcqo_reformulate_rel_drop_tol", "semidefinite_tol_approx",
  "sim_lu_tol_rel_piv", "simplex_abs_tol_piv", "upper_obj_cut", "upper_obj_cut_finite_trh" };
static const char *const sparam_names[24] = { /* enum sparam, "MSK_SPAR_" + upper-cased */
  "bas_sol_file_name", "data_file_name", "debug_file_name", "int_sol_file_name", "itr_sol_file_name",
  "mio_debug_string", "param_comment_sign", "param_read_file_name", "param_write_file_name",
  "read_mps_bou_name", "read_mps_obj_name", "read_mps_ran_name", "read_mps_rhs_name", "remote_access_token",
  "sensitivity_file_name", "sensitivity_res_file_name", "sol_filter_xc_low", "sol_filter_xc_upr",
  "sol_filter_xx_low", "sol_filter_xx_upr", "stat_file_name", "stat_key", "stat_name",
  "write_lp_gen_var_name" };
static const char *const prosta_names[12] = { "UNKNOWN", "PRIMAL_AND_DUAL_FEASIBLE", "PRIMAL_FEASIBLE",
  "DUAL_FEASIBLE", "PRIMAL_INFEASIBLE", "DUAL_INFEASIBLE", "PRIMAL_AND_DUAL_INFEASIBLE", "ILL_POSED",
  "NEAR_PRIMAL_AND_DUAL_FEASIBLE", "NEAR_PRIMAL_FEASIBLE", "NEAR_DUAL_FEASIBLE", "PRIMAL_INFEASIBLE_OR_UNBOUNDED" };
static const char *const solsta_names[17] = { "UNKNOWN", "OPTIMAL", "PRIMAL_FEASIBLE", "DUAL_FEASIBLE",
  "PRIMAL_AND_DUAL_FEASIBLE", "PRIMAL_INFEASIBLE_CER", "DUAL_INFEASIBLE_CER", "NEAR_OPTIMAL", "NEAR_PRIMAL_FEASIBLE",
  "NEAR_DUAL_FEASIBLE", "NEAR_PRIMAL_AND_DUAL_FEASIBLE", "NEAR_PRIMAL_INFEASIBLE_CER", "NEAR_DUAL_INFEASIBLE_CER",
  "PRIMAL_ILLPOSED_CER", "DUAL_ILLPOSED_CER", "INTEGER_OPTIMAL", "NEAR_INTEGER_OPTIMAL" };
static const char *const bk_names[5] = { "lo", "up", "fx", "fr", "ra" };
static const char *const sol_names[3] = { "Interior-point", "Basic", "Integer" };

/* the stream and callback functions the C# side hands in */
typedef void (*xx_streamfunc)(void *handle, const char *str);
typedef int32_t (*xx_callbackfunc)(void *task, void *handle, int32_t caller, const double *douinf,
                                   const int32_t *intinf, const int64_t *lintinf);

typedef struct { int32_t licwait; int32_t code[21]; char *path; } env_t;

enum { VAR, CON, CONE, BAR };                      /* the four item axes of a task */
typedef struct { int32_t dim; int64_t nz; int32_t *i, *j; double *v; } symmat_t;       /* lower triangle */
typedef struct { int32_t i, j; int64_t n; int64_t *sub; double *w; } term_t;  /* sum_k w[k]*E_sub[k] */
typedef struct { int64_t n; int32_t *i, *j, *k, *l; double *v; } trip_t;       /* i unused for barC */
typedef struct {
  int def; int32_t prosta, solsta; double pobj;
  int32_t *skc, *skx, *skn;
  double *xc, *y, *slc, *suc, *xx, *slx, *sux, *snx;
  double **barx, **bars;                           /* per PSD variable, packed lower triangle; NULL = zeros */
} sol_t;
typedef struct {
  int32_t num[4], cap[4];                          /* items per axis; all arrays of an axis hold cap entries */
  int32_t *bkx, *vtype, *incone; double *blx, *bux, *c; char **vname;
  int32_t *bkc, *rown; int32_t **rsub; double **rval; double *blc, *buc; char **cname;
  int32_t *ctype, *cnum; int32_t **csub; double *cpar; char **conename;
  int32_t *bardim; char **barname;
  int64_t nmat; symmat_t *mat;
  int64_t nbarc, nbara; term_t *barc, *bara;
  trip_t cbt, abt;                                 /* block triplets of barC and barA */
  double cfix; int32_t sense; char *objname, *taskname;
  int32_t ipar[NIPAR]; double dpar[NDPAR]; char *spar[NSPAR];
  double dinf[NDINF]; int32_t iinf[NIINF]; int64_t liinf[NLIINF];
  sol_t sol[3];
  struct { xx_streamfunc f; void *h; } strm[4];
  xx_callbackfunc cb; void *cbh;
  int32_t lastcode; char lastmsg[256];
} task_t;

/* ---------- helpers ---------- */
static int32_t fail(task_t *t, int32_t code, const char *fmt, ...) {
  va_list ap; va_start(ap, fmt);
  t->lastcode = code; vsnprintf(t->lastmsg, sizeof t->lastmsg, fmt, ap);
  va_end(ap); return code;
}
#define TASK task_t *t = (task_t *)task; if (!t) return ERR_NULL_TASK
#define CHKIDX(v, n, what) do { if ((v) < 0 || (v) >= (n)) return fail(t, ERR_INDEX, \
  "%s index %lld is out of range [0,%lld).", what, (long long)(v), (long long)(n)); } while (0)
#define CHKSLICE(f, l, n) do { if ((f) < 0 || (l) < (f) || (l) > (n)) return fail(t, ERR_INDEX, \
  "Invalid slice [%d,%d) of %d items.", (int)(f), (int)(l), (int)(n)); } while (0)
#define CHKPTR(p) do { if (!(p)) return fail(t, ERR_NULL_POINTER, "Argument '%s' is NULL.", #p); } while (0)
#define SPACE() fail(t, ERR_SPACE, "Out of space.")
#define SET(p, v) do { if (p) *(p) = (v); } while (0)
#define LEN(d) ((int64_t)(d) * ((d) + 1) / 2)
#define PIDX(r, c, d) ((int64_t)(c) * (d) + (r) - (int64_t)(c) * ((c) + 1) / 2)   /* (r,c), r >= c */
#define FIN(v) (fabs(v) < INF_BOUND)

static void *dupmem(const void *p, size_t n) {
  void *q = malloc(n ? n : 1);
  if (q && p && n) memcpy(q, p, n);
  return q;
}
static char *dupstr(const char *s) { if (!s) s = ""; return dupmem(s, strlen(s) + 1); }
static int32_t setstr(task_t *t, char **dst, const char *s) {
  char *n = dupstr(s);
  if (!n) return SPACE();
  free(*dst); *dst = n; return 0;
}
static int32_t copyout(const char *s, int64_t maxlen, char *out) {   /* at most maxlen - 1 bytes + NUL */
  size_t n = strlen(s ? s : "");
  if (out && maxlen > 0) { if ((int64_t)n > maxlen - 1) n = (size_t)(maxlen - 1); memcpy(out, s ? s : "", n); out[n] = 0; }
  return 0;
}

/* Columns of an axis: each array holds one entry per item. own: how elements own memory
   (1 string, 2 int32[rown], 3 double[rown], 4 int32[cnum], 5 double[LEN(bardim)]). */
typedef struct { void **p; size_t es; int own; } col_t;
#define COL(x, o) (c[n].p = (void **)&(x), c[n].es = sizeof *(x), c[n++].own = (o))
static int solcols(sol_t *S, int ax, col_t *c, int n) {
  if (ax == VAR) { COL(S->skx, 0); COL(S->xx, 0); COL(S->slx, 0); COL(S->sux, 0); COL(S->snx, 0); }
  if (ax == CON) { COL(S->skc, 0); COL(S->xc, 0); COL(S->y, 0); COL(S->slc, 0); COL(S->suc, 0); }
  if (ax == CONE) COL(S->skn, 0);
  if (ax == BAR) { COL(S->barx, 5); COL(S->bars, 5); }
  return n;
}
static int cols(task_t *t, int ax, col_t *c) {
  int n = 0;
  if (ax == VAR) { COL(t->bkx, 0); COL(t->vtype, 0); COL(t->incone, 0); COL(t->blx, 0); COL(t->bux, 0); COL(t->c, 0); COL(t->vname, 1); }
  if (ax == CON) { COL(t->bkc, 0); COL(t->rsub, 2); COL(t->rval, 3); COL(t->rown, 0); COL(t->blc, 0); COL(t->buc, 0); COL(t->cname, 1); }
  if (ax == CONE) { COL(t->ctype, 0); COL(t->csub, 4); COL(t->cnum, 0); COL(t->cpar, 0); COL(t->conename, 1); }
  if (ax == BAR) { COL(t->barname, 1); COL(t->bardim, 0); }   /* bardim after the columns sized by it */
  for (int s = 0; s < 3; s++) if (t->sol[s].def) n = solcols(&t->sol[s], ax, c, n);
  return n;
}
static size_t ownsize(const task_t *t, int own, int32_t k, const void *e) {  /* bytes owned by element k */
  switch (own) {
  case 1: return strlen((const char *)e) + 1;
  case 2: return (size_t)t->rown[k] * sizeof(int32_t);
  case 3: return (size_t)t->rown[k] * sizeof(double);
  case 4: return (size_t)t->cnum[k] * sizeof(int32_t);
  default: return (size_t)LEN(t->bardim[k]) * sizeof(double);
  }
}

/* Append items to an axis: grow every array of the axis, zero-fill the new entries. */
static int32_t grow(task_t *t, int ax, int64_t newn) {
  col_t c[24]; int n = cols(t, ax, c);
  if (newn > 2000000000) return fail(t, ERR_SPACE, "Too many items.");
  if (newn > t->cap[ax]) {
    int64_t cap = 2 * (int64_t)t->cap[ax]; if (cap < newn) cap = newn; if (cap < 16) cap = 16;
    if (cap > 2000000000) cap = newn;
    for (int k = 0; k < n; k++) {
      void *p = realloc(*c[k].p, (size_t)cap * c[k].es);
      if (!p) return SPACE();
      *c[k].p = p;
    }
    t->cap[ax] = (int32_t)cap;
  }
  for (int k = 0; k < n && newn > t->num[ax]; k++)
    memset((char *)*c[k].p + (size_t)t->num[ax] * c[k].es, 0, (size_t)(newn - t->num[ax]) * c[k].es);
  t->num[ax] = (int32_t)newn;
  return 0;
}

static void sol_undef(task_t *t, int s) {
  sol_t *S = &t->sol[s];
  if (S->def) for (int32_t j = 0; j < t->num[BAR]; j++) { free(S->barx[j]); free(S->bars[j]); }
  col_t c[8];
  for (int ax = 0; ax < 4; ax++) { int n = solcols(S, ax, c, 0); for (int k = 0; k < n; k++) free(*c[k].p); }
  memset(S, 0, sizeof *S);
}
static int32_t sol_define(task_t *t, int s) {   /* statuses unknown, every item 0 */
  sol_t *S = &t->sol[s]; col_t c[8];
  sol_undef(t, s);
  S->def = 1;
  for (int ax = 0; ax < 4; ax++) {
    int n = solcols(S, ax, c, 0);
    for (int k = 0; k < n; k++)
      if (!(*c[k].p = calloc(t->cap[ax] ? (size_t)t->cap[ax] : 1, c[k].es))) { sol_undef(t, s); return SPACE(); }
  }
  return 0;
}
/* Solution whichsol: for put, defined first if undefined; for get, err_undef_solution if undefined. */
static int32_t getsol(task_t *t, int32_t whichsol, int put, sol_t **S) {
  if (whichsol < 0 || whichsol > 2) return fail(t, ERR_INVALID_WHICHSOL, "Invalid solution type %d.", (int)whichsol);
  *S = &t->sol[whichsol];
  if (!(*S)->def) {
    if (!put) return fail(t, ERR_UNDEF_SOLUTION, "The %s solution is not defined.", sol_names[whichsol]);
    return sol_define(t, whichsol);
  }
  return 0;
}
#define SOL(put) sol_t *S; { int32_t r_ = getsol(t, whichsol, put, &S); if (r_) return r_; }

/* Drop terms / triplets whose i or j was removed and renumber the rest (map[old] = new or -1). */
static void fix_terms(term_t *T, int64_t *nt, const int32_t *mapi, const int32_t *mapj) {
  int64_t m = 0;
  for (int64_t k = 0; k < *nt; k++) {
    term_t e = T[k];
    if (mapi && e.i >= 0) e.i = mapi[e.i];
    if (mapj) e.j = mapj[e.j];
    if ((mapi && e.i < 0) || e.j < 0) { free(e.sub); free(e.w); } else T[m++] = e;
  }
  *nt = m;
}
static void fix_trip(trip_t *T, const int32_t *mapi, const int32_t *mapj) {
  int64_t m = 0;
  for (int64_t k = 0; k < T->n; k++) {
    int32_t i = T->i ? T->i[k] : 0, j = T->j[k];
    if (mapi && T->i) i = mapi[i];
    if (mapj) j = mapj[j];
    if (i < 0 || j < 0) continue;
    if (T->i) T->i[m] = i;
    T->j[m] = j; T->k[m] = T->k[k]; T->l[m] = T->l[k]; T->v[m] = T->v[k]; m++;
  }
  T->n = m;
}

/* Remove the listed items of an axis; later items shift down, references are renumbered. */
static int32_t remove_items(task_t *t, int ax, int32_t num, const int32_t *subset) {
  int32_t n = t->num[ax], m = 0;
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of items to remove.");
  if (num > 0) CHKPTR(subset);
  for (int32_t k = 0; k < num; k++) CHKIDX(subset[k], n, "Item");
  int32_t *map = calloc(n ? (size_t)n : 1, sizeof *map);
  if (!map) return SPACE();
  for (int32_t k = 0; k < num; k++) map[subset[k]] = -1;
  if (ax == CONE)
    for (int32_t k = 0; k < n; k++) if (map[k] < 0) for (int32_t q = 0; q < t->cnum[k]; q++) t->incone[t->csub[k][q]] = 0;
  for (int32_t k = 0; k < n; k++) if (map[k] >= 0) map[k] = m++;
  col_t c[24]; int nc = cols(t, ax, c);
  for (int q = 0; q < nc; q++) {
    char *a = *c[q].p; size_t es = c[q].es;
    for (int32_t k = 0; k < n; k++)
      if (map[k] < 0) { if (c[q].own) free(((void **)a)[k]); }
      else if (map[k] != k) memcpy(a + (size_t)map[k] * es, a + (size_t)k * es, es);
  }
  t->num[ax] = m;
  if (ax == VAR) {
    for (int32_t i = 0; i < t->num[CON]; i++) {
      int32_t p = 0;
      for (int32_t q = 0; q < t->rown[i]; q++)
        if (map[t->rsub[i][q]] >= 0) { t->rsub[i][p] = map[t->rsub[i][q]]; t->rval[i][p++] = t->rval[i][q]; }
      t->rown[i] = p;
    }
    for (int32_t k = 0; k < t->num[CONE]; k++) {
      int32_t p = 0;
      for (int32_t q = 0; q < t->cnum[k]; q++) if (map[t->csub[k][q]] >= 0) t->csub[k][p++] = map[t->csub[k][q]];
      t->cnum[k] = p;
    }
  }
  if (ax == CON) { fix_terms(t->bara, &t->nbara, map, NULL); fix_trip(&t->abt, map, NULL); }
  if (ax == BAR) {
    fix_terms(t->barc, &t->nbarc, NULL, map); fix_terms(t->bara, &t->nbara, NULL, map);
    fix_trip(&t->cbt, NULL, map); fix_trip(&t->abt, NULL, map);
  }
  free(map);
  return 0;
}

/* Row i of A becomes the n entries (sub, val); duplicates add up. pos: scratch of numvar entries, all -1. */
static int32_t set_row(task_t *t, int32_t i, int64_t n, const int32_t *sub, const double *val, int32_t *pos) {
  int32_t *s = malloc(n ? (size_t)n * sizeof *s : 1); double *v = malloc(n ? (size_t)n * sizeof *v : 1);
  int32_t m = 0;
  if (!s || !v) { free(s); free(v); return SPACE(); }
  for (int64_t k = 0; k < n; k++) {
    if (pos[sub[k]] >= 0) v[pos[sub[k]]] += val[k];
    else { pos[sub[k]] = m; s[m] = sub[k]; v[m++] = val[k]; }
  }
  for (int32_t k = 0; k < m; k++) pos[s[k]] = -1;
  free(t->rsub[i]); free(t->rval[i]);
  t->rsub[i] = s; t->rval[i] = v; t->rown[i] = m;
  return 0;
}
static int32_t *newpos(task_t *t) {
  int32_t *pos = malloc(t->num[VAR] ? (size_t)t->num[VAR] * sizeof *pos : 1);
  if (pos) for (int32_t j = 0; j < t->num[VAR]; j++) pos[j] = -1;
  return pos;
}

/* Bounds of items first.. (sub == NULL) or sub[k] of accmode acc (var 0, con 1). */
static int32_t setbounds(task_t *t, int32_t acc, int32_t num, const int32_t *sub, int32_t first,
                         const int32_t *bk, const double *bl, const double *bu) {
  if (acc != 0 && acc != 1) return fail(t, ERR_INVALID_ACCMODE, "Invalid accmode %d.", (int)acc);
  int ax = acc == 0 ? VAR : CON;
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of bounds.");
  if (num > 0) { CHKPTR(bk); if (sub == NULL) CHKSLICE(first, first + num, t->num[ax]); else CHKPTR(sub); }
  for (int32_t k = 0; k < num; k++) {
    if (sub) CHKIDX(sub[k], t->num[ax], acc ? "Constraint" : "Variable");
    if (bk[k] < BK_LO || bk[k] > BK_RA) return fail(t, ERR_INV_BK, "Invalid bound key %d.", (int)bk[k]);
  }
  int32_t *K = ax == VAR ? t->bkx : t->bkc; double *L = ax == VAR ? t->blx : t->blc, *U = ax == VAR ? t->bux : t->buc;
  for (int32_t k = 0; k < num; k++) {
    int32_t i = sub ? sub[k] : first + k;
    K[i] = bk[k]; L[i] = bl ? bl[k] : 0; U[i] = bu ? bu[k] : 0;
  }
  return 0;
}

/* barC (isA 0) or barA (isA 1) as lower-triangle triplets: block triplets plus the expanded terms. */
static int32_t expand(task_t *t, int isA, trip_t *o) {
  const term_t *T = isA ? t->bara : t->barc; int64_t nt = isA ? t->nbara : t->nbarc;
  const trip_t *B = isA ? &t->abt : &t->cbt;
  int64_t n = B->n, m = 0;
  for (int64_t q = 0; q < nt; q++) for (int64_t s = 0; s < T[q].n; s++) n += t->mat[T[q].sub[s]].nz;
  size_t a = n ? (size_t)n : 1;
  o->n = n; o->i = malloc(a * 4); o->j = malloc(a * 4); o->k = malloc(a * 4); o->l = malloc(a * 4); o->v = malloc(a * 8);
  if (!o->i || !o->j || !o->k || !o->l || !o->v) return SPACE();
  for (; m < B->n; m++) {
    o->i[m] = isA ? B->i[m] : -1; o->j[m] = B->j[m]; o->k[m] = B->k[m]; o->l[m] = B->l[m]; o->v[m] = B->v[m];
  }
  for (int64_t q = 0; q < nt; q++) for (int64_t s = 0; s < T[q].n; s++) {
    const symmat_t *M = &t->mat[T[q].sub[s]];
    for (int64_t e = 0; e < M->nz; e++, m++) {
      o->i[m] = T[q].i; o->j[m] = T[q].j; o->k[m] = M->i[e]; o->l[m] = M->j[e]; o->v[m] = T[q].w[s] * M->v[e];
    }
  }
  return 0;
}
static void trip_free(trip_t *T) { free(T->i); free(T->j); free(T->k); free(T->l); free(T->v); memset(T, 0, sizeof *T); }

static void free_task(task_t *t) {
  col_t c[24];
  for (int s = 0; s < 3; s++) sol_undef(t, s);
  for (int ax = 0; ax < 4; ax++) {
    int n = cols(t, ax, c);
    for (int k = 0; k < n; k++) {
      if (c[k].own) for (int32_t q = 0; q < t->num[ax]; q++) free(((void **)*c[k].p)[q]);
      free(*c[k].p);
    }
  }
  for (int64_t k = 0; k < t->nmat; k++) { free(t->mat[k].i); free(t->mat[k].j); free(t->mat[k].v); }
  for (int64_t k = 0; k < t->nbarc; k++) { free(t->barc[k].sub); free(t->barc[k].w); }
  for (int64_t k = 0; k < t->nbara; k++) { free(t->bara[k].sub); free(t->bara[k].w); }
  free(t->mat); free(t->barc); free(t->bara); trip_free(&t->cbt); trip_free(&t->abt);
  for (int k = 0; k < NSPAR; k++) free(t->spar[k]);
  free(t->objname); free(t->taskname); free(t);
}

/* ---------- 3.1 lifecycle, errors, streams, callbacks ---------- */
int32_t MSK_XX_maketask(void *env, int32_t maxnumcon, int32_t maxnumvar, void **task) {
  (void)maxnumcon; (void)maxnumvar;
  if (!env) return ERR_NULL_ENV;
  if (!task) return ERR_NULL_POINTER;
  task_t *t = calloc(1, sizeof *t);
  if (!t) return ERR_SPACE;
  *task = t;
  return 0;
}

int32_t MSK_XX_clonetask(void *task, void **clonedtask) {
  TASK; CHKPTR(clonedtask);
  task_t *u = dupmem(t, sizeof *t);
  int bad = !u;
  col_t c[24], d[24];
  if (bad) return SPACE();
  memset(u->strm, 0, sizeof u->strm); u->cb = NULL; u->cbh = NULL;
  for (int ax = 0; ax < 4; ax++) {
    int n = cols(t, ax, c); cols(u, ax, d);
    for (int k = 0; k < n; k++) {
      void **src = (void **)*c[k].p;
      *d[k].p = dupmem(src, (size_t)(t->cap[ax] ? t->cap[ax] : 1) * c[k].es);
      if (!*d[k].p) { bad = 1; continue; }
      if (c[k].own) for (int32_t q = 0; q < t->num[ax]; q++)
        if (src[q] && !(((void **)*d[k].p)[q] = dupmem(src[q], ownsize(t, c[k].own, q, src[q])))) bad = 1;
    }
  }
  u->mat = dupmem(t->mat, (size_t)t->nmat * sizeof *t->mat);
  for (int64_t k = 0; u->mat && k < t->nmat; k++) {
    symmat_t *M = &u->mat[k]; size_t nz = (size_t)M->nz;
    M->i = dupmem(M->i, nz * 4); M->j = dupmem(M->j, nz * 4); M->v = dupmem(M->v, nz * 8);
    bad |= !M->i || !M->j || !M->v;
  }
  term_t **T[2] = { &u->barc, &u->bara }; int64_t nt[2] = { t->nbarc, t->nbara };
  for (int a = 0; a < 2; a++) {
    *T[a] = dupmem(*T[a], (size_t)nt[a] * sizeof(term_t));
    for (int64_t k = 0; *T[a] && k < nt[a]; k++) {
      term_t *e = &(*T[a])[k];
      e->sub = dupmem(e->sub, (size_t)e->n * 8); e->w = dupmem(e->w, (size_t)e->n * 8);
      bad |= !e->sub || !e->w;
    }
    bad |= !*T[a];
  }
  trip_t *B[2] = { &u->cbt, &u->abt };
  for (int a = 0; a < 2; a++) {
    size_t n = (size_t)B[a]->n;
    if (B[a]->i) { B[a]->i = dupmem(B[a]->i, n * 4); bad |= !B[a]->i; }
    B[a]->j = dupmem(B[a]->j, n * 4); B[a]->k = dupmem(B[a]->k, n * 4); B[a]->l = dupmem(B[a]->l, n * 4);
    B[a]->v = dupmem(B[a]->v, n * 8);
    bad |= !B[a]->j || !B[a]->k || !B[a]->l || !B[a]->v;
  }
  for (int k = 0; k < NSPAR; k++) if (t->spar[k]) bad |= !(u->spar[k] = dupstr(t->spar[k]));
  if (t->objname) bad |= !(u->objname = dupstr(t->objname));
  if (t->taskname) bad |= !(u->taskname = dupstr(t->taskname));
  if (bad) return SPACE();   /* out of memory while cloning: the partial copy is not freed */
  *clonedtask = u;
  return 0;
}

int32_t MSK_XX_deletetask(void **task) {
  if (!task || !*task) return 0;
  free_task((task_t *)*task);
  *task = NULL;
  return 0;
}

int32_t MSK_XX_getlasterror64(void *task, int32_t *lastrescode, uint64_t maxlen, uint64_t *msglen, char *msg) {
  TASK;
  SET(lastrescode, t->lastcode);
  SET(msglen, (uint64_t)strlen(t->lastmsg));
  copyout(t->lastmsg, maxlen > INT64_MAX ? INT64_MAX : (int64_t)maxlen, msg);
  return 0;
}

int32_t MSK_XX_getresponseclass(int32_t r, int32_t *rc) {
  if (!rc) return ERR_NULL_POINTER;
  *rc = r == 0 ? 0 : r >= 50 && r <= 999 ? 1 : r >= 1000 && r <= 9999 ? 3 : r >= 10000 && r <= 10999 ? 2 : 4;
  return 0;
}

int32_t MSK_XX_linkfunctotaskstream(void *task, int32_t whichstream, void *handle, xx_streamfunc func) {
  TASK;
  if (whichstream < 0 || whichstream > 3) return fail(t, ERR_INVALID_STREAM, "Invalid stream %d.", (int)whichstream);
  t->strm[whichstream].f = func; t->strm[whichstream].h = handle;
  return 0;
}

int32_t MSK_XX_unlinkfuncfromtaskstream(void *task, int32_t whichstream) {
  return MSK_XX_linkfunctotaskstream(task, whichstream, NULL, NULL);
}

int32_t MSK_XX_putcallbackfunc(void *task, xx_callbackfunc cb, void *handle) {
  TASK;
  t->cb = cb; t->cbh = cb ? handle : NULL;
  return 0;
}

/* ---------- 3.2 Env: stores the licence settings, checks nothing ---------- */
int32_t MSK_XX_makeenv(void **env, const char *dbgfile) {
  (void)dbgfile;
  if (!env) return ERR_NULL_POINTER;
  return (*env = calloc(1, sizeof(env_t))) ? 0 : ERR_SPACE;
}
int32_t MSK_XX_deleteenv(void **env) {
  if (env && *env) { free(((env_t *)*env)->path); free(*env); *env = NULL; }
  return 0;
}
int32_t MSK_XX_putlicensecode(void *env, const int32_t *code) {
  if (!env) return ERR_NULL_ENV;
  if (code) memcpy(((env_t *)env)->code, code, sizeof ((env_t *)env)->code);
  return 0;
}
int32_t MSK_XX_putlicensepath(void *env, const char *licensepath) {
  if (!env) return ERR_NULL_ENV;
  char *p = dupstr(licensepath);
  if (!p) return ERR_SPACE;
  free(((env_t *)env)->path); ((env_t *)env)->path = p;
  return 0;
}
int32_t MSK_XX_putlicensewait(void *env, int32_t licwait) {
  if (!env) return ERR_NULL_ENV;
  ((env_t *)env)->licwait = licwait;
  return 0;
}

/* ---------- 3.3 parameters and names ---------- */
int32_t MSK_XX_putintparam(void *task, int32_t param, int32_t parvalue) {
  TASK;
  if (param < 0 || param >= NIPAR) return fail(t, ERR_PARAM_INDEX, "Invalid integer parameter %d.", (int)param);
  t->ipar[param] = parvalue;
  return 0;
}

/* Index of name = prefix + upper-cased member of tab, or an error. */
static int32_t byname(task_t *t, const char *name, const char *prefix, int32_t wrongcode,
                      const char *const *tab, int n, int *idx) {
  size_t pl = strlen(prefix);
  if (!name || strncmp(name, prefix, pl)) return fail(t, wrongcode, "'%s' is not a %s* parameter name.", name ? name : "", prefix);
  for (int k = 0; k < n; k++) {
    const char *a = tab[k], *b = name + pl;
    while (*a && *b && (char)((*a >= 'a' && *a <= 'z') ? *a - 32 : *a) == *b) a++, b++;
    if (!*a && !*b) { *idx = k; return 0; }
  }
  return fail(t, ERR_PARAM_NAME, "Unknown parameter name '%s'.", name);
}
int32_t MSK_XX_putnaintparam(void *task, const char *paramname, int32_t parvalue) {
  TASK; int k; int32_t r = byname(t, paramname, "MSK_IPAR_", ERR_PARAM_NAME_INT, iparam_names, NIPAR, &k);
  if (!r) t->ipar[k] = parvalue;
  return r;
}
int32_t MSK_XX_putnadouparam(void *task, const char *paramname, double parvalue) {
  TASK; int k; int32_t r = byname(t, paramname, "MSK_DPAR_", ERR_PARAM_NAME_DOU, dparam_names, NDPAR, &k);
  if (!r) t->dpar[k] = parvalue;
  return r;
}
int32_t MSK_XX_putnastrparam(void *task, const char *paramname, const char *parvalue) {
  TASK; int k; int32_t r = byname(t, paramname, "MSK_SPAR_", ERR_PARAM_NAME_STR, sparam_names, NSPAR, &k);
  return r ? r : setstr(t, &t->spar[k], parvalue);
}
int32_t MSK_XX_getstrparamlen(void *task, int32_t param, int32_t *len) {
  TASK;
  if (param < 0 || param >= NSPAR) return fail(t, ERR_PARAM_INDEX, "Invalid string parameter %d.", (int)param);
  SET(len, (int32_t)strlen(t->spar[param] ? t->spar[param] : ""));
  return 0;
}
int32_t MSK_XX_getstrparam(void *task, int32_t param, int32_t maxlen, int32_t *len, char *parvalue) {
  int32_t r = MSK_XX_getstrparamlen(task, param, len);
  return r ? r : copyout(((task_t *)task)->spar[param], maxlen, parvalue);
}
int32_t MSK_XX_puttaskname(void *task, const char *taskname) { TASK; return setstr(t, &t->taskname, taskname); }
int32_t MSK_XX_gettasknamelen(void *task, int32_t *len) {
  TASK; SET(len, (int32_t)strlen(t->taskname ? t->taskname : "")); return 0;
}
int32_t MSK_XX_gettaskname(void *task, int32_t sizetaskname, char *taskname) {
  TASK; return copyout(t->taskname, sizetaskname, taskname);
}
int32_t MSK_XX_putobjname(void *task, const char *objname) { TASK; return setstr(t, &t->objname, objname); }
#define NAMESETTER(fn, ax, arr, what) \
int32_t MSK_XX_##fn(void *task, int32_t i, const char *name) { \
  TASK; CHKIDX(i, t->num[ax], what); return setstr(t, &t->arr[i], name); }
NAMESETTER(putvarname, VAR, vname, "Variable")
NAMESETTER(putconname, CON, cname, "Constraint")
NAMESETTER(putconename, CONE, conename, "Cone")
NAMESETTER(putbarvarname, BAR, barname, "PSD variable")

/* ---------- 3.4 information items ---------- */
int32_t MSK_XX_getdouinf(void *task, int32_t whichdinf, double *dvalue) {
  TASK;
  if (whichdinf < 0 || whichdinf >= NDINF) return fail(t, ERR_INF_DOU_INDEX, "Invalid double information item %d.", (int)whichdinf);
  SET(dvalue, t->dinf[whichdinf]); return 0;
}
int32_t MSK_XX_getintinf(void *task, int32_t whichiinf, int32_t *ivalue) {
  TASK;
  if (whichiinf < 0 || whichiinf >= NIINF) return fail(t, ERR_INF_INT_INDEX, "Invalid integer information item %d.", (int)whichiinf);
  SET(ivalue, t->iinf[whichiinf]); return 0;
}
int32_t MSK_XX_getlintinf(void *task, int32_t whichliinf, int64_t *ivalue) {
  TASK;
  if (whichliinf < 0 || whichliinf >= NLIINF) return fail(t, ERR_INF_LINT_INDEX, "Invalid long integer information item %d.", (int)whichliinf);
  SET(ivalue, t->liinf[whichliinf]); return 0;
}

/* ---------- 3.5 sizes ---------- */
int32_t MSK_XX_getnumvar(void *task, int32_t *numvar) { TASK; SET(numvar, t->num[VAR]); return 0; }
int32_t MSK_XX_getnumcon(void *task, int32_t *numcon) { TASK; SET(numcon, t->num[CON]); return 0; }
int32_t MSK_XX_getnumcone(void *task, int32_t *numcone) { TASK; SET(numcone, t->num[CONE]); return 0; }
int32_t MSK_XX_getnumbarvar(void *task, int32_t *numbarvar) { TASK; SET(numbarvar, t->num[BAR]); return 0; }
int32_t MSK_XX_getdimbarvarj(void *task, int32_t j, int32_t *dimbarvarj) {
  TASK; CHKIDX(j, t->num[BAR], "PSD variable"); SET(dimbarvarj, t->bardim[j]); return 0;
}
int32_t MSK_XX_getlenbarvarj(void *task, int32_t j, int64_t *lenbarvarj) {
  TASK; CHKIDX(j, t->num[BAR], "PSD variable"); SET(lenbarvarj, LEN(t->bardim[j])); return 0;
}

/* ---------- 3.6 append and remove ---------- */
int32_t MSK_XX_appendvars(void *task, int32_t num) {
  TASK; int32_t n0 = t->num[VAR], r;
  if (num < 0) return fail(t, ERR_NEGATIVE_APPEND, "Cannot append %d variables.", (int)num);
  if ((r = grow(t, VAR, (int64_t)n0 + num))) return r;
  for (int32_t j = n0; j < t->num[VAR]; j++) t->bkx[j] = BK_FX;   /* fixed at 0, continuous, c_j = 0 */
  return 0;
}
int32_t MSK_XX_appendcons(void *task, int32_t num) {
  TASK; int32_t n0 = t->num[CON], r;
  if (num < 0) return fail(t, ERR_NEGATIVE_APPEND, "Cannot append %d constraints.", (int)num);
  if ((r = grow(t, CON, (int64_t)n0 + num))) return r;
  for (int32_t i = n0; i < t->num[CON]; i++) t->bkc[i] = BK_FR;   /* free, empty row */
  return 0;
}
int32_t MSK_XX_appendbarvars(void *task, int32_t num, const int32_t *dim) {
  TASK; int32_t n0 = t->num[BAR], r;
  if (num < 0) return fail(t, ERR_NEGATIVE_APPEND, "Cannot append %d PSD variables.", (int)num);
  if (num > 0) CHKPTR(dim);
  for (int32_t k = 0; k < num; k++)
    if (dim[k] <= 0) return fail(t, ERR_BAR_VAR_DIM, "Invalid PSD variable dimension %d.", (int)dim[k]);
  if ((r = grow(t, BAR, (int64_t)n0 + num))) return r;
  for (int32_t k = 0; k < num; k++) t->bardim[n0 + k] = dim[k];
  return 0;
}
int32_t MSK_XX_appendcone(void *task, int32_t ct, double conepar, int32_t nummem, const int32_t *submem) {
  TASK; int32_t r, k = t->num[CONE];
  if (ct != CT_QUAD && ct != CT_RQUAD) return fail(t, ERR_CONE_TYPE, "Invalid cone type %d.", (int)ct);
  if (nummem < (ct == CT_QUAD ? 1 : 2)) return fail(t, ERR_CONE_SIZE, "A cone of this type needs at least %d members.", ct == CT_QUAD ? 1 : 2);
  CHKPTR(submem);
  for (int32_t q = 0; q < nummem; q++) CHKIDX(submem[q], t->num[VAR], "Variable");
  for (int32_t q = 0; q < nummem; q++) {   /* incone: 1 in a cone, 2 seen here */
    int32_t v = t->incone[submem[q]];
    if (v) {
      for (int32_t p = 0; p < q; p++) if (t->incone[submem[p]] == 2) t->incone[submem[p]] = 0;
      if (v == 1) return fail(t, ERR_CONE_OVERLAP, "Variable %d is already a member of a cone.", (int)submem[q]);
      return fail(t, ERR_CONE_REP_VAR, "Variable %d is repeated in the cone.", (int)submem[q]);
    }
    t->incone[submem[q]] = 2;
  }
  int32_t *s = dupmem(submem, (size_t)nummem * sizeof *s);
  if (!s || (r = grow(t, CONE, (int64_t)k + 1))) {
    free(s);
    for (int32_t q = 0; q < nummem; q++) t->incone[submem[q]] = 0;
    return s ? r : SPACE();
  }
  for (int32_t q = 0; q < nummem; q++) t->incone[submem[q]] = 1;
  t->ctype[k] = ct; t->cpar[k] = conepar; t->cnum[k] = nummem; t->csub[k] = s;
  return 0;
}
int32_t MSK_XX_appendsparsesymmat(void *task, int32_t dim, int64_t nz, const int32_t *subi, const int32_t *subj,
                                  const double *valij, int64_t *idx) {
  TASK;
  if (dim <= 0) return fail(t, ERR_INVALID_SYM_MAT_DIM, "Invalid symmetric matrix dimension %d.", (int)dim);
  if (nz < 0) return fail(t, ERR_INDEX, "Negative number of nonzeros.");
  if (nz > 0) { CHKPTR(subi); CHKPTR(subj); CHKPTR(valij); }
  for (int64_t k = 0; k < nz; k++) {
    if (subi[k] < 0 || subi[k] >= dim) return fail(t, ERR_SYM_MAT_INVALID_ROW_INDEX, "Row index %d of entry %lld is invalid.", (int)subi[k], (long long)k);
    if (subj[k] < 0 || subj[k] >= dim) return fail(t, ERR_SYM_MAT_INVALID_COL_INDEX, "Column index %d of entry %lld is invalid.", (int)subj[k], (long long)k);
    if (subi[k] < subj[k]) return fail(t, ERR_SYM_MAT_NOT_LOWER_TRINGULAR, "Entry %lld is not in the lower triangle.", (long long)k);
  }
  symmat_t M = { dim, nz, dupmem(subi, (size_t)nz * 4), dupmem(subj, (size_t)nz * 4), dupmem(valij, (size_t)nz * 8) };
  symmat_t *a = realloc(t->mat, (size_t)(t->nmat + 1) * sizeof *a);
  if (!M.i || !M.j || !M.v || !a) { free(M.i); free(M.j); free(M.v); if (a) t->mat = a; return SPACE(); }
  t->mat = a; a[t->nmat] = M;
  SET(idx, t->nmat);
  t->nmat++;
  return 0;
}
int32_t MSK_XX_removevars(void *task, int32_t num, const int32_t *subset) { TASK; return remove_items(t, VAR, num, subset); }
int32_t MSK_XX_removecons(void *task, int32_t num, const int32_t *subset) { TASK; return remove_items(t, CON, num, subset); }
int32_t MSK_XX_removecones(void *task, int32_t num, const int32_t *subset) { TASK; return remove_items(t, CONE, num, subset); }
int32_t MSK_XX_removebarvars(void *task, int32_t num, const int32_t *subset) { TASK; return remove_items(t, BAR, num, subset); }

/* ---------- 3.7 data: A, barA, c, bounds, types ---------- */
int32_t MSK_XX_putarowlist64(void *task, int32_t num, const int32_t *sub, const int64_t *ptrb, const int64_t *ptre,
                             const int32_t *asub, const double *aval) {
  TASK; int32_t r = 0;
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of rows.");
  if (num > 0) { CHKPTR(sub); CHKPTR(ptrb); CHKPTR(ptre); }
  for (int32_t k = 0; k < num; k++) {
    CHKIDX(sub[k], t->num[CON], "Constraint");
    if (ptre[k] < ptrb[k] || ptrb[k] < 0) return fail(t, ERR_INDEX, "Invalid row pointers [%lld,%lld).", (long long)ptrb[k], (long long)ptre[k]);
    if (ptre[k] > ptrb[k]) { CHKPTR(asub); CHKPTR(aval); }
    for (int64_t e = ptrb[k]; e < ptre[k]; e++) CHKIDX(asub[e], t->num[VAR], "Variable");
  }
  int32_t *pos = newpos(t);
  if (!pos) return SPACE();
  for (int32_t k = 0; k < num && !r; k++) r = set_row(t, sub[k], ptre[k] - ptrb[k], asub + ptrb[k], aval + ptrb[k], pos);
  free(pos);
  return r;
}
int32_t MSK_XX_putaijlist64(void *task, int64_t num, const int32_t *subi, const int32_t *subj, const double *valij) {
  TASK;
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of entries.");
  if (num > 0) { CHKPTR(subi); CHKPTR(subj); CHKPTR(valij); }
  for (int64_t k = 0; k < num; k++) { CHKIDX(subi[k], t->num[CON], "Constraint"); CHKIDX(subj[k], t->num[VAR], "Variable"); }
  for (int64_t k = 0; k < num; k++) {
    int32_t i = subi[k], q = 0, n = t->rown[i];
    while (q < n && t->rsub[i][q] != subj[k]) q++;
    if (q == n) {
      int32_t *s = realloc(t->rsub[i], (size_t)(n + 1) * sizeof *s);
      if (s) t->rsub[i] = s;
      double *v = realloc(t->rval[i], (size_t)(n + 1) * sizeof *v);
      if (v) t->rval[i] = v;
      if (!s || !v) return SPACE();
      t->rsub[i][n] = subj[k]; t->rown[i]++;
    }
    t->rval[i][q] = valij[k];
  }
  return 0;
}

/* The barA term of (i, j) or (isA 0) the barC term of j becomes sum_k weights[k] * E_sub[k]. */
static int32_t putterm(task_t *t, int isA, int32_t i, int32_t j, int64_t num, const int64_t *sub, const double *weights) {
  term_t **T = isA ? &t->bara : &t->barc; int64_t *nt = isA ? &t->nbara : &t->nbarc, q = 0;
  if (isA) CHKIDX(i, t->num[CON], "Constraint");
  CHKIDX(j, t->num[BAR], "PSD variable");
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of terms.");
  if (num > 0) { CHKPTR(sub); CHKPTR(weights); }
  for (int64_t k = 0; k < num; k++) {
    CHKIDX(sub[k], t->nmat, "Symmetric matrix");
    if (t->mat[sub[k]].dim != t->bardim[j])
      return fail(t, ERR_BAR_VAR_DIM, "Matrix %lld has dimension %d, PSD variable %d has %d.", (long long)sub[k], (int)t->mat[sub[k]].dim, (int)j, (int)t->bardim[j]);
  }
  while (q < *nt && ((*T)[q].i != i || (*T)[q].j != j)) q++;
  if (q == *nt) {
    term_t *a = realloc(*T, (size_t)(*nt + 1) * sizeof *a);
    if (!a) return SPACE();
    *T = a; memset(&a[q], 0, sizeof *a); a[q].i = i; a[q].j = j; (*nt)++;
  }
  int64_t *s = dupmem(sub, (size_t)num * 8); double *w = dupmem(weights, (size_t)num * 8);
  if (!s || !w) { free(s); free(w); return SPACE(); }
  term_t *e = &(*T)[q];
  free(e->sub); free(e->w); e->sub = s; e->w = w; e->n = num;
  return 0;
}
int32_t MSK_XX_putbaraij(void *task, int32_t i, int32_t j, int64_t num, const int64_t *sub, const double *weights) {
  TASK; return putterm(t, 1, i, j, num, sub, weights);
}
int32_t MSK_XX_putbarcj(void *task, int32_t j, int64_t num, const int64_t *sub, const double *weights) {
  TASK; return putterm(t, 0, -1, j, num, sub, weights);
}
/* Replace the block triplets of barC (subi == NULL) or barA. */
static int32_t puttrip(task_t *t, trip_t *T, int64_t num, const int32_t *subi, const int32_t *subj,
                       const int32_t *subk, const int32_t *subl, const double *v) {
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of triplets.");
  if (num > 0) { CHKPTR(subj); CHKPTR(subk); CHKPTR(subl); CHKPTR(v); }
  for (int64_t q = 0; q < num; q++) {
    if (T == &t->abt) CHKIDX(subi[q], t->num[CON], "Constraint");
    CHKIDX(subj[q], t->num[BAR], "PSD variable");
    CHKIDX(subk[q], t->bardim[subj[q]], "Block row");
    CHKIDX(subl[q], t->bardim[subj[q]], "Block column");
    if (subk[q] < subl[q]) return fail(t, ERR_SYM_MAT_NOT_LOWER_TRINGULAR, "Triplet %lld is not in the lower triangle.", (long long)q);
  }
  size_t n = (size_t)num;
  trip_t N = { num, T == &t->abt ? dupmem(subi, n * 4) : NULL, dupmem(subj, n * 4), dupmem(subk, n * 4), dupmem(subl, n * 4), dupmem(v, n * 8) };
  if ((T == &t->abt && !N.i) || !N.j || !N.k || !N.l || !N.v) { trip_free(&N); return SPACE(); }
  trip_free(T); *T = N;
  return 0;
}
int32_t MSK_XX_putbarablocktriplet(void *task, int64_t num, const int32_t *subi, const int32_t *subj,
                                   const int32_t *subk, const int32_t *subl, const double *valijkl) {
  TASK; if (num > 0) CHKPTR(subi);
  return puttrip(t, &t->abt, num, subi, subj, subk, subl, valijkl);
}
int32_t MSK_XX_putbarcblocktriplet(void *task, int64_t num, const int32_t *subj, const int32_t *subk,
                                   const int32_t *subl, const double *valjkl) {
  TASK; return puttrip(t, &t->cbt, num, NULL, subj, subk, subl, valjkl);
}
int32_t MSK_XX_putclist(void *task, int32_t num, const int32_t *subj, const double *val) {
  TASK;
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of entries.");
  if (num > 0) { CHKPTR(subj); CHKPTR(val); }
  for (int32_t k = 0; k < num; k++) CHKIDX(subj[k], t->num[VAR], "Variable");
  for (int32_t k = 0; k < num; k++) t->c[subj[k]] = val[k];
  return 0;
}
int32_t MSK_XX_putcfix(void *task, double cfix) { TASK; t->cfix = cfix; return 0; }
int32_t MSK_XX_putobjsense(void *task, int32_t sense) {
  TASK;
  if (sense != 0 && sense != 1) return fail(t, ERR_INVALID_OBJECTIVE_SENSE, "Invalid objective sense %d.", (int)sense);
  t->sense = sense; return 0;
}
int32_t MSK_XX_putboundslice(void *task, int32_t con, int32_t first, int32_t last, const int32_t *bk, const double *bl, const double *bu) {
  TASK;
  if (con != 0 && con != 1) return fail(t, ERR_INVALID_ACCMODE, "Invalid accmode %d.", (int)con);
  CHKSLICE(first, last, t->num[con ? CON : VAR]);
  return setbounds(t, con, last - first, NULL, first, bk, bl, bu);
}
int32_t MSK_XX_putboundlist(void *task, int32_t accmode, int32_t num, const int32_t *sub, const int32_t *bk, const double *bl, const double *bu) {
  TASK; if (num > 0) CHKPTR(sub); return setbounds(t, accmode, num, sub, 0, bk, bl, bu);
}
int32_t MSK_XX_putvarboundslice(void *task, int32_t first, int32_t last, const int32_t *bk, const double *bl, const double *bu) {
  return MSK_XX_putboundslice(task, 0, first, last, bk, bl, bu);
}
int32_t MSK_XX_putbound(void *task, int32_t accmode, int32_t i, int32_t bk, double bl, double bu) {
  TASK; return setbounds(t, accmode, 1, &i, 0, &bk, &bl, &bu);
}
int32_t MSK_XX_putconbound(void *task, int32_t i, int32_t bk, double bl, double bu) {
  TASK; return setbounds(t, 1, 1, &i, 0, &bk, &bl, &bu);
}
int32_t MSK_XX_putconboundlist(void *task, int32_t num, const int32_t *sub, const int32_t *bk, const double *bl, const double *bu) {
  return MSK_XX_putboundlist(task, 1, num, sub, bk, bl, bu);
}
int32_t MSK_XX_putvartypelist(void *task, int32_t num, const int32_t *subj, const int32_t *vartype) {
  TASK;
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of entries.");
  if (num > 0) { CHKPTR(subj); CHKPTR(vartype); }
  for (int32_t k = 0; k < num; k++) {
    CHKIDX(subj[k], t->num[VAR], "Variable");
    if (vartype[k] != 0 && vartype[k] != 1) return fail(t, ERR_INV_VAR_TYPE, "Invalid variable type %d.", (int)vartype[k]);
  }
  for (int32_t k = 0; k < num; k++) t->vtype[subj[k]] = vartype[k];
  return 0;
}
int32_t MSK_XX_getvartype(void *task, int32_t j, int32_t *vartype) {
  TASK; CHKIDX(j, t->num[VAR], "Variable"); SET(vartype, t->vtype[j]); return 0;
}
int32_t MSK_XX_getvartypelist(void *task, int32_t num, const int32_t *subj, int32_t *vartype) {
  TASK;
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of entries.");
  if (num > 0) CHKPTR(subj);
  for (int32_t k = 0; k < num; k++) CHKIDX(subj[k], t->num[VAR], "Variable");
  for (int32_t k = 0; k < num && vartype; k++) vartype[k] = t->vtype[subj[k]];
  return 0;
}
int32_t MSK_XX_inputdata(void *task, int32_t maxnumcon, int32_t maxnumvar, int32_t numcon, int32_t numvar,
                         const double *c, double cfix, const int32_t *aptrb, const int32_t *aptre, const int32_t *asub,
                         const double *aval, const int32_t *bkc, const double *blc, const double *buc,
                         const int32_t *bkx, const double *blx, const double *bux) {
  TASK; int32_t r; (void)maxnumcon; (void)maxnumvar;
  if (numcon < 0 || numvar < 0) return fail(t, ERR_INDEX, "Negative problem size.");
  for (int32_t j = 0; j < numvar && aptrb && aptre; j++) {
    if (aptre[j] < aptrb[j] || aptrb[j] < 0) return fail(t, ERR_INDEX, "Invalid column pointers of variable %d.", (int)j);
    for (int32_t e = aptrb[j]; e < aptre[j]; e++) { CHKPTR(asub); CHKPTR(aval); CHKIDX(asub[e], numcon, "Constraint"); }
  }
  for (int32_t i = 0; bkc && i < numcon; i++) if (bkc[i] < BK_LO || bkc[i] > BK_RA) return fail(t, ERR_INV_BK, "Invalid bound key %d.", (int)bkc[i]);
  for (int32_t j = 0; bkx && j < numvar; j++) if (bkx[j] < BK_LO || bkx[j] > BK_RA) return fail(t, ERR_INV_BK, "Invalid bound key %d.", (int)bkx[j]);
  int ax[2] = { CON, VAR }; int32_t want[2] = { numcon, numvar };
  for (int a = 0; a < 2; a++) {   /* resize: remove the tail or append */
    int32_t n = t->num[ax[a]];
    if (want[a] > n && (r = a ? MSK_XX_appendvars(t, want[a] - n) : MSK_XX_appendcons(t, want[a] - n))) return r;
    if (want[a] < n) {
      int32_t *s = malloc((size_t)(n - want[a]) * sizeof *s);
      if (!s) return SPACE();
      for (int32_t k = 0; k < n - want[a]; k++) s[k] = want[a] + k;
      r = remove_items(t, ax[a], n - want[a], s); free(s);
      if (r) return r;
    }
  }
  for (int32_t j = 0; j < numvar; j++) t->c[j] = c ? c[j] : 0;
  t->cfix = cfix;
  if (bkc) setbounds(t, 1, numcon, NULL, 0, bkc, blc, buc);
  if (bkx) setbounds(t, 0, numvar, NULL, 0, bkx, blx, bux);
  /* A by columns -> rows */
  int32_t *cnt = calloc((size_t)numcon + 1, sizeof *cnt);
  if (!cnt) return SPACE();
  for (int32_t j = 0; j < numvar && aptrb && aptre; j++) for (int32_t e = aptrb[j]; e < aptre[j]; e++) cnt[asub[e]]++;
  for (int32_t i = 0; i < numcon; i++) {
    free(t->rsub[i]); free(t->rval[i]);
    t->rsub[i] = malloc((size_t)cnt[i] * sizeof(int32_t) + 1); t->rval[i] = malloc((size_t)cnt[i] * sizeof(double) + 1);
    t->rown[i] = 0;
    if (!t->rsub[i] || !t->rval[i]) { free(cnt); return SPACE(); }
  }
  free(cnt);
  for (int32_t j = 0; j < numvar && aptrb && aptre; j++) for (int32_t e = aptrb[j]; e < aptre[j]; e++) {
    int32_t i = asub[e], q = t->rown[i];
    if (q > 0 && t->rsub[i][q - 1] == j) t->rval[i][q - 1] += aval[e];   /* duplicate in a column */
    else { t->rsub[i][q] = j; t->rval[i][q] = aval[e]; t->rown[i]++; }
  }
  return 0;
}

/* ---------- 3.8 optimize and solutions ---------- */
static void fill_info(task_t *t, const sdp_result *r) {
  double *d = t->dinf; int32_t *n = t->iinf;
  d[33] = r->optimizer_time; d[13] = r->intpnt_time;                    /* optimizer_time, intpnt_time */
  d[12] = r->pobj; d[7] = r->dobj;                                      /* intpnt_primal_obj, _dual_obj */
  n[16] = r->iterations;                                                /* intpnt_iter */
  if (r->integer) {
    d[24] = r->mio_obj_int; d[23] = r->mio_obj_bound;                   /* mio_obj_int, mio_obj_bound */
    n[28] = r->mio_num_branch; n[33] = r->mio_num_int_solutions; n[35] = r->mio_num_relax;
    t->liinf[7] = r->iterations;                                        /* mio_intpnt_iter */
  }
}
static int progress_hook(void *ctx, int32_t code, const sdp_result *r) {
  task_t *t = ctx;
  fill_info(t, r);
  return t->cb ? t->cb(t, t->cbh, code, t->dinf, t->iinf, t->liinf) : 0;
}
static void log_hook(void *ctx, const char *text) {
  task_t *t = ctx;
  if (t->strm[0].f && text) t->strm[0].f(t->strm[0].h, text);
}
static int32_t stakey(int32_t bk, double bl, double bu, double v) {   /* where v sits against its bounds */
  double lo, up;
  sdp_effkey(bk, bl, bu, &lo, &up);
  if (bk == BK_FX) return SK_FIX;
  if (FIN(lo) && v - lo <= 1e-7 * (1 + fabs(lo))) return SK_LOW;
  if (FIN(up) && up - v <= 1e-7 * (1 + fabs(up))) return SK_UPR;
  return SK_BAS;
}

/* The solver's result becomes solution itr (continuous) or itg (integer, no dual values). */
static int32_t store(task_t *t, const sdp_result *r) {
  int s = r->integer ? 2 : 0; int32_t rc; size_t off = 0;
  if (r->integer && !r->defined) return 0;
  if ((rc = sol_define(t, s))) return rc;
  sol_t *S = &t->sol[s];
  int32_t nv = t->num[VAR], nc = t->num[CON];
  S->prosta = r->prosta; S->solsta = r->solsta; S->pobj = r->pobj;
  memcpy(S->xx, r->xx, (size_t)nv * 8); memcpy(S->xc, r->xc, (size_t)nc * 8);
  if (!r->integer) {
    memcpy(S->y, r->y, (size_t)nc * 8); memcpy(S->slc, r->slc, (size_t)nc * 8); memcpy(S->suc, r->suc, (size_t)nc * 8);
    memcpy(S->slx, r->slx, (size_t)nv * 8); memcpy(S->sux, r->sux, (size_t)nv * 8); memcpy(S->snx, r->snx, (size_t)nv * 8);
  }
  for (int32_t j = 0; j < t->num[BAR]; j++) {
    size_t n = (size_t)LEN(t->bardim[j]);
    if (!(S->barx[j] = dupmem(r->barx + off, n * 8))) return SPACE();
    if (!r->integer && !(S->bars[j] = dupmem(r->bars + off, n * 8))) return SPACE();
    off += n;
  }
  if (r->solsta != SOLSTA_PRIM_INFEAS_CER && r->solsta != SOLSTA_DUAL_INFEAS_CER) {
    for (int32_t i = 0; i < nc; i++) S->skc[i] = stakey(t->bkc[i], t->blc[i], t->buc[i], S->xc[i]);
    for (int32_t j = 0; j < nv; j++) S->skx[j] = stakey(t->bkx[j], t->blx[j], t->bux[j], S->xx[j]);
  }
  return 0;
}
static void sol_info(task_t *t, int s);

int32_t MSK_XX_optimizetrm(void *task, int32_t *trmcode) {
  TASK;
  int32_t nv = t->num[VAR], nc = t->num[CON], nk = t->num[CONE], nb = t->num[BAR], rc = 0, trm = 0, nint = 0;
  int64_t nnz = 0, nmem = 0, nbx = 0;
  for (int s = 0; s < 3; s++) sol_undef(t, s);
  memset(t->dinf, 0, sizeof t->dinf); memset(t->iinf, 0, sizeof t->iinf); memset(t->liinf, 0, sizeof t->liinf);
  for (int32_t i = 0; i < nc; i++) nnz += t->rown[i];
  for (int32_t k = 0; k < nk; k++) nmem += t->cnum[k];
  for (int32_t j = 0; j < nb; j++) nbx += LEN(t->bardim[j]);
  for (int32_t j = 0; j < nv; j++) nint += t->vtype[j] == 1;
  /* the problem, copied: a callback may change the task while the solver runs */
  sdp_problem p; trip_t C = { 0 }, A = { 0 }; sdp_result r;
  memset(&p, 0, sizeof p); memset(&r, 0, sizeof r);
  int64_t *aptr = malloc((size_t)(nc + 1) * 8), *cptr = malloc((size_t)(nk + 1) * 8);
  int32_t *asub = malloc((size_t)nnz * 4 + 1), *csub = malloc((size_t)nmem * 4 + 1);
  double *aval = malloc((size_t)nnz * 8 + 1);
  p.numvar = nv; p.numcon = nc; p.numcone = nk; p.numbarvar = nb; p.maximize = t->sense == 1; p.cfix = t->cfix;
  p.c = dupmem(t->c, (size_t)nv * 8); p.vartype = dupmem(t->vtype, (size_t)nv * 4);
  p.bkx = dupmem(t->bkx, (size_t)nv * 4); p.blx = dupmem(t->blx, (size_t)nv * 8); p.bux = dupmem(t->bux, (size_t)nv * 8);
  p.bkc = dupmem(t->bkc, (size_t)nc * 4); p.blc = dupmem(t->blc, (size_t)nc * 8); p.buc = dupmem(t->buc, (size_t)nc * 8);
  p.conetype = dupmem(t->ctype, (size_t)nk * 4); p.bardim = dupmem(t->bardim, (size_t)nb * 4);
  double **out[10] = { &r.xx, &r.slx, &r.sux, &r.snx, &r.xc, &r.y, &r.slc, &r.suc, &r.barx, &r.bars };
  for (int k = 0; k < 10; k++) *out[k] = calloc((size_t)(k < 4 ? nv : k < 8 ? nc : nbx) + 1, 8);
  int bad = !aptr || !cptr || !asub || !csub || !aval || !p.c || !p.vartype || !p.bkx || !p.blx || !p.bux || !p.bkc
            || !p.blc || !p.buc || !p.conetype || !p.bardim;
  for (int k = 0; k < 10; k++) bad |= !*out[k];
  if (!bad) bad = expand(t, 0, &C) || expand(t, 1, &A);
  if (bad) rc = SPACE();
  else {
    aptr[0] = 0;
    for (int32_t i = 0; i < nc; i++) {
      if (t->rown[i]) { memcpy(asub + aptr[i], t->rsub[i], (size_t)t->rown[i] * 4); memcpy(aval + aptr[i], t->rval[i], (size_t)t->rown[i] * 8); }
      aptr[i + 1] = aptr[i] + t->rown[i];
    }
    cptr[0] = 0;
    for (int32_t k = 0; k < nk; k++) { if (t->cnum[k]) memcpy(csub + cptr[k], t->csub[k], (size_t)t->cnum[k] * 4); cptr[k + 1] = cptr[k] + t->cnum[k]; }
    p.aptr = aptr; p.asub = asub; p.aval = aval; p.coneptr = cptr; p.conesub = csub;
    p.nbarc = C.n; p.barc_j = C.j; p.barc_k = C.k; p.barc_l = C.l; p.barc_v = C.v;
    p.nbara = A.n; p.bara_i = A.i; p.bara_j = A.j; p.bara_k = A.k; p.bara_l = A.l; p.bara_v = A.v;
    int32_t *n = t->iinf;   /* opt_numcon, opt_numvar, rd_numbarvar, rd_numcon, rd_numcone, rd_numintvar, rd_numvar */
    n[49] = nc; n[50] = nv; n[52] = nb; n[53] = nc; n[54] = nk; n[55] = nint; n[57] = nv;
    if (nint) { n[37] = nc; n[38] = nint; n[39] = nv; }   /* mio_numcon, mio_numint, mio_numvar */
    t->liinf[11] = nnz;     /* rd_numanz */
    sdp_hooks h = { t, progress_hook, log_hook };
    rc = sdp_optimize(&p, &r, &h, &trm);
    if (rc) rc = fail(t, rc >= 1000 && rc <= 8003 ? rc : 3000, "The optimizer failed (code %d).", (int)rc);
    else {
      fill_info(t, &r);
      if (t->num[VAR] == nv && t->num[CON] == nc && t->num[CONE] == nk && t->num[BAR] == nb) rc = store(t, &r);
      for (int s = 0; s < 3; s++) if (t->sol[s].def) sol_info(t, s);
    }
  }
  free(aptr); free(cptr); free(asub); free(csub); free(aval); trip_free(&C); trip_free(&A);
  free((void *)p.c); free((void *)p.vartype); free((void *)p.bkx); free((void *)p.blx); free((void *)p.bux);
  free((void *)p.bkc); free((void *)p.blc); free((void *)p.buc); free((void *)p.conetype); free((void *)p.bardim);
  for (int k = 0; k < 10; k++) free(*out[k]);
  if (rc) return rc;
  SET(trmcode, trm);
  return 0;
}

static double bdual(int32_t bk, double bl, double bu, double sl, double su) {
  double lo, up;
  sdp_effkey(bk, bl, bu, &lo, &up);
  return (FIN(lo) ? lo * sl : 0) - (FIN(up) ? up * su : 0);
}
/* cfix (not for a certificate) + l'slc - u'suc + l'slx - u'sux over finite bounds, from the stored data and solution S. */
static double soldualobj(const task_t *t, const sol_t *S) {
  double o = S->solsta == SOLSTA_PRIM_INFEAS_CER ? 0 : t->cfix;
  for (int32_t i = 0; i < t->num[CON]; i++) o += bdual(t->bkc[i], t->blc[i], t->buc[i], S->slc[i], S->suc[i]);
  for (int32_t j = 0; j < t->num[VAR]; j++) o += bdual(t->bkx[j], t->blx[j], t->bux[j], S->slx[j], S->sux[j]);
  return o;
}
int32_t MSK_XX_solutionsummary(void *task, int32_t whichstream) {
  TASK; char buf[1024]; int n;
  if (whichstream < 0 || whichstream > 3) return fail(t, ERR_INVALID_STREAM, "Invalid stream %d.", (int)whichstream);
  xx_streamfunc f = t->strm[whichstream].f; void *h = t->strm[whichstream].h;
  if (!f) return 0;
  f(h, "Solution summary\n");
  for (int s = 0; s < 3; s++) {
    const sol_t *S = &t->sol[s];
    if (!S->def) continue;
    n = snprintf(buf, sizeof buf, "  %s solution\n    Problem status  : %s\n    Solution status : %s\n"
                 "    Primal.  obj: %.10e\n", sol_names[s],
                 S->prosta >= 0 && S->prosta < 12 ? prosta_names[S->prosta] : "?",
                 S->solsta >= 0 && S->solsta < 17 ? solsta_names[S->solsta] : "?", S->pobj);
    if (s != 2 && n > 0 && n < (int)sizeof buf) snprintf(buf + n, sizeof buf - n, "    Dual.    obj: %.10e\n", soldualobj(t, S));
    f(h, buf);
  }
  return 0;
}
int32_t MSK_XX_solutiondef(void *task, int32_t whichsol, int32_t *isdef) {
  TASK;
  if (whichsol < 0 || whichsol > 2) return fail(t, ERR_INVALID_WHICHSOL, "Invalid solution type %d.", (int)whichsol);
  SET(isdef, t->sol[whichsol].def);
  return 0;
}
#define CP(dst, src, n) do { if ((dst) && (n) > 0) memcpy(dst, src, (size_t)(n) * sizeof *(dst)); } while (0)
int32_t MSK_XX_getsolution(void *task, int32_t whichsol, int32_t *prosta, int32_t *solsta, int32_t *skc, int32_t *skx,
                           int32_t *skn, double *xc, double *xx, double *y, double *slc, double *suc, double *slx,
                           double *sux, double *snx) {
  TASK; SOL(0);
  int32_t nc = t->num[CON], nv = t->num[VAR];
  SET(prosta, S->prosta); SET(solsta, S->solsta);
  CP(skc, S->skc, nc); CP(skx, S->skx, nv); CP(skn, S->skn, t->num[CONE]);
  CP(xc, S->xc, nc); CP(xx, S->xx, nv); CP(y, S->y, nc); CP(slc, S->slc, nc); CP(suc, S->suc, nc);
  CP(slx, S->slx, nv); CP(sux, S->sux, nv); CP(snx, S->snx, nv);
  return 0;
}
int32_t MSK_XX_getsolsta(void *task, int32_t whichsol, int32_t *solsta) { TASK; SOL(0); SET(solsta, S->solsta); return 0; }
int32_t MSK_XX_getprosta(void *task, int32_t whichsol, int32_t *prosta) { TASK; SOL(0); SET(prosta, S->prosta); return 0; }
/* c'xx + <barC, barX> + cfix, from the stored data and solution S (a put solution has no stored value). */
static int32_t solprimalobj(task_t *t, const sol_t *S, double *obj) {
  trip_t C; double o = t->cfix;
  for (int32_t j = 0; j < t->num[VAR]; j++) o += t->c[j] * S->xx[j];
  int32_t rc = expand(t, 0, &C);
  for (int64_t e = 0; !rc && e < C.n; e++) {
    const double *X = S->barx[C.j[e]]; int32_t d = t->bardim[C.j[e]], r = C.k[e], c = C.l[e];
    if (X) o += (r == c ? 1 : 2) * C.v[e] * X[c * d + r - c * (c + 1) / 2];
  }
  trip_free(&C); *obj = o;
  return rc;
}
int32_t MSK_XX_getprimalobj(void *task, int32_t whichsol, double *primalobj) { TASK; SOL(0); double o; int32_t rc = solprimalobj(t, S, &o); if (!rc) SET(primalobj, o); return rc; }
int32_t MSK_XX_getdualobj(void *task, int32_t whichsol, double *dualobj) { TASK; SOL(0); SET(dualobj, soldualobj(t, S)); return 0; }
#define BARJ(name, fld) \
int32_t MSK_XX_get##name(void *task, int32_t whichsol, int32_t j, double *v) { \
  TASK; SOL(0); CHKIDX(j, t->num[BAR], "PSD variable"); size_t n = (size_t)LEN(t->bardim[j]); \
  if (v) { if (S->fld[j]) memcpy(v, S->fld[j], n * 8); else memset(v, 0, n * 8); } \
  return 0; } \
int32_t MSK_XX_put##name(void *task, int32_t whichsol, int32_t j, const double *v) { \
  TASK; CHKIDX(j, t->num[BAR], "PSD variable"); CHKPTR(v); SOL(1); size_t n = (size_t)LEN(t->bardim[j]); \
  if (!S->fld[j] && !(S->fld[j] = malloc(n * 8))) return SPACE(); \
  memcpy(S->fld[j], v, n * 8); return 0; }
BARJ(barxj, barx)
BARJ(barsj, bars)

/* ---------- 3.9 solution vectors and slices ---------- */
static int32_t solget(task_t *t, int32_t whichsol, size_t off, size_t es, int ax, int whole, int32_t first, int32_t last, void *v) {
  SOL(0);
  if (whole) { first = 0; last = t->num[ax]; } else CHKSLICE(first, last, t->num[ax]);
  if (v && last > first) memcpy(v, *(char **)((char *)S + off) + (size_t)first * es, (size_t)(last - first) * es);
  return 0;
}
static int32_t solput(task_t *t, int32_t whichsol, size_t off, size_t es, int ax, int whole, int32_t first, int32_t last, const void *v) {
  if (whole) { first = 0; last = t->num[ax]; } else CHKSLICE(first, last, t->num[ax]);
  if (last > first) CHKPTR(v);
  if (whichsol < 0 || whichsol > 2) return fail(t, ERR_INVALID_WHICHSOL, "Invalid solution type %d.", (int)whichsol);
  if (es == 4) for (int32_t k = 0; k < last - first; k++)
    if (((const int32_t *)v)[k] < 0 || ((const int32_t *)v)[k] > 6) return fail(t, ERR_INV_SK, "Invalid status key %d.", (int)((const int32_t *)v)[k]);
  SOL(1);
  if (last > first) memcpy(*(char **)((char *)S + off) + (size_t)first * es, v, (size_t)(last - first) * es);
  return 0;
}
#define SOLVEC(name, T, ax) \
int32_t MSK_XX_get##name(void *task, int32_t whichsol, T *v) { \
  TASK; return solget(t, whichsol, offsetof(sol_t, name), sizeof(T), ax, 1, 0, 0, v); } \
int32_t MSK_XX_get##name##slice(void *task, int32_t whichsol, int32_t first, int32_t last, T *v) { \
  TASK; return solget(t, whichsol, offsetof(sol_t, name), sizeof(T), ax, 0, first, last, v); } \
int32_t MSK_XX_put##name(void *task, int32_t whichsol, const T *v) { \
  TASK; return solput(t, whichsol, offsetof(sol_t, name), sizeof(T), ax, 1, 0, 0, v); } \
int32_t MSK_XX_put##name##slice(void *task, int32_t whichsol, int32_t first, int32_t last, const T *v) { \
  TASK; return solput(t, whichsol, offsetof(sol_t, name), sizeof(T), ax, 0, first, last, v); }
SOLVEC(skc, int32_t, CON)
SOLVEC(skx, int32_t, VAR)
SOLVEC(xc, double, CON)
SOLVEC(xx, double, VAR)
SOLVEC(y, double, CON)
SOLVEC(slc, double, CON)
SOLVEC(suc, double, CON)
SOLVEC(slx, double, VAR)
SOLVEC(sux, double, VAR)
SOLVEC(snx, double, VAR)

int32_t MSK_XX_getsolutionslice(void *task, int32_t whichsol, int32_t solitem, int32_t first, int32_t last, double *values) {
  static const size_t off[8] = { offsetof(sol_t, xc), offsetof(sol_t, xx), offsetof(sol_t, y), offsetof(sol_t, slc),
                                 offsetof(sol_t, suc), offsetof(sol_t, slx), offsetof(sol_t, sux), offsetof(sol_t, snx) };
  static const int ax[8] = { CON, VAR, CON, CON, CON, VAR, VAR, VAR };
  TASK;
  if (solitem < 0 || solitem > 7) return fail(t, ERR_SOLITEM, "Invalid solution item %d.", (int)solitem);
  return solget(t, whichsol, off[solitem], sizeof(double), ax[solitem], 0, first, last, values);
}
static double *redcosts(task_t *t, const sol_t *S) {   /* c - A'y, c = 0 for a certificate */
  double *r = S->solsta == SOLSTA_PRIM_INFEAS_CER ? calloc((size_t)t->num[VAR] + 1, 8) : dupmem(t->c, (size_t)t->num[VAR] * 8);
  for (int32_t i = 0; r && i < t->num[CON]; i++)
    for (int32_t q = 0; q < t->rown[i]; q++) r[t->rsub[i][q]] -= t->rval[i][q] * S->y[i];
  return r;
}
int32_t MSK_XX_getreducedcosts(void *task, int32_t whichsol, int32_t first, int32_t last, double *redcosts_) {
  TASK; SOL(0); CHKSLICE(first, last, t->num[VAR]);
  double *r = redcosts(t, S);
  if (!r) return SPACE();
  if (redcosts_) memcpy(redcosts_, r + first, (size_t)(last - first) * 8);
  free(r);
  return 0;
}

/* ---------- 3.10 quality measures ---------- */
extern void dsyev_(const char *jobz, const char *uplo, const int *n, double *a, const int *lda, double *w,
                   double *work, const int *lwork, int *info);
static double lmin(const double *P, int32_t d, double sg) {   /* smallest eigenvalue of sg * P (packed), NULL = 0 */
  if (!P || d <= 0) return 0;
  int n = d, lwork = 3 * d, info = 0;
  double *a = malloc((size_t)d * d * 8), *w = malloc((size_t)d * 8), *work = malloc((size_t)lwork * 8), m = 0;
  if (a && w && work) {
    for (int c = 0; c < d; c++) for (int r = c; r < d; r++) a[(size_t)c * d + r] = sg * P[PIDX(r, c, d)];
    dsyev_("N", "L", &n, a, &n, w, work, &lwork, &info);
    if (!info) m = w[0];
  }
  free(a); free(w); free(work);
  return m;
}
static double bviol(int32_t bk, double bl, double bu, double v) {
  double lo, up, r = 0;
  sdp_effkey(bk, bl, bu, &lo, &up);
  if (FIN(lo)) r = fmax(r, lo - v);
  if (FIN(up)) r = fmax(r, v - up);
  return r;
}
static double coneviol(int32_t ct, int32_t n, const int32_t *sub, const double *x, double sg) {   /* self-dual cones */
  double s = 0, h;
  for (int32_t q = ct == CT_QUAD ? 1 : 2; q < n; q++) s += x[sub[q]] * x[sub[q]];
  if (ct == CT_QUAD) return fmax(0, sqrt(s) - sg * x[sub[0]]);
  h = sg * (x[sub[0]] - x[sub[1]]) / sqrt(2.0);
  return fmax(0, sqrt(s + h * h) - sg * (x[sub[0]] + x[sub[1]]) / sqrt(2.0));
}
enum { PCON, PVAR, PBAR, PCONE, DCON, DVAR, DBAR, DCONE };
static const int viol_ax[8] = { CON, VAR, BAR, CONE, CON, VAR, BAR, CONE };
/* Violation of each item of the kind; duals are read as for minimization (maximization: negated). */
static int32_t viols(task_t *t, const sol_t *S, int kind, double *v) {
  double sg = t->sense == 1 ? -1 : 1, lo, up;
  int32_t n = t->num[viol_ax[kind]];
  if (kind >= DCON && S == &t->sol[2]) { memset(v, 0, (size_t)n * 8); return 0; }   /* itg: no dual */
  if (kind == PCON) {
    trip_t A; int32_t rc = expand(t, 1, &A);
    if (rc) { trip_free(&A); return rc; }
    for (int32_t i = 0; i < n; i++) {
      double a = 0;
      for (int32_t q = 0; q < t->rown[i]; q++) a += t->rval[i][q] * S->xx[t->rsub[i][q]];
      v[i] = a;
    }
    for (int64_t e = 0; e < A.n; e++) {
      const double *X = S->barx[A.j[e]];
      if (X) v[A.i[e]] += A.v[e] * (A.k[e] == A.l[e] ? 1 : 2) * X[PIDX(A.k[e], A.l[e], t->bardim[A.j[e]])];
    }
    trip_free(&A);
    for (int32_t i = 0; i < n; i++) v[i] = fmax(fabs(S->xc[i] - v[i]), bviol(t->bkc[i], t->blc[i], t->buc[i], S->xc[i]));
  }
  for (int32_t k = 0; kind == PVAR && k < n; k++) v[k] = bviol(t->bkx[k], t->blx[k], t->bux[k], S->xx[k]);
  for (int32_t k = 0; kind == PBAR && k < n; k++) v[k] = fmax(0, -lmin(S->barx[k], t->bardim[k], 1));
  for (int32_t k = 0; kind == DBAR && k < n; k++) v[k] = fmax(0, -lmin(S->bars[k], t->bardim[k], sg));
  for (int32_t k = 0; kind == PCONE && k < n; k++) v[k] = coneviol(t->ctype[k], t->cnum[k], t->csub[k], S->xx, 1);
  for (int32_t k = 0; kind == DCONE && k < n; k++) v[k] = coneviol(t->ctype[k], t->cnum[k], t->csub[k], S->snx, sg);
  if (kind == DCON || kind == DVAR) {
    double *r = NULL;
    if (kind == DVAR && !(r = redcosts(t, S))) return SPACE();
    for (int32_t k = 0; k < n; k++) {
      int32_t bk = kind == DCON ? t->bkc[k] : t->bkx[k];
      double sl = sg * (kind == DCON ? S->slc[k] : S->slx[k]), su = sg * (kind == DCON ? S->suc[k] : S->sux[k]);
      double res = kind == DCON ? sg * S->y[k] - (sl - su) : sg * (r[k] - S->snx[k]) - (sl - su);
      sdp_effkey(bk, kind == DCON ? t->blc[k] : t->blx[k], kind == DCON ? t->buc[k] : t->bux[k], &lo, &up);
      v[k] = fmax(fmax(fabs(res), fmax(-sl, 0)), fmax(-su, 0));
      if (!FIN(lo)) v[k] = fmax(v[k], fabs(sl));
      if (!FIN(up)) v[k] = fmax(v[k], fabs(su));
      if (kind == DVAR && !t->incone[k]) v[k] = fmax(v[k], fabs(S->snx[k]));
    }
    free(r);
  }
  return 0;
}
#define VIOL(name, kind) \
int32_t MSK_XX_get##name(void *task, int32_t whichsol, int32_t num, const int32_t *sub, double *viol) { \
  TASK; SOL(0); int32_t n = t->num[viol_ax[kind]], rc; \
  if (num < 0) return fail(t, ERR_INDEX, "Negative number of items."); \
  if (num > 0) CHKPTR(sub); \
  for (int32_t k = 0; k < num; k++) CHKIDX(sub[k], n, "Item"); \
  double *v = malloc((size_t)n * 8 + 1); \
  if (!v) return SPACE(); \
  if (!(rc = viols(t, S, kind, v))) for (int32_t k = 0; k < num && viol; k++) viol[k] = v[sub[k]]; \
  free(v); return rc; }
VIOL(pviolcon, PCON)
VIOL(pviolvar, PVAR)
VIOL(pviolbarvar, PBAR)
VIOL(pviolcones, PCONE)
VIOL(dviolcon, DCON)
VIOL(dviolvar, DVAR)
VIOL(dviolbarvar, DBAR)
VIOL(dviolcones, DCONE)

/* q: pobj, pviolcon, pviolvar, pviolbarvar, pviolcone, pviolitg, dobj, dviolcon, dviolvar, dviolbarvar, dviolcone */
static int32_t quality(task_t *t, const sol_t *S, double q[11]) {
  static const int at[8] = { 1, 2, 3, 4, 7, 8, 9, 10 };
  int32_t m = 1, rc = 0;
  for (int ax = 0; ax < 4; ax++) if (t->num[ax] > m) m = t->num[ax];
  double *v = malloc((size_t)m * 8);
  if (!v) return SPACE();
  memset(q, 0, 11 * sizeof *q);
  q[6] = soldualobj(t, S);
  if ((rc = solprimalobj(t, S, q))) { free(v); return rc; }
  for (int k = 0; k < 8 && !rc; k++) {
    rc = viols(t, S, k, v);
    for (int32_t i = 0; !rc && i < t->num[viol_ax[k]]; i++) q[at[k]] = fmax(q[at[k]], v[i]);
  }
  for (int32_t j = 0; j < t->num[VAR]; j++) if (t->vtype[j] == 1) q[5] = fmax(q[5], fabs(S->xx[j] - round(S->xx[j])));
  free(v);
  return rc;
}
int32_t MSK_XX_getsolutioninfo(void *task, int32_t whichsol, double *pobj, double *pviolcon, double *pviolvar,
                               double *pviolbarvar, double *pviolcone, double *pviolitg, double *dobj, double *dviolcon,
                               double *dviolvar, double *dviolbarvar, double *dviolcone) {
  TASK; SOL(0); double q[11]; int32_t rc = quality(t, S, q);
  if (rc) return rc;
  double *o[11] = { pobj, pviolcon, pviolvar, pviolbarvar, pviolcone, pviolitg, dobj, dviolcon, dviolvar, dviolbarvar, dviolcone };
  for (int k = 0; k < 11; k++) SET(o[k], q[k]);
  return 0;
}
static double maxabs(const double *v, int64_t n) { double m = 0; for (int64_t k = 0; v && k < n; k++) m = fmax(m, fabs(v[k])); return m; }
static double barmax(const task_t *t, double *const *b) {
  double m = 0; for (int32_t j = 0; j < t->num[BAR]; j++) m = fmax(m, maxabs(b[j], LEN(t->bardim[j]))); return m;
}
/* nr: xc, xx, barx, y, slc, suc, slx, sux, snx, bars */
static void norms(const task_t *t, const sol_t *S, double nr[10]) {
  int32_t nc = t->num[CON], nv = t->num[VAR];
  nr[0] = maxabs(S->xc, nc); nr[1] = maxabs(S->xx, nv); nr[2] = barmax(t, S->barx); nr[3] = maxabs(S->y, nc);
  nr[4] = maxabs(S->slc, nc); nr[5] = maxabs(S->suc, nc); nr[6] = maxabs(S->slx, nv); nr[7] = maxabs(S->sux, nv);
  nr[8] = maxabs(S->snx, nv); nr[9] = barmax(t, S->bars);
}
int32_t MSK_XX_getprimalsolutionnorms(void *task, int32_t whichsol, double *nrmxc, double *nrmxx, double *nrmbarx) {
  TASK; SOL(0); double nr[10]; norms(t, S, nr);
  SET(nrmxc, nr[0]); SET(nrmxx, nr[1]); SET(nrmbarx, nr[2]);
  return 0;
}
int32_t MSK_XX_getdualsolutionnorms(void *task, int32_t whichsol, double *nrmy, double *nrmslc, double *nrmsuc,
                                    double *nrmslx, double *nrmsux, double *nrmsnx, double *nrmbars) {
  TASK; SOL(0); double nr[10]; norms(t, S, nr);
  SET(nrmy, nr[3]); SET(nrmslc, nr[4]); SET(nrmsuc, nr[5]); SET(nrmslx, nr[6]); SET(nrmsux, nr[7]);
  SET(nrmsnx, nr[8]); SET(nrmbars, nr[9]);
  return 0;
}
/* Information items of solution itr (s 0) or itg (s 2) after a solve. */
static void sol_info(task_t *t, int s) {
  const sol_t *S = &t->sol[s]; double q[11], nr[10], *d = t->dinf;
  if (quality(t, S, q)) return;
  norms(t, S, nr);
  if (s == 0) {
    t->iinf[76] = S->prosta; t->iinf[77] = S->solsta;
    d[86] = q[0]; d[88] = q[1]; d[90] = q[2]; d[87] = q[3]; d[89] = q[4];
    d[71] = q[6]; d[73] = q[7]; d[75] = q[8]; d[72] = q[9]; d[74] = q[10];
    d[83] = nr[0]; d[84] = nr[1]; d[77] = nr[2]; d[85] = nr[3]; d[78] = nr[4]; d[81] = nr[5]; d[79] = nr[6];
    d[82] = nr[7]; d[80] = nr[8]; d[76] = nr[9];
  } else if (s == 2) {
    t->iinf[74] = S->prosta; t->iinf[75] = S->solsta;
    d[65] = q[0]; d[67] = q[1]; d[70] = q[2]; d[66] = q[3]; d[68] = q[4]; d[69] = q[5];
    d[63] = nr[0]; d[64] = nr[1]; d[62] = nr[2];
  }
}

/* ---------- 3.11 PSD structure queries ---------- */
int32_t MSK_XX_getnumbarcnz(void *task, int64_t *nz) { TASK; SET(nz, t->nbarc); return 0; }
int32_t MSK_XX_getnumbaranz(void *task, int64_t *nz) { TASK; SET(nz, t->nbara); return 0; }
static int32_t sparsity(task_t *t, int64_t n, int64_t maxnumnz, int64_t *numnz, int64_t *idx) {
  if (maxnumnz < n) return fail(t, ERR_TOO_SMALL_MAX_NUM_NZ, "maxnumnz %lld is less than %lld.", (long long)maxnumnz, (long long)n);
  SET(numnz, n);
  for (int64_t k = 0; idx && k < n; k++) idx[k] = k;   /* an index value is the term's position */
  return 0;
}
int32_t MSK_XX_getbarcsparsity(void *task, int64_t maxnumnz, int64_t *numnz, int64_t *idxj) { TASK; return sparsity(t, t->nbarc, maxnumnz, numnz, idxj); }
int32_t MSK_XX_getbarasparsity(void *task, int64_t maxnumnz, int64_t *numnz, int64_t *idxij) { TASK; return sparsity(t, t->nbara, maxnumnz, numnz, idxij); }
int32_t MSK_XX_getbarcidxinfo(void *task, int64_t idx, int64_t *num) { TASK; CHKIDX(idx, t->nbarc, "barC"); SET(num, t->barc[idx].n); return 0; }
int32_t MSK_XX_getbaraidxinfo(void *task, int64_t idx, int64_t *num) { TASK; CHKIDX(idx, t->nbara, "barA"); SET(num, t->bara[idx].n); return 0; }
int32_t MSK_XX_getbarcidxj(void *task, int64_t idx, int32_t *j) { TASK; CHKIDX(idx, t->nbarc, "barC"); SET(j, t->barc[idx].j); return 0; }
int32_t MSK_XX_getbaraidxij(void *task, int64_t idx, int32_t *i, int32_t *j) {
  TASK; CHKIDX(idx, t->nbara, "barA"); SET(i, t->bara[idx].i); SET(j, t->bara[idx].j); return 0;
}
static int32_t getterm(task_t *t, const term_t *e, int64_t maxnum, int64_t *num, int64_t *sub, double *weights) {
  if (maxnum < e->n) return fail(t, ERR_TOO_SMALL_MAX_NUM_NZ, "maxnum %lld is less than %lld.", (long long)maxnum, (long long)e->n);
  SET(num, e->n); CP(sub, e->sub, e->n); CP(weights, e->w, e->n);
  return 0;
}
int32_t MSK_XX_getbarcidx(void *task, int64_t idx, int64_t maxnum, int32_t *j, int64_t *num, int64_t *sub, double *weights) {
  TASK; CHKIDX(idx, t->nbarc, "barC"); SET(j, t->barc[idx].j); return getterm(t, &t->barc[idx], maxnum, num, sub, weights);
}
int32_t MSK_XX_getbaraidx(void *task, int64_t idx, int64_t maxnum, int32_t *i, int32_t *j, int64_t *num, int64_t *sub, double *weights) {
  TASK; CHKIDX(idx, t->nbara, "barA"); SET(i, t->bara[idx].i); SET(j, t->bara[idx].j);
  return getterm(t, &t->bara[idx], maxnum, num, sub, weights);
}
int32_t MSK_XX_getnumbarcblocktriplets(void *task, int64_t *num) { TASK; SET(num, t->cbt.n); return 0; }
int32_t MSK_XX_getnumbarablocktriplets(void *task, int64_t *num) { TASK; SET(num, t->abt.n); return 0; }
int32_t MSK_XX_getbarcblocktriplet(void *task, int64_t maxnum, int64_t *num, int32_t *subj, int32_t *subk, int32_t *subl, double *valjkl) {
  TASK; const trip_t *T = &t->cbt;
  if (maxnum < T->n) return fail(t, ERR_TOO_SMALL_MAX_NUM_NZ, "maxnum %lld is less than %lld.", (long long)maxnum, (long long)T->n);
  SET(num, T->n); CP(subj, T->j, T->n); CP(subk, T->k, T->n); CP(subl, T->l, T->n); CP(valjkl, T->v, T->n);
  return 0;
}
int32_t MSK_XX_getbarablocktriplet(void *task, int64_t maxnum, int64_t *num, int32_t *subi, int32_t *subj, int32_t *subk, int32_t *subl, double *valijkl) {
  TASK; const trip_t *T = &t->abt;
  if (maxnum < T->n) return fail(t, ERR_TOO_SMALL_MAX_NUM_NZ, "maxnum %lld is less than %lld.", (long long)maxnum, (long long)T->n);
  SET(num, T->n); CP(subi, T->i, T->n); CP(subj, T->j, T->n); CP(subk, T->k, T->n); CP(subl, T->l, T->n); CP(valijkl, T->v, T->n);
  return 0;
}

/* ---------- 3.12 files: a plain-text listing of the task (nothing reads it back) ---------- */
#define NM(s) ((s) && *(s) ? (s) : "-")
static void write_terms(FILE *f, const term_t *T, int64_t n, const char *what) {
  for (int64_t q = 0; q < n; q++) {
    if (T[q].i >= 0) fprintf(f, "%s %d %d :", what, (int)T[q].i, (int)T[q].j); else fprintf(f, "%s %d :", what, (int)T[q].j);
    for (int64_t s = 0; s < T[q].n; s++) fprintf(f, " %.17g*M%lld", T[q].w[s], (long long)T[q].sub[s]);
    fputc('\n', f);
  }
}
int32_t MSK_XX_writedata(void *task, const char *filename) {
  TASK;
  FILE *f = filename ? fopen(filename, "w") : NULL;
  if (!f) return fail(t, ERR_FILE_OPEN, "Cannot open file '%s'.", filename ? filename : "");
  fprintf(f, "# task %s (listing written by the mosekxx8_1 stand-in)\n", NM(t->taskname));
  fprintf(f, "objective %s %s\ncfix %.17g\n", t->sense == 1 ? "maximize" : "minimize", NM(t->objname), t->cfix);
  fprintf(f, "variables %d\n", (int)t->num[VAR]);
  for (int32_t j = 0; j < t->num[VAR]; j++)
    fprintf(f, "  %d %s %s %s %.17g %.17g c %.17g\n", (int)j, NM(t->vname[j]), t->vtype[j] ? "int" : "cont",
            bk_names[t->bkx[j]], t->blx[j], t->bux[j], t->c[j]);
  fprintf(f, "constraints %d\n", (int)t->num[CON]);
  for (int32_t i = 0; i < t->num[CON]; i++) {
    fprintf(f, "  %d %s %s %.17g %.17g :", (int)i, NM(t->cname[i]), bk_names[t->bkc[i]], t->blc[i], t->buc[i]);
    for (int32_t q = 0; q < t->rown[i]; q++) fprintf(f, " %.17g*x%d", t->rval[i][q], (int)t->rsub[i][q]);
    fputc('\n', f);
  }
  fprintf(f, "cones %d\n", (int)t->num[CONE]);
  for (int32_t k = 0; k < t->num[CONE]; k++) {
    fprintf(f, "  %d %s %s :", (int)k, NM(t->conename[k]), t->ctype[k] == CT_QUAD ? "quad" : "rquad");
    for (int32_t q = 0; q < t->cnum[k]; q++) fprintf(f, " x%d", (int)t->csub[k][q]);
    fputc('\n', f);
  }
  fprintf(f, "psdvariables %d\n", (int)t->num[BAR]);
  for (int32_t j = 0; j < t->num[BAR]; j++) fprintf(f, "  %d %s dim %d\n", (int)j, NM(t->barname[j]), (int)t->bardim[j]);
  fprintf(f, "symmatrices %lld\n", (long long)t->nmat);
  for (int64_t k = 0; k < t->nmat; k++) {
    fprintf(f, "  M%lld dim %d :", (long long)k, (int)t->mat[k].dim);
    for (int64_t e = 0; e < t->mat[k].nz; e++) fprintf(f, " (%d,%d,%.17g)", (int)t->mat[k].i[e], (int)t->mat[k].j[e], t->mat[k].v[e]);
    fputc('\n', f);
  }
  write_terms(f, t->barc, t->nbarc, "barc");
  write_terms(f, t->bara, t->nbara, "bara");
  for (int64_t q = 0; q < t->cbt.n; q++)
    fprintf(f, "barctriplet %d %d %d %.17g\n", (int)t->cbt.j[q], (int)t->cbt.k[q], (int)t->cbt.l[q], t->cbt.v[q]);
  for (int64_t q = 0; q < t->abt.n; q++)
    fprintf(f, "baratriplet %d %d %d %d %.17g\n", (int)t->abt.i[q], (int)t->abt.j[q], (int)t->abt.k[q], (int)t->abt.l[q], t->abt.v[q]);
  for (int s = 0; s < 3 && t->ipar[89]; s++) {   /* iparam.opf_write_solutions */
    const sol_t *S = &t->sol[s];
    if (!S->def) continue;
    fprintf(f, "solution %s %s %s pobj %.17g dobj %.17g\n", sol_names[s], prosta_names[S->prosta % 12], solsta_names[S->solsta % 17], S->pobj, soldualobj(t, S));
    for (int32_t j = 0; j < t->num[VAR]; j++) fprintf(f, "  x%d %.17g\n", (int)j, S->xx[j]);
  }
  int err = ferror(f);
  if (fclose(f) || err) return fail(t, ERR_FILE_WRITE, "Error writing file '%s'.", filename);
  return 0;
}
