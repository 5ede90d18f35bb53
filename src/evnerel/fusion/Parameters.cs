/*
 * Checks an integer setting by name and passes it to the Model argument under an uppercase key,
 * all inside one static method of the partial Parameters class. The method compares the name
 * against a fixed chain of string literals. The matching branch converts the value to int or
 * double, tests it against that branch's inclusive range where there is one, and then calls
 * Task_put_param with the key and the converted value. A rejected value, or a name that matches no
 * literal, raises ParameterError, and in that case Task_put_param is not called. The method reads
 * and writes no fields, so calls may come in any order, and repeating a name simply makes another
 * Task_put_param call.
 */
namespace evnerel.fusion {
    
    /// <summary>
    /// <para>Class representing the EVNEREL solver parameters.</para>
    /// </summary>
    public partial class Parameters
    {
        /// <summary>
        /// Picks a branch by comparing name with string literals using C# string ==, which is
        /// ordinal and case-sensitive. So "NumThreads" or " numThreads" match nothing and end in
        /// the final Unknown parameter error. A null name also compares unequal to every literal
        /// and takes that same path rather than raising NullReferenceException. An accepted name
        /// makes exactly one Task_put_param call, and every rejection happens before that call, so
        /// a ParameterError means nothing was sent to the model. Value errors name the parameter in
        /// parentheses; the unknown-name error does not repeat the name.
        /// </summary>
        public static void SetParameter(
            Model M, string name, int value) {
            // This name, and every other name whose branch is only a throw, rejects any int,
            // because the throw has no condition on value. SetParameter(M, "optimizer", 0) and
            // SetParameter(M, "optimizer", 7) both fail with the same message. These names report
            // an invalid value rather than Unknown parameter, so the two kinds of failure differ
            // in their message text.
            if (name == "autoUpdateSolInfo") throw new ParameterError("Invalid value for parameter (autoUpdateSolInfo)");
            // Like the check above, this is a separate if placed ahead of the else-if chain.
            // Because it always throws, control never reaches the chain for this name, so the
            // separate form acts the same as an else branch would.
            if (name == "removeUnusedSolutions") throw new ParameterError("Invalid value for parameter (removeUnusedSolutions)");
            // The else-if chain starts here and runs to the end of the method. At most one branch
            // runs per call and the first matching literal wins, so a second branch with the same
            // literal further down would never be reached.
            if (name == "numThreads") {
                // Casting the int argument to int leaves it unchanged. Every integer branch uses
                // this form, so val3 equals value wherever it is declared as int.
                int val3 = (int) (value);
                // The lower bound is inclusive and there is no upper bound. 0 and int.MaxValue are
                // both forwarded, while -1 throws ParameterError before Task_put_param is called.
                if (0 <= val3) {
                    // The key is a plain string literal, so the compiler cannot check it, and a
                    // changed key changes which setting receives the value. Integer settings in
                    // this method use keys with the IPAR segment and are passed an int; the double
                    // settings further down use DPAR keys.
                    M.Task_put_param("MSK_IPAR_NUM_THREADS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (numThreads)");
            }

            else if (name == "intpntMultiThread") throw new ParameterError("Invalid value for parameter (intpntMultiThread)");
            else if (name == "mtSpincount") {
                int val3 = (int) (value);
                // Both ends are inclusive: 1000000000 is forwarded and 1000000001 throws. Since an
                // int can hold up to 2147483647, the upper test does reject values a caller can
                // pass, and removing it would widen what is accepted.
                if (0 <= val3 && val3 <= 1000000000) {
                    M.Task_put_param("MSK_IPAR_MT_SPINCOUNT",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mtSpincount)");
            }

            else if (name == "optimizer") throw new ParameterError("Invalid value for parameter (optimizer)");
            else if (name == "biMaxIterations") {
                int val3 = (int) (value);
                // Zero passes the inclusive check and is forwarded unchanged. This method gives
                // zero no special meaning and sets no upper limit, so any non-negative int is
                // accepted.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_BI_MAX_ITERATIONS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (biMaxIterations)");
            }

            else if (name == "licenseTrhExpiryWrn") {
                int val3 = (int) (value);
                // Same non-negative rule as numThreads, so a negative count such as -30 is stopped
                // here rather than passed to the model.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LICENSE_TRH_EXPIRY_WRN",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)");
            }

            else if (name == "logCutSecondOpt") {
                int val3 = (int) (value);
                // Every log-prefixed name in this chain except logMioFreq uses this same rule:
                // non-negative ints are forwarded and negatives throw.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_CUT_SECOND_OPT",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logCutSecondOpt)");
            }

            else if (name == "logAnaPro") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_ANA_PRO",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logAnaPro)");
            }

            else if (name == "logResponse") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_RESPONSE",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logResponse)");
            }

