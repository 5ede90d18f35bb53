using System;
using evnerel;
using evnerel.fusion.Utils;
namespace evnerel
{namespace fusion 
{
  public partial class Parameters {
  private static int String_to_miocontsoltype_value(System.String v) {
    if (( v == "none" )) {
      return 0;
    }
    if (( v == "root" )) {
      return 1;
    }
    if (( v == "itg" )) {
      return 2;
    }
    if (( v == "itgRel" )) {
      return 3;
    }
    return -1;
  }
  private static int String_to_internal_dinf_value(System.String v) {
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
    return -1;
  }
  private static int String_to_presolvemode_value(System.String v) {
    if (( v == "off" )) {
      return 0;
    }
    if (( v == "on" )) {
      return 1;
    }
    if (( v == "free" )) {
      return 2;
    }
    return -1;
  }
  private static int String_to_optimizertype_value(System.String v) {
    if (( v == "free" )) {
      return 2;
    }
    if (( v == "intpnt" )) {
      return 4;
    }
    if (( v == "conic" )) {
      return 0;
    }
    if (( v == "primalSimplex" )) {
      return 6;
    }
    if (( v == "dualSimplex" )) {
      return 1;
    }
    if (( v == "freeSimplex" )) {
      return 3;
    }
    if (( v == "mixedInt" )) {
      return 5;
    }
    return -1;
  }
  private static int String_to_stakey_value(System.String v) {
    if (( v == "unk" )) {
      return 0;
    }
    if (( v == "bas" )) {
      return 1;
    }
    if (( v == "supbas" )) {
      return 2;
    }
    if (( v == "low" )) {
      return 3;
    }
    if (( v == "upr" )) {
      return 4;
    }
    if (( v == "fix" )) {
      return 5;
    }
    if (( v == "inf" )) {
      return 6;
    }
    return -1;
  }
  private static int String_to_iinfitem_value(System.String v) {
    if (( v == "anaProNumCon" )) {
      return 0;
    }
    if (( v == "anaProNumConLo" )) {
      return 3;
    }
    if (( v == "anaProNumConUp" )) {
      return 5;
    }
    if (( v == "anaProNumConRa" )) {
      return 4;
    }
    if (( v == "anaProNumConEq" )) {
      return 1;
    }
    if (( v == "anaProNumConFr" )) {
      return 2;
    }
    if (( v == "anaProNumVar" )) {
      return 6;
    }
    if (( v == "anaProNumVarLo" )) {
      return 12;
    }
    if (( v == "anaProNumVarUp" )) {
      return 14;
    }
    if (( v == "anaProNumVarRa" )) {
      return 13;
    }
    if (( v == "anaProNumVarEq" )) {
      return 9;
    }
    if (( v == "anaProNumVarFr" )) {
      return 10;
    }
    if (( v == "anaProNumVarCont" )) {
      return 8;
    }
    if (( v == "anaProNumVarBin" )) {
      return 7;
    }
    if (( v == "anaProNumVarInt" )) {
      return 11;
    }
    if (( v == "optimizeResponse" )) {
      return 51;
    }
    if (( v == "intpntIter" )) {
      return 16;
    }
    if (( v == "intpntFactorDimDense" )) {
      return 15;
    }
    if (( v == "intpntSolveDual" )) {
      return 18;
    }
    if (( v == "mioNodeDepth" )) {
      return 26;
    }
    if (( v == "mioNumcon" )) {
      return 37;
    }
    if (( v == "mioNumvar" )) {
      return 39;
    }
    if (( v == "mioNumint" )) {
      return 38;
    }
    if (( v == "mioPresolvedNumcont" )) {
      return 43;
    }
    if (( v == "mioPresolvedNumbin" )) {
      return 41;
    }
    if (( v == "mioPresolvedNumcon" )) {
      return 42;
    }
    if (( v == "mioPresolvedNumvar" )) {
      return 45;
    }
    if (( v == "mioPresolvedNumint" )) {
      return 44;
    }
    if (( v == "mioCliqueTableSize" )) {
      return 20;
    }
    if (( v == "mioConstructSolution" )) {
      return 22;
    }
    if (( v == "mioConstructNumRoundings" )) {
      return 21;
    }
    if (( v == "mioNumIntSolutions" )) {
      return 33;
    }
    if (( v == "mioObjBoundDefined" )) {
      return 40;
    }
    if (( v == "mioNumActiveNodes" )) {
      return 27;
    }
    if (( v == "mioNumRelax" )) {
      return 35;
    }
    if (( v == "mioNumBranch" )) {
      return 28;
    }
    if (( v == "mioTotalNumCuts" )) {
      return 47;
    }
    if (( v == "mioNumCmirCuts" )) {
      return 30;
    }
    if (( v == "mioNumCliqueCuts" )) {
      return 29;
    }
    if (( v == "mioNumImpliedBoundCuts" )) {
      return 32;
    }
    if (( v == "mioNumKnapsackCoverCuts" )) {
      return 34;
    }
    if (( v == "mioNumGomoryCuts" )) {
      return 31;
    }
    if (( v == "mioNumRepeatedPresolve" )) {
      return 36;
    }
    if (( v == "mioInitialSolution" )) {
      return 23;
    }
    if (( v == "mioUserObjCut" )) {
      return 48;
    }
    if (( v == "mioRelgapSatisfied" )) {
      return 46;
    }
    if (( v == "mioAbsgapSatisfied" )) {
      return 19;
    }
    if (( v == "mioNearRelgapSatisfied" )) {
      return 25;
    }
    if (( v == "mioNearAbsgapSatisfied" )) {
      return 24;
    }
    if (( v == "rdProtype" )) {
      return 58;
    }
    if (( v == "rdNumcon" )) {
      return 53;
    }
    if (( v == "rdNumvar" )) {
      return 57;
    }
    if (( v == "rdNumbarvar" )) {
      return 52;
    }
    if (( v == "rdNumintvar" )) {
      return 55;
    }
    if (( v == "rdNumq" )) {
      return 56;
    }
    if (( v == "simDualDegIter" )) {
      return 59;
    }
    if (( v == "simDualInfIter" )) {
      return 62;
    }
    if (( v == "simDualHotstartLu" )) {
      return 61;
    }
    if (( v == "simPrimalIter" )) {
      return 70;
    }
    if (( v == "simDualIter" )) {
      return 63;
    }
    if (( v == "intpntNumThreads" )) {
      return 17;
    }
    if (( v == "simPrimalInfIter" )) {
      return 69;
    }
    if (( v == "simPrimalDegIter" )) {
      return 66;
    }
    if (( v == "simPrimalHotstart" )) {
      return 67;
    }
    if (( v == "simPrimalHotstartLu" )) {
      return 68;
    }
    if (( v == "simDualHotstart" )) {
      return 60;
    }
    if (( v == "solItrProsta" )) {
      return 76;
    }
    if (( v == "solItrSolsta" )) {
      return 77;
    }
    if (( v == "solBasProsta" )) {
      return 72;
    }
    if (( v == "solBasSolsta" )) {
      return 73;
    }
    if (( v == "solItgProsta" )) {
      return 74;
    }
    if (( v == "solItgSolsta" )) {
      return 75;
    }
    if (( v == "simNumcon" )) {
      return 64;
    }
    if (( v == "simNumvar" )) {
      return 65;
    }
    if (( v == "optNumcon" )) {
      return 49;
    }
    if (( v == "optNumvar" )) {
      return 50;
    }
    if (( v == "stoNumARealloc" )) {
      return 78;
    }
    if (( v == "rdNumcone" )) {
      return 54;
    }
    if (( v == "simSolveDual" )) {
      return 71;
    }
    return -1;
  }
  private static int String_to_simreform_value(System.String v) {
    if (( v == "on" )) {
      return 1;
    }
    if (( v == "off" )) {
      return 0;
    }
    if (( v == "free" )) {
      return 2;
    }
    if (( v == "aggressive" )) {
      return 3;
    }
    return -1;
  }
  private static int String_to_value_value(System.String v) {
    if (( v == "maxStrLen" )) {
      return 1024;
    }
    if (( v == "licenseBufferLength" )) {
      return 21;
    }
    return -1;
  }
  private static int String_to_scalingmethod_value(System.String v) {
    if (( v == "pow2" )) {
      return 0;
    }
    if (( v == "free" )) {
      return 1;
    }
    return -1;
  }
  private static int String_to_soltype_value(System.String v) {
    if (( v == "bas" )) {
      return 1;
    }
    if (( v == "itr" )) {
      return 0;
    }
    if (( v == "itg" )) {
      return 2;
    }
    return -1;
  }
  private static int String_to_startpointtype_value(System.String v) {
    if (( v == "free" )) {
      return 0;
    }
    if (( v == "guess" )) {
      return 1;
    }
    if (( v == "constant" )) {
      return 2;
    }
    if (( v == "satisfyBounds" )) {
      return 3;
    }
    return -1;
  }
  private static int String_to_language_value(System.String v) {
    if (( v == "eng" )) {
      return 0;
    }
    if (( v == "dan" )) {
      return 1;
    }
    return -1;
  }
  private static int String_to_checkconvexitytype_value(System.String v) {
    if (( v == "none" )) {
      return 0;
    }
    if (( v == "simple" )) {
      return 1;
    }
    if (( v == "full" )) {
      return 2;
    }
    return -1;
  }
  private static int String_to_variabletype_value(System.String v) {
    if (( v == "typeCont" )) {
      return 0;
    }
    if (( v == "typeInt" )) {
      return 1;
    }
    return -1;
  }
  private static int String_to_mpsformat_value(System.String v) {
    if (( v == "strict" )) {
      return 0;
    }
    if (( v == "relaxed" )) {
      return 1;
    }
    if (( v == "free" )) {
      return 2;
    }
    if (( v == "cplex" )) {
      return 3;
    }
    return -1;
  }
  private static int String_to_nametype_value(System.String v) {
    if (( v == "gen" )) {
      return 0;
    }
    if (( v == "mps" )) {
      return 1;
    }
    if (( v == "lp" )) {
      return 2;
    }
    return -1;
  }
  private static int String_to_compresstype_value(System.String v) {
    if (( v == "none" )) {
      return 0;
    }
    if (( v == "free" )) {
      return 1;
    }
    if (( v == "gzip" )) {
      return 2;
    }
    return -1;
  }
  private static int String_to_simdupvec_value(System.String v) {
    if (( v == "on" )) {
      return 1;
    }
    if (( v == "off" )) {
      return 0;
    }
    if (( v == "free" )) {
      return 2;
    }
    return -1;
  }
  private static int String_to_dparam_value(System.String v) {
    if (( v == "dataTolCjLarge" )) {
      return 14;
    }
    if (( v == "dataTolCHuge" )) {
      return 13;
    }
    if (( v == "dataTolAij" )) {
      return 8;
    }
    if (( v == "dataTolAijLarge" )) {
      return 10;
    }
    if (( v == "dataTolAijHuge" )) {
      return 9;
    }
    if (( v == "dataSymMatTol" )) {
      return 5;
    }
    if (( v == "dataSymMatTolLarge" )) {
      return 7;
    }
    if (( v == "dataSymMatTolHuge" )) {
      return 6;
    }
    if (( v == "dataTolBoundInf" )) {
      return 11;
    }
    if (( v == "dataTolBoundWrn" )) {
      return 12;
    }
    if (( v == "dataTolQij" )) {
      return 15;
    }
    if (( v == "dataTolX" )) {
      return 16;
    }
    if (( v == "semidefiniteTolApprox" )) {
      return 65;
    }
    if (( v == "optimizerMaxTime" )) {
      return 58;
    }
    if (( v == "lowerObjCut" )) {
      return 46;
    }
    if (( v == "upperObjCut" )) {
      return 68;
    }
    if (( v == "upperObjCutFiniteTrh" )) {
      return 69;
    }
    if (( v == "lowerObjCutFiniteTrh" )) {
      return 47;
    }
    if (( v == "intpntTolRelGap" )) {
      return 43;
    }
    if (( v == "intpntNlTolRelGap" )) {
      return 28;
    }
    if (( v == "intpntTolStepSize" )) {
      return 45;
    }
    if (( v == "simLuTolRelPiv" )) {
      return 66;
    }
    if (( v == "intpntTolRelStep" )) {
      return 44;
    }
    if (( v == "intpntNlTolRelStep" )) {
      return 29;
    }
    if (( v == "intpntNlMeritBal" )) {
      return 23;
    }
    if (( v == "intpntTolPath" )) {
      return 40;
    }
    if (( v == "intpntTolPfeas" )) {
      return 41;
    }
    if (( v == "intpntTolDfeas" )) {
      return 36;
    }
    if (( v == "intpntTolMuRed" )) {
      return 39;
    }
    if (( v == "intpntNlTolPfeas" )) {
      return 27;
    }
    if (( v == "intpntNlTolDfeas" )) {
      return 24;
    }
    if (( v == "intpntNlTolMuRed" )) {
      return 25;
    }
    if (( v == "intpntNlTolNearRel" )) {
      return 26;
    }
    if (( v == "intpntTolInfeas" )) {
      return 38;
    }
    if (( v == "intpntCoTolRelGap" )) {
      return 22;
    }
    if (( v == "intpntCoTolPfeas" )) {
      return 21;
    }
    if (( v == "intpntCoTolDfeas" )) {
      return 17;
    }
    if (( v == "intpntCoTolMuRed" )) {
      return 19;
    }
    if (( v == "intpntCoTolNearRel" )) {
      return 20;
    }
    if (( v == "intpntCoTolInfeas" )) {
      return 18;
    }
    if (( v == "intpntQoTolRelGap" )) {
      return 35;
    }
    if (( v == "intpntQoTolPfeas" )) {
      return 34;
    }
    if (( v == "intpntQoTolDfeas" )) {
      return 30;
    }
    if (( v == "intpntQoTolMuRed" )) {
      return 32;
    }
    if (( v == "intpntQoTolNearRel" )) {
      return 33;
    }
    if (( v == "intpntQoTolInfeas" )) {
      return 31;
    }
    if (( v == "intpntTolPsafe" )) {
      return 42;
    }
    if (( v == "intpntTolDsafe" )) {
      return 37;
    }
    if (( v == "mioMaxTime" )) {
      return 49;
    }
    if (( v == "mioDisableTermTime" )) {
      return 48;
    }
    if (( v == "mioRelGapConst" )) {
      return 52;
    }
    if (( v == "mioTolRelGap" )) {
      return 57;
    }
    if (( v == "mioNearTolRelGap" )) {
      return 51;
    }
    if (( v == "mioTolAbsGap" )) {
      return 53;
    }
    if (( v == "mioNearTolAbsGap" )) {
      return 50;
    }
    if (( v == "mioTolAbsRelaxInt" )) {
      return 54;
    }
    if (( v == "basisTolX" )) {
      return 3;
    }
    if (( v == "basisTolS" )) {
      return 2;
    }
    if (( v == "basisRelTolS" )) {
      return 1;
    }
    if (( v == "presolveTolX" )) {
      return 63;
    }
    if (( v == "presolveTolS" )) {
      return 62;
    }
    if (( v == "presolveTolAij" )) {
      return 60;
    }
    if (( v == "presolveTolAbsLindep" )) {
      return 59;
    }
    if (( v == "presolveTolRelLindep" )) {
      return 61;
    }
    if (( v == "simplexAbsTolPiv" )) {
      return 67;
    }
    if (( v == "mioTolFeas" )) {
      return 55;
    }
    if (( v == "anaSolInfeasTol" )) {
      return 0;
    }
    if (( v == "checkConvexityRelTol" )) {
      return 4;
    }
    if (( v == "qcqoReformulateRelDropTol" )) {
      return 64;
    }
    if (( v == "mioTolRelDualBoundImprovement" )) {
      return 56;
    }
    return -1;
  }
  private static int String_to_inftype_value(System.String v) {
    if (( v == "douType" )) {
      return 0;
    }
    if (( v == "intType" )) {
      return 1;
    }
    if (( v == "lintType" )) {
      return 2;
    }
    return -1;
  }
  private static int String_to_problemtype_value(System.String v) {
    if (( v == "lo" )) {
      return 0;
    }
    if (( v == "qo" )) {
      return 1;
    }
    if (( v == "qcqo" )) {
      return 2;
    }
    if (( v == "geco" )) {
      return 3;
    }
    if (( v == "conic" )) {
      return 4;
    }
    if (( v == "mixed" )) {
      return 5;
    }
    return -1;
  }
  private static int String_to_orderingtype_value(System.String v) {
    if (( v == "free" )) {
      return 0;
    }
    if (( v == "appminloc" )) {
      return 1;
    }
    if (( v == "experimental" )) {
      return 2;
    }
    if (( v == "tryGraphpar" )) {
      return 3;
    }
    if (( v == "forceGraphpar" )) {
      return 4;
    }
    if (( v == "none" )) {
      return 5;
    }
    return -1;
  }
  private static int String_to_dataformat_value(System.String v) {
    if (( v == "extension" )) {
      return 0;
    }
    if (( v == "mps" )) {
      return 1;
    }
    if (( v == "lp" )) {
      return 2;
    }
    if (( v == "op" )) {
      return 3;
    }
    if (( v == "xml" )) {
      return 4;
    }
    if (( v == "freeMps" )) {
      return 5;
    }
    if (( v == "task" )) {
      return 6;
    }
    if (( v == "cb" )) {
      return 7;
    }
    if (( v == "jsonTask" )) {
      return 8;
    }
    return -1;
  }
  private static int String_to_simdegen_value(System.String v) {
    if (( v == "none" )) {
      return 0;
    }
    if (( v == "free" )) {
      return 1;
    }
    if (( v == "aggressive" )) {
      return 2;
    }
    if (( v == "moderate" )) {
      return 3;
    }
    if (( v == "minimum" )) {
      return 4;
    }
    return -1;
  }
  private static int String_to_onoffkey_value(System.String v) {
    if (( v == "on" )) {
      return 1;
    }
    if (( v == "off" )) {
      return 0;
    }
    return -1;
  }
  private static int String_to_transpose_value(System.String v) {
    if (( v == "no" )) {
      return 0;
    }
    if (( v == "yes" )) {
      return 1;
    }
    return -1;
  }
  private static int String_to_mionodeseltype_value(System.String v) {
    if (( v == "free" )) {
      return 0;
    }
    if (( v == "first" )) {
      return 1;
    }
    if (( v == "best" )) {
      return 2;
    }
    if (( v == "worst" )) {
      return 3;
    }
    if (( v == "hybrid" )) {
      return 4;
    }
    if (( v == "pseudo" )) {
      return 5;
    }
    return -1;
  }
  }
  }
  }
