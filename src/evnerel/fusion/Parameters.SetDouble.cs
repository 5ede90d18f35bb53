/*
 * Validates a named parameter's numeric value and writes it to the given model with
 * M.Task_put_param, comparing the name against each known name in turn. Names passed under
 * MSK_IPAR_ keys need a whole number: the double must equal its Int32 truncation, and most then
 * face a range check. Names passed under MSK_DPAR_ keys forward the double as given, some after a
 * range check. Some listed names accept no numeric value here and throw ParameterError right away.
 * A matching branch either stores the value and returns, or throws. A name that matches nothing,
 * null included, ends in "Unknown parameter".
 */
using evnerel;

namespace evnerel
{
  namespace fusion
  {

/// <summary>Parameter value setting functions.</summary>
public partial class Parameters {
    /// <summary>
    /// Sets a parameter value. The parameter name must match exactly with the name of a Fusion
    /// parameter (e.g. numThreads)
    /// </summary>
    /// <param name="name">Parameter name</param>
    /// <param name="value">Parameter value</param>
    public static void SetParameter(Model M, System.String name,double value)
    {
        // Integer branches first test the fraction and then the range. With numThreads at 4.0,
        // (int)4.0 is 4 and 4.0 - 4 is 0, so 4 is stored; 2.5 gives 2.5 - 2 = 0.5 and throws; -1.0
        // passes the fraction test but fails ipar_value >= 0 and throws. Each branch body is an
        // unbraced if/else nested in this else-if chain. The inner else must stay, or the chain's
        // next else would bind to the inner if.
        if (name == "autoUpdateSolInfo") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "removeUnusedSolutions") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "numThreads") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((ipar_value >= 0))) { M.Task_put_param("MSK_IPAR_NUM_THREADS",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "intpntMultiThread") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mtSpincount") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value) && (ipar_value <= 1e+09))) { M.Task_put_param("MSK_IPAR_MT_SPINCOUNT",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "optimizer") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "biMaxIterations") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((ipar_value >= 0))) { M.Task_put_param("MSK_IPAR_BI_MAX_ITERATIONS",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "licenseTrhExpiryWrn") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((ipar_value >= 0))) { M.Task_put_param("MSK_IPAR_LICENSE_TRH_EXPIRY_WRN",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logCutSecondOpt") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_CUT_SECOND_OPT",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logAnaPro") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_ANA_PRO",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logResponse") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_RESPONSE",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logBi") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((ipar_value >= 0))) { M.Task_put_param("MSK_IPAR_LOG_BI",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logBiFreq") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((ipar_value >= 0))) { M.Task_put_param("MSK_IPAR_LOG_BI_FREQ",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "biCleanOptimizer") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "intpntStartingPoint") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "intpntDiffStep") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "intpntScaling") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "intpntSolveForm") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "logIntpnt") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_INTPNT",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "intpntMaxIterations") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((ipar_value >= 0))) { M.Task_put_param("MSK_IPAR_INTPNT_MAX_ITERATIONS",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "intpntOffColTrh") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((ipar_value >= 0))) { M.Task_put_param("MSK_IPAR_INTPNT_OFF_COL_TRH",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "intpntOrderMethod") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "intpntBasis") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "biIgnoreMaxIter") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "biIgnoreNumError") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "intpntMaxNumCor") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((-1 <= ipar_value))) { M.Task_put_param("MSK_IPAR_INTPNT_MAX_NUM_COR",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "presolveUse") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "presolveLevel") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_PRESOLVE_LEVEL",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logPresolve") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_PRESOLVE",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "presolveLindepUse") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "presolveEliminatorMaxNumTries") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_NUM_TRIES",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "presolveEliminatorMaxFill") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_FILL",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "simPrimalCrash") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_CRASH",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logSim") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_SIM",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logSimMinor") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_SIM_MINOR",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logSimFreq") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_SIM_FREQ",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "simPrimalRestrictSelection") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value) && (ipar_value <= 100))) { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_RESTRICT_SELECTION",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "simPrimalSelection") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simDualRestrictSelection") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value) && (ipar_value <= 100))) { M.Task_put_param("MSK_IPAR_SIM_DUAL_RESTRICT_SELECTION",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "simDualSelection") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simMaxIterations") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_SIM_MAX_ITERATIONS",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "simHotstartLu") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simRefactorFreq") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_SIM_REFACTOR_FREQ",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioMode") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "logMio") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_MIO",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logMioFreq") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_LOG_MIO_FREQ",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioMaxNumRelaxs") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_RELAXS",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioMaxNumBranches") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_BRANCHES",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioMaxNumSolutions") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_SOLUTIONS",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioNodeSelection") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioHeuristicLevel") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_MIO_HEURISTIC_LEVEL",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioProbingLevel") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((-1 <= ipar_value) && (ipar_value <= 3))) { M.Task_put_param("MSK_IPAR_MIO_PROBING_LEVEL",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioCutSelectionLevel") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((-1 <= ipar_value) && (ipar_value <= 1))) { M.Task_put_param("MSK_IPAR_MIO_CUT_SELECTION_LEVEL",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioVbDetectionLevel") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((-1 <= ipar_value) && (ipar_value <= 2))) { M.Task_put_param("MSK_IPAR_MIO_VB_DETECTION_LEVEL",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioBranchDir") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioRootOptimizer") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioNodeOptimizer") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioPerspectiveReformulate") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "writeLpQuotedNames") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "writeLpLineWidth") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((40 <= ipar_value))) { M.Task_put_param("MSK_IPAR_WRITE_LP_LINE_WIDTH",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "writeLpTermsPerLine") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_WRITE_LP_TERMS_PER_LINE",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "writeLpFullObj") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "logInfeasAna") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_INFEAS_ANA",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "licenseWait") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "licenseSuppressExpireWrns") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "licensePauseTime") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value) && (ipar_value <= 1e+06))) { M.Task_put_param("MSK_IPAR_LICENSE_PAUSE_TIME",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "licenseDebug") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "log") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logExpand") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_EXPAND",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logFile") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_FILE",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "logOrder") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_LOG_ORDER",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "simScaling") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simScalingMethod") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simPrimalPhaseoneMethod") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value) && (ipar_value <= 10))) { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_PHASEONE_METHOD",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "simDualPhaseoneMethod") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value) && (ipar_value <= 10))) { M.Task_put_param("MSK_IPAR_SIM_DUAL_PHASEONE_METHOD",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "simMaxNumSetbacks") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_SIM_MAX_NUM_SETBACKS",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "simHotstart") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simBasisFactorUse") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simDegen") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simReformulation") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simExploitDupvec") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simSaveLu") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simNonSingular") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simDualCrash") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((0 <= ipar_value))) { M.Task_put_param("MSK_IPAR_SIM_DUAL_CRASH",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "infeasPreferPrimal") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioRootRepeatPresolveLevel") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((-1 <= ipar_value) && (ipar_value <= 1))) { M.Task_put_param("MSK_IPAR_MIO_ROOT_REPEAT_PRESOLVE_LEVEL",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "mioCutCmir") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioCutClique") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioCutImpliedBound") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioCutKnapsackCover") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioCutGmi") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioConstructSol") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "presolveLindepRelWorkTrh") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_REL_WORK_TRH",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "presolveLindepAbsWorkTrh") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_ABS_WORK_TRH",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "cacheLicense") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "intpntRegularizationUse") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simSolveForm") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "simSwitchOptimizer") throw new ParameterError("Invalid value for parameter (" + name + ")");
