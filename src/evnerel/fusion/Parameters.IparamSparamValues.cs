namespace evnerel.fusion
{
    public partial class Parameters
    {
        static int String_to_iparam_value(string v)
        {
            if (v == "autoUpdateSolInfo")
                return 3;
            if (v == "removeUnusedSolutions")
                return 111;
            if (v == "intpntHotstart")
                return 18;
            if (v == "mioMtUserCb")
                return 70;
            if (v == "numThreads")
                return 80;
            if (v == "intpntMultiThread")
                return 22;
            if (v == "timingLevel")
                return 144;
            if (v == "mtSpincount")
                return 79;
            if (v == "maxNumWarnings")
                return 56;
            if (v == "optimizer")
                return 90;
            if (v == "biMaxIterations")
                return 8;
            if (v == "licenseTrhExpiryWrn")
                return 32;
            if (v == "logCutSecondOpt")
                return 39;
            if (v == "logAnaPro")
                return 35;
            if (v == "logResponse")
                return 49;
            if (v == "logBi")
                return 36;
            if (v == "logBiFreq")
                return 37;
            if (v == "biCleanOptimizer")
                return 5;
            if (v == "intpntMaxNumRefinementSteps")
                return 21;
            if (v == "intpntStartingPoint")
                return 28;
            if (v == "intpntDiffStep")
                return 17;
            if (v == "intpntScaling")
                return 26;
            if (v == "intpntSolveForm")
                return 27;
            if (v == "logIntpnt")
                return 44;
            if (v == "intpntMaxIterations")
                return 19;
            if (v == "intpntOffColTrh")
                return 23;
            if (v == "intpntOrderMethod")
                return 24;
            if (v == "intpntBasis")
                return 16;
            if (v == "biIgnoreMaxIter")
                return 6;
            if (v == "biIgnoreNumError")
                return 7;
            if (v == "intpntMaxNumCor")
                return 20;
            if (v == "presolveUse")
                return 100;
            if (v == "presolveLevel")
                return 95;
            if (v == "logPresolve")
                return 48;
            if (v == "presolveLindepUse")
                return 98;
            if (v == "presolveEliminatorMaxNumTries")
                return 94;
            if (v == "presolveEliminatorMaxFill")
                return 93;
            if (v == "presolveMaxNumReductions")
                return 99;
            if (v == "simStabilityPriority")
                return 137;
            if (v == "simPrimalCrash")
                return 127;
            if (v == "logSim")
                return 52;
            if (v == "logSimMinor")
                return 54;
            if (v == "logSimFreq")
                return 53;
            if (v == "simPrimalRestrictSelection")
                return 129;
            if (v == "simPrimalSelection")
                return 130;
            if (v == "simDualRestrictSelection")
                return 119;
            if (v == "simDualSelection")
                return 120;
            if (v == "simMaxIterations")
                return 124;
            if (v == "simHotstartLu")
                return 123;
            if (v == "simRefactorFreq")
                return 131;
            if (v == "mioMode")
                return 69;
            if (v == "logMio")
                return 45;
            if (v == "logMioFreq")
                return 46;
            if (v == "mioMaxNumRelaxs")
                return 67;
            if (v == "mioMaxNumBranches")
                return 66;
            if (v == "mioMaxNumSolutions")
                return 68;
            if (v == "mioNodeSelection")
                return 72;
            if (v == "mioHeuristicLevel")
                return 65;
            if (v == "mioProbingLevel")
                return 74;
            if (v == "mioCutSelectionLevel")
                return 64;
            if (v == "mioVbDetectionLevel")
                return 78;
            if (v == "mioBranchDir")
                return 57;
            if (v == "mioRootOptimizer")
                return 76;
            if (v == "mioNodeOptimizer")
                return 71;
            if (v == "mioPerspectiveReformulate")
                return 73;
            if (v == "readDataFormat")
                return 103;
            if (v == "readDataCompressed")
                return 102;
            if (v == "readKeepFreeCon")
                return 105;
            if (v == "readMpsFormat")
                return 108;
            if (v == "writeMpsFormat")
                return 163;
            if (v == "readMpsWidth")
                return 109;
            if (v == "readDebug")
                return 104;
            if (v == "readLpQuotedNames")
                return 107;
            if (v == "writeDataFormat")
                return 149;
            if (v == "writeDataParam")
                return 150;
            if (v == "writeFreeCon")
                return 151;
            if (v == "writeGenericNames")
                return 152;
            if (v == "writeGenericNamesIo")
                return 153;
            if (v == "writeDataCompressed")
                return 148;
            if (v == "writeMpsInt")
                return 164;
            if (v == "writeLpStrictFormat")
                return 161;
            if (v == "writeLpQuotedNames")
                return 160;
            if (v == "writeLpLineWidth")
                return 159;
            if (v == "writeLpTermsPerLine")
                return 162;
            if (v == "writeLpFullObj")
                return 158;
            if (v == "writePrecision")
                return 165;
            if (v == "writeSolIgnoreInvalidNames")
                return 169;
            if (v == "writeSolHead")
                return 168;
            if (v == "writeSolConstraints")
                return 167;
            if (v == "writeSolVariables")
                return 170;
            if (v == "writeSolBarvariables")
                return 166;
            if (v == "writeBasHead")
                return 146;
            if (v == "writeBasConstraints")
                return 145;
            if (v == "writeBasVariables")
                return 147;
            if (v == "writeIntHead")
                return 156;
            if (v == "writeIntConstraints")
                return 155;
            if (v == "writeIntVariables")
                return 157;
            if (v == "solReadNameWidth")
                return 141;
            if (v == "solReadWidth")
                return 142;
            if (v == "infeasReportAuto")
                return 14;
            if (v == "infeasReportLevel")
                return 15;
            if (v == "infeasGenericNames")
                return 12;
            if (v == "logInfeasAna")
                return 43;
            if (v == "licenseWait")
                return 33;
            if (v == "licenseSuppressExpireWrns")
                return 31;
            if (v == "licensePauseTime")
                return 30;
            if (v == "licenseDebug")
                return 29;
            if (v == "solFilterKeepBasic")
                return 139;
            if (v == "solFilterKeepRanged")
                return 140;
            if (v == "log")
                return 34;
            if (v == "logExpand")
                return 40;
            if (v == "logFile")
                return 42;
            if (v == "logOrder")
                return 47;
            if (v == "logSensitivity")
                return 50;
            if (v == "logSensitivityOpt")
                return 51;
            if (v == "readTaskIgnoreParam")
                return 110;
            if (v == "writeTaskIncSol")
                return 171;
            if (v == "paramReadCaseName")
                return 91;
            if (v == "paramReadIgnError")
                return 92;
            if (v == "solutionCallback")
                return 143;
            if (v == "simScaling")
                return 134;
            if (v == "simScalingMethod")
                return 135;
            if (v == "simPrimalPhaseoneMethod")
                return 128;
            if (v == "simDualPhaseoneMethod")
                return 118;
            if (v == "simMaxNumSetbacks")
                return 125;
            if (v == "simHotstart")
                return 122;
            if (v == "simBasisFactorUse")
                return 115;
            if (v == "simDegen")
                return 116;
            if (v == "simReformulation")
                return 132;
            if (v == "simExploitDupvec")
                return 121;
            if (v == "simSaveLu")
                return 133;
            if (v == "simNonSingular")
                return 126;
            if (v == "simDualCrash")
                return 117;
            if (v == "logStorage")
                return 55;
            if (v == "infeasPreferPrimal")
                return 13;
            if (v == "readLpDropNewVarsInBou")
                return 106;
            if (v == "opfMaxTermsPerLine")
                return 81;
            if (v == "opfWriteHints")
                return 83;
            if (v == "opfWriteParameters")
                return 84;
            if (v == "opfWriteProblem")
                return 85;
            if (v == "opfWriteHeader")
                return 82;
            if (v == "opfWriteSolutions")
                return 89;
            if (v == "opfWriteSolBas")
                return 86;
            if (v == "opfWriteSolItg")
                return 87;
            if (v == "opfWriteSolItr")
                return 88;
            if (v == "primalRepairOptimizer")
                return 101;
            if (v == "mioRootRepeatPresolveLevel")
                return 77;
            if (v == "mioCutCmir")
                return 60;
            if (v == "mioCutClique")
                return 59;
            if (v == "mioCutImpliedBound")
                return 62;
            if (v == "mioCutKnapsackCover")
                return 63;
            if (v == "mioCutGmi")
                return 61;
            if (v == "sensitivityType")
                return 114;
            if (v == "mioConstructSol")
                return 58;
            if (v == "presolveLindepRelWorkTrh")
                return 97;
            if (v == "presolveLindepAbsWorkTrh")
                return 96;
            if (v == "sensitivityAll")
                return 112;
            if (v == "logFeasRepair")
                return 41;
            if (v == "cacheLicense")
                return 9;
            if (v == "intpntRegularizationUse")
                return 25;
            if (v == "simSolveForm")
                return 136;
            if (v == "simSwitchOptimizer")
                return 138;
            if (v == "writeIgnoreIncompatibleItems")
                return 154;
            if (v == "checkConvexity")
                return 10;
            if (v == "logCheckConvexity")
                return 38;
            if (v == "autoSortABeforeOpt")
                return 2;
            if (v == "sensitivityOptimizer")
                return 113;
            if (v == "writeXmlMode")
                return 172;
            if (v == "anaSolBasis")
                return 0;
            if (v == "anaSolPrintViolated")
                return 1;
            if (v == "basisSolveUsePlusOne")
                return 4;
            if (v == "compressStatfile")
                return 11;
            if (v == "mioRinsMaxNodes")
                return 75;
            return (-1);
        }
        static int String_to_sparam_value(string v)
        {
            if (v == "dataFileName")
                return 1;
            if (v == "paramReadFileName")
                return 7;
            if (v == "paramWriteFileName")
                return 8;
            if (v == "paramCommentSign")
                return 6;
            if (v == "debugFileName")
                return 2;
            if (v == "basSolFileName")
                return 0;
            if (v == "itrSolFileName")
                return 4;
            if (v == "intSolFileName")
                return 3;
            if (v == "solFilterXcLow")
                return 16;
            if (v == "solFilterXcUpr")
                return 17;
            if (v == "solFilterXxLow")
                return 18;
            if (v == "solFilterXxUpr")
                return 19;
            if (v == "readMpsObjName")
                return 10;
            if (v == "readMpsRanName")
                return 11;
            if (v == "readMpsRhsName")
                return 12;
            if (v == "readMpsBouName")
                return 9;
            if (v == "statFileName")
                return 20;
            if (v == "statName")
                return 22;
            if (v == "statKey")
                return 21;
            if (v == "writeLpGenVarName")
                return 23;
            if (v == "sensitivityResFileName")
                return 15;
            if (v == "sensitivityFileName")
                return 14;
            if (v == "mioDebugString")
                return 5;
            if (v == "remoteAccessToken")
                return 13;
            return (-1);
        }
        static int String_to_intpnthotstart_value(string v)
        {
            if (v == "none")
                return 0;
            if (v == "primal")
                return 1;
            if (v == "dual")
                return 2;
            if (v == "primalDual")
                return 3;
            return (-1);
        }
        static int String_to_uplo_value(string v)
        {
            if (v == "lo")
                return 0;
            if (v == "up")
                return 1;
            return (-1);
        }
        static int String_to_sensitivitytype_value(string v)
        {
            if (v == "basis")
                return 0;
            if (v == "optimalPartition")
                return 1;
            return (-1);
        }
        static int String_to_accmode_value(string v)
        {
            if (v == "var")
                return 0;
            if (v == "con")
                return 1;
            return (-1);
        }
        static int String_to_problemitem_value(string v)
        {
            if (v == "var")
                return 0;
            if (v == "con")
                return 1;
            if (v == "cone")
                return 2;
            return (-1);
        }
        static int String_to_solveform_value(string v)
        {
            if (v == "free")
                return 0;
            if (v == "primal")
                return 1;
            if (v == "dual")
                return 2;
            return (-1);
        }
    }
}
