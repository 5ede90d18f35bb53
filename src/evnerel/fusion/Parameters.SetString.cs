namespace evnerel {
    namespace fusion {

        public partial class Parameters {
            /// <summary>
            /// Names are tested from the top down, so a name near the end, such as
            /// mioTolRelDualBoundImprovement, is compared against every earlier literal before it
            /// matches. A null name equals none of the literals, because C# string == returns false
            /// when only one side is null, so it falls through to ParameterError("Unknown
            /// parameter"). That final message does not repeat the name, unlike the per-branch
            /// messages. A value that fails its branch's check never reaches M.Task_put_param, so a
            /// rejected call makes no write.
            /// </summary>
            public static void SetParameter(Model M, string name, string value)
            {
                // On/off settings are translated by String_to_onoffkey_value into an int code, and
                // a negative result is the only thing treated as unrecognized text. These branches
                // have no try block. An exception thrown by the lookup itself, rather than a
                // negative return, therefore propagates unchanged instead of becoming
                // ParameterError.
                if (name == "autoUpdateSolInfo")
                {
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (autoUpdateSolInfo)"); }
                    // The int code from the lookup is what gets passed, not the caller's text. The
                    // key string is fixed for this branch and has no link to the camel-case name
                    // the caller used.
                    M.Task_put_param("MSK_IPAR_AUTO_UPDATE_SOL_INFO",keyvalue);
                }
                else if (name == "removeUnusedSolutions")
                {
                    // This is the same on/off pattern as autoUpdateSolInfo. Only the key string
                    // and the parameter named in the error message differ, so the caller can still
                    // tell which setting was refused.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (removeUnusedSolutions)"); }
                    M.Task_put_param("MSK_IPAR_REMOVE_UNUSED_SOLUTIONS",keyvalue);
                }
                else if (name == "numThreads")
                {
                    // The try covers both the conversion and the write. A ValueConversionError
                    // raised anywhere inside it, by ToInt or by Task_put_param, is rethrown as
                    // ParameterError. The ParameterError from the else branch is not a
                    // ValueConversionError, so this catch does not intercept it, and it leaves the
                    // method as it was thrown.
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // Only a lower bound applies. "0" and "64" are passed on as 0 and 64, "-1"
                        // throws, and this method sets no upper limit on the thread count.
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_NUM_THREADS",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (numThreads)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (numThreads)"); }
                }
                else if (name == "intpntMultiThread")
                {
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (intpntMultiThread)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_MULTI_THREAD",keyvalue);
                }
                else if (name == "mtSpincount")
                {
                    // This and every other ToInt branch use the same try/catch shape. The only
                    // differences between them are the bounds in the if and whether an if is
                    // present at all.
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // This is a closed range with both ends inclusive because both tests use
                        // <=. "1000000000" is accepted, while "1000000001" and "-5" throw
                        // ParameterError.
                        if (0 <= ivalue && ivalue <= 1000000000)
                        { M.Task_put_param("MSK_IPAR_MT_SPINCOUNT",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (mtSpincount)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mtSpincount)"); }
                }
                else if (name == "optimizer")
                {
                    // String_to_optimizertype_value also serves biCleanOptimizer, mioRootOptimizer
                    // and mioNodeOptimizer further down. The texts it accepts therefore govern all
                    // four settings at once.
                    int keyvalue = String_to_optimizertype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (optimizer)"); }
                    // The code stored here comes from the same lookup as mioRootOptimizer's, so
                    // one text gives the same int under both keys.
                    M.Task_put_param("MSK_IPAR_OPTIMIZER",keyvalue);
                }
                else if (name == "biMaxIterations")
                {
                    try
                    {
                        // The conversion happens inside the try so that unparseable text is
                        // reported under biMaxIterations rather than as a bare
                        // ValueConversionError.
                        int ivalue = Utils.Tools.ToInt(value);
                        // Zero passes the 0 <= test, so "0" is forwarded as a cap of 0; only
                        // strictly negative integers are refused.
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_BI_MAX_ITERATIONS",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (biMaxIterations)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (biMaxIterations)"); }
                }
                else if (name == "licenseTrhExpiryWrn")
                {
                    // The name is matched exactly as spelled, licenseTrhExpiryWrn. A caller
                    // writing any other spelling falls through to the Unknown parameter error
                    // rather than to this branch.
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // This is a nonnegative integer with no upper bound. "30" is passed as 30,
                        // and "-30" throws before the write.
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LICENSE_TRH_EXPIRY_WRN",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)"); }
                }
                else if (name == "logCutSecondOpt")
                {
                    // logCutSecondOpt follows the nonnegative-integer rule, with no cap. "3" goes
                    // through, and any negative value is reported with this parameter's name.
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // Because the condition is 0 <= ivalue, an int.MaxValue result from ToInt
                        // would still be accepted here.
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_CUT_SECOND_OPT",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logCutSecondOpt)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logCutSecondOpt)"); }
                }
                else if (name == "logAnaPro")
                {
                    // logAnaPro accepts zero and above. Text that ToInt cannot turn into an int
                    // arrives at the catch and is rethrown under this name.
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_ANA_PRO",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logAnaPro)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logAnaPro)"); }
                }
                else if (name == "logResponse")
                {
                    // logResponse has the same shape as the other log levels, with one inclusive
                    // lower bound of 0 and no upper bound.
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // Any nonnegative result is forwarded unchanged. For example "2" reaches
                        // Task_put_param as the int 2.
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_RESPONSE",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logResponse)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logResponse)"); }
                }
                else if (name == "logBi")
                {
                    // logBi and logBiFreq below are checked independently. Setting one never
                    // touches the other key, and the order of calls does not matter to this
                    // method.
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // A value of 0 is valid here, since the test is 0 <= ivalue and not 0 <
                        // ivalue.
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_BI",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logBi)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logBi)"); }
                }
                else if (name == "logBiFreq")
                {
                    // logBiFreq is also a nonnegative integer. A negative value such as "-10" is
                    // rejected in the else branch, not in the catch.
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_BI_FREQ",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logBiFreq)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logBiFreq)"); }
                }
                else if (name == "biCleanOptimizer")
                {
                    // This uses the same optimizer lookup as the optimizer branch. A negative
                    // result means the text named no known choice and is reported under
                    // biCleanOptimizer.
                    int keyvalue = String_to_optimizertype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (biCleanOptimizer)"); }
                    M.Task_put_param("MSK_IPAR_BI_CLEAN_OPTIMIZER",keyvalue);
                }
                else if (name == "intpntStartingPoint")
                {
                    // String_to_startpointtype_value is called only in this branch, so its
                    // accepted texts matter to intpntStartingPoint alone.
                    int keyvalue = String_to_startpointtype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (intpntStartingPoint)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_STARTING_POINT",keyvalue);
                }
                else if (name == "intpntDiffStep")
                {
                    // The on/off lookup is shared with dozens of branches in this method. Changing
                    // what it accepts changes every on/off setting together.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (intpntDiffStep)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_DIFF_STEP",keyvalue);
                }
                else if (name == "intpntScaling")
                {
                    // String_to_scalingtype_value is reused for simScaling further down, so
                    // interior-point and simplex scaling accept the same set of texts.
                    int keyvalue = String_to_scalingtype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (intpntScaling)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_SCALING",keyvalue);
                }
                else if (name == "intpntSolveForm")
                {
                    // String_to_solveform_value also serves simSolveForm, giving both settings the
                    // same vocabulary.
                    int keyvalue = String_to_solveform_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (intpntSolveForm)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_SOLVE_FORM",keyvalue);
                }
                else if (name == "logIntpnt")
                {
                    // logIntpnt is a nonnegative integer, with no cap and with 0 allowed.
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_INTPNT",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logIntpnt)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logIntpnt)"); }
                }
                else if (name == "intpntMaxIterations")
                {
                    try
                    {
                        // This is parsed with ToInt, so fractional text is converted or refused
                        // entirely by ToInt and never rounded by this method.
                        int ivalue = Utils.Tools.ToInt(value);
                        // The only rule here is 0 <= ivalue. "500" is passed on, and "-500" throws
                        // ParameterError naming intpntMaxIterations.
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_INTPNT_MAX_ITERATIONS",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntMaxIterations)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntMaxIterations)"); }
                }
                else if (name == "intpntOffColTrh")
                {
                    try
                    {
                        // intpntOffColTrh has the same nonnegative rule. The threshold is passed
                        // as an int, with no scaling or unit change in this method.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_INTPNT_OFF_COL_TRH",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntOffColTrh)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntOffColTrh)"); }
                }
                else if (name == "intpntOrderMethod")
                {
                    // String_to_orderingtype_value appears only in this branch.
                    int keyvalue = String_to_orderingtype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (intpntOrderMethod)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_ORDER_METHOD",keyvalue);
                }
                else if (name == "intpntBasis")
                {
                    // String_to_basindtype_value is also used by this branch alone. A negative
                    // return means the text was not one of its accepted words.
                    int keyvalue = String_to_basindtype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (intpntBasis)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_BASIS",keyvalue);
                }
                else if (name == "biIgnoreMaxIter")
                {
                    // This is an on/off flag. The int code is written under the BI_IGNORE_MAX_ITER
                    // key when the lookup result is zero or above.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (biIgnoreMaxIter)"); }
                    M.Task_put_param("MSK_IPAR_BI_IGNORE_MAX_ITER",keyvalue);
                }
                else if (name == "biIgnoreNumError")
                {
                    // biIgnoreNumError is a separate on/off flag with its own key. Setting it has
                    // no effect on biIgnoreMaxIter.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (biIgnoreNumError)"); }
                    M.Task_put_param("MSK_IPAR_BI_IGNORE_NUM_ERROR",keyvalue);
                }
                else if (name == "intpntMaxNumCor")
                {
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // The lower bound here is -1 rather than 0, so "-1" is forwarded while
                        // "-2" is rejected. mioRinsMaxNodes uses the same -1 floor.
                        if (-1 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_INTPNT_MAX_NUM_COR",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)"); }
                }
                else if (name == "presolveUse")
                {
                    // String_to_presolvemode_value is used only for presolveUse. Its negative
                    // return is the rejection signal.
                    int keyvalue = String_to_presolvemode_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (presolveUse)"); }
                    M.Task_put_param("MSK_IPAR_PRESOLVE_USE",keyvalue);
                }
                else if (name == "presolveLevel")
                {
                    try
                    {
                        // This branch has no range check at all. Whatever int ToInt returns,
                        // negatives included, goes straight to Task_put_param.
                        int ivalue = Utils.Tools.ToInt(value);
                        // Because nothing can fail after conversion except the call itself, the
                        // catch below can only fire for a ValueConversionError. A bad number is
                        // never the cause.
                        M.Task_put_param("MSK_IPAR_PRESOLVE_LEVEL",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveLevel)"); }
                }
                else if (name == "logPresolve")
                {
                    try
                    {
                        // logPresolve uses the nonnegative rule. "1" is forwarded, and "-1" is
                        // refused before the write.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_PRESOLVE",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logPresolve)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logPresolve)"); }
                }
                else if (name == "presolveLindepUse")
                {
                    // This is an on/off setting. Note that presolveLindepUse is a flag, while
                    // presolveLindepRelWorkTrh and presolveLindepAbsWorkTrh further down are
                    // unchecked integers.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (presolveLindepUse)"); }
                    M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_USE",keyvalue);
                }
                else if (name == "presolveEliminatorMaxNumTries")
                {
                    try
                    {
                        // presolveEliminatorMaxNumTries is written without bounds, so "-1" and "0"
                        // both pass as long as ToInt converts them.
                        int ivalue = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_NUM_TRIES",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveEliminatorMaxNumTries)"); }
                }
                else if (name == "presolveEliminatorMaxFill")
                {
                    try
                    {
                        // presolveEliminatorMaxFill is also unbounded here. Only a conversion
                        // failure can make this branch throw ParameterError.
                        int ivalue = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_FILL",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveEliminatorMaxFill)"); }
                }
                else if (name == "simPrimalCrash")
                {
                    try
                    {
                        // simPrimalCrash must be zero or above, with no maximum.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_CRASH",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (simPrimalCrash)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simPrimalCrash)"); }
                }
                else if (name == "logSim")
                {
                    try
                    {
                        // logSim, logSimMinor and logSimFreq each follow the nonnegative-integer
                        // rule, and each writes its own key.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_SIM",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logSim)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logSim)"); }
                }
                else if (name == "logSimMinor")
                {
                    try
                    {
                        // This is the same inclusive lower bound of 0. A value like "3" reaches
                        // MSK_IPAR_LOG_SIM_MINOR as 3.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_SIM_MINOR",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logSimMinor)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logSimMinor)"); }
                }
                else if (name == "logSimFreq")
                {
                    try
                    {
                        // logSimFreq rejects negatives in the else branch and unparseable text in
                        // the catch. Both produce the same message, so the caller cannot tell them
                        // apart from the text alone.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_SIM_FREQ",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logSimFreq)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logSimFreq)"); }
                }
                else if (name == "simPrimalRestrictSelection")
                {
                    try
                    {
                        // This is one of the few integer settings with an upper bound as well as a
                        // lower one.
                        int ivalue = Utils.Tools.ToInt(value);
                        // The range is 0 to 100 inclusive. "0", "50" and "100" pass, while "101"
                        // and "-1" throw. simDualRestrictSelection below uses the same range.
                        if (0 <= ivalue && ivalue <= 100)
                        { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_RESTRICT_SELECTION",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)"); }
                }
                else if (name == "simPrimalSelection")
                {
                    // String_to_simseltype_value is shared by simPrimalSelection and
                    // simDualSelection, so both take the same words.
                    int keyvalue = String_to_simseltype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simPrimalSelection)"); }
                    M.Task_put_param("MSK_IPAR_SIM_PRIMAL_SELECTION",keyvalue);
                }
                else if (name == "simDualRestrictSelection")
                {
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // This mirrors simPrimalRestrictSelection with the same 0 to 100 inclusive
                        // bounds. The two settings are independent keys.
                        if (0 <= ivalue && ivalue <= 100)
                        { M.Task_put_param("MSK_IPAR_SIM_DUAL_RESTRICT_SELECTION",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)"); }
                }
                else if (name == "simDualSelection")
                {
                    // This is the dual-side use of the simplex selection lookup. A negative code
                    // is rejected with simDualSelection in the message.
                    int keyvalue = String_to_simseltype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simDualSelection)"); }
                    M.Task_put_param("MSK_IPAR_SIM_DUAL_SELECTION",keyvalue);
                }
                else if (name == "simMaxIterations")
                {
                    try
                    {
                        // simMaxIterations must be zero or more. "10000" passes, and "-1" is
                        // refused.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_SIM_MAX_ITERATIONS",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (simMaxIterations)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simMaxIterations)"); }
                }
                else if (name == "simHotstartLu")
                {
                    // This is an on/off flag. Because there is no try here, only a negative lookup
                    // result produces this branch's ParameterError.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simHotstartLu)"); }
                    M.Task_put_param("MSK_IPAR_SIM_HOTSTART_LU",keyvalue);
                }
                else if (name == "simRefactorFreq")
                {
                    try
                    {
                        // simRefactorFreq is a nonnegative integer with no cap, so "0" is
                        // accepted.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_SIM_REFACTOR_FREQ",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (simRefactorFreq)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simRefactorFreq)"); }
                }
                else if (name == "mioMode")
                {
                    // String_to_miomode_value is used only by mioMode.
                    int keyvalue = String_to_miomode_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioMode)"); }
                    M.Task_put_param("MSK_IPAR_MIO_MODE",keyvalue);
                }
                else if (name == "logMio")
                {
                    try
                    {
                        // logMio requires zero or above, unlike logMioFreq just below, which has
                        // no check.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_MIO",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logMio)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logMio)"); }
                }
                else if (name == "logMioFreq")
                {
                    try
                    {
                        // logMioFreq has no bound test, so "-1" is forwarded as -1. In this method
                        // it is the only log-named integer setting without the 0 <= rule.
                        int ivalue = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_LOG_MIO_FREQ",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logMioFreq)"); }
                }
                else if (name == "mioMaxNumRelaxs")
                {
                    try
                    {
                        // mioMaxNumRelaxs, mioMaxNumBranches and mioMaxNumSolutions all forward
                        // any convertible integer. Negative limits are not filtered here.
                        int ivalue = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_RELAXS",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumRelaxs)"); }
                }
                else if (name == "mioMaxNumBranches")
                {
                    try
                    {
                        // This is unbounded like the relaxation limit. The catch only translates
                        // conversion failure into ParameterError.
                        int ivalue = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_BRANCHES",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumBranches)"); }
                }
                else if (name == "mioMaxNumSolutions")
                {
                    try
                    {
                        // Any int from ToInt is passed on, for example "-1" or "1000".
                        int ivalue = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_SOLUTIONS",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumSolutions)"); }
                }
                else if (name == "mioNodeSelection")
                {
                    // String_to_mionodeseltype_value serves only mioNodeSelection.
                    int keyvalue = String_to_mionodeseltype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioNodeSelection)"); }
                    M.Task_put_param("MSK_IPAR_MIO_NODE_SELECTION",keyvalue);
                }
                else if (name == "mioHeuristicLevel")
                {
                    try
                    {
                        // mioHeuristicLevel is unbounded here, while the neighbouring probing,
                        // cut-selection and VB-detection levels each have a closed range.
                        int ivalue = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_MIO_HEURISTIC_LEVEL",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioHeuristicLevel)"); }
                }
                else if (name == "mioProbingLevel")
                {
                    try
                    {
                        // This is the first of three MIO level settings whose lower bound is -1
                        // and whose upper bound differs per setting.
                        int ivalue = Utils.Tools.ToInt(value);
                        // The range is -1 to 3 inclusive, so exactly five values are accepted: -1,
                        // 0, 1, 2 and 3. "4" and "-2" throw.
                        if (-1 <= ivalue && ivalue <= 3)
                        { M.Task_put_param("MSK_IPAR_MIO_PROBING_LEVEL",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioProbingLevel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioProbingLevel)"); }
                }
                else if (name == "mioCutSelectionLevel")
                {
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // The narrower range -1 to 1 admits only three values. "2" is rejected
                        // here even though mioProbingLevel would accept it.
                        if (-1 <= ivalue && ivalue <= 1)
                        { M.Task_put_param("MSK_IPAR_MIO_CUT_SELECTION_LEVEL",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)"); }
                }
                else if (name == "mioVbDetectionLevel")
                {
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // The range -1 to 2 inclusive admits four values. "3" is refused, and "-1"
                        // passes.
                        if (-1 <= ivalue && ivalue <= 2)
                        { M.Task_put_param("MSK_IPAR_MIO_VB_DETECTION_LEVEL",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)"); }
                }
                else if (name == "mioBranchDir")
                {
                    // String_to_branchdir_value is used only for mioBranchDir.
                    int keyvalue = String_to_branchdir_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioBranchDir)"); }
                    M.Task_put_param("MSK_IPAR_MIO_BRANCH_DIR",keyvalue);
                }
                else if (name == "mioRootOptimizer")
                {
                    // The optimizer lookup is reused here, so the accepted texts match the
                    // optimizer and biCleanOptimizer settings.
                    int keyvalue = String_to_optimizertype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioRootOptimizer)"); }
                    M.Task_put_param("MSK_IPAR_MIO_ROOT_OPTIMIZER",keyvalue);
                }
                else if (name == "mioNodeOptimizer")
                {
                    // This is the node-level counterpart of mioRootOptimizer. It uses the same
                    // lookup but writes a separate key, so the two can differ.
                    int keyvalue = String_to_optimizertype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioNodeOptimizer)"); }
                    M.Task_put_param("MSK_IPAR_MIO_NODE_OPTIMIZER",keyvalue);
                }
                else if (name == "mioPerspectiveReformulate")
                {
                    // This is an on/off flag written under the perspective-reformulation key when
                    // the lookup result is not negative.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioPerspectiveReformulate)"); }
                    M.Task_put_param("MSK_IPAR_MIO_PERSPECTIVE_REFORMULATE",keyvalue);
                }
                else if (name == "writeLpQuotedNames")
                {
                    // This is an on/off flag for quoted names. It has no interaction with
                    // writeLpLineWidth or writeLpTermsPerLine in this method.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (writeLpQuotedNames)"); }
                    M.Task_put_param("MSK_IPAR_WRITE_LP_QUOTED_NAMES",keyvalue);
                }
                else if (name == "writeLpLineWidth")
                {
                    try
                    {
                        // The LP line-width value is parsed as an int, so text that ToInt refuses
                        // ends in the catch.
                        int ivalue = Utils.Tools.ToInt(value);
                        // The lower bound is 40, not 0. "39" is rejected, while "40" and "120" are
                        // passed on, and there is no upper bound.
                        if (40 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_WRITE_LP_LINE_WIDTH",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (writeLpLineWidth)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (writeLpLineWidth)"); }
                }
                else if (name == "writeLpTermsPerLine")
                {
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // writeLpTermsPerLine accepts zero and above, so "0" passes the check.
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_WRITE_LP_TERMS_PER_LINE",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)"); }
                }
                else if (name == "writeLpFullObj")
                {
                    // This is an on/off flag using the shared lookup, with no try block.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (writeLpFullObj)"); }
                    M.Task_put_param("MSK_IPAR_WRITE_LP_FULL_OBJ",keyvalue);
                }
                else if (name == "logInfeasAna")
                {
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // logInfeasAna is a nonnegative integer with no cap.
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_INFEAS_ANA",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logInfeasAna)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logInfeasAna)"); }
                }
                else if (name == "licenseWait")
                {
                    // licenseWait is an on/off flag, and the int code goes under the LICENSE_WAIT
                    // key.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (licenseWait)"); }
                    M.Task_put_param("MSK_IPAR_LICENSE_WAIT",keyvalue);
                }
                else if (name == "licenseSuppressExpireWrns")
                {
                    // This is another license-related on/off flag. It is independent of
                    // licenseWait and licenseDebug.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (licenseSuppressExpireWrns)"); }
                    M.Task_put_param("MSK_IPAR_LICENSE_SUPPRESS_EXPIRE_WRNS",keyvalue);
                }
                else if (name == "licensePauseTime")
                {
                    try
                    {
                        // The pause time is parsed with ToInt, so fractional text is handled
                        // entirely by that conversion.
                        int ivalue = Utils.Tools.ToInt(value);
                        // The range is 0 to 1000000 inclusive. "1000000" passes, while "1000001"
                        // and "-1" throw.
                        if (0 <= ivalue && ivalue <= 1000000)
                        { M.Task_put_param("MSK_IPAR_LICENSE_PAUSE_TIME",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (licensePauseTime)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (licensePauseTime)"); }
                }
                else if (name == "licenseDebug")
                {
                    // licenseDebug is an on/off flag handled like every other onoffkey branch.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (licenseDebug)"); }
                    M.Task_put_param("MSK_IPAR_LICENSE_DEBUG",keyvalue);
                }
                else if (name == "log")
                {
                    try
                    {
                        // The setting named just "log" is matched only by the exact text "log".
                        // Names such as logMio are separate branches and do not reach this one.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (log)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (log)"); }
                }
                else if (name == "logExpand")
                {
                    try
                    {
                        // logExpand requires zero or above, with no cap.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_EXPAND",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logExpand)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logExpand)"); }
                }
                else if (name == "logFile")
                {
                    try
                    {
                        // logFile is a nonnegative integer here, and the value passed is an int,
                        // not a file path.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_FILE",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logFile)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logFile)"); }
                }
                else if (name == "logOrder")
                {
                    try
                    {
                        // logOrder follows the same 0 <= rule as the other log levels.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_LOG_ORDER",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (logOrder)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logOrder)"); }
                }
                else if (name == "simScaling")
                {
                    // This uses the scaling lookup shared with intpntScaling, but writes the
                    // simplex key.
                    int keyvalue = String_to_scalingtype_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simScaling)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SCALING",keyvalue);
                }
                else if (name == "simScalingMethod")
                {
                    // String_to_scalingmethod_value is distinct from the scaling-type lookup and
                    // is used only by simScalingMethod.
                    int keyvalue = String_to_scalingmethod_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simScalingMethod)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SCALING_METHOD",keyvalue);
                }
                else if (name == "simPrimalPhaseoneMethod")
                {
                    try
                    {
                        // Phase-one method values are integers, not looked-up words, in both this
                        // branch and the dual one below.
                        int ivalue = Utils.Tools.ToInt(value);
                        // The range is 0 to 10 inclusive, so eleven values are accepted. "10"
                        // passes, and "11" is rejected.
                        if (0 <= ivalue && ivalue <= 10)
                        { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_PHASEONE_METHOD",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)"); }
                }
                else if (name == "simDualPhaseoneMethod")
                {
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // This has the same 0 to 10 inclusive range as the primal phase-one
                        // setting. The two keys are set independently.
                        if (0 <= ivalue && ivalue <= 10)
                        { M.Task_put_param("MSK_IPAR_SIM_DUAL_PHASEONE_METHOD",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)"); }
                }
                else if (name == "simMaxNumSetbacks")
                {
                    try
                    {
                        // simMaxNumSetbacks is a nonnegative integer with no cap.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_SIM_MAX_NUM_SETBACKS",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)"); }
                }
                else if (name == "simHotstart")
                {
                    // String_to_simhotstart_value is used only by simHotstart. It is separate from
                    // the on/off lookup that simHotstartLu uses.
                    int keyvalue = String_to_simhotstart_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simHotstart)"); }
                    M.Task_put_param("MSK_IPAR_SIM_HOTSTART",keyvalue);
                }
                else if (name == "simBasisFactorUse")
                {
                    // This is an on/off flag. Rejection relies solely on a negative return from
                    // the lookup.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simBasisFactorUse)"); }
                    M.Task_put_param("MSK_IPAR_SIM_BASIS_FACTOR_USE",keyvalue);
                }
                else if (name == "simDegen")
                {
                    // String_to_simdegen_value is used only for simDegen.
                    int keyvalue = String_to_simdegen_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simDegen)"); }
                    M.Task_put_param("MSK_IPAR_SIM_DEGEN",keyvalue);
                }
                else if (name == "simReformulation")
                {
                    // String_to_simreform_value belongs to simReformulation alone.
                    int keyvalue = String_to_simreform_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simReformulation)"); }
                    M.Task_put_param("MSK_IPAR_SIM_REFORMULATION",keyvalue);
                }
                else if (name == "simExploitDupvec")
                {
                    // String_to_simdupvec_value is used only for simExploitDupvec.
                    int keyvalue = String_to_simdupvec_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simExploitDupvec)"); }
                    M.Task_put_param("MSK_IPAR_SIM_EXPLOIT_DUPVEC",keyvalue);
                }
                else if (name == "simSaveLu")
                {
                    // simSaveLu is an on/off flag with the same shape as simHotstartLu and
                    // simBasisFactorUse.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simSaveLu)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SAVE_LU",keyvalue);
                }
                else if (name == "simNonSingular")
                {
                    // This is an on/off flag, and the code is written under
                    // MSK_IPAR_SIM_NON_SINGULAR.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simNonSingular)"); }
                    M.Task_put_param("MSK_IPAR_SIM_NON_SINGULAR",keyvalue);
                }
                else if (name == "simDualCrash")
                {
                    try
                    {
                        // simDualCrash mirrors simPrimalCrash with a 0 lower bound and no upper
                        // bound.
                        int ivalue = Utils.Tools.ToInt(value);
                        if (0 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_SIM_DUAL_CRASH",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (simDualCrash)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simDualCrash)"); }
                }
                else if (name == "infeasPreferPrimal")
                {
                    // infeasPreferPrimal is an on/off flag using the shared lookup.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (infeasPreferPrimal)"); }
                    M.Task_put_param("MSK_IPAR_INFEAS_PREFER_PRIMAL",keyvalue);
                }
                else if (name == "mioRootRepeatPresolveLevel")
                {
                    try
                    {
                        int ivalue = Utils.Tools.ToInt(value);
                        // The range is -1 to 1 inclusive, so "-1", "0" and "1" are the only
                        // accepted values.
                        if (-1 <= ivalue && ivalue <= 1)
                        { M.Task_put_param("MSK_IPAR_MIO_ROOT_REPEAT_PRESOLVE_LEVEL",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)"); }
                }
                else if (name == "mioCutCmir")
                {
                    // This begins a run of MIO cut switches, each an on/off flag with its own key,
                    // its own message and no try block.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioCutCmir)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_CMIR",keyvalue);
                }
                else if (name == "mioCutClique")
                {
                    // This is the clique cut switch. It is set independently of the other cut
                    // switches, so enabling one leaves the rest as they were.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioCutClique)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_CLIQUE",keyvalue);
                }
                else if (name == "mioCutImpliedBound")
                {
                    // This is the implied-bound cut switch, with the same handling as its
                    // neighbours.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioCutImpliedBound)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_IMPLIED_BOUND",keyvalue);
                }
                else if (name == "mioCutKnapsackCover")
                {
                    // This is the knapsack-cover cut switch. A negative lookup code is rejected
                    // under mioCutKnapsackCover.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioCutKnapsackCover)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_KNAPSACK_COVER",keyvalue);
                }
                else if (name == "mioCutGmi")
                {
                    // This is the GMI cut switch, the last of the cut flags.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioCutGmi)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_GMI",keyvalue);
                }
                else if (name == "mioConstructSol")
                {
                    // mioConstructSol is an on/off flag, not part of the cut group, although it is
                    // handled the same way.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (mioConstructSol)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CONSTRUCT_SOL",keyvalue);
                }
                else if (name == "presolveLindepRelWorkTrh")
                {
                    try
                    {
                        // This work threshold is forwarded without any range check. Only a
                        // conversion failure can make the branch throw.
                        int ivalue = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_REL_WORK_TRH",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveLindepRelWorkTrh)"); }
                }
                else if (name == "presolveLindepAbsWorkTrh")
                {
                    try
                    {
                        // This is unbounded like the relative threshold above. A negative int from
                        // ToInt is passed on as is.
                        int ivalue = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_ABS_WORK_TRH",ivalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveLindepAbsWorkTrh)"); }
                }
                else if (name == "cacheLicense")
                {
                    // cacheLicense is an on/off flag handled by the shared lookup.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (cacheLicense)"); }
                    M.Task_put_param("MSK_IPAR_CACHE_LICENSE",keyvalue);
                }
                else if (name == "intpntRegularizationUse")
                {
                    // This is an on/off flag for regularization, written under its own INTPNT key.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (intpntRegularizationUse)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_REGULARIZATION_USE",keyvalue);
                }
                else if (name == "simSolveForm")
                {
                    // This reuses the solve-form lookup from intpntSolveForm. The same text gives
                    // the same code under the simplex key.
                    int keyvalue = String_to_solveform_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simSolveForm)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SOLVE_FORM",keyvalue);
                }
                else if (name == "simSwitchOptimizer")
                {
                    // simSwitchOptimizer is an on/off flag, and the last integer-coded setting
                    // before the double-valued ones begin.
                    int keyvalue = String_to_onoffkey_value(value);
                    if (keyvalue < 0) { throw new ParameterError("Invalid value for parameter (simSwitchOptimizer)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SWITCH_OPTIMIZER",keyvalue);
                }
                else if (name == "mioRinsMaxNodes")
                {
                    try
                    {
                        // The conversion sits inside the try so that ToInt failures are reported
                        // with mioRinsMaxNodes in the message.
                        int ivalue = Utils.Tools.ToInt(value);
                        // The lower bound is -1, as in intpntMaxNumCor. "-1" is forwarded, "-2" is
                        // rejected, and there is no upper limit.
                        if (-1 <= ivalue)
                        { M.Task_put_param("MSK_IPAR_MIO_RINS_MAX_NODES",ivalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)"); }
                }
                else if (name == "optimizerMaxTime")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_OPTIMIZER_MAX_TIME",dvalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (optimizerMaxTime)"); }
                }
                else if (name == "lowerObjCut")
                {
                    try
                    {
                        // lowerObjCut is set on its own. Nothing here compares it with
                        // upperObjCut, so a lower cut above the upper one is not detected by this
                        // method.
                        double dvalue = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT",dvalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (lowerObjCut)"); }
                }
                else if (name == "upperObjCut")
                {
                    try
                    {
                        // This is unbounded like lowerObjCut. Each call sets only this one key.
                        double dvalue = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT",dvalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (upperObjCut)"); }
                }
                else if (name == "upperObjCutFiniteTrh")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT_FINITE_TRH",dvalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (upperObjCutFiniteTrh)"); }
                }
                else if (name == "lowerObjCutFiniteTrh")
                {
                    try
                    {
                        // This mirrors upperObjCutFiniteTrh, with no range test applied.
                        double dvalue = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT_FINITE_TRH",dvalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (lowerObjCutFiniteTrh)"); }
                }
                else if (name == "intpntTolRelGap")
                {
                    try
                    {
                        // From this branch on, most double settings apply a bound test.
                        // Comparisons involving NaN are always false in C#, so a NaN value would
                        // land in the else branch and be rejected.
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The floor is 1e-14 inclusive. "1e-8" passes, and "1e-15" and "0" are
                        // rejected.
                        if (1e-14 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_GAP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolRelGap)"); }
                }
                else if (name == "intpntTolStepSize")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The closed interval is 0 to 1 inclusive. "0.99" passes, and "1.01" is
                        // rejected.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_STEP_SIZE",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolStepSize)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolStepSize)"); }
                }
                else if (name == "simLuTolRelPiv")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The range is 1e-06 to 0.999999 inclusive. "0.01" passes, while "1"
                        // exceeds the upper bound and "1e-7" falls below the lower one.
                        if (1e-06 <= dvalue && dvalue <= 0.999999)
                        { M.Task_put_param("MSK_DPAR_SIM_LU_TOL_REL_PIV",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (simLuTolRelPiv)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simLuTolRelPiv)"); }
                }
                else if (name == "intpntTolRelStep")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The range is 0.0001 to 0.999999. "0.5" passes, while "0.00005" and "1"
                        // are both rejected.
                        if (0.0001 <= dvalue && dvalue <= 0.999999)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_STEP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolRelStep)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolRelStep)"); }
                }
                else if (name == "intpntTolPath")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The upper bound is 0.9999 rather than 1, so "0.99995" is rejected while
                        // "0.9999" itself passes.
                        if (0 <= dvalue && dvalue <= 0.9999)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PATH",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolPath)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolPath)"); }
                }
                else if (name == "intpntTolPfeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The interior-point feasibility, mu-reduction and infeasibility
                        // tolerances each use the closed interval 0 to 1.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PFEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolPfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolPfeas)"); }
                }
                else if (name == "intpntTolDfeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is the dual feasibility tolerance with the same bounds as the
                        // primal one. "1e-8" is accepted.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DFEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolDfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolDfeas)"); }
                }
                else if (name == "intpntTolMuRed")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The range is 0 to 1 inclusive, so both "0" and "1" are accepted.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_MU_RED",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolMuRed)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolMuRed)"); }
                }
                else if (name == "intpntTolInfeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is the last plain intpntTol setting on the 0 to 1 scale. A negative
                        // value is refused in the else branch.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_INFEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolInfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolInfeas)"); }
                }
                else if (name == "intpntCoTolRelGap")
                {
                    try
                    {
                        // The Co-prefixed tolerances that follow all use the 0 to 1 range, except
                        // intpntCoTolNearRel, which requires 1 or more.
                        double dvalue = Utils.Tools.ToDouble(value);
                        // "1e-7" passes. "2" is out of range and throws with intpntCoTolRelGap in
                        // the message.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_REL_GAP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolRelGap)"); }
                }
                else if (name == "intpntCoTolPfeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is a closed interval of 0 to 1, checked before the Co primal
                        // feasibility key is written.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_PFEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolPfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolPfeas)"); }
                }
                else if (name == "intpntCoTolDfeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This has the same bounds as the Co primal feasibility tolerance, and its
                        // key is set independently.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_DFEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolDfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolDfeas)"); }
                }
                else if (name == "intpntCoTolMuRed")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The mu-reduction tolerance for the Co group is restricted to 0 to 1
                        // inclusive.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_MU_RED",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolMuRed)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolMuRed)"); }
                }
                else if (name == "intpntCoTolNearRel")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // Here the rule is a floor of 1, not a range. "1000" passes, while "0.5"
                        // and "0" are rejected.
                        if (1 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_NEAR_REL",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolNearRel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolNearRel)"); }
                }
                else if (name == "intpntCoTolInfeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is the Co infeasibility tolerance, with the usual 0 to 1 inclusive
                        // bounds.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_INFEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolInfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolInfeas)"); }
                }
                else if (name == "intpntQoTolRelGap")
                {
                    try
                    {
                        // The Qo-prefixed tolerances repeat the Co pattern: 0 to 1 for gap,
                        // feasibility, mu-reduction and infeasibility, and a floor of 1 for the
                        // near-relative factor.
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The relative-gap tolerance for the Qo group accepts "1e-8" and rejects
                        // "1.5".
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_REL_GAP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolRelGap)"); }
                }
                else if (name == "intpntQoTolPfeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is the Qo primal feasibility tolerance, bounded to the closed
                        // interval from 0 to 1.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_PFEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolPfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolPfeas)"); }
                }
                else if (name == "intpntQoTolDfeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is the Qo dual feasibility tolerance with the same bounds as the
                        // primal one.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_DFEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolDfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolDfeas)"); }
                }
                else if (name == "intpntQoTolMuRed")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is the Qo mu-reduction tolerance. Both ends of the 0 to 1 range are
                        // inclusive.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_MU_RED",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolMuRed)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolMuRed)"); }
                }
                else if (name == "intpntQoTolNearRel")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // As with the Co counterpart, only values of 1 or more pass. "0.999" is
                        // rejected.
                        if (1 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_NEAR_REL",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolNearRel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolNearRel)"); }
                }
                else if (name == "intpntQoTolInfeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is the last Qo tolerance, bounded to 0 through 1.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_INFEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolInfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolInfeas)"); }
                }
                else if (name == "intpntTolPsafe")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The floor is 0.0001 with no ceiling. "0.0001" and "100" pass, and
                        // "0.00009" is rejected.
                        if (0.0001 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PSAFE",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolPsafe)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolPsafe)"); }
                }
                else if (name == "intpntTolDsafe")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This mirrors intpntTolPsafe with the same 0.0001 floor.
                        if (0.0001 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DSAFE",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolDsafe)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolDsafe)"); }
                }
                else if (name == "mioMaxTime")
                {
                    try
                    {
                        // mioMaxTime is forwarded unchecked, like optimizerMaxTime. Negative
                        // values reach Task_put_param.
                        double dvalue = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_MIO_MAX_TIME",dvalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxTime)"); }
                }
                else if (name == "mioDisableTermTime")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_MIO_DISABLE_TERM_TIME",dvalue);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioDisableTermTime)"); }
                }
                else if (name == "mioRelGapConst")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The floor is 1e-15. "1e-10" passes, and "0" is rejected.
                        if (1e-15 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_MIO_REL_GAP_CONST",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioRelGapConst)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioRelGapConst)"); }
                }
                else if (name == "mioTolRelGap")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The MIO relative and absolute gap tolerances and their near variants
                        // each require only zero or above.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_GAP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolRelGap)"); }
                }
                else if (name == "mioNearTolRelGap")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The near relative gap has no upper bound, so "0" and "10" are both
                        // accepted.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_MIO_NEAR_TOL_REL_GAP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioNearTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioNearTolRelGap)"); }
                }
                else if (name == "mioTolAbsGap")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The absolute gap tolerance must be zero or above. "-1e-6" is rejected.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_GAP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioTolAbsGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolAbsGap)"); }
                }
                else if (name == "mioNearTolAbsGap")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The near absolute gap tolerance follows the same 0 floor as
                        // mioTolAbsGap.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_MIO_NEAR_TOL_ABS_GAP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioNearTolAbsGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioNearTolAbsGap)"); }
                }
                else if (name == "mioTolAbsRelaxInt")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The floor is 1e-09. "1e-5" passes, and "1e-10" is rejected.
                        if (1e-09 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_RELAX_INT",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioTolAbsRelaxInt)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolAbsRelaxInt)"); }
                }
                else if (name == "basisTolX")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The basis tolerances on X and S share the 1e-09 floor, while
                        // basisRelTolS below only needs zero or more.
                        if (1e-09 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_BASIS_TOL_X",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (basisTolX)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (basisTolX)"); }
                }
                else if (name == "basisTolS")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This has the same 1e-09 floor as basisTolX. Each key is written
                        // separately.
                        if (1e-09 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_BASIS_TOL_S",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (basisTolS)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (basisTolS)"); }
                }
                else if (name == "basisRelTolS")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The relative basis tolerance accepts "0", unlike basisTolS, whose floor
                        // is 1e-09.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_BASIS_REL_TOL_S",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (basisRelTolS)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (basisRelTolS)"); }
                }
                else if (name == "presolveTolX")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The presolve tolerances on X and S need only be zero or above.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_X",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolX)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolX)"); }
                }
                else if (name == "presolveTolS")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is the presolve S tolerance with a 0 floor and no ceiling.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_S",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolS)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolS)"); }
                }
                else if (name == "presolveTolAij")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The floor here is 1e-15, stricter than the other presolve tolerances.
                        // "0" is rejected.
                        if (1e-15 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_AIJ",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolAij)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolAij)"); }
                }
                else if (name == "presolveTolAbsLindep")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The absolute linear-dependency tolerance accepts zero and above.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_ABS_LINDEP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolAbsLindep)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolAbsLindep)"); }
                }
                else if (name == "presolveTolRelLindep")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The relative linear-dependency tolerance has the same 0 floor as the
                        // absolute one.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_REL_LINDEP",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolRelLindep)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolRelLindep)"); }
                }
                else if (name == "simplexAbsTolPiv")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The floor is 1e-12. "1e-7" passes, and "1e-13" is rejected.
                        if (1e-12 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_SIMPLEX_ABS_TOL_PIV",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (simplexAbsTolPiv)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simplexAbsTolPiv)"); }
                }
                else if (name == "mioTolFeas")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // This is a narrow closed range from 1e-9 to 1e-3. "1e-6" passes, "0.01"
                        // is too large and "1e-10" is too small.
                        if (1e-09 <= dvalue && dvalue <= 0.001)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_FEAS",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioTolFeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolFeas)"); }
                }
                else if (name == "anaSolInfeasTol")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // anaSolInfeasTol accepts zero and above, with no upper bound.
                        if (0 <= dvalue)
                        { M.Task_put_param("MSK_DPAR_ANA_SOL_INFEAS_TOL",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (anaSolInfeasTol)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (anaSolInfeasTol)"); }
                }
                else if (name == "mioTolRelDualBoundImprovement")
                {
                    try
                    {
                        double dvalue = Utils.Tools.ToDouble(value);
                        // The range is 0 to 1 inclusive. This is the last named branch, so any
                        // name that failed every comparison, null included, goes on to the final
                        // else and gets the generic Unknown parameter error.
                        if (0 <= dvalue && dvalue <= 1)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_DUAL_BOUND_IMPROVEMENT",dvalue); }
                        else { throw new ParameterError("Invalid value for parameter (mioTolRelDualBoundImprovement)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolRelDualBoundImprovement)"); }
                }
                else
                { throw new ParameterError("Unknown parameter"); }
            }

        }
    }
}
