/*
 * Turns camelCase text names into the integer codes of solver parameters, info items and option
 * values, with one private static lookup for each family of values. Each lookup tests the input
 * against a fixed list of literals in order, using C#'s ordinal, case-sensitive string equality,
 * and returns the code of the first match. Any other input, including null or an empty string,
 * falls through to -1, and no lookup throws. The methods share no state and can be called in any
 * order. Because they sit in the partial Parameters class, other parts of that class can reach
 * them. Most lookups return members of a type named like the method, but two return literal
 * numbers.
 */
using System;
using evnerel;
using evnerel.fusion.Utils;
namespace evnerel
{namespace fusion 
{
  public partial class Parameters {
  /// <summary>
  /// Maps four names to miocontsoltype members, returned without a cast. That means these members
  /// already convert implicitly to int, unlike the enum members cast with (int) in lookups further
  /// down. The camelCase text 'itgRel' maps to the member itg_rel, so text and member spelling
  /// differ.
  /// </summary>
  private static int String_to_miocontsoltype_value(System.String v) {
    if (( v == "none" )) {
      return miocontsoltype.none;
    }
    if (( v == "root" )) {
      return miocontsoltype.root;
    }
    if (( v == "itg" )) {
      return miocontsoltype.itg;
    }
    if (( v == "itgRel" )) {
      return miocontsoltype.itg_rel;
    }
    // Unmatched text, null included, gives -1 instead of an exception, so a caller that has to
    // reject unknown names must test for -1 itself.
    return -1;
  }
  /// <summary>
  /// Returns bare integer literals rather than members of a type, so nothing in this method ties
  /// the numbers to any definition and each one has to be kept correct by hand. The codes listed
  /// run from 0 to 83 and are not in numeric order, so the order of the tests says nothing about
  /// the codes. For example, 'intpntMu' fails the first four comparisons, matches the fifth and
  /// returns 64. Every code here is zero or more, so the -1 for unknown text cannot clash with a
  /// real code.
  /// </summary>
  private static int String_to_internal_dinf_value(System.String v) {
    // Each name here must be unique. If a name appeared twice, only its first test could ever
    // match and the later code would never be returned.
    if (( v == "sensitivityPrimalTime" )) {
      return 79;
    }
    if (( v == "sensitivityDualTime" )) {
      return 78;
    }
    if (( v == "intpntCompGap" )) {
      return 11;
    }
    if (( v == "intpntGfeas" )) {
      return 57;
    }
    if (( v == "intpntMu" )) {
      return 64;
    }
    if (( v == "intpntInitIterTime" )) {
      return 59;
    }
    if (( v == "intpntFactorTime" )) {
      return 55;
    }
    if (( v == "intpntInitSearchTime" )) {
      return 60;
    }
    if (( v == "intpntFormSearchTime" )) {
      return 56;
    }
    if (( v == "intpntUpdateTime" )) {
      return 68;
    }
    if (( v == "intpntFactorSetupTime" )) {
      return 52;
    }
    if (( v == "intpntFactorSchurTime" )) {
      return 46;
    }
    if (( v == "intpntFactorHatSchurTime" )) {
      return 31;
    }
    if (( v == "intpntFactorHatSchurPushTime" )) {
      return 30;
    }
    if (( v == "intpntFactorHatSchurPullTime" )) {
      return 28;
    }
    if (( v == "intpntFactorBarSchurTime" )) {
      return 15;
    }
    if (( v == "intpntFactorBarSchurDeTabTime" )) {
      return 12;
    }
    if (( v == "intpntFactorBarSchurSpTabTime" )) {
      return 14;
    }
    if (( v == "intpntFactorSparseLTime" )) {
      return 54;
    }
    if (( v == "intpntFactorDenseLTime" )) {
      return 20;
    }
    if (( v == "intpntFactorHataTime" )) {
      return 34;
    }
    if (( v == "intpntFactorHataSolveTime" )) {
      return 33;
    }
    if (( v == "intpntFactorHatvTime" )) {
      return 41;
    }
    if (( v == "intpntFactorHatathataTime" )) {
      return 36;
    }
    if (( v == "intpntFactorHatvthatvTime" )) {
      return 43;
    }
    if (( v == "intpntFactorDotlInitTime" )) {
      return 24;
    }
    if (( v == "intpntFactorDotlFactorTime" )) {
      return 23;
    }
    if (( v == "intpntFactorHatldInitTime" )) {
      return 39;
    }
    if (( v == "intpntFactorHatldFactorTime" )) {
      return 38;
    }
    if (( v == "intpntFactorDenseTime" )) {
      return 21;
    }
    // The Flops entries form a separate group of names from the Time entries, and neither group is
    // contiguous in its codes. For example, 'intpntIterNonCorrectorFlops' returns 61, while the
    // nearby 'intpntSolveTime' returns 67.
    if (( v == "intpntIterNonCorrectorFlops" )) {
      return 61;
    }
    if (( v == "intpntIterOneCorrectorFlops" )) {
      return 62;
    }
    if (( v == "intpntSolveTime" )) {
      return 67;
    }
    if (( v == "intpntIterRefTime" )) {
      return 63;
    }
    if (( v == "intpntSolveSparseLTime" )) {
      return 66;
    }
    if (( v == "intpntSolveDenseLTime" )) {
      return 65;
    }
    if (( v == "intpntFactorSetupFlops" )) {
      return 48;
    }
    if (( v == "intpntFactorSetupHatSchurFlops" )) {
      return 50;
    }
    if (( v == "intpntFactorSchurFlops" )) {
      return 45;
    }
    if (( v == "intpntFactorHatSchurFlops" )) {
      return 26;
    }
    if (( v == "intpntFactorHatSchurPushFlops" )) {
      return 29;
    }
    if (( v == "intpntFactorHatSchurPullFlops" )) {
      return 27;
    }
    if (( v == "intpntFactorBarSchurFlops" )) {
      return 13;
    }
    if (( v == "intpntFactorSparseLFlops" )) {
      return 53;
    }
    if (( v == "intpntFactorMlOrderSparseLFlops" )) {
      return 44;
    }
    if (( v == "intpntFactorGpOrderSparseLFlops" )) {
      return 25;
    }
    if (( v == "intpntFactorDenseLFlops" )) {
      return 19;
    }
    if (( v == "intpntFactorBvFlops" )) {
      return 16;
    }
    if (( v == "intpntFactorBvtbvFlops" )) {
      return 17;
    }
    if (( v == "intpntFactorHataFlops" )) {
      return 32;
    }
    if (( v == "intpntFactorHatvFlops" )) {
      return 40;
    }
    if (( v == "intpntFactorDenseFlops" )) {
      return 18;
    }
    if (( v == "intpntFactorHatathataFlops" )) {
      return 35;
    }
    if (( v == "intpntFactorHatvthatvFlops" )) {
      return 42;
    }
    if (( v == "intpntFactorDotlFactorFlops" )) {
      return 22;
    }
    if (( v == "intpntFactorHatldFactorFlops" )) {
      return 37;
    }
    if (( v == "presolveAcoltTime" )) {
      return 69;
    }
    if (( v == "presolveSetupTime" )) {
      return 74;
    }
    if (( v == "presolveCheckproTime" )) {
      return 70;
    }
    if (( v == "presolveDupconTime" )) {
      return 71;
    }
    if (( v == "presolveDupvarTime" )) {
      return 72;
    }
    if (( v == "presolveFinalTime" )) {
      return 73;
    }
    if (( v == "presolveSubDomvarTime" )) {
      return 75;
    }
    if (( v == "presolveSubRelaxTime" )) {
      return 76;
    }
    // This name ends in lowercase 'time', unlike most names here. Since matching is
    // case-sensitive, 'primalSimplexInfTime' would not match and would return -1.
    if (( v == "primalSimplexInftime" )) {
      return 77;
    }
    if (( v == "dualSimplexInftime" )) {
      return 10;
    }
    if (( v == "intpntGpOrderSavedFlops" )) {
      return 58;
    }
    if (( v == "intpntFactorSetupDetectDenseTime" )) {
      return 47;
    }
    if (( v == "intpntFactorSetupMlOrderTime" )) {
      return 51;
    }
    if (( v == "intpntFactorSetupGpOrderTime" )) {
      return 49;
    }
    // The bi-prefixed names take the lowest codes, 0 through 9; for example, 'biCrashLuTime' gives
    // 0 and 'biPrimalObj' gives 9.
    if (( v == "biCrashTime" )) {
      return 1;
    }
    if (( v == "biCrashLuTime" )) {
      return 0;
    }
    if (( v == "biFactorTime" )) {
      return 5;
    }
    if (( v == "biFactorWork" )) {
      return 6;
    }
    if (( v == "biPrimalDone" )) {
      return 7;
    }
    if (( v == "biDualDone" )) {
      return 2;
    }
    // The four sim-prefixed names return the highest codes in this lookup, 80 through 83, in
    // descending order as listed.
    if (( v == "simPrimalObj" )) {
      return 83;
    }
    if (( v == "simPrimalFeas" )) {
      return 82;
    }
    if (( v == "simDualObj" )) {
      return 81;
    }
    if (( v == "simDualFeas" )) {
      return 80;
    }
    if (( v == "biPrimalObj" )) {
      return 9;
    }
    if (( v == "biDualObj" )) {
      return 4;
    }
    if (( v == "biPrimalFeas" )) {
      return 8;
    }
    if (( v == "biDualFeas" )) {
      return 3;
    }
    // Reached for any name not listed above; -1 is below every code this method returns.
    return -1;
  }
  /// <summary>
  /// Accepts exactly 'off', 'on' and 'free'. The same texts appear in other lookups, but each
  /// method maps them into its own family, so the caller must pick the lookup that matches the
  /// parameter being set.
  /// </summary>
  private static int String_to_presolvemode_value(System.String v) {
    if (( v == "off" )) {
      return presolvemode.off;
    }
    if (( v == "on" )) {
      return presolvemode.on;
    }
    if (( v == "free" )) {
      return presolvemode.free;
    }
    return -1;
  }
  /// <summary>
  /// The camelCase names become underscore members, for example 'primalSimplex' to primal_simplex.
  /// Because the tests are exact equality, 'free' and 'freeSimplex' never match each other despite
  /// the shared prefix.
  /// </summary>
  private static int String_to_optimizertype_value(System.String v) {
    if (( v == "free" )) {
      return optimizertype.free;
    }
    if (( v == "intpnt" )) {
      return optimizertype.intpnt;
    }
    if (( v == "conic" )) {
      return optimizertype.conic;
    }
    if (( v == "primalSimplex" )) {
      return optimizertype.primal_simplex;
    }
    if (( v == "dualSimplex" )) {
      return optimizertype.dual_simplex;
    }
    if (( v == "freeSimplex" )) {
      return optimizertype.free_simplex;
    }
    if (( v == "mixedInt" )) {
      return optimizertype.mixed_int;
    }
    return -1;
  }
  /// <summary>
  /// stakey members are cast with (int), so here the member type needs an explicit conversion to
  /// produce the int result. The seven three-to-six-letter names must match exactly; 'Bas' would
  /// return -1.
  /// </summary>
  private static int String_to_stakey_value(System.String v) {
    if (( v == "unk" )) {
      return (int)stakey.unk;
    }
    if (( v == "bas" )) {
      return (int)stakey.bas;
    }
    if (( v == "supbas" )) {
      return (int)stakey.supbas;
    }
    if (( v == "low" )) {
      return (int)stakey.low;
    }
    if (( v == "upr" )) {
      return (int)stakey.upr;
    }
    if (( v == "fix" )) {
      return (int)stakey.fix;
    }
    if (( v == "inf" )) {
      return (int)stakey.inf;
    }
    return -1;
  }
  /// <summary>
  /// Each name is the member name with its underscores removed and the letter after each underscore
  /// capitalised. For example, 'anaProNumConLo' gives iinfitem.ana_pro_num_con_lo and
  /// 'stoNumARealloc' gives sto_num_a_realloc. A new item should follow the same spelling rule,
  /// since only the exact text matches.
  /// </summary>
  private static int String_to_iinfitem_value(System.String v) {
    if (( v == "anaProNumCon" )) {
      return (int)iinfitem.ana_pro_num_con;
    }
    if (( v == "anaProNumConLo" )) {
      return (int)iinfitem.ana_pro_num_con_lo;
    }
    if (( v == "anaProNumConUp" )) {
      return (int)iinfitem.ana_pro_num_con_up;
    }
    if (( v == "anaProNumConRa" )) {
      return (int)iinfitem.ana_pro_num_con_ra;
    }
    if (( v == "anaProNumConEq" )) {
      return (int)iinfitem.ana_pro_num_con_eq;
    }
    if (( v == "anaProNumConFr" )) {
      return (int)iinfitem.ana_pro_num_con_fr;
    }
    if (( v == "anaProNumVar" )) {
      return (int)iinfitem.ana_pro_num_var;
    }
    if (( v == "anaProNumVarLo" )) {
      return (int)iinfitem.ana_pro_num_var_lo;
    }
    if (( v == "anaProNumVarUp" )) {
      return (int)iinfitem.ana_pro_num_var_up;
    }
    if (( v == "anaProNumVarRa" )) {
      return (int)iinfitem.ana_pro_num_var_ra;
    }
    if (( v == "anaProNumVarEq" )) {
      return (int)iinfitem.ana_pro_num_var_eq;
    }
    if (( v == "anaProNumVarFr" )) {
      return (int)iinfitem.ana_pro_num_var_fr;
    }
    if (( v == "anaProNumVarCont" )) {
      return (int)iinfitem.ana_pro_num_var_cont;
    }
    if (( v == "anaProNumVarBin" )) {
      return (int)iinfitem.ana_pro_num_var_bin;
    }
    if (( v == "anaProNumVarInt" )) {
      return (int)iinfitem.ana_pro_num_var_int;
    }
    if (( v == "optimizeResponse" )) {
      return (int)iinfitem.optimize_response;
    }
    if (( v == "intpntIter" )) {
      return (int)iinfitem.intpnt_iter;
    }
    if (( v == "intpntFactorDimDense" )) {
      return (int)iinfitem.intpnt_factor_dim_dense;
    }
    if (( v == "intpntSolveDual" )) {
      return (int)iinfitem.intpnt_solve_dual;
    }
    // The mio-prefixed names cover both plain counts such as 'mioNumcon' and presolved counts such
    // as 'mioPresolvedNumcon'. These are separate exact strings, not a prefix match, so each needs
    // its own test.
    if (( v == "mioNodeDepth" )) {
      return (int)iinfitem.mio_node_depth;
    }
    if (( v == "mioNumcon" )) {
      return (int)iinfitem.mio_numcon;
    }
    if (( v == "mioNumvar" )) {
      return (int)iinfitem.mio_numvar;
    }
    if (( v == "mioNumint" )) {
      return (int)iinfitem.mio_numint;
    }
    if (( v == "mioPresolvedNumcont" )) {
      return (int)iinfitem.mio_presolved_numcont;
    }
    if (( v == "mioPresolvedNumbin" )) {
      return (int)iinfitem.mio_presolved_numbin;
    }
    if (( v == "mioPresolvedNumcon" )) {
      return (int)iinfitem.mio_presolved_numcon;
    }
    if (( v == "mioPresolvedNumvar" )) {
      return (int)iinfitem.mio_presolved_numvar;
    }
    if (( v == "mioPresolvedNumint" )) {
      return (int)iinfitem.mio_presolved_numint;
    }
    if (( v == "mioCliqueTableSize" )) {
      return (int)iinfitem.mio_clique_table_size;
    }
    if (( v == "mioConstructSolution" )) {
      return (int)iinfitem.mio_construct_solution;
    }
    if (( v == "mioConstructNumRoundings" )) {
      return (int)iinfitem.mio_construct_num_roundings;
    }
    if (( v == "mioNumIntSolutions" )) {
      return (int)iinfitem.mio_num_int_solutions;
    }
    if (( v == "mioObjBoundDefined" )) {
      return (int)iinfitem.mio_obj_bound_defined;
    }
    if (( v == "mioNumActiveNodes" )) {
      return (int)iinfitem.mio_num_active_nodes;
    }
    if (( v == "mioNumRelax" )) {
      return (int)iinfitem.mio_num_relax;
    }
    if (( v == "mioNumBranch" )) {
      return (int)iinfitem.mio_num_branch;
    }
    if (( v == "mioTotalNumCuts" )) {
      return (int)iinfitem.mio_total_num_cuts;
    }
    if (( v == "mioNumCmirCuts" )) {
      return (int)iinfitem.mio_num_cmir_cuts;
    }
    if (( v == "mioNumCliqueCuts" )) {
      return (int)iinfitem.mio_num_clique_cuts;
    }
    if (( v == "mioNumImpliedBoundCuts" )) {
      return (int)iinfitem.mio_num_implied_bound_cuts;
    }
    if (( v == "mioNumKnapsackCoverCuts" )) {
      return (int)iinfitem.mio_num_knapsack_cover_cuts;
    }
    if (( v == "mioNumGomoryCuts" )) {
      return (int)iinfitem.mio_num_gomory_cuts;
    }
    if (( v == "mioNumRepeatedPresolve" )) {
      return (int)iinfitem.mio_num_repeated_presolve;
    }
    if (( v == "mioInitialSolution" )) {
      return (int)iinfitem.mio_initial_solution;
    }
    if (( v == "mioUserObjCut" )) {
      return (int)iinfitem.mio_user_obj_cut;
    }
    if (( v == "mioRelgapSatisfied" )) {
      return (int)iinfitem.mio_relgap_satisfied;
    }
    if (( v == "mioAbsgapSatisfied" )) {
      return (int)iinfitem.mio_absgap_satisfied;
    }
    if (( v == "mioNearRelgapSatisfied" )) {
      return (int)iinfitem.mio_near_relgap_satisfied;
    }
    if (( v == "mioNearAbsgapSatisfied" )) {
      return (int)iinfitem.mio_near_absgap_satisfied;
    }
    if (( v == "rdProtype" )) {
      return (int)iinfitem.rd_protype;
    }
    if (( v == "rdNumcon" )) {
      return (int)iinfitem.rd_numcon;
    }
    if (( v == "rdNumvar" )) {
      return (int)iinfitem.rd_numvar;
    }
    if (( v == "rdNumbarvar" )) {
      return (int)iinfitem.rd_numbarvar;
    }
    if (( v == "rdNumintvar" )) {
      return (int)iinfitem.rd_numintvar;
    }
    if (( v == "rdNumq" )) {
      return (int)iinfitem.rd_numq;
    }
    // The sim-prefixed names are not grouped here: 'intpntNumThreads' sits between them. Test
    // order only changes how many comparisons run before a match, not which member is returned, as
    // long as every name stays distinct.
    if (( v == "simDualDegIter" )) {
      return (int)iinfitem.sim_dual_deg_iter;
    }
    if (( v == "simDualInfIter" )) {
      return (int)iinfitem.sim_dual_inf_iter;
    }
    if (( v == "simDualHotstartLu" )) {
      return (int)iinfitem.sim_dual_hotstart_lu;
    }
    if (( v == "simPrimalIter" )) {
      return (int)iinfitem.sim_primal_iter;
    }
    if (( v == "simDualIter" )) {
      return (int)iinfitem.sim_dual_iter;
    }
    if (( v == "intpntNumThreads" )) {
      return (int)iinfitem.intpnt_num_threads;
    }
    if (( v == "simPrimalInfIter" )) {
      return (int)iinfitem.sim_primal_inf_iter;
    }
    if (( v == "simPrimalDegIter" )) {
      return (int)iinfitem.sim_primal_deg_iter;
    }
    if (( v == "simPrimalHotstart" )) {
      return (int)iinfitem.sim_primal_hotstart;
    }
    if (( v == "simPrimalHotstartLu" )) {
      return (int)iinfitem.sim_primal_hotstart_lu;
    }
    if (( v == "simDualHotstart" )) {
      return (int)iinfitem.sim_dual_hotstart;
    }
    // The sol-prefixed names pair a solution kind (Itr, Bas, Itg) with Prosta or Solsta, giving
    // six separate items.
    if (( v == "solItrProsta" )) {
      return (int)iinfitem.sol_itr_prosta;
    }
    if (( v == "solItrSolsta" )) {
      return (int)iinfitem.sol_itr_solsta;
    }
    if (( v == "solBasProsta" )) {
      return (int)iinfitem.sol_bas_prosta;
    }
    if (( v == "solBasSolsta" )) {
      return (int)iinfitem.sol_bas_solsta;
    }
    if (( v == "solItgProsta" )) {
      return (int)iinfitem.sol_itg_prosta;
    }
    if (( v == "solItgSolsta" )) {
      return (int)iinfitem.sol_itg_solsta;
    }
    if (( v == "simNumcon" )) {
      return (int)iinfitem.sim_numcon;
    }
    if (( v == "simNumvar" )) {
      return (int)iinfitem.sim_numvar;
    }
    if (( v == "optNumcon" )) {
      return (int)iinfitem.opt_numcon;
    }
    if (( v == "optNumvar" )) {
      return (int)iinfitem.opt_numvar;
    }
    if (( v == "stoNumARealloc" )) {
      return (int)iinfitem.sto_num_a_realloc;
    }
    if (( v == "rdNumcone" )) {
      return (int)iinfitem.rd_numcone;
    }
    if (( v == "simSolveDual" )) {
      return (int)iinfitem.sim_solve_dual;
    }
    // Unknown item names fall through to -1.
    return -1;
  }
  /// <summary>
  /// Unlike presolvemode, this family also accepts 'aggressive'. The texts 'on', 'off' and 'free'
  /// resolve to simreform members here, so the same text yields different codes in different
  /// lookups.
  /// </summary>
  private static int String_to_simreform_value(System.String v) {
    if (( v == "on" )) {
      return (int)simreform.on;
    }
    if (( v == "off" )) {
      return (int)simreform.off;
    }
    if (( v == "free" )) {
      return (int)simreform.free;
    }
    if (( v == "aggressive" )) {
      return (int)simreform.aggressive;
    }
    return -1;
  }
  /// <summary>
  /// Returns literal sizes rather than type members: 'maxStrLen' yields 1024 and
  /// 'licenseBufferLength' yields 21. Only these two names are known, and any other name returns
  /// -1.
  /// </summary>
  private static int String_to_value_value(System.String v) {
    if (( v == "maxStrLen" )) {
      return 1024;
    }
    if (( v == "licenseBufferLength" )) {
      return 21;
    }
    return -1;
  }
  /// <summary>
  /// Only 'pow2' and 'free' are accepted, and the members are returned as int without a cast.
  /// </summary>
  private static int String_to_scalingmethod_value(System.String v) {
    if (( v == "pow2" )) {
      return scalingmethod.pow2;
    }
    if (( v == "free" )) {
      return scalingmethod.free;
    }
    return -1;
  }
  /// <summary>
  /// 'itg' is also accepted by the miocontsoltype lookup above, but here it resolves to
  /// soltype.itg. The returned code depends on the lookup chosen, not just on the text.
  /// </summary>
  private static int String_to_soltype_value(System.String v) {
    if (( v == "bas" )) {
      return (int)soltype.bas;
    }
    if (( v == "itr" )) {
      return (int)soltype.itr;
    }
    if (( v == "itg" )) {
      return (int)soltype.itg;
    }
    return -1;
  }
  /// <summary>
  /// The camelCase 'satisfyBounds' maps to satisfy_bounds, and the three single-word names map to
  /// members of the same spelling.
  /// </summary>
  private static int String_to_startpointtype_value(System.String v) {
    if (( v == "free" )) {
      return startpointtype.free;
    }
    if (( v == "guess" )) {
      return startpointtype.guess;
    }
    if (( v == "constant" )) {
      return startpointtype.constant;
    }
    if (( v == "satisfyBounds" )) {
      return startpointtype.satisfy_bounds;
    }
    return -1;
  }
  /// <summary>
  /// Two three-letter names are accepted, cast from the language enum. Any other spelling,
  /// including a different case, gives -1.
  /// </summary>
  private static int String_to_language_value(System.String v) {
    if (( v == "eng" )) {
      return (int)language.eng;
    }
    if (( v == "dan" )) {
      return (int)language.dan;
    }
    return -1;
  }
  /// <summary>
  /// The three levels are returned without a cast, so these members already convert to int.
  /// </summary>
  private static int String_to_checkconvexitytype_value(System.String v) {
    if (( v == "none" )) {
      return checkconvexitytype.none;
    }
    if (( v == "simple" )) {
      return checkconvexitytype.simple;
    }
    if (( v == "full" )) {
      return checkconvexitytype.full;
    }
    return -1;
  }
  /// <summary>
  /// The 'type' prefix is part of the text, so 'cont' or 'int' alone returns -1. Only 'typeCont'
  /// and 'typeInt' match.
  /// </summary>
  private static int String_to_variabletype_value(System.String v) {
    if (( v == "typeCont" )) {
      return (int)variabletype.type_cont;
    }
    if (( v == "typeInt" )) {
      return (int)variabletype.type_int;
    }
    return -1;
  }
  /// <summary>
  /// Four format names are accepted, and the members are returned without a cast. 'free' here is an
  /// mpsformat member, distinct from the 'free' accepted by other lookups.
  /// </summary>
  private static int String_to_mpsformat_value(System.String v) {
    if (( v == "strict" )) {
      return mpsformat.strict;
    }
    if (( v == "relaxed" )) {
      return mpsformat.relaxed;
    }
    if (( v == "free" )) {
      return mpsformat.free;
    }
    if (( v == "cplex" )) {
      return mpsformat.cplex;
    }
    return -1;
  }
  /// <summary>
  /// 'mps' and 'lp' also appear in the dataformat lookup below but resolve to nametype members
  /// here.
  /// </summary>
  private static int String_to_nametype_value(System.String v) {
    if (( v == "gen" )) {
      return (int)nametype.gen;
    }
    if (( v == "mps" )) {
      return (int)nametype.mps;
    }
    if (( v == "lp" )) {
      return (int)nametype.lp;
    }
    return -1;
  }
  /// <summary>
  /// 'none', 'free' and 'gzip' are the only names accepted, and any other compression name returns
  /// -1.
  /// </summary>
  private static int String_to_compresstype_value(System.String v) {
    if (( v == "none" )) {
      return compresstype.none;
    }
    if (( v == "free" )) {
      return compresstype.free;
    }
    if (( v == "gzip" )) {
      return compresstype.gzip;
    }
    return -1;
  }
  /// <summary>
  /// Same three texts as several other on/off/free lookups, but cast from the simdupvec enum, so
  /// the codes can differ from theirs.
  /// </summary>
  private static int String_to_simdupvec_value(System.String v) {
    if (( v == "on" )) {
      return (int)simdupvec.on;
    }
    if (( v == "off" )) {
      return (int)simdupvec.off;
    }
    if (( v == "free" )) {
      return (int)simdupvec.free;
    }
    return -1;
  }
  /// <summary>
  /// The largest parameter lookup. Each name is the member name in camelCase, for example
  /// 'intpntTolRelGap' to intpnt_tol_rel_gap. The Nl, Co and Qo variants of the intpnt tolerances
  /// are separate strings with separate members, and since matching is exact, 'intpntTolPfeas'
  /// never selects 'intpntCoTolPfeas'.
  /// </summary>
  private static int String_to_dparam_value(System.String v) {
    if (( v == "dataTolCjLarge" )) {
      return (int)dparam.data_tol_cj_large;
    }
    if (( v == "dataTolCHuge" )) {
      return (int)dparam.data_tol_c_huge;
    }
    if (( v == "dataTolAij" )) {
      return (int)dparam.data_tol_aij;
    }
    if (( v == "dataTolAijLarge" )) {
      return (int)dparam.data_tol_aij_large;
    }
    if (( v == "dataTolAijHuge" )) {
      return (int)dparam.data_tol_aij_huge;
    }
    if (( v == "dataSymMatTol" )) {
      return (int)dparam.data_sym_mat_tol;
    }
    if (( v == "dataSymMatTolLarge" )) {
      return (int)dparam.data_sym_mat_tol_large;
    }
    if (( v == "dataSymMatTolHuge" )) {
      return (int)dparam.data_sym_mat_tol_huge;
    }
    if (( v == "dataTolBoundInf" )) {
      return (int)dparam.data_tol_bound_inf;
    }
    if (( v == "dataTolBoundWrn" )) {
      return (int)dparam.data_tol_bound_wrn;
    }
    if (( v == "dataTolQij" )) {
      return (int)dparam.data_tol_qij;
    }
    if (( v == "dataTolX" )) {
      return (int)dparam.data_tol_x;
    }
    // Here the name is the member name in camelCase; 'semidefiniteTolApprox' maps to
    // semidefinite_tol_approx.
    if (( v == "semidefiniteTolApprox" )) {
      return (int)dparam.semidefinite_tol_approx;
    }
    if (( v == "optimizerMaxTime" )) {
      return (int)dparam.optimizer_max_time;
    }
    if (( v == "lowerObjCut" )) {
      return (int)dparam.lower_obj_cut;
    }
    if (( v == "upperObjCut" )) {
      return (int)dparam.upper_obj_cut;
    }
    if (( v == "upperObjCutFiniteTrh" )) {
      return (int)dparam.upper_obj_cut_finite_trh;
    }
    if (( v == "lowerObjCutFiniteTrh" )) {
      return (int)dparam.lower_obj_cut_finite_trh;
    }
    if (( v == "intpntTolRelGap" )) {
      return (int)dparam.intpnt_tol_rel_gap;
    }
    if (( v == "intpntNlTolRelGap" )) {
      return (int)dparam.intpnt_nl_tol_rel_gap;
    }
    if (( v == "intpntTolStepSize" )) {
      return (int)dparam.intpnt_tol_step_size;
    }
    if (( v == "simLuTolRelPiv" )) {
      return (int)dparam.sim_lu_tol_rel_piv;
    }
    if (( v == "intpntTolRelStep" )) {
      return (int)dparam.intpnt_tol_rel_step;
    }
    if (( v == "intpntNlTolRelStep" )) {
      return (int)dparam.intpnt_nl_tol_rel_step;
    }
    if (( v == "intpntNlMeritBal" )) {
      return (int)dparam.intpnt_nl_merit_bal;
    }
    if (( v == "intpntTolPath" )) {
      return (int)dparam.intpnt_tol_path;
    }
    if (( v == "intpntTolPfeas" )) {
      return (int)dparam.intpnt_tol_pfeas;
    }
    if (( v == "intpntTolDfeas" )) {
      return (int)dparam.intpnt_tol_dfeas;
    }
    if (( v == "intpntTolMuRed" )) {
      return (int)dparam.intpnt_tol_mu_red;
    }
    if (( v == "intpntNlTolPfeas" )) {
      return (int)dparam.intpnt_nl_tol_pfeas;
    }
    if (( v == "intpntNlTolDfeas" )) {
      return (int)dparam.intpnt_nl_tol_dfeas;
    }
    if (( v == "intpntNlTolMuRed" )) {
      return (int)dparam.intpnt_nl_tol_mu_red;
    }
    if (( v == "intpntNlTolNearRel" )) {
      return (int)dparam.intpnt_nl_tol_near_rel;
    }
    if (( v == "intpntTolInfeas" )) {
      return (int)dparam.intpnt_tol_infeas;
    }
    if (( v == "intpntCoTolRelGap" )) {
      return (int)dparam.intpnt_co_tol_rel_gap;
    }
    if (( v == "intpntCoTolPfeas" )) {
      return (int)dparam.intpnt_co_tol_pfeas;
    }
    if (( v == "intpntCoTolDfeas" )) {
      return (int)dparam.intpnt_co_tol_dfeas;
    }
    if (( v == "intpntCoTolMuRed" )) {
      return (int)dparam.intpnt_co_tol_mu_red;
    }
    if (( v == "intpntCoTolNearRel" )) {
      return (int)dparam.intpnt_co_tol_near_rel;
    }
    if (( v == "intpntCoTolInfeas" )) {
      return (int)dparam.intpnt_co_tol_infeas;
    }
    if (( v == "intpntQoTolRelGap" )) {
      return (int)dparam.intpnt_qo_tol_rel_gap;
    }
    if (( v == "intpntQoTolPfeas" )) {
      return (int)dparam.intpnt_qo_tol_pfeas;
    }
    if (( v == "intpntQoTolDfeas" )) {
      return (int)dparam.intpnt_qo_tol_dfeas;
    }
    if (( v == "intpntQoTolMuRed" )) {
      return (int)dparam.intpnt_qo_tol_mu_red;
    }
    if (( v == "intpntQoTolNearRel" )) {
      return (int)dparam.intpnt_qo_tol_near_rel;
    }
    if (( v == "intpntQoTolInfeas" )) {
      return (int)dparam.intpnt_qo_tol_infeas;
    }
    if (( v == "intpntTolPsafe" )) {
      return (int)dparam.intpnt_tol_psafe;
    }
    if (( v == "intpntTolDsafe" )) {
      return (int)dparam.intpnt_tol_dsafe;
    }
    // Time limits and gap tolerances for the mio prefix follow. 'mioTolAbsGap' and
    // 'mioNearTolAbsGap' are distinct exact names with distinct members.
    if (( v == "mioMaxTime" )) {
      return (int)dparam.mio_max_time;
    }
    if (( v == "mioDisableTermTime" )) {
      return (int)dparam.mio_disable_term_time;
    }
    if (( v == "mioRelGapConst" )) {
      return (int)dparam.mio_rel_gap_const;
    }
    if (( v == "mioTolRelGap" )) {
      return (int)dparam.mio_tol_rel_gap;
    }
    if (( v == "mioNearTolRelGap" )) {
      return (int)dparam.mio_near_tol_rel_gap;
    }
    if (( v == "mioTolAbsGap" )) {
      return (int)dparam.mio_tol_abs_gap;
    }
    if (( v == "mioNearTolAbsGap" )) {
      return (int)dparam.mio_near_tol_abs_gap;
    }
    if (( v == "mioTolAbsRelaxInt" )) {
      return (int)dparam.mio_tol_abs_relax_int;
    }
    if (( v == "basisTolX" )) {
      return (int)dparam.basis_tol_x;
    }
    if (( v == "basisTolS" )) {
      return (int)dparam.basis_tol_s;
    }
    if (( v == "basisRelTolS" )) {
      return (int)dparam.basis_rel_tol_s;
    }
    if (( v == "presolveTolX" )) {
      return (int)dparam.presolve_tol_x;
    }
    if (( v == "presolveTolS" )) {
      return (int)dparam.presolve_tol_s;
    }
    if (( v == "presolveTolAij" )) {
      return (int)dparam.presolve_tol_aij;
    }
    if (( v == "presolveTolAbsLindep" )) {
      return (int)dparam.presolve_tol_abs_lindep;
    }
    if (( v == "presolveTolRelLindep" )) {
      return (int)dparam.presolve_tol_rel_lindep;
    }
    if (( v == "simplexAbsTolPiv" )) {
      return (int)dparam.simplex_abs_tol_piv;
    }
    if (( v == "mioTolFeas" )) {
      return (int)dparam.mio_tol_feas;
    }
    if (( v == "anaSolInfeasTol" )) {
      return (int)dparam.ana_sol_infeas_tol;
    }
    if (( v == "checkConvexityRelTol" )) {
      return (int)dparam.check_convexity_rel_tol;
    }
    if (( v == "qcqoReformulateRelDropTol" )) {
      return (int)dparam.qcqo_reformulate_rel_drop_tol;
    }
    if (( v == "mioTolRelDualBoundImprovement" )) {
      return (int)dparam.mio_tol_rel_dual_bound_improvement;
    }
    // Unknown parameter names return -1.
    return -1;
  }
  /// <summary>
  /// The 'Type' suffix is part of each name. For example, 'lintType' maps to lint_type, and 'lint'
  /// alone returns -1.
  /// </summary>
  private static int String_to_inftype_value(System.String v) {
    if (( v == "douType" )) {
      return (int)inftype.dou_type;
    }
    if (( v == "intType" )) {
      return (int)inftype.int_type;
    }
    if (( v == "lintType" )) {
      return (int)inftype.lint_type;
    }
    return -1;
  }
  /// <summary>
  /// Six short problem kinds map to problemtype members cast to int. 'conic' is also accepted by
  /// the optimizertype lookup, where it means a different member.
  /// </summary>
  private static int String_to_problemtype_value(System.String v) {
    if (( v == "lo" )) {
      return (int)problemtype.lo;
    }
    if (( v == "qo" )) {
      return (int)problemtype.qo;
    }
    if (( v == "qcqo" )) {
      return (int)problemtype.qcqo;
    }
    if (( v == "geco" )) {
      return (int)problemtype.geco;
    }
    if (( v == "conic" )) {
      return (int)problemtype.conic;
    }
    if (( v == "mixed" )) {
      return (int)problemtype.mixed;
    }
    return -1;
  }
  /// <summary>
  /// 'tryGraphpar' and 'forceGraphpar' map to try_graphpar and force_graphpar. The other four are
  /// single-word names spelled like their members.
  /// </summary>
  private static int String_to_orderingtype_value(System.String v) {
    if (( v == "free" )) {
      return orderingtype.free;
    }
    if (( v == "appminloc" )) {
      return orderingtype.appminloc;
    }
    if (( v == "experimental" )) {
      return orderingtype.experimental;
    }
    if (( v == "tryGraphpar" )) {
      return orderingtype.try_graphpar;
    }
    if (( v == "forceGraphpar" )) {
      return orderingtype.force_graphpar;
    }
    if (( v == "none" )) {
      return orderingtype.none;
    }
    return -1;
  }
  /// <summary>
  /// Nine names are accepted. Compound names are camelCase, so 'freeMps' maps to free_mps and
  /// 'jsonTask' to json_task. Plain 'mps' and 'task' are separate exact matches returning different
  /// members.
  /// </summary>
  private static int String_to_dataformat_value(System.String v) {
    if (( v == "extension" )) {
      return dataformat.extension;
    }
    if (( v == "mps" )) {
      return dataformat.mps;
    }
    if (( v == "lp" )) {
      return dataformat.lp;
    }
    if (( v == "op" )) {
      return dataformat.op;
    }
    if (( v == "xml" )) {
      return dataformat.xml;
    }
    if (( v == "freeMps" )) {
      return dataformat.free_mps;
    }
    if (( v == "task" )) {
      return dataformat.task;
    }
    if (( v == "cb" )) {
      return dataformat.cb;
    }
    if (( v == "jsonTask" )) {
      return dataformat.json_task;
    }
    return -1;
  }
  /// <summary>
  /// Five degeneration levels are accepted, cast from the simdegen enum. Only 'none' and 'free'
  /// overlap with texts used by other lookups.
  /// </summary>
  private static int String_to_simdegen_value(System.String v) {
    if (( v == "none" )) {
      return (int)simdegen.none;
    }
    if (( v == "free" )) {
      return (int)simdegen.free;
    }
    if (( v == "aggressive" )) {
      return (int)simdegen.aggressive;
    }
    if (( v == "moderate" )) {
      return (int)simdegen.moderate;
    }
    if (( v == "minimum" )) {
      return (int)simdegen.minimum;
    }
    return -1;
  }
  /// <summary>
  /// Only lowercase 'on' and 'off' match; 'On', 'true' or '1' all return -1. The members are
  /// returned as int without a cast.
  /// </summary>
  private static int String_to_onoffkey_value(System.String v) {
    if (( v == "on" )) {
      return onoffkey.on;
    }
    if (( v == "off" )) {
      return onoffkey.off;
    }
    return -1;
  }
  /// <summary>
  /// Only 'no' and 'yes' are accepted. Their transpose members are cast to int, and other forms
  /// such as 'true' return -1.
  /// </summary>
  private static int String_to_transpose_value(System.String v) {
    if (( v == "no" )) {
      return (int)transpose.no;
    }
    if (( v == "yes" )) {
      return (int)transpose.yes;
    }
    return -1;
  }
  /// <summary>
  /// Six node-selection names are accepted, returned without a cast. As in every lookup here, text
  /// outside the list, including null, gives -1.
  /// </summary>
  private static int String_to_mionodeseltype_value(System.String v) {
    if (( v == "free" )) {
      return mionodeseltype.free;
    }
    if (( v == "first" )) {
      return mionodeseltype.first;
    }
    if (( v == "best" )) {
      return mionodeseltype.best;
    }
    if (( v == "worst" )) {
      return mionodeseltype.worst;
    }
    if (( v == "hybrid" )) {
      return mionodeseltype.hybrid;
    }
    if (( v == "pseudo" )) {
      return mionodeseltype.pseudo;
    }
    return -1;
  }
  }
  }
  }