else if (name == "mioRinsMaxNodes") 
if ((value - ((System.Int32) value)) == 0) { int ipar_value = (int)(value); if ( ((-1 <= ipar_value))) { M.Task_put_param("MSK_IPAR_MIO_RINS_MAX_NODES",ipar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }
else if (name == "optimizerMaxTime") { double dpar_value = (value); M.Task_put_param("MSK_DPAR_OPTIMIZER_MAX_TIME",dpar_value); return ; }
else if (name == "lowerObjCut") { double dpar_value = (value); M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT",dpar_value); return ; }
else if (name == "upperObjCut") { double dpar_value = (value); M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT",dpar_value); return ; }
else if (name == "upperObjCutFiniteTrh") { double dpar_value = (value); M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT_FINITE_TRH",dpar_value); return ; }
else if (name == "lowerObjCutFiniteTrh") { double dpar_value = (value); M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT_FINITE_TRH",dpar_value); return ; }
else if (name == "intpntTolRelGap") { double dpar_value = (value); if ( ((1e-14 <= dpar_value))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_GAP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntTolStepSize") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_STEP_SIZE",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "simLuTolRelPiv") { double dpar_value = (value); if ( ((1e-06 <= dpar_value) && (dpar_value <= 0.999999))) { M.Task_put_param("MSK_DPAR_SIM_LU_TOL_REL_PIV",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntTolRelStep") { double dpar_value = (value); if ( ((0.0001 <= dpar_value) && (dpar_value <= 0.999999))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_STEP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntTolPath") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 0.9999))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PATH",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntTolPfeas") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PFEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntTolDfeas") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DFEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntTolMuRed") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_MU_RED",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntTolInfeas") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_INFEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntCoTolRelGap") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_REL_GAP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntCoTolPfeas") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_PFEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntCoTolDfeas") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_DFEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntCoTolMuRed") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_MU_RED",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntCoTolNearRel") { double dpar_value = (value); if ( ((1 <= dpar_value))) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_NEAR_REL",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntCoTolInfeas") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_INFEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntQoTolRelGap") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_REL_GAP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntQoTolPfeas") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_PFEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntQoTolDfeas") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_DFEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntQoTolMuRed") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_MU_RED",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntQoTolNearRel") { double dpar_value = (value); if ( ((1 <= dpar_value))) { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_NEAR_REL",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntQoTolInfeas") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_INFEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntTolPsafe") { double dpar_value = (value); if ( ((0.0001 <= dpar_value))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PSAFE",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "intpntTolDsafe") { double dpar_value = (value); if ( ((0.0001 <= dpar_value))) { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DSAFE",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "mioMaxTime") { double dpar_value = (value); M.Task_put_param("MSK_DPAR_MIO_MAX_TIME",dpar_value); return ; }
else if (name == "mioDisableTermTime") { double dpar_value = (value); M.Task_put_param("MSK_DPAR_MIO_DISABLE_TERM_TIME",dpar_value); return ; }
else if (name == "mioRelGapConst") { double dpar_value = (value); if ( ((1e-15 <= dpar_value))) { M.Task_put_param("MSK_DPAR_MIO_REL_GAP_CONST",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "mioTolRelGap") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_GAP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "mioNearTolRelGap") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_MIO_NEAR_TOL_REL_GAP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "mioTolAbsGap") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_GAP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "mioNearTolAbsGap") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_MIO_NEAR_TOL_ABS_GAP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "mioTolAbsRelaxInt") { double dpar_value = (value); if ( ((1e-09 <= dpar_value))) { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_RELAX_INT",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "basisTolX") { double dpar_value = (value); if ( ((1e-09 <= dpar_value))) { M.Task_put_param("MSK_DPAR_BASIS_TOL_X",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "basisTolS") { double dpar_value = (value); if ( ((1e-09 <= dpar_value))) { M.Task_put_param("MSK_DPAR_BASIS_TOL_S",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "basisRelTolS") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_BASIS_REL_TOL_S",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "presolveTolX") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_X",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "presolveTolS") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_S",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "presolveTolAij") { double dpar_value = (value); if ( ((1e-15 <= dpar_value))) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_AIJ",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "presolveTolAbsLindep") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_ABS_LINDEP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "presolveTolRelLindep") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_REL_LINDEP",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "simplexAbsTolPiv") { double dpar_value = (value); if ( ((1e-12 <= dpar_value))) { M.Task_put_param("MSK_DPAR_SIMPLEX_ABS_TOL_PIV",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "mioTolFeas") { double dpar_value = (value); if ( ((1e-09 <= dpar_value) && (dpar_value <= 0.001))) { M.Task_put_param("MSK_DPAR_MIO_TOL_FEAS",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "anaSolInfeasTol") { double dpar_value = (value); if ( ((0 <= dpar_value))) { M.Task_put_param("MSK_DPAR_ANA_SOL_INFEAS_TOL",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }
else if (name == "mioTolRelDualBoundImprovement") { double dpar_value = (value); if ( ((0 <= dpar_value) && (dpar_value <= 1))) { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_DUAL_BOUND_IMPROVEMENT",dpar_value); return ; } else { throw new ParameterError("Invalid value for parameter (" + name + ")"); }  }

else {throw new ParameterError("Unknown parameter");}
    }
}

  }
} /* namespace evnerel { namespace fusion { */
