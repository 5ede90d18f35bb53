namespace evnerel {
    namespace fusion {

        public partial class Parameters {
            public static void SetParameter(Model M, string name, string value)
            {
                if (name == "autoUpdateSolInfo")
                {
                    int _tmp_cclam = String_to_onoffkey_value(value);
                    if (_tmp_cclam < 0) { throw new ParameterError("Invalid value for parameter (autoUpdateSolInfo)"); }
                    M.Task_put_param("MSK_IPAR_AUTO_UPDATE_SOL_INFO",_tmp_cclam);
                }
                else if (name == "removeUnusedSolutions")
                {
                    int _tmp_lqfnu = String_to_onoffkey_value(value);
                    if (_tmp_lqfnu < 0) { throw new ParameterError("Invalid value for parameter (removeUnusedSolutions)"); }
                    M.Task_put_param("MSK_IPAR_REMOVE_UNUSED_SOLUTIONS",_tmp_lqfnu);
                }
                else if (name == "numThreads")
                {
                    try
                    {
                        int _tmp_jlzti = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_jlzti)
                        { M.Task_put_param("MSK_IPAR_NUM_THREADS",_tmp_jlzti); }
                        else { throw new ParameterError("Invalid value for parameter (numThreads)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (numThreads)"); }
                }
                else if (name == "intpntMultiThread")
                {
                    int _tmp_xromy = String_to_onoffkey_value(value);
                    if (_tmp_xromy < 0) { throw new ParameterError("Invalid value for parameter (intpntMultiThread)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_MULTI_THREAD",_tmp_xromy);
                }
                else if (name == "mtSpincount")
                {
                    try
                    {
                        int _tmp_hfvbf = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_hfvbf && _tmp_hfvbf <= 1000000000)
                        { M.Task_put_param("MSK_IPAR_MT_SPINCOUNT",_tmp_hfvbf); }
                        else { throw new ParameterError("Invalid value for parameter (mtSpincount)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mtSpincount)"); }
                }
                else if (name == "optimizer")
                {
                    int _tmp_oxvrb = String_to_optimizertype_value(value);
                    if (_tmp_oxvrb < 0) { throw new ParameterError("Invalid value for parameter (optimizer)"); }
                    M.Task_put_param("MSK_IPAR_OPTIMIZER",_tmp_oxvrb);
                }
                else if (name == "biMaxIterations")
                {
                    try
                    {
                        int _tmp_algtj = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_algtj)
                        { M.Task_put_param("MSK_IPAR_BI_MAX_ITERATIONS",_tmp_algtj); }
                        else { throw new ParameterError("Invalid value for parameter (biMaxIterations)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (biMaxIterations)"); }
                }
                else if (name == "licenseTrhExpiryWrn")
                {
                    try
                    {
                        int _tmp_mkicv = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_mkicv)
                        { M.Task_put_param("MSK_IPAR_LICENSE_TRH_EXPIRY_WRN",_tmp_mkicv); }
                        else { throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (licenseTrhExpiryWrn)"); }
                }
                else if (name == "logCutSecondOpt")
                {
                    try
                    {
                        int _tmp_vbwcy = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_vbwcy)
                        { M.Task_put_param("MSK_IPAR_LOG_CUT_SECOND_OPT",_tmp_vbwcy); }
                        else { throw new ParameterError("Invalid value for parameter (logCutSecondOpt)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logCutSecondOpt)"); }
                }
                else if (name == "logAnaPro")
                {
                    try
                    {
                        int _tmp_yfuag = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_yfuag)
                        { M.Task_put_param("MSK_IPAR_LOG_ANA_PRO",_tmp_yfuag); }
                        else { throw new ParameterError("Invalid value for parameter (logAnaPro)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logAnaPro)"); }
                }
                else if (name == "logResponse")
                {
                    try
                    {
                        int _tmp_vlbll = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_vlbll)
                        { M.Task_put_param("MSK_IPAR_LOG_RESPONSE",_tmp_vlbll); }
                        else { throw new ParameterError("Invalid value for parameter (logResponse)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logResponse)"); }
                }
                else if (name == "logBi")
                {
                    try
                    {
                        int _tmp_mtxxp = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_mtxxp)
                        { M.Task_put_param("MSK_IPAR_LOG_BI",_tmp_mtxxp); }
                        else { throw new ParameterError("Invalid value for parameter (logBi)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logBi)"); }
                }
                else if (name == "logBiFreq")
                {
                    try
                    {
                        int _tmp_ffcha = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_ffcha)
                        { M.Task_put_param("MSK_IPAR_LOG_BI_FREQ",_tmp_ffcha); }
                        else { throw new ParameterError("Invalid value for parameter (logBiFreq)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logBiFreq)"); }
                }
                else if (name == "biCleanOptimizer")
                {
                    int _tmp_xcbbp = String_to_optimizertype_value(value);
                    if (_tmp_xcbbp < 0) { throw new ParameterError("Invalid value for parameter (biCleanOptimizer)"); }
                    M.Task_put_param("MSK_IPAR_BI_CLEAN_OPTIMIZER",_tmp_xcbbp);
                }
                else if (name == "intpntStartingPoint")
                {
                    int _tmp_xulvp = String_to_startpointtype_value(value);
                    if (_tmp_xulvp < 0) { throw new ParameterError("Invalid value for parameter (intpntStartingPoint)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_STARTING_POINT",_tmp_xulvp);
                }
                else if (name == "intpntDiffStep")
                {
                    int _tmp_eygiy = String_to_onoffkey_value(value);
                    if (_tmp_eygiy < 0) { throw new ParameterError("Invalid value for parameter (intpntDiffStep)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_DIFF_STEP",_tmp_eygiy);
                }
                else if (name == "intpntScaling")
                {
                    int _tmp_rwqmm = String_to_scalingtype_value(value);
                    if (_tmp_rwqmm < 0) { throw new ParameterError("Invalid value for parameter (intpntScaling)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_SCALING",_tmp_rwqmm);
                }
                else if (name == "intpntSolveForm")
                {
                    int _tmp_rqphr = String_to_solveform_value(value);
                    if (_tmp_rqphr < 0) { throw new ParameterError("Invalid value for parameter (intpntSolveForm)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_SOLVE_FORM",_tmp_rqphr);
                }
                else if (name == "logIntpnt")
                {
                    try
                    {
                        int _tmp_ciouw = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_ciouw)
                        { M.Task_put_param("MSK_IPAR_LOG_INTPNT",_tmp_ciouw); }
                        else { throw new ParameterError("Invalid value for parameter (logIntpnt)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logIntpnt)"); }
                }
                else if (name == "intpntMaxIterations")
                {
                    try
                    {
                        int _tmp_kealt = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_kealt)
                        { M.Task_put_param("MSK_IPAR_INTPNT_MAX_ITERATIONS",_tmp_kealt); }
                        else { throw new ParameterError("Invalid value for parameter (intpntMaxIterations)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntMaxIterations)"); }
                }
                else if (name == "intpntOffColTrh")
                {
                    try
                    {
                        int _tmp_yxxrp = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_yxxrp)
                        { M.Task_put_param("MSK_IPAR_INTPNT_OFF_COL_TRH",_tmp_yxxrp); }
                        else { throw new ParameterError("Invalid value for parameter (intpntOffColTrh)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntOffColTrh)"); }
                }
                else if (name == "intpntOrderMethod")
                {
                    int _tmp_moqfu = String_to_orderingtype_value(value);
                    if (_tmp_moqfu < 0) { throw new ParameterError("Invalid value for parameter (intpntOrderMethod)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_ORDER_METHOD",_tmp_moqfu);
                }
                else if (name == "intpntBasis")
                {
                    int _tmp_whuaz = String_to_basindtype_value(value);
                    if (_tmp_whuaz < 0) { throw new ParameterError("Invalid value for parameter (intpntBasis)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_BASIS",_tmp_whuaz);
                }
                else if (name == "biIgnoreMaxIter")
                {
                    int _tmp_ypkxu = String_to_onoffkey_value(value);
                    if (_tmp_ypkxu < 0) { throw new ParameterError("Invalid value for parameter (biIgnoreMaxIter)"); }
                    M.Task_put_param("MSK_IPAR_BI_IGNORE_MAX_ITER",_tmp_ypkxu);
                }
                else if (name == "biIgnoreNumError")
                {
                    int _tmp_akhtq = String_to_onoffkey_value(value);
                    if (_tmp_akhtq < 0) { throw new ParameterError("Invalid value for parameter (biIgnoreNumError)"); }
                    M.Task_put_param("MSK_IPAR_BI_IGNORE_NUM_ERROR",_tmp_akhtq);
                }
                else if (name == "intpntMaxNumCor")
                {
                    try
                    {
                        int _tmp_xxudg = Utils.Tools.ToInt(value);
                        if (-1 <= _tmp_xxudg)
                        { M.Task_put_param("MSK_IPAR_INTPNT_MAX_NUM_COR",_tmp_xxudg); }
                        else { throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntMaxNumCor)"); }
                }
                else if (name == "presolveUse")
                {
                    int _tmp_sniyh = String_to_presolvemode_value(value);
                    if (_tmp_sniyh < 0) { throw new ParameterError("Invalid value for parameter (presolveUse)"); }
                    M.Task_put_param("MSK_IPAR_PRESOLVE_USE",_tmp_sniyh);
                }
                else if (name == "presolveLevel")
                {
                    try
                    {
                        int _tmp_iskrn = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_PRESOLVE_LEVEL",_tmp_iskrn);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveLevel)"); }
                }
                else if (name == "logPresolve")
                {
                    try
                    {
                        int _tmp_rndpo = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_rndpo)
                        { M.Task_put_param("MSK_IPAR_LOG_PRESOLVE",_tmp_rndpo); }
                        else { throw new ParameterError("Invalid value for parameter (logPresolve)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logPresolve)"); }
                }
                else if (name == "presolveLindepUse")
                {
                    int _tmp_idulj = String_to_onoffkey_value(value);
                    if (_tmp_idulj < 0) { throw new ParameterError("Invalid value for parameter (presolveLindepUse)"); }
                    M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_USE",_tmp_idulj);
                }
                else if (name == "presolveEliminatorMaxNumTries")
                {
                    try
                    {
                        int _tmp_hhfnf = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_NUM_TRIES",_tmp_hhfnf);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveEliminatorMaxNumTries)"); }
                }
                else if (name == "presolveEliminatorMaxFill")
                {
                    try
                    {
                        int _tmp_buafx = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_PRESOLVE_ELIMINATOR_MAX_FILL",_tmp_buafx);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveEliminatorMaxFill)"); }
                }
                else if (name == "simPrimalCrash")
                {
                    try
                    {
                        int _tmp_ljadt = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_ljadt)
                        { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_CRASH",_tmp_ljadt); }
                        else { throw new ParameterError("Invalid value for parameter (simPrimalCrash)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simPrimalCrash)"); }
                }
                else if (name == "logSim")
                {
                    try
                    {
                        int _tmp_zqvpt = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_zqvpt)
                        { M.Task_put_param("MSK_IPAR_LOG_SIM",_tmp_zqvpt); }
                        else { throw new ParameterError("Invalid value for parameter (logSim)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logSim)"); }
                }
                else if (name == "logSimMinor")
                {
                    try
                    {
                        int _tmp_qibrc = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_qibrc)
                        { M.Task_put_param("MSK_IPAR_LOG_SIM_MINOR",_tmp_qibrc); }
                        else { throw new ParameterError("Invalid value for parameter (logSimMinor)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logSimMinor)"); }
                }
                else if (name == "logSimFreq")
                {
                    try
                    {
                        int _tmp_ikzcg = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_ikzcg)
                        { M.Task_put_param("MSK_IPAR_LOG_SIM_FREQ",_tmp_ikzcg); }
                        else { throw new ParameterError("Invalid value for parameter (logSimFreq)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logSimFreq)"); }
                }
                else if (name == "simPrimalRestrictSelection")
                {
                    try
                    {
                        int _tmp_rrxho = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_rrxho && _tmp_rrxho <= 100)
                        { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_RESTRICT_SELECTION",_tmp_rrxho); }
                        else { throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simPrimalRestrictSelection)"); }
                }
                else if (name == "simPrimalSelection")
                {
                    int _tmp_pivjq = String_to_simseltype_value(value);
                    if (_tmp_pivjq < 0) { throw new ParameterError("Invalid value for parameter (simPrimalSelection)"); }
                    M.Task_put_param("MSK_IPAR_SIM_PRIMAL_SELECTION",_tmp_pivjq);
                }
                else if (name == "simDualRestrictSelection")
                {
                    try
                    {
                        int _tmp_qkmfa = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_qkmfa && _tmp_qkmfa <= 100)
                        { M.Task_put_param("MSK_IPAR_SIM_DUAL_RESTRICT_SELECTION",_tmp_qkmfa); }
                        else { throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simDualRestrictSelection)"); }
                }
                else if (name == "simDualSelection")
                {
                    int _tmp_qabqs = String_to_simseltype_value(value);
                    if (_tmp_qabqs < 0) { throw new ParameterError("Invalid value for parameter (simDualSelection)"); }
                    M.Task_put_param("MSK_IPAR_SIM_DUAL_SELECTION",_tmp_qabqs);
                }
                else if (name == "simMaxIterations")
                {
                    try
                    {
                        int _tmp_ssuke = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_ssuke)
                        { M.Task_put_param("MSK_IPAR_SIM_MAX_ITERATIONS",_tmp_ssuke); }
                        else { throw new ParameterError("Invalid value for parameter (simMaxIterations)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simMaxIterations)"); }
                }
                else if (name == "simHotstartLu")
                {
                    int _tmp_wqkwj = String_to_onoffkey_value(value);
                    if (_tmp_wqkwj < 0) { throw new ParameterError("Invalid value for parameter (simHotstartLu)"); }
                    M.Task_put_param("MSK_IPAR_SIM_HOTSTART_LU",_tmp_wqkwj);
                }
                else if (name == "simRefactorFreq")
                {
                    try
                    {
                        int _tmp_zxrff = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_zxrff)
                        { M.Task_put_param("MSK_IPAR_SIM_REFACTOR_FREQ",_tmp_zxrff); }
                        else { throw new ParameterError("Invalid value for parameter (simRefactorFreq)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simRefactorFreq)"); }
                }
                else if (name == "mioMode")
                {
                    int _tmp_qydms = String_to_miomode_value(value);
                    if (_tmp_qydms < 0) { throw new ParameterError("Invalid value for parameter (mioMode)"); }
                    M.Task_put_param("MSK_IPAR_MIO_MODE",_tmp_qydms);
                }
                else if (name == "logMio")
                {
                    try
                    {
                        int _tmp_mpmsd = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_mpmsd)
                        { M.Task_put_param("MSK_IPAR_LOG_MIO",_tmp_mpmsd); }
                        else { throw new ParameterError("Invalid value for parameter (logMio)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logMio)"); }
                }
                else if (name == "logMioFreq")
                {
                    try
                    {
                        int _tmp_rsbwe = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_LOG_MIO_FREQ",_tmp_rsbwe);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logMioFreq)"); }
                }
                else if (name == "mioMaxNumRelaxs")
                {
                    try
                    {
                        int _tmp_kmdmv = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_RELAXS",_tmp_kmdmv);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumRelaxs)"); }
                }
                else if (name == "mioMaxNumBranches")
                {
                    try
                    {
                        int _tmp_ivmxl = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_BRANCHES",_tmp_ivmxl);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumBranches)"); }
                }
                else if (name == "mioMaxNumSolutions")
                {
                    try
                    {
                        int _tmp_vkcyd = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_MIO_MAX_NUM_SOLUTIONS",_tmp_vkcyd);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxNumSolutions)"); }
                }
                else if (name == "mioNodeSelection")
                {
                    int _tmp_pesak = String_to_mionodeseltype_value(value);
                    if (_tmp_pesak < 0) { throw new ParameterError("Invalid value for parameter (mioNodeSelection)"); }
                    M.Task_put_param("MSK_IPAR_MIO_NODE_SELECTION",_tmp_pesak);
                }
                else if (name == "mioHeuristicLevel")
                {
                    try
                    {
                        int _tmp_vumwp = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_MIO_HEURISTIC_LEVEL",_tmp_vumwp);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioHeuristicLevel)"); }
                }
                else if (name == "mioProbingLevel")
                {
                    try
                    {
                        int _tmp_ccnwe = Utils.Tools.ToInt(value);
                        if (-1 <= _tmp_ccnwe && _tmp_ccnwe <= 3)
                        { M.Task_put_param("MSK_IPAR_MIO_PROBING_LEVEL",_tmp_ccnwe); }
                        else { throw new ParameterError("Invalid value for parameter (mioProbingLevel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioProbingLevel)"); }
                }
                else if (name == "mioCutSelectionLevel")
                {
                    try
                    {
                        int _tmp_nmjmd = Utils.Tools.ToInt(value);
                        if (-1 <= _tmp_nmjmd && _tmp_nmjmd <= 1)
                        { M.Task_put_param("MSK_IPAR_MIO_CUT_SELECTION_LEVEL",_tmp_nmjmd); }
                        else { throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioCutSelectionLevel)"); }
                }
                else if (name == "mioVbDetectionLevel")
                {
                    try
                    {
                        int _tmp_pqnes = Utils.Tools.ToInt(value);
                        if (-1 <= _tmp_pqnes && _tmp_pqnes <= 2)
                        { M.Task_put_param("MSK_IPAR_MIO_VB_DETECTION_LEVEL",_tmp_pqnes); }
                        else { throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioVbDetectionLevel)"); }
                }
                else if (name == "mioBranchDir")
                {
                    int _tmp_szjzl = String_to_branchdir_value(value);
                    if (_tmp_szjzl < 0) { throw new ParameterError("Invalid value for parameter (mioBranchDir)"); }
                    M.Task_put_param("MSK_IPAR_MIO_BRANCH_DIR",_tmp_szjzl);
                }
                else if (name == "mioRootOptimizer")
                {
                    int _tmp_ipglf = String_to_optimizertype_value(value);
                    if (_tmp_ipglf < 0) { throw new ParameterError("Invalid value for parameter (mioRootOptimizer)"); }
                    M.Task_put_param("MSK_IPAR_MIO_ROOT_OPTIMIZER",_tmp_ipglf);
                }
                else if (name == "mioNodeOptimizer")
                {
                    int _tmp_ecumo = String_to_optimizertype_value(value);
                    if (_tmp_ecumo < 0) { throw new ParameterError("Invalid value for parameter (mioNodeOptimizer)"); }
                    M.Task_put_param("MSK_IPAR_MIO_NODE_OPTIMIZER",_tmp_ecumo);
                }
                else if (name == "mioPerspectiveReformulate")
                {
                    int _tmp_mklnx = String_to_onoffkey_value(value);
                    if (_tmp_mklnx < 0) { throw new ParameterError("Invalid value for parameter (mioPerspectiveReformulate)"); }
                    M.Task_put_param("MSK_IPAR_MIO_PERSPECTIVE_REFORMULATE",_tmp_mklnx);
                }
                else if (name == "writeLpQuotedNames")
                {
                    int _tmp_yqkgr = String_to_onoffkey_value(value);
                    if (_tmp_yqkgr < 0) { throw new ParameterError("Invalid value for parameter (writeLpQuotedNames)"); }
                    M.Task_put_param("MSK_IPAR_WRITE_LP_QUOTED_NAMES",_tmp_yqkgr);
                }
                else if (name == "writeLpLineWidth")
                {
                    try
                    {
                        int _tmp_yvhxr = Utils.Tools.ToInt(value);
                        if (40 <= _tmp_yvhxr)
                        { M.Task_put_param("MSK_IPAR_WRITE_LP_LINE_WIDTH",_tmp_yvhxr); }
                        else { throw new ParameterError("Invalid value for parameter (writeLpLineWidth)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (writeLpLineWidth)"); }
                }
                else if (name == "writeLpTermsPerLine")
                {
                    try
                    {
                        int _tmp_xiqwo = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_xiqwo)
                        { M.Task_put_param("MSK_IPAR_WRITE_LP_TERMS_PER_LINE",_tmp_xiqwo); }
                        else { throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (writeLpTermsPerLine)"); }
                }
                else if (name == "writeLpFullObj")
                {
                    int _tmp_blbjf = String_to_onoffkey_value(value);
                    if (_tmp_blbjf < 0) { throw new ParameterError("Invalid value for parameter (writeLpFullObj)"); }
                    M.Task_put_param("MSK_IPAR_WRITE_LP_FULL_OBJ",_tmp_blbjf);
                }
                else if (name == "logInfeasAna")
                {
                    try
                    {
                        int _tmp_cwoik = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_cwoik)
                        { M.Task_put_param("MSK_IPAR_LOG_INFEAS_ANA",_tmp_cwoik); }
                        else { throw new ParameterError("Invalid value for parameter (logInfeasAna)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logInfeasAna)"); }
                }
                else if (name == "licenseWait")
                {
                    int _tmp_xjfgf = String_to_onoffkey_value(value);
                    if (_tmp_xjfgf < 0) { throw new ParameterError("Invalid value for parameter (licenseWait)"); }
                    M.Task_put_param("MSK_IPAR_LICENSE_WAIT",_tmp_xjfgf);
                }
                else if (name == "licenseSuppressExpireWrns")
                {
                    int _tmp_uukns = String_to_onoffkey_value(value);
                    if (_tmp_uukns < 0) { throw new ParameterError("Invalid value for parameter (licenseSuppressExpireWrns)"); }
                    M.Task_put_param("MSK_IPAR_LICENSE_SUPPRESS_EXPIRE_WRNS",_tmp_uukns);
                }
                else if (name == "licensePauseTime")
                {
                    try
                    {
                        int _tmp_bziir = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_bziir && _tmp_bziir <= 1000000)
                        { M.Task_put_param("MSK_IPAR_LICENSE_PAUSE_TIME",_tmp_bziir); }
                        else { throw new ParameterError("Invalid value for parameter (licensePauseTime)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (licensePauseTime)"); }
                }
                else if (name == "licenseDebug")
                {
                    int _tmp_yclgj = String_to_onoffkey_value(value);
                    if (_tmp_yclgj < 0) { throw new ParameterError("Invalid value for parameter (licenseDebug)"); }
                    M.Task_put_param("MSK_IPAR_LICENSE_DEBUG",_tmp_yclgj);
                }
                else if (name == "log")
                {
                    try
                    {
                        int _tmp_kqkge = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_kqkge)
                        { M.Task_put_param("MSK_IPAR_LOG",_tmp_kqkge); }
                        else { throw new ParameterError("Invalid value for parameter (log)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (log)"); }
                }
                else if (name == "logExpand")
                {
                    try
                    {
                        int _tmp_puwif = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_puwif)
                        { M.Task_put_param("MSK_IPAR_LOG_EXPAND",_tmp_puwif); }
                        else { throw new ParameterError("Invalid value for parameter (logExpand)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logExpand)"); }
                }
                else if (name == "logFile")
                {
                    try
                    {
                        int _tmp_getbz = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_getbz)
                        { M.Task_put_param("MSK_IPAR_LOG_FILE",_tmp_getbz); }
                        else { throw new ParameterError("Invalid value for parameter (logFile)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logFile)"); }
                }
                else if (name == "logOrder")
                {
                    try
                    {
                        int _tmp_spucc = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_spucc)
                        { M.Task_put_param("MSK_IPAR_LOG_ORDER",_tmp_spucc); }
                        else { throw new ParameterError("Invalid value for parameter (logOrder)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (logOrder)"); }
                }
                else if (name == "simScaling")
                {
                    int _tmp_lppay = String_to_scalingtype_value(value);
                    if (_tmp_lppay < 0) { throw new ParameterError("Invalid value for parameter (simScaling)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SCALING",_tmp_lppay);
                }
                else if (name == "simScalingMethod")
                {
                    int _tmp_lppud = String_to_scalingmethod_value(value);
                    if (_tmp_lppud < 0) { throw new ParameterError("Invalid value for parameter (simScalingMethod)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SCALING_METHOD",_tmp_lppud);
                }
                else if (name == "simPrimalPhaseoneMethod")
                {
                    try
                    {
                        int _tmp_usgvb = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_usgvb && _tmp_usgvb <= 10)
                        { M.Task_put_param("MSK_IPAR_SIM_PRIMAL_PHASEONE_METHOD",_tmp_usgvb); }
                        else { throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simPrimalPhaseoneMethod)"); }
                }
                else if (name == "simDualPhaseoneMethod")
                {
                    try
                    {
                        int _tmp_lvejf = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_lvejf && _tmp_lvejf <= 10)
                        { M.Task_put_param("MSK_IPAR_SIM_DUAL_PHASEONE_METHOD",_tmp_lvejf); }
                        else { throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simDualPhaseoneMethod)"); }
                }
                else if (name == "simMaxNumSetbacks")
                {
                    try
                    {
                        int _tmp_qgkky = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_qgkky)
                        { M.Task_put_param("MSK_IPAR_SIM_MAX_NUM_SETBACKS",_tmp_qgkky); }
                        else { throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simMaxNumSetbacks)"); }
                }
                else if (name == "simHotstart")
                {
                    int _tmp_mpgnr = String_to_simhotstart_value(value);
                    if (_tmp_mpgnr < 0) { throw new ParameterError("Invalid value for parameter (simHotstart)"); }
                    M.Task_put_param("MSK_IPAR_SIM_HOTSTART",_tmp_mpgnr);
                }
                else if (name == "simBasisFactorUse")
                {
                    int _tmp_wwmob = String_to_onoffkey_value(value);
                    if (_tmp_wwmob < 0) { throw new ParameterError("Invalid value for parameter (simBasisFactorUse)"); }
                    M.Task_put_param("MSK_IPAR_SIM_BASIS_FACTOR_USE",_tmp_wwmob);
                }
                else if (name == "simDegen")
                {
                    int _tmp_fvvug = String_to_simdegen_value(value);
                    if (_tmp_fvvug < 0) { throw new ParameterError("Invalid value for parameter (simDegen)"); }
                    M.Task_put_param("MSK_IPAR_SIM_DEGEN",_tmp_fvvug);
                }
                else if (name == "simReformulation")
                {
                    int _tmp_evupf = String_to_simreform_value(value);
                    if (_tmp_evupf < 0) { throw new ParameterError("Invalid value for parameter (simReformulation)"); }
                    M.Task_put_param("MSK_IPAR_SIM_REFORMULATION",_tmp_evupf);
                }
                else if (name == "simExploitDupvec")
                {
                    int _tmp_dyatx = String_to_simdupvec_value(value);
                    if (_tmp_dyatx < 0) { throw new ParameterError("Invalid value for parameter (simExploitDupvec)"); }
                    M.Task_put_param("MSK_IPAR_SIM_EXPLOIT_DUPVEC",_tmp_dyatx);
                }
                else if (name == "simSaveLu")
                {
                    int _tmp_weaso = String_to_onoffkey_value(value);
                    if (_tmp_weaso < 0) { throw new ParameterError("Invalid value for parameter (simSaveLu)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SAVE_LU",_tmp_weaso);
                }
                else if (name == "simNonSingular")
                {
                    int _tmp_chqrq = String_to_onoffkey_value(value);
                    if (_tmp_chqrq < 0) { throw new ParameterError("Invalid value for parameter (simNonSingular)"); }
                    M.Task_put_param("MSK_IPAR_SIM_NON_SINGULAR",_tmp_chqrq);
                }
                else if (name == "simDualCrash")
                {
                    try
                    {
                        int _tmp_uwpyi = Utils.Tools.ToInt(value);
                        if (0 <= _tmp_uwpyi)
                        { M.Task_put_param("MSK_IPAR_SIM_DUAL_CRASH",_tmp_uwpyi); }
                        else { throw new ParameterError("Invalid value for parameter (simDualCrash)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simDualCrash)"); }
                }
                else if (name == "infeasPreferPrimal")
                {
                    int _tmp_zspkb = String_to_onoffkey_value(value);
                    if (_tmp_zspkb < 0) { throw new ParameterError("Invalid value for parameter (infeasPreferPrimal)"); }
                    M.Task_put_param("MSK_IPAR_INFEAS_PREFER_PRIMAL",_tmp_zspkb);
                }
                else if (name == "mioRootRepeatPresolveLevel")
                {
                    try
                    {
                        int _tmp_bzesy = Utils.Tools.ToInt(value);
                        if (-1 <= _tmp_bzesy && _tmp_bzesy <= 1)
                        { M.Task_put_param("MSK_IPAR_MIO_ROOT_REPEAT_PRESOLVE_LEVEL",_tmp_bzesy); }
                        else { throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioRootRepeatPresolveLevel)"); }
                }
                else if (name == "mioCutCmir")
                {
                    int _tmp_vxerc = String_to_onoffkey_value(value);
                    if (_tmp_vxerc < 0) { throw new ParameterError("Invalid value for parameter (mioCutCmir)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_CMIR",_tmp_vxerc);
                }
                else if (name == "mioCutClique")
                {
                    int _tmp_eeoxp = String_to_onoffkey_value(value);
                    if (_tmp_eeoxp < 0) { throw new ParameterError("Invalid value for parameter (mioCutClique)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_CLIQUE",_tmp_eeoxp);
                }
                else if (name == "mioCutImpliedBound")
                {
                    int _tmp_odzge = String_to_onoffkey_value(value);
                    if (_tmp_odzge < 0) { throw new ParameterError("Invalid value for parameter (mioCutImpliedBound)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_IMPLIED_BOUND",_tmp_odzge);
                }
                else if (name == "mioCutKnapsackCover")
                {
                    int _tmp_hujod = String_to_onoffkey_value(value);
                    if (_tmp_hujod < 0) { throw new ParameterError("Invalid value for parameter (mioCutKnapsackCover)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_KNAPSACK_COVER",_tmp_hujod);
                }
                else if (name == "mioCutGmi")
                {
                    int _tmp_gwuke = String_to_onoffkey_value(value);
                    if (_tmp_gwuke < 0) { throw new ParameterError("Invalid value for parameter (mioCutGmi)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CUT_GMI",_tmp_gwuke);
                }
                else if (name == "mioConstructSol")
                {
                    int _tmp_gddcx = String_to_onoffkey_value(value);
                    if (_tmp_gddcx < 0) { throw new ParameterError("Invalid value for parameter (mioConstructSol)"); }
                    M.Task_put_param("MSK_IPAR_MIO_CONSTRUCT_SOL",_tmp_gddcx);
                }
                else if (name == "presolveLindepRelWorkTrh")
                {
                    try
                    {
                        int _tmp_kglnw = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_REL_WORK_TRH",_tmp_kglnw);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveLindepRelWorkTrh)"); }
                }
                else if (name == "presolveLindepAbsWorkTrh")
                {
                    try
                    {
                        int _tmp_sxfgu = Utils.Tools.ToInt(value);
                        M.Task_put_param("MSK_IPAR_PRESOLVE_LINDEP_ABS_WORK_TRH",_tmp_sxfgu);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveLindepAbsWorkTrh)"); }
                }
                else if (name == "cacheLicense")
                {
                    int _tmp_xxryt = String_to_onoffkey_value(value);
                    if (_tmp_xxryt < 0) { throw new ParameterError("Invalid value for parameter (cacheLicense)"); }
                    M.Task_put_param("MSK_IPAR_CACHE_LICENSE",_tmp_xxryt);
                }
                else if (name == "intpntRegularizationUse")
                {
                    int _tmp_uaogh = String_to_onoffkey_value(value);
                    if (_tmp_uaogh < 0) { throw new ParameterError("Invalid value for parameter (intpntRegularizationUse)"); }
                    M.Task_put_param("MSK_IPAR_INTPNT_REGULARIZATION_USE",_tmp_uaogh);
                }
                else if (name == "simSolveForm")
                {
                    int _tmp_xzopo = String_to_solveform_value(value);
                    if (_tmp_xzopo < 0) { throw new ParameterError("Invalid value for parameter (simSolveForm)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SOLVE_FORM",_tmp_xzopo);
                }
                else if (name == "simSwitchOptimizer")
                {
                    int _tmp_yvxzr = String_to_onoffkey_value(value);
                    if (_tmp_yvxzr < 0) { throw new ParameterError("Invalid value for parameter (simSwitchOptimizer)"); }
                    M.Task_put_param("MSK_IPAR_SIM_SWITCH_OPTIMIZER",_tmp_yvxzr);
                }
                else if (name == "mioRinsMaxNodes")
                {
                    try
                    {
                        int _tmp_zhin = Utils.Tools.ToInt(value);
                        if (-1 <= _tmp_zhin)
                        { M.Task_put_param("MSK_IPAR_MIO_RINS_MAX_NODES",_tmp_zhin); }
                        else { throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioRinsMaxNodes)"); }
                }
                else if (name == "optimizerMaxTime")
                {
                    try
                    {
                        double _tmp_huktf = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_OPTIMIZER_MAX_TIME",_tmp_huktf);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (optimizerMaxTime)"); }
                }
                else if (name == "lowerObjCut")
                {
                    try
                    {
                        double _tmp_zdqcb = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT",_tmp_zdqcb);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (lowerObjCut)"); }
                }
                else if (name == "upperObjCut")
                {
                    try
                    {
                        double _tmp_yjrbe = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT",_tmp_yjrbe);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (upperObjCut)"); }
                }
                else if (name == "upperObjCutFiniteTrh")
                {
                    try
                    {
                        double _tmp_ayras = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_UPPER_OBJ_CUT_FINITE_TRH",_tmp_ayras);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (upperObjCutFiniteTrh)"); }
                }
                else if (name == "lowerObjCutFiniteTrh")
                {
                    try
                    {
                        double _tmp_sxcsf = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_LOWER_OBJ_CUT_FINITE_TRH",_tmp_sxcsf);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (lowerObjCutFiniteTrh)"); }
                }
                else if (name == "intpntTolRelGap")
                {
                    try
                    {
                        double _tmp_mbzdl = Utils.Tools.ToDouble(value);
                        if (1e-14 <= _tmp_mbzdl)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_GAP",_tmp_mbzdl); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolRelGap)"); }
                }
                else if (name == "intpntTolStepSize")
                {
                    try
                    {
                        double _tmp_cwmpk = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_cwmpk && _tmp_cwmpk <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_STEP_SIZE",_tmp_cwmpk); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolStepSize)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolStepSize)"); }
                }
                else if (name == "simLuTolRelPiv")
                {
                    try
                    {
                        double _tmp_qzvhg = Utils.Tools.ToDouble(value);
                        if (1e-06 <= _tmp_qzvhg && _tmp_qzvhg <= 0.999999)
                        { M.Task_put_param("MSK_DPAR_SIM_LU_TOL_REL_PIV",_tmp_qzvhg); }
                        else { throw new ParameterError("Invalid value for parameter (simLuTolRelPiv)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simLuTolRelPiv)"); }
                }
                else if (name == "intpntTolRelStep")
                {
                    try
                    {
                        double _tmp_ztxqi = Utils.Tools.ToDouble(value);
                        if (0.0001 <= _tmp_ztxqi && _tmp_ztxqi <= 0.999999)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_REL_STEP",_tmp_ztxqi); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolRelStep)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolRelStep)"); }
                }
                else if (name == "intpntTolPath")
                {
                    try
                    {
                        double _tmp_flijv = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_flijv && _tmp_flijv <= 0.9999)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PATH",_tmp_flijv); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolPath)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolPath)"); }
                }
                else if (name == "intpntTolPfeas")
                {
                    try
                    {
                        double _tmp_wktwj = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_wktwj && _tmp_wktwj <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PFEAS",_tmp_wktwj); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolPfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolPfeas)"); }
                }
                else if (name == "intpntTolDfeas")
                {
                    try
                    {
                        double _tmp_akwip = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_akwip && _tmp_akwip <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DFEAS",_tmp_akwip); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolDfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolDfeas)"); }
                }
                else if (name == "intpntTolMuRed")
                {
                    try
                    {
                        double _tmp_uyhnn = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_uyhnn && _tmp_uyhnn <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_MU_RED",_tmp_uyhnn); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolMuRed)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolMuRed)"); }
                }
                else if (name == "intpntTolInfeas")
                {
                    try
                    {
                        double _tmp_jpzcn = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_jpzcn && _tmp_jpzcn <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_INFEAS",_tmp_jpzcn); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolInfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolInfeas)"); }
                }
                else if (name == "intpntCoTolRelGap")
                {
                    try
                    {
                        double _tmp_pdhzs = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_pdhzs && _tmp_pdhzs <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_REL_GAP",_tmp_pdhzs); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolRelGap)"); }
                }
                else if (name == "intpntCoTolPfeas")
                {
                    try
                    {
                        double _tmp_sehes = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_sehes && _tmp_sehes <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_PFEAS",_tmp_sehes); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolPfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolPfeas)"); }
                }
                else if (name == "intpntCoTolDfeas")
                {
                    try
                    {
                        double _tmp_skmnv = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_skmnv && _tmp_skmnv <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_DFEAS",_tmp_skmnv); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolDfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolDfeas)"); }
                }
                else if (name == "intpntCoTolMuRed")
                {
                    try
                    {
                        double _tmp_bolgd = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_bolgd && _tmp_bolgd <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_MU_RED",_tmp_bolgd); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolMuRed)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolMuRed)"); }
                }
                else if (name == "intpntCoTolNearRel")
                {
                    try
                    {
                        double _tmp_rpcep = Utils.Tools.ToDouble(value);
                        if (1 <= _tmp_rpcep)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_NEAR_REL",_tmp_rpcep); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolNearRel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolNearRel)"); }
                }
                else if (name == "intpntCoTolInfeas")
                {
                    try
                    {
                        double _tmp_cgmws = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_cgmws && _tmp_cgmws <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_CO_TOL_INFEAS",_tmp_cgmws); }
                        else { throw new ParameterError("Invalid value for parameter (intpntCoTolInfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntCoTolInfeas)"); }
                }
                else if (name == "intpntQoTolRelGap")
                {
                    try
                    {
                        double _tmp_cbcsp = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_cbcsp && _tmp_cbcsp <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_REL_GAP",_tmp_cbcsp); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolRelGap)"); }
                }
                else if (name == "intpntQoTolPfeas")
                {
                    try
                    {
                        double _tmp_wlaea = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_wlaea && _tmp_wlaea <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_PFEAS",_tmp_wlaea); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolPfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolPfeas)"); }
                }
                else if (name == "intpntQoTolDfeas")
                {
                    try
                    {
                        double _tmp_ehmkt = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_ehmkt && _tmp_ehmkt <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_DFEAS",_tmp_ehmkt); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolDfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolDfeas)"); }
                }
                else if (name == "intpntQoTolMuRed")
                {
                    try
                    {
                        double _tmp_cxeif = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_cxeif && _tmp_cxeif <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_MU_RED",_tmp_cxeif); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolMuRed)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolMuRed)"); }
                }
                else if (name == "intpntQoTolNearRel")
                {
                    try
                    {
                        double _tmp_kalcf = Utils.Tools.ToDouble(value);
                        if (1 <= _tmp_kalcf)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_NEAR_REL",_tmp_kalcf); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolNearRel)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolNearRel)"); }
                }
                else if (name == "intpntQoTolInfeas")
                {
                    try
                    {
                        double _tmp_rnmlh = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_rnmlh && _tmp_rnmlh <= 1)
                        { M.Task_put_param("MSK_DPAR_INTPNT_QO_TOL_INFEAS",_tmp_rnmlh); }
                        else { throw new ParameterError("Invalid value for parameter (intpntQoTolInfeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntQoTolInfeas)"); }
                }
                else if (name == "intpntTolPsafe")
                {
                    try
                    {
                        double _tmp_wihiz = Utils.Tools.ToDouble(value);
                        if (0.0001 <= _tmp_wihiz)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_PSAFE",_tmp_wihiz); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolPsafe)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolPsafe)"); }
                }
                else if (name == "intpntTolDsafe")
                {
                    try
                    {
                        double _tmp_mzrow = Utils.Tools.ToDouble(value);
                        if (0.0001 <= _tmp_mzrow)
                        { M.Task_put_param("MSK_DPAR_INTPNT_TOL_DSAFE",_tmp_mzrow); }
                        else { throw new ParameterError("Invalid value for parameter (intpntTolDsafe)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (intpntTolDsafe)"); }
                }
                else if (name == "mioMaxTime")
                {
                    try
                    {
                        double _tmp_dmaqj = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_MIO_MAX_TIME",_tmp_dmaqj);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioMaxTime)"); }
                }
                else if (name == "mioDisableTermTime")
                {
                    try
                    {
                        double _tmp_cvgqi = Utils.Tools.ToDouble(value);
                        M.Task_put_param("MSK_DPAR_MIO_DISABLE_TERM_TIME",_tmp_cvgqi);
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioDisableTermTime)"); }
                }
                else if (name == "mioRelGapConst")
                {
                    try
                    {
                        double _tmp_ttojs = Utils.Tools.ToDouble(value);
                        if (1e-15 <= _tmp_ttojs)
                        { M.Task_put_param("MSK_DPAR_MIO_REL_GAP_CONST",_tmp_ttojs); }
                        else { throw new ParameterError("Invalid value for parameter (mioRelGapConst)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioRelGapConst)"); }
                }
                else if (name == "mioTolRelGap")
                {
                    try
                    {
                        double _tmp_qbqge = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_qbqge)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_GAP",_tmp_qbqge); }
                        else { throw new ParameterError("Invalid value for parameter (mioTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolRelGap)"); }
                }
                else if (name == "mioNearTolRelGap")
                {
                    try
                    {
                        double _tmp_ghyno = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_ghyno)
                        { M.Task_put_param("MSK_DPAR_MIO_NEAR_TOL_REL_GAP",_tmp_ghyno); }
                        else { throw new ParameterError("Invalid value for parameter (mioNearTolRelGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioNearTolRelGap)"); }
                }
                else if (name == "mioTolAbsGap")
                {
                    try
                    {
                        double _tmp_nfkmt = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_nfkmt)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_GAP",_tmp_nfkmt); }
                        else { throw new ParameterError("Invalid value for parameter (mioTolAbsGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolAbsGap)"); }
                }
                else if (name == "mioNearTolAbsGap")
                {
                    try
                    {
                        double _tmp_vxkzn = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_vxkzn)
                        { M.Task_put_param("MSK_DPAR_MIO_NEAR_TOL_ABS_GAP",_tmp_vxkzn); }
                        else { throw new ParameterError("Invalid value for parameter (mioNearTolAbsGap)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioNearTolAbsGap)"); }
                }
                else if (name == "mioTolAbsRelaxInt")
                {
                    try
                    {
                        double _tmp_xwzzp = Utils.Tools.ToDouble(value);
                        if (1e-09 <= _tmp_xwzzp)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_ABS_RELAX_INT",_tmp_xwzzp); }
                        else { throw new ParameterError("Invalid value for parameter (mioTolAbsRelaxInt)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolAbsRelaxInt)"); }
                }
                else if (name == "basisTolX")
                {
                    try
                    {
                        double _tmp_boowc = Utils.Tools.ToDouble(value);
                        if (1e-09 <= _tmp_boowc)
                        { M.Task_put_param("MSK_DPAR_BASIS_TOL_X",_tmp_boowc); }
                        else { throw new ParameterError("Invalid value for parameter (basisTolX)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (basisTolX)"); }
                }
                else if (name == "basisTolS")
                {
                    try
                    {
                        double _tmp_qigqd = Utils.Tools.ToDouble(value);
                        if (1e-09 <= _tmp_qigqd)
                        { M.Task_put_param("MSK_DPAR_BASIS_TOL_S",_tmp_qigqd); }
                        else { throw new ParameterError("Invalid value for parameter (basisTolS)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (basisTolS)"); }
                }
                else if (name == "basisRelTolS")
                {
                    try
                    {
                        double _tmp_jqfue = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_jqfue)
                        { M.Task_put_param("MSK_DPAR_BASIS_REL_TOL_S",_tmp_jqfue); }
                        else { throw new ParameterError("Invalid value for parameter (basisRelTolS)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (basisRelTolS)"); }
                }
                else if (name == "presolveTolX")
                {
                    try
                    {
                        double _tmp_uowlf = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_uowlf)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_X",_tmp_uowlf); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolX)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolX)"); }
                }
                else if (name == "presolveTolS")
                {
                    try
                    {
                        double _tmp_glvzt = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_glvzt)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_S",_tmp_glvzt); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolS)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolS)"); }
                }
                else if (name == "presolveTolAij")
                {
                    try
                    {
                        double _tmp_naapl = Utils.Tools.ToDouble(value);
                        if (1e-15 <= _tmp_naapl)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_AIJ",_tmp_naapl); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolAij)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolAij)"); }
                }
                else if (name == "presolveTolAbsLindep")
                {
                    try
                    {
                        double _tmp_lonjd = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_lonjd)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_ABS_LINDEP",_tmp_lonjd); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolAbsLindep)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolAbsLindep)"); }
                }
                else if (name == "presolveTolRelLindep")
                {
                    try
                    {
                        double _tmp_frmji = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_frmji)
                        { M.Task_put_param("MSK_DPAR_PRESOLVE_TOL_REL_LINDEP",_tmp_frmji); }
                        else { throw new ParameterError("Invalid value for parameter (presolveTolRelLindep)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (presolveTolRelLindep)"); }
                }
                else if (name == "simplexAbsTolPiv")
                {
                    try
                    {
                        double _tmp_sxsuu = Utils.Tools.ToDouble(value);
                        if (1e-12 <= _tmp_sxsuu)
                        { M.Task_put_param("MSK_DPAR_SIMPLEX_ABS_TOL_PIV",_tmp_sxsuu); }
                        else { throw new ParameterError("Invalid value for parameter (simplexAbsTolPiv)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (simplexAbsTolPiv)"); }
                }
                else if (name == "mioTolFeas")
                {
                    try
                    {
                        double _tmp_chxdt = Utils.Tools.ToDouble(value);
                        if (1e-09 <= _tmp_chxdt && _tmp_chxdt <= 0.001)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_FEAS",_tmp_chxdt); }
                        else { throw new ParameterError("Invalid value for parameter (mioTolFeas)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (mioTolFeas)"); }
                }
                else if (name == "anaSolInfeasTol")
                {
                    try
                    {
                        double _tmp_qitdy = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_qitdy)
                        { M.Task_put_param("MSK_DPAR_ANA_SOL_INFEAS_TOL",_tmp_qitdy); }
                        else { throw new ParameterError("Invalid value for parameter (anaSolInfeasTol)"); }
                    }
                    catch (ValueConversionError) { throw new ParameterError("Invalid value for parameter (anaSolInfeasTol)"); }
                }
                else if (name == "mioTolRelDualBoundImprovement")
                {
                    try
                    {
                        double _tmp_jfjwe = Utils.Tools.ToDouble(value);
                        if (0 <= _tmp_jfjwe && _tmp_jfjwe <= 1)
                        { M.Task_put_param("MSK_DPAR_MIO_TOL_REL_DUAL_BOUND_IMPROVEMENT",_tmp_jfjwe); }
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