            else if (name == "logBi") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_BI",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logBi)");
            }

            else if (name == "logBiFreq") {
                int val3 = (int) (value);
                // A frequency of 0 passes the inclusive bound and is forwarded as 0; this method
                // does not treat 0 specially.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_BI_FREQ",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logBiFreq)");
            }

            else if (name == "biCleanOptimizer") throw new ParameterError("Invalid value for parameter (biCleanOptimizer)");
            else if (name == "intpntStartingPoint") throw new ParameterError("Invalid value for parameter (intpntStartingPoint)");
            else if (name == "intpntDiffStep") throw new ParameterError("Invalid value for parameter (intpntDiffStep)");
            else if (name == "intpntScaling") throw new ParameterError("Invalid value for parameter (intpntScaling)");
            else if (name == "intpntSolveForm") throw new ParameterError("Invalid value for parameter (intpntSolveForm)");
            else if (name == "logIntpnt") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_INTPNT",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logIntpnt)");
            }

            else if (name == "intpntMaxIterations") {
                int val3 = (int) (value);
                // No upper bound: int.MaxValue is forwarded, and only negative values are
                // rejected.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_INTPNT_MAX_ITERATIONS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntMaxIterations)");
            }

            else if (name == "intpntOffColTrh") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_INTPNT_OFF_COL_TRH",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntOffColTrh)");
            }

            else if (name == "intpntOrderMethod") throw new ParameterError("Invalid value for parameter (intpntOrderMethod)");
            else if (name == "intpntBasis") throw new ParameterError("Invalid value for parameter (intpntBasis)");
            else if (name == "biIgnoreMaxIter") throw new ParameterError("Invalid value for parameter (biIgnoreMaxIter)");
            else if (name == "biIgnoreNumError") throw new ParameterError("Invalid value for parameter (biIgnoreNumError)");
            else if (name == "intpntMaxNumCor") {
                int val3 = (int) (value);
                // The bound here is -1 rather than 0, so -1 is forwarded as it stands while -2
                // throws. With no upper test, any larger int is accepted.
                if (-1 <= val3) {
                    M.Task_put_param("MSK_IPAR_INTPNT_MAX_NUM_COR",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)");
            }

            else if (name == "presolveUse") throw new ParameterError("Invalid value for parameter (presolveUse)");
            else if (name == "presolveLevel") {
                int val3 = (int) (value);
                // No range test here: every int, negatives included, goes straight to
                // Task_put_param, so this method never raises ParameterError for presolveLevel.
                M.Task_put_param("MSK_IPAR_PRESOLVE_LEVEL",
                                 val3);
            }

            else if (name == "logPresolve") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_PRESOLVE",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logPresolve)");
            }

            else if (name == "presolveLindepUse") throw new ParameterError("Invalid value for parameter (presolveLindepUse)");
            else if (name == "presolveEliminatorMaxNumTries") {
                int val3 = (int) (value);
                // Also unchecked, like presolveEliminatorMaxFill below, so a value such as -5 is
                // forwarded unchanged.
                M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_NUM_TRIES",
                                 val3);
            }

            else if (name == "presolveEliminatorMaxFill") {
                int val3 = (int) (value);
                M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_FILL",
                                 val3);
            }

            else if (name == "simPrimalCrash") {
                int val3 = (int) (value);
                // Non-negative rule; simDualCrash further down applies the same test, so both
                // accept 0.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_SIM_PRIMAL_CRASH",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simPrimalCrash)");
            }

            else if (name == "logSim") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_SIM",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logSim)");
            }

            else if (name == "logSimMinor") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_SIM_MINOR",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logSimMinor)");
            }

            else if (name == "logSimFreq") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_SIM_FREQ",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logSimFreq)");
            }

            else if (name == "simPrimalRestrictSelection") {
                int val3 = (int) (value);
                // Both bounds are inclusive: 0 and 100 are forwarded, while 101 and -1 throw,
                // which leaves 101 accepted values.
                if (0 <= val3 && val3 <= 100) {
                    M.Task_put_param("MSK_IPAR_SIM_PRIMAL_RESTRICT_SELECTION",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)");
            }

            else if (name == "simPrimalSelection") throw new ParameterError("Invalid value for parameter (simPrimalSelection)");
            else if (name == "simDualRestrictSelection") {
                int val3 = (int) (value);
                // Mirrors the simPrimalRestrictSelection check exactly, so the two names accept
                // the same 0 to 100 range.
                if (0 <= val3 && val3 <= 100) {
                    M.Task_put_param("MSK_IPAR_SIM_DUAL_RESTRICT_SELECTION",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)");
            }

            else if (name == "simDualSelection") throw new ParameterError("Invalid value for parameter (simDualSelection)");
            else if (name == "simMaxIterations") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_SIM_MAX_ITERATIONS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simMaxIterations)");
            }

            else if (name == "simHotstartLu") throw new ParameterError("Invalid value for parameter (simHotstartLu)");
            else if (name == "simRefactorFreq") {
                int val3 = (int) (value);
                // Zero is accepted by the inclusive bound and passed on as 0.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_SIM_REFACTOR_FREQ",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simRefactorFreq)");
            }

            else if (name == "mioMode") throw new ParameterError("Invalid value for parameter (mioMode)");
            else if (name == "logMio") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_MIO",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logMio)");
            }

            else if (name == "logMioFreq") {
                int val3 = (int) (value);
                // Unlike every other log-prefixed name in this method, logMioFreq has no lower
                // bound, so -1 or any other negative int is forwarded.
                M.Task_put_param("MSK_IPAR_LOG_MIO_FREQ",
                                 val3);
            }

            else if (name == "mioMaxNumRelaxs") {
                int val3 = (int) (value);
                // mioMaxNumRelaxs, mioMaxNumBranches and mioMaxNumSolutions are all forwarded
                // without any range test, so negative counts pass through this method unchanged.
                M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_RELAXS",
                                 val3);
            }

            else if (name == "mioMaxNumBranches") {
                int val3 = (int) (value);
                M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_BRANCHES",
                                 val3);
            }

            else if (name == "mioMaxNumSolutions") {
                int val3 = (int) (value);
                M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_SOLUTIONS",
                                 val3);
            }

            else if (name == "mioNodeSelection") throw new ParameterError("Invalid value for parameter (mioNodeSelection)");
            else if (name == "mioHeuristicLevel") {
                int val3 = (int) (value);
                // No range here, unlike the neighbouring mioProbingLevel, mioCutSelectionLevel and
                // mioVbDetectionLevel, which all bound their level starting from -1.
                M.Task_put_param("MSK_IPAR_MIO_HEURISTIC_LEVEL",
                                 val3);
            }

            else if (name == "mioProbingLevel") {
                int val3 = (int) (value);
                // The inclusive range -1 to 3 allows five values: -1, 0, 1, 2 and 3. A value of 4
                // or -2 throws.
                if (-1 <= val3 && val3 <= 3) {
                    M.Task_put_param("MSK_IPAR_MIO_PROBING_LEVEL",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioProbingLevel)");
            }

            else if (name == "mioCutSelectionLevel") {
                int val3 = (int) (value);
                // The inclusive range -1 to 1 allows three values; 2 or -2 throws before any call
                // is made.
                if (-1 <= val3 && val3 <= 1) {
                    M.Task_put_param("MSK_IPAR_MIO_CUT_SELECTION_LEVEL",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)");
            }

            else if (name == "mioVbDetectionLevel") {
                int val3 = (int) (value);
                // The range -1 to 2 is inclusive, so four values are accepted and 3 is the first
                // positive value rejected.
                if (-1 <= val3 && val3 <= 2) {
                    M.Task_put_param("MSK_IPAR_MIO_VB_DETECTION_LEVEL",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)");
            }

            else if (name == "mioBranchDir") throw new ParameterError("Invalid value for parameter (mioBranchDir)");
            else if (name == "mioRootOptimizer") throw new ParameterError("Invalid value for parameter (mioRootOptimizer)");
            else if (name == "mioNodeOptimizer") throw new ParameterError("Invalid value for parameter (mioNodeOptimizer)");
            else if (name == "mioPerspectiveReformulate") throw new ParameterError("Invalid value for parameter (mioPerspectiveReformulate)");
            else if (name == "writeLpQuotedNames") throw new ParameterError("Invalid value for parameter (writeLpQuotedNames)");
            else if (name == "writeLpLineWidth") {
                int val3 = (int) (value);
                // This is the only integer branch whose floor is above zero: 40 is forwarded and
                // 39 throws ParameterError.
                if (40 <= val3) {
                    M.Task_put_param("MSK_IPAR_WRITE_LP_LINE_WIDTH",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (writeLpLineWidth)");
            }

            else if (name == "writeLpTermsPerLine") {
                int val3 = (int) (value);
                // 0 is accepted here, whereas writeLpLineWidth needs at least 40.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_WRITE_LP_TERMS_PER_LINE",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)");
            }

            else if (name == "writeLpFullObj") throw new ParameterError("Invalid value for parameter (writeLpFullObj)");
            else if (name == "logInfeasAna") {
                int val3 = (int) (value);
                // Non-negative rule; negatives throw and no upper limit applies.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_INFEAS_ANA",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logInfeasAna)");
            }

            else if (name == "licenseWait") throw new ParameterError("Invalid value for parameter (licenseWait)");
            else if (name == "licenseSuppressExpireWrns") throw new ParameterError("Invalid value for parameter (licenseSuppressExpireWrns)");
            else if (name == "licensePauseTime") {
                int val3 = (int) (value);
                // The inclusive range is 0 to 1000000. That cap is a thousand times smaller than
                // the mtSpincount cap, so 1000001 throws here but would pass there.
                if (0 <= val3 && val3 <= 1000000) {
                    M.Task_put_param("MSK_IPAR_LICENSE_PAUSE_TIME",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (licensePauseTime)");
            }

            else if (name == "licenseDebug") throw new ParameterError("Invalid value for parameter (licenseDebug)");
            else if (name == "log") {
                int val3 = (int) (value);
                // The plain name log is its own literal. String equality needs the whole text to
                // match, so "log" never selects a branch such as logBi, and "logBi" never selects
                // this one.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (log)");
            }

            else if (name == "logExpand") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_EXPAND",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logExpand)");
            }

            else if (name == "logFile") {
                int val3 = (int) (value);
                // Same non-negative rule as the other log names; 0 is forwarded.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_FILE",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logFile)");
            }

            else if (name == "logOrder") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_LOG_ORDER",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (logOrder)");
            }

            else if (name == "simScaling") throw new ParameterError("Invalid value for parameter (simScaling)");
            else if (name == "simScalingMethod") throw new ParameterError("Invalid value for parameter (simScalingMethod)");
            else if (name == "simPrimalPhaseoneMethod") {
                int val3 = (int) (value);
                // The inclusive range 0 to 10 gives eleven accepted values, and the
                // simDualPhaseoneMethod branch below uses the identical range.
                if (0 <= val3 && val3 <= 10) {
                    M.Task_put_param("MSK_IPAR_SIM_PRIMAL_PHASEONE_METHOD",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)");
            }

            else if (name == "simDualPhaseoneMethod") {
                int val3 = (int) (value);
                if (0 <= val3 && val3 <= 10) {
                    M.Task_put_param("MSK_IPAR_SIM_DUAL_PHASEONE_METHOD",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)");
            }

            else if (name == "simMaxNumSetbacks") {
                int val3 = (int) (value);
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_SIM_MAX_NUM_SETBACKS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)");
            }

            else if (name == "simHotstart") throw new ParameterError("Invalid value for parameter (simHotstart)");
            else if (name == "simBasisFactorUse") throw new ParameterError("Invalid value for parameter (simBasisFactorUse)");
            else if (name == "simDegen") throw new ParameterError("Invalid value for parameter (simDegen)");
            else if (name == "simReformulation") throw new ParameterError("Invalid value for parameter (simReformulation)");
            else if (name == "simExploitDupvec") throw new ParameterError("Invalid value for parameter (simExploitDupvec)");
            else if (name == "simSaveLu") throw new ParameterError("Invalid value for parameter (simSaveLu)");
            else if (name == "simNonSingular") throw new ParameterError("Invalid value for parameter (simNonSingular)");
            else if (name == "simDualCrash") {
                int val3 = (int) (value);
                // Same test as simPrimalCrash, so both crash settings accept 0 and reject -1.
                if (0 <= val3) {
                    M.Task_put_param("MSK_IPAR_SIM_DUAL_CRASH",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simDualCrash)");
            }

            else if (name == "infeasPreferPrimal") throw new ParameterError("Invalid value for parameter (infeasPreferPrimal)");
            else if (name == "mioRootRepeatPresolveLevel") {
                int val3 = (int) (value);
                // The inclusive range -1 to 1, the same as mioCutSelectionLevel, gives three
                // accepted values.
                if (-1 <= val3 && val3 <= 1) {
                    M.Task_put_param("MSK_IPAR_MIO_ROOT_REPEAT_PRESOLVE_LEVEL",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)");
            }

            else if (name == "mioCutCmir") throw new ParameterError("Invalid value for parameter (mioCutCmir)");
            else if (name == "mioCutClique") throw new ParameterError("Invalid value for parameter (mioCutClique)");
            else if (name == "mioCutImpliedBound") throw new ParameterError("Invalid value for parameter (mioCutImpliedBound)");
            else if (name == "mioCutKnapsackCover") throw new ParameterError("Invalid value for parameter (mioCutKnapsackCover)");
            else if (name == "mioCutGmi") throw new ParameterError("Invalid value for parameter (mioCutGmi)");
            else if (name == "mioConstructSol") throw new ParameterError("Invalid value for parameter (mioConstructSol)");
            else if (name == "presolveLindepRelWorkTrh") {
                int val3 = (int) (value);
                // The two presolveLindep work thresholds take any int with no check, so a negative
                // value reaches the model as it stands.
                M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_REL_WORK_TRH",
                                 val3);
            }

            else if (name == "presolveLindepAbsWorkTrh") {
                int val3 = (int) (value);
                M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_ABS_WORK_TRH",
                                 val3);
            }

            else if (name == "cacheLicense") throw new ParameterError("Invalid value for parameter (cacheLicense)");
            else if (name == "intpntRegularizationUse") throw new ParameterError("Invalid value for parameter (intpntRegularizationUse)");
            else if (name == "simSolveForm") throw new ParameterError("Invalid value for parameter (simSolveForm)");
            else if (name == "simSwitchOptimizer") throw new ParameterError("Invalid value for parameter (simSwitchOptimizer)");
            else if (name == "mioRinsMaxNodes") {
                int val3 = (int) (value);
                // The floor is -1, as for intpntMaxNumCor: -1 is forwarded, -2 throws, and there
                // is no upper limit.
                if (-1 <= val3) {
                    M.Task_put_param("MSK_IPAR_MIO_RINS_MAX_NODES",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)");
            }

            else if (name == "optimizerMaxTime") {
                // From here on, the branches convert value to double. Every 32-bit int converts
                // exactly, because a double holds all such integers without rounding; for example,
                // 3 becomes 3.0. So only whole numbers reach these settings through this method.
                double val3 = (double) (value);
                // No range test: a negative int such as -1 becomes -1.0 and is forwarded.
                M.Task_put_param("MSK_DPAR_OPTIMIZER_MAX_TIME",
                                 val3);
            }

            else if (name == "lowerObjCut") {
                double val3 = (double) (value);
                // lowerObjCut, upperObjCut and the two finite-threshold settings that follow are
                // each forwarded on their own, with no comparison between them, so this method
                // does not require the lower cut to sit below the upper cut.
                M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT",
                                 val3);
            }

            else if (name == "upperObjCut") {
                double val3 = (double) (value);
                M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT",
                                 val3);
            }

            else if (name == "upperObjCutFiniteTrh") {
                double val3 = (double) (value);
                M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT_FINITE_TRH",
                                 val3);
            }

            else if (name == "lowerObjCutFiniteTrh") {
                double val3 = (double) (value);
                M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT_FINITE_TRH",
                                 val3);
            }

            else if (name == "intpntTolRelGap") {
                double val3 = (double) (value);
                // The floor is 1e-14. With an int argument, 0 and negatives throw, and any value
                // of 1 or more passes because the smallest positive int is far above the floor.
                if (1e-14 <= val3) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_GAP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolRelGap)");
            }

            else if (name == "intpntTolStepSize") {
                double val3 = (double) (value);
                // This is a closed range of 0.0 to 1.0 applied to a whole number, so only 0 and 1
                // are accepted: 0 becomes 0.0, 1 becomes 1.0, and 2 throws.
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_STEP_SIZE",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolStepSize)");
            }

            else if (name == "simLuTolRelPiv") {
                double val3 = (double) (value);
                if (0.000001 <= val3 && val3 <= 0.999999) {
                    M.Task_put_param("MSK_DPAR_SIM_LU_TOL_REL_PIV",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simLuTolRelPiv)");
            }

            else if (name == "intpntTolRelStep") {
                double val3 = (double) (value);
                if (0.0001 <= val3 && val3 <= 0.999999) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_STEP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolRelStep)");
            }

            else if (name == "intpntTolPath") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 0.9999) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_PATH",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolPath)");
            }

            else if (name == "intpntTolPfeas") {
                double val3 = (double) (value);
                // The Pfeas, Dfeas, MuRed and Infeas tolerances, and the RelGap tolerance of the
                // Co and Qo variants, all use this same closed 0.0 to 1.0 range with inclusive
                // ends.
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_PFEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolPfeas)");
            }

            else if (name == "intpntTolDfeas") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_DFEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolDfeas)");
            }

            else if (name == "intpntTolMuRed") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_MU_RED",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolMuRed)");
            }

            else if (name == "intpntTolInfeas") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_INFEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolInfeas)");
            }

            else if (name == "intpntCoTolRelGap") {
                double val3 = (double) (value);
                // Same closed range as the plain intpnt tolerances: 0 and 1 are forwarded and any
                // other int throws.
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_REL_GAP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntCoTolRelGap)");
            }

            else if (name == "intpntCoTolPfeas") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_PFEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntCoTolPfeas)");
            }

            else if (name == "intpntCoTolDfeas") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_DFEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntCoTolDfeas)");
            }

            else if (name == "intpntCoTolMuRed") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_MU_RED",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntCoTolMuRed)");
            }

            else if (name == "intpntCoTolNearRel") {
                double val3 = (double) (value);
                // A floor with no ceiling. With an int argument, 0 throws and 1 passes, and a
                // large value such as 1000 becomes 1000.0 and is forwarded.
                if (1.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_NEAR_REL",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntCoTolNearRel)");
            }

            else if (name == "intpntCoTolInfeas") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_INFEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntCoTolInfeas)");
            }

            else if (name == "intpntQoTolRelGap") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_REL_GAP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntQoTolRelGap)");
            }

            else if (name == "intpntQoTolPfeas") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_PFEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntQoTolPfeas)");
            }

            else if (name == "intpntQoTolDfeas") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_DFEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntQoTolDfeas)");
            }

            else if (name == "intpntQoTolMuRed") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_MU_RED",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntQoTolMuRed)");
            }

            else if (name == "intpntQoTolNearRel") {
                double val3 = (double) (value);
                // Same floor of 1.0 as intpntCoTolNearRel, while every other Qo tolerance here
                // uses the closed 0.0 to 1.0 range instead.
                if (1.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_NEAR_REL",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntQoTolNearRel)");
            }

            else if (name == "intpntQoTolInfeas") {
                double val3 = (double) (value);
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_INFEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntQoTolInfeas)");
            }

            else if (name == "intpntTolPsafe") {
                double val3 = (double) (value);
                // The floor 0.0001 lies between 0 and 1, so with an int argument 0 throws and 1 is
                // the smallest accepted value. intpntTolDsafe below uses the same floor.
                if (0.0001 <= val3) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_PSAFE",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolPsafe)");
            }

            else if (name == "intpntTolDsafe") {
                double val3 = (double) (value);
                if (0.0001 <= val3) {
                    M.Task_put_param("MSK_DPAR_INTPNT_TOL_DSAFE",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (intpntTolDsafe)");
            }

            else if (name == "mioMaxTime") {
                double val3 = (double) (value);
                // No check; mioDisableTermTime below is likewise forwarded for any int, negatives
                // included.
                M.Task_put_param("MSK_DPAR_MIO_MAX_TIME",
                                 val3);
            }

            else if (name == "mioDisableTermTime") {
                double val3 = (double) (value);
                M.Task_put_param("MSK_DPAR_MIO_DISABLE_TERM_TIME",
                                 val3);
            }

            else if (name == "mioRelGapConst") {
                double val3 = (double) (value);
                // The floor is 1e-15, so 0 is rejected and 1 is the smallest int that passes.
                if (1e-15 <= val3) {
                    M.Task_put_param("MSK_DPAR_MIO_REL_GAP_CONST",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioRelGapConst)");
            }

            else if (name == "mioTolRelGap") {
                double val3 = (double) (value);
                // 0 is accepted here, unlike mioRelGapConst, where 0 fails the 1e-15 floor. The
                // near and absolute gap settings that follow use this same 0.0 floor.
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_MIO_TOL_REL_GAP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioTolRelGap)");
            }

            else if (name == "mioNearTolRelGap") {
                double val3 = (double) (value);
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_MIO_NEAR_TOL_REL_GAP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioNearTolRelGap)");
            }

            else if (name == "mioTolAbsGap") {
                double val3 = (double) (value);
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_GAP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioTolAbsGap)");
            }

            else if (name == "mioNearTolAbsGap") {
                double val3 = (double) (value);
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_MIO_NEAR_TOL_ABS_GAP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioNearTolAbsGap)");
            }

            else if (name == "mioTolAbsRelaxInt") {
                double val3 = (double) (value);
                // 0.000000001 is the same number as 1e-9, the floor that basisTolX and basisTolS
                // use below, only written out. 0 throws and 1 passes.
                if (0.000000001 <= val3) {
                    M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_RELAX_INT",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioTolAbsRelaxInt)");
            }

            else if (name == "basisTolX") {
                double val3 = (double) (value);
                if (1e-9 <= val3) {
                    M.Task_put_param("MSK_DPAR_BASIS_TOL_X",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (basisTolX)");
            }

            else if (name == "basisTolS") {
                double val3 = (double) (value);
                if (1e-9 <= val3) {
                    M.Task_put_param("MSK_DPAR_BASIS_TOL_S",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (basisTolS)");
            }

            else if (name == "basisRelTolS") {
                double val3 = (double) (value);
                // Here the floor is 0.0 rather than 1e-9, so 0 is accepted for basisRelTolS but
                // rejected for basisTolX and basisTolS.
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_BASIS_REL_TOL_S",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (basisRelTolS)");
            }

            else if (name == "presolveTolX") {
                double val3 = (double) (value);
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_X",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (presolveTolX)");
            }

            else if (name == "presolveTolS") {
                double val3 = (double) (value);
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_S",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (presolveTolS)");
            }

            else if (name == "presolveTolAij") {
                double val3 = (double) (value);
                // This is the only presolve tolerance in this method with a floor above zero;
                // presolveTolX, presolveTolS and the two Lindep tolerances all accept 0.
                if (1e-15 <= val3) {
                    M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_AIJ",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (presolveTolAij)");
            }

            else if (name == "presolveTolAbsLindep") {
                double val3 = (double) (value);
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_ABS_LINDEP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (presolveTolAbsLindep)");
            }

            else if (name == "presolveTolRelLindep") {
                double val3 = (double) (value);
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_REL_LINDEP",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (presolveTolRelLindep)");
            }

            else if (name == "simplexAbsTolPiv") {
                double val3 = (double) (value);
                // The floor is 1e-12: 0 throws and any positive int passes.
                if (1e-12 <= val3) {
                    M.Task_put_param("MSK_DPAR_SIMPLEX_ABS_TOL_PIV",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (simplexAbsTolPiv)");
            }

            else if (name == "mioTolFeas") {
                double val3 = (double) (value);
                if (1.0e-9 <= val3 && val3 <= 1.0e-3) {
                    M.Task_put_param("MSK_DPAR_MIO_TOL_FEAS",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioTolFeas)");
            }

            else if (name == "anaSolInfeasTol") {
                double val3 = (double) (value);
                // An inclusive 0.0 floor, so 0 is forwarded as 0.0 and there is no upper limit.
                if (0.0 <= val3) {
                    M.Task_put_param("MSK_DPAR_ANA_SOL_INFEAS_TOL",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (anaSolInfeasTol)");
            }

            else if (name == "mioTolRelDualBoundImprovement") {
                double val3 = (double) (value);
                // This is the last named branch, using a closed 0.0 to 1.0 range, so 0 and 1 are
                // forwarded. A name that matched none of the literals reaches the closing else and
                // gets a ParameterError with the text Unknown parameter, which does not include
                // the name.
                if (0.0 <= val3 && val3 <= 1.0) {
                    M.Task_put_param("MSK_DPAR_MIO_TOL_REL_DUAL_BOUND_IMPROVEMENT",
                                     val3);
                } else throw new ParameterError("Invalid value for parameter (mioTolRelDualBoundImprovement)");
            }

            else throw new ParameterError("Unknown parameter");
        }
        
    } // class Parameters
    
}
