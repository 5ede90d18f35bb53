namespace evnerel.fusion
{
public partial class Parameters
{
  private static int String_to_rescode_value(string v)
  {
    if (v == "ok")
      return 0;
    if (v == "wrnOpenParamFile")
      return 50;
    if (v == "wrnLargeBound")
      return 51;
    if (v == "wrnLargeLoBound")
      return 52;
    if (v == "wrnLargeUpBound")
      return 53;
    if (v == "wrnLargeConFx")
      return 54;
    if (v == "wrnLargeCj")
      return 57;
    if (v == "wrnLargeAij")
      return 62;
    if (v == "wrnZeroAij")
      return 63;
    if (v == "wrnNameMaxLen")
      return 65;
    if (v == "wrnSparMaxLen")
      return 66;
    if (v == "wrnMpsSplitRhsVector")
      return 70;
    if (v == "wrnMpsSplitRanVector")
      return 71;
    if (v == "wrnMpsSplitBouVector")
      return 72;
    if (v == "wrnLpOldQuadFormat")
      return 80;
    if (v == "wrnLpDropVariable")
      return 85;
    if (v == "wrnNzInUprTri")
      return 200;
    if (v == "wrnDroppedNzQobj")
      return 201;
    if (v == "wrnIgnoreInteger")
      return 250;
    if (v == "wrnNoGlobalOptimizer")
      return 251;
    if (v == "wrnMioInfeasibleFinal")
      return 270;
    if (v == "wrnSolFilter")
      return 300;
    if (v == "wrnUndefSolFileName")
      return 350;
    if (v == "wrnSolFileIgnoredCon")
      return 351;
    if (v == "wrnSolFileIgnoredVar")
      return 352;
    if (v == "wrnTooFewBasisVars")
      return 400;
    if (v == "wrnTooManyBasisVars")
      return 405;
    if (v == "wrnNoNonlinearFunctionWrite")
      return 450;
    if (v == "wrnLicenseExpire")
      return 500;
    if (v == "wrnLicenseServer")
      return 501;
    if (v == "wrnEmptyName")
      return 502;
    if (v == "wrnUsingGenericNames")
      return 503;
    if (v == "wrnLicenseFeatureExpire")
      return 505;
    if (v == "wrnParamNameDou")
      return 510;
    if (v == "wrnParamNameInt")
      return 511;
    if (v == "wrnParamNameStr")
      return 512;
    if (v == "wrnParamStrValue")
      return 515;
    if (v == "wrnParamIgnoredCmio")
      return 516;
    if (v == "wrnZerosInSparseRow")
      return 705;
    if (v == "wrnZerosInSparseCol")
      return 710;
    if (v == "wrnIncompleteLinearDependencyCheck")
      return 800;
    if (v == "wrnEliminatorSpace")
      return 801;
    if (v == "wrnPresolveOutofspace")
      return 802;
    if (v == "wrnWriteChangedNames")
      return 803;
    if (v == "wrnWriteDiscardedCfix")
      return 804;
    if (v == "wrnConstructSolutionInfeas")
      return 805;
    if (v == "wrnConstructInvalidSolItg")
      return 807;
    if (v == "wrnConstructNoSolItg")
      return 810;
    if (v == "wrnDuplicateConstraintNames")
      return 850;
    if (v == "wrnDuplicateVariableNames")
      return 851;
    if (v == "wrnDuplicateBarvariableNames")
      return 852;
    if (v == "wrnDuplicateConeNames")
      return 853;
    if (v == "wrnAnaLargeBounds")
      return 900;
    if (v == "wrnAnaCZero")
      return 901;
    if (v == "wrnAnaEmptyCols")
      return 902;
    if (v == "wrnAnaCloseBounds")
      return 903;
    if (v == "wrnAnaAlmostIntBounds")
      return 904;
    if (v == "wrnQuadConesWithRootFixedAtZero")
      return 930;
    if (v == "wrnRquadConesWithRootFixedAtZero")
      return 931;
    if (v == "wrnNoDualizer")
      return 950;
    if (v == "wrnSymMatLarge")
      return 960;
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
    if (v == "errFlexlm")
      return 1014;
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
    if (v == "errOpenDl")
      return 1030;
    if (v == "errOlderDll")
      return 1035;
    if (v == "errNewerDll")
      return 1036;
    if (v == "errLinkFileDll")
      return 1040;
    if (v == "errThreadMutexInit")
      return 1045;
    if (v == "errThreadMutexLock")
      return 1046;
    if (v == "errThreadMutexUnlock")
      return 1047;
    if (v == "errThreadCreate")
      return 1048;
    if (v == "errThreadCondInit")
      return 1049;
    if (v == "errUnknown")
      return 1050;
    if (v == "errSpace")
      return 1051;
    if (v == "errFileOpen")
      return 1052;
    if (v == "errFileRead")
      return 1053;
    if (v == "errFileWrite")
      return 1054;
    if (v == "errDataFileExt")
      return 1055;
    if (v == "errInvalidFileName")
      return 1056;
    if (v == "errInvalidSolFileName")
      return 1057;
    if (v == "errEndOfFile")
      return 1059;
    if (v == "errNullEnv")
      return 1060;
    if (v == "errNullTask")
      return 1061;
    if (v == "errInvalidStream")
      return 1062;
    if (v == "errNoInitEnv")
      return 1063;
    if (v == "errInvalidTask")
      return 1064;
    if (v == "errNullPointer")
      return 1065;
    if (v == "errLivingTasks")
      return 1066;
    if (v == "errBlankName")
      return 1070;
    if (v == "errDupName")
      return 1071;
    if (v == "errInvalidObjName")
      return 1075;
    if (v == "errInvalidConName")
      return 1076;
    if (v == "errInvalidVarName")
      return 1077;
    if (v == "errInvalidConeName")
      return 1078;
    if (v == "errInvalidBarvarName")
      return 1079;
    if (v == "errSpaceLeaking")
      return 1080;
    if (v == "errSpaceNoInfo")
      return 1081;
    if (v == "errReadFormat")
      return 1090;
    if (v == "errMpsFile")
      return 1100;
    if (v == "errMpsInvField")
      return 1101;
    if (v == "errMpsInvMarker")
      return 1102;
    if (v == "errMpsNullConName")
      return 1103;
    if (v == "errMpsNullVarName")
      return 1104;
    if (v == "errMpsUndefConName")
      return 1105;
    if (v == "errMpsUndefVarName")
      return 1106;
    if (v == "errMpsInvConKey")
      return 1107;
    if (v == "errMpsInvBoundKey")
      return 1108;
    if (v == "errMpsInvSecName")
      return 1109;
    if (v == "errMpsNoObjective")
      return 1110;
    if (v == "errMpsSplittedVar")
      return 1111;
    if (v == "errMpsMulConName")
      return 1112;
    if (v == "errMpsMulQsec")
      return 1113;
    if (v == "errMpsMulQobj")
      return 1114;
    if (v == "errMpsInvSecOrder")
      return 1115;
    if (v == "errMpsMulCsec")
      return 1116;
    if (v == "errMpsConeType")
      return 1117;
    if (v == "errMpsConeOverlap")
      return 1118;
    if (v == "errMpsConeRepeat")
      return 1119;
    if (v == "errMpsNonSymmetricQ")
      return 1120;
    if (v == "errMpsDuplicateQElement")
      return 1121;
    if (v == "errMpsInvalidObjsense")
      return 1122;
    if (v == "errMpsTabInField2")
      return 1125;
    if (v == "errMpsTabInField3")
      return 1126;
    if (v == "errMpsTabInField5")
      return 1127;
    if (v == "errMpsInvalidObjName")
      return 1128;
    if (v == "errLpIncompatible")
      return 1150;
    if (v == "errLpEmpty")
      return 1151;
    if (v == "errLpDupSlackName")
      return 1152;
    if (v == "errWriteMpsInvalidName")
      return 1153;
    if (v == "errLpInvalidVarName")
      return 1154;
    if (v == "errLpFreeConstraint")
      return 1155;
    if (v == "errWriteOpfInvalidVarName")
      return 1156;
    if (v == "errLpFileFormat")
      return 1157;
    if (v == "errWriteLpFormat")
      return 1158;
    if (v == "errReadLpMissingEndTag")
      return 1159;
    if (v == "errLpFormat")
      return 1160;
    if (v == "errWriteLpNonUniqueName")
      return 1161;
    if (v == "errReadLpNonexistingName")
      return 1162;
    if (v == "errLpWriteConicProblem")
      return 1163;
    if (v == "errLpWriteGecoProblem")
      return 1164;
    if (v == "errWritingFile")
      return 1166;
    if (v == "errOpfFormat")
      return 1168;
    if (v == "errOpfNewVariable")
      return 1169;
    if (v == "errInvalidNameInSolFile")
      return 1170;
    if (v == "errLpInvalidConName")
      return 1171;
    if (v == "errOpfPrematureEof")
      return 1172;
    if (v == "errJsonSyntax")
      return 1175;
    if (v == "errJsonString")
      return 1176;
    if (v == "errJsonNumberOverflow")
      return 1177;
    if (v == "errJsonFormat")
      return 1178;
    if (v == "errJsonData")
      return 1179;
    if (v == "errJsonMissingData")
      return 1180;
    if (v == "errArgumentLenneq")
      return 1197;
    if (v == "errArgumentType")
      return 1198;
    if (v == "errNrArguments")
      return 1199;
    if (v == "errInArgument")
      return 1200;
    if (v == "errArgumentDimension")
      return 1201;
    if (v == "errIndexIsTooSmall")
      return 1203;
    if (v == "errIndexIsTooLarge")
      return 1204;
    if (v == "errParamName")
      return 1205;
    if (v == "errParamNameDou")
      return 1206;
    if (v == "errParamNameInt")
      return 1207;
    if (v == "errParamNameStr")
      return 1208;
    if (v == "errParamIndex")
      return 1210;
    if (v == "errParamIsTooLarge")
      return 1215;
    if (v == "errParamIsTooSmall")
      return 1216;
    if (v == "errParamValueStr")
      return 1217;
    if (v == "errParamType")
      return 1218;
    if (v == "errInfDouIndex")
      return 1219;
    if (v == "errInfIntIndex")
      return 1220;
    if (v == "errIndexArrIsTooSmall")
      return 1221;
    if (v == "errIndexArrIsTooLarge")
      return 1222;
    if (v == "errInfLintIndex")
      return 1225;
    if (v == "errArgIsTooSmall")
      return 1226;
    if (v == "errArgIsTooLarge")
      return 1227;
    if (v == "errInvalidWhichsol")
      return 1228;
    if (v == "errInfDouName")
      return 1230;
    if (v == "errInfIntName")
      return 1231;
    if (v == "errInfType")
      return 1232;
    if (v == "errInfLintName")
      return 1234;
    if (v == "errIndex")
      return 1235;
    if (v == "errWhichsol")
      return 1236;
    if (v == "errSolitem")
      return 1237;
    if (v == "errWhichitemNotAllowed")
      return 1238;
    if (v == "errMaxnumcon")
      return 1240;
    if (v == "errMaxnumvar")
      return 1241;
    if (v == "errMaxnumbarvar")
      return 1242;
    if (v == "errMaxnumqnz")
      return 1243;
    if (v == "errTooSmallMaxNumNz")
      return 1245;
    if (v == "errInvalidIdx")
      return 1246;
    if (v == "errInvalidMaxNum")
      return 1247;
    if (v == "errNumconlim")
      return 1250;
    if (v == "errNumvarlim")
      return 1251;
    if (v == "errTooSmallMaxnumanz")
      return 1252;
    if (v == "errInvAptre")
      return 1253;
    if (v == "errMulAElement")
      return 1254;
    if (v == "errInvBk")
      return 1255;
    if (v == "errInvBkc")
      return 1256;
    if (v == "errInvBkx")
      return 1257;
    if (v == "errInvVarType")
      return 1258;
    if (v == "errSolverProbtype")
      return 1259;
    if (v == "errObjectiveRange")
      return 1260;
    if (v == "errFirst")
      return 1261;
    if (v == "errLast")
      return 1262;
    if (v == "errNegativeSurplus")
      return 1263;
    if (v == "errNegativeAppend")
      return 1264;
    if (v == "errUndefSolution")
      return 1265;
    if (v == "errBasis")
      return 1266;
    if (v == "errInvSkc")
      return 1267;
    if (v == "errInvSkx")
      return 1268;
    if (v == "errInvSkn")
      return 1274;
    if (v == "errInvSkStr")
      return 1269;
    if (v == "errInvSk")
      return 1270;
    if (v == "errInvConeTypeStr")
      return 1271;
    if (v == "errInvConeType")
      return 1272;
    if (v == "errInvalidSurplus")
      return 1275;
    if (v == "errInvNameItem")
      return 1280;
    if (v == "errProItem")
      return 1281;
    if (v == "errInvalidFormatType")
      return 1283;
    if (v == "errFirsti")
      return 1285;
    if (v == "errLasti")
      return 1286;
    if (v == "errFirstj")
      return 1287;
    if (v == "errLastj")
      return 1288;
    if (v == "errMaxLenIsTooSmall")
      return 1289;
    if (v == "errNonlinearEquality")
      return 1290;
    if (v == "errNonconvex")
      return 1291;
    if (v == "errNonlinearRanged")
      return 1292;
    if (v == "errConQNotPsd")
      return 1293;
    if (v == "errConQNotNsd")
      return 1294;
    if (v == "errObjQNotPsd")
      return 1295;
    if (v == "errObjQNotNsd")
      return 1296;
    if (v == "errArgumentPermArray")
      return 1299;
    if (v == "errConeIndex")
      return 1300;
    if (v == "errConeSize")
      return 1301;
    if (v == "errConeOverlap")
      return 1302;
    if (v == "errConeRepVar")
      return 1303;
    if (v == "errMaxnumcone")
      return 1304;
    if (v == "errConeType")
      return 1305;
    if (v == "errConeTypeStr")
      return 1306;
    if (v == "errConeOverlapAppend")
      return 1307;
    if (v == "errRemoveConeVariable")
      return 1310;
    if (v == "errSolFileInvalidNumber")
      return 1350;
    if (v == "errHugeC")
      return 1375;
    if (v == "errHugeAij")
      return 1380;
    if (v == "errDuplicateAij")
      return 1385;
    if (v == "errLowerBoundIsANan")
      return 1390;
    if (v == "errUpperBoundIsANan")
      return 1391;
    if (v == "errInfiniteBound")
      return 1400;
    if (v == "errInvQobjSubi")
      return 1401;
    if (v == "errInvQobjSubj")
      return 1402;
    if (v == "errInvQobjVal")
      return 1403;
    if (v == "errInvQconSubk")
      return 1404;
    if (v == "errInvQconSubi")
      return 1405;
    if (v == "errInvQconSubj")
      return 1406;
    if (v == "errInvQconVal")
      return 1407;
    if (v == "errQconSubiTooSmall")
      return 1408;
    if (v == "errQconSubiTooLarge")
      return 1409;
    if (v == "errQobjUpperTriangle")
      return 1415;
    if (v == "errQconUpperTriangle")
      return 1417;
    if (v == "errFixedBoundValues")
      return 1425;
    if (v == "errNonlinearFunctionsNotAllowed")
      return 1428;
    if (v == "errUserFuncRet")
      return 1430;
    if (v == "errUserFuncRetData")
      return 1431;
    if (v == "errUserNloFunc")
      return 1432;
    if (v == "errUserNloEval")
      return 1433;
    if (v == "errUserNloEvalHessubi")
      return 1440;
    if (v == "errUserNloEvalHessubj")
      return 1441;
    if (v == "errInvalidObjectiveSense")
      return 1445;
    if (v == "errUndefinedObjectiveSense")
      return 1446;
    if (v == "errYIsUndefined")
      return 1449;
    if (v == "errNanInDoubleData")
      return 1450;
    if (v == "errNanInBlc")
      return 1461;
    if (v == "errNanInBuc")
      return 1462;
    if (v == "errNanInC")
      return 1470;
    if (v == "errNanInBlx")
      return 1471;
    if (v == "errNanInBux")
      return 1472;
    if (v == "errInvalidAij")
      return 1473;
    if (v == "errSymMatInvalid")
      return 1480;
    if (v == "errSymMatHuge")
      return 1482;
    if (v == "errInvProblem")
      return 1500;
    if (v == "errMixedConicAndNl")
      return 1501;
    if (v == "errGlobalInvConicProblem")
      return 1503;
    if (v == "errInvOptimizer")
      return 1550;
    if (v == "errMioNoOptimizer")
      return 1551;
    if (v == "errNoOptimizerVarType")
      return 1552;
    if (v == "errFinalSolution")
      return 1560;
    if (v == "errPostsolve")
      return 1580;
    if (v == "errOverflow")
      return 1590;
    if (v == "errNoBasisSol")
      return 1600;
    if (v == "errBasisFactor")
      return 1610;
    if (v == "errBasisSingular")
      return 1615;
    if (v == "errFactor")
      return 1650;
    if (v == "errFeasrepairCannotRelax")
      return 1700;
    if (v == "errFeasrepairSolvingRelaxed")
      return 1701;
    if (v == "errFeasrepairInconsistentBound")
      return 1702;
    if (v == "errRepairInvalidProblem")
      return 1710;
    if (v == "errRepairOptimizationFailed")
      return 1711;
    if (v == "errNameMaxLen")
      return 1750;
    if (v == "errNameIsNull")
      return 1760;
    if (v == "errInvalidCompression")
      return 1800;
    if (v == "errInvalidIomode")
      return 1801;
    if (v == "errNoPrimalInfeasCer")
      return 2000;
    if (v == "errNoDualInfeasCer")
      return 2001;
    if (v == "errNoSolutionInCallback")
      return 2500;
    if (v == "errInvMarki")
      return 2501;
    if (v == "errInvMarkj")
      return 2502;
    if (v == "errInvNumi")
      return 2503;
    if (v == "errInvNumj")
      return 2504;
    if (v == "errCannotCloneNl")
      return 2505;
    if (v == "errCannotHandleNl")
      return 2506;
    if (v == "errInvalidAccmode")
      return 2520;
    if (v == "errTaskIncompatible")
      return 2560;
    if (v == "errTaskInvalid")
      return 2561;
    if (v == "errTaskWrite")
      return 2562;
    if (v == "errLuMaxNumTries")
      return 2800;
    if (v == "errInvalidUtf8")
      return 2900;
    if (v == "errInvalidWchar")
      return 2901;
    if (v == "errNoDualForItgSol")
      return 2950;
    if (v == "errNoSnxForBasSol")
      return 2953;
    if (v == "errInternal")
      return 3000;
    if (v == "errApiArrayTooSmall")
      return 3001;
    if (v == "errApiCbConnect")
      return 3002;
    if (v == "errApiFatalError")
      return 3005;
    if (v == "errApiInternal")
      return 3999;
    if (v == "errSenFormat")
      return 3050;
    if (v == "errSenUndefName")
      return 3051;
    if (v == "errSenIndexRange")
      return 3052;
    if (v == "errSenBoundInvalidUp")
      return 3053;
    if (v == "errSenBoundInvalidLo")
      return 3054;
    if (v == "errSenIndexInvalid")
      return 3055;
    if (v == "errSenInvalidRegexp")
      return 3056;
    if (v == "errSenSolutionStatus")
      return 3057;
    if (v == "errSenNumerical")
      return 3058;
    if (v == "errSenUnhandledProblemType")
      return 3080;
    if (v == "errUnbStepSize")
      return 3100;
    if (v == "errIdenticalTasks")
      return 3101;
    if (v == "errAdInvalidCodelist")
      return 3102;
    if (v == "errInternalTestFailed")
      return 3500;
    if (v == "errXmlInvalidProblemType")
      return 3600;
    if (v == "errInvalidAmplStub")
      return 3700;
    if (v == "errInt64ToInt32Cast")
      return 3800;
    if (v == "errSizeLicenseNumcores")
      return 3900;
    if (v == "errInfeasUndefined")
      return 3910;
    if (v == "errNoBarxForSolution")
      return 3915;
    if (v == "errNoBarsForSolution")
      return 3916;
    if (v == "errBarVarDim")
      return 3920;
    if (v == "errSymMatInvalidRowIndex")
      return 3940;
    if (v == "errSymMatInvalidColIndex")
      return 3941;
    if (v == "errSymMatNotLowerTringular")
      return 3942;
    if (v == "errSymMatInvalidValue")
      return 3943;
    if (v == "errSymMatDuplicate")
      return 3944;
    if (v == "errInvalidSymMatDim")
      return 3950;
    if (v == "errInvalidFileFormatForSymMat")
      return 4000;
    if (v == "errInvalidFileFormatForCones")
      return 4005;
    if (v == "errInvalidFileFormatForGeneralNl")
      return 4010;
    if (v == "errDuplicateConstraintNames")
      return 4500;
    if (v == "errDuplicateVariableNames")
      return 4501;
    if (v == "errDuplicateBarvariableNames")
      return 4502;
    if (v == "errDuplicateConeNames")
      return 4503;
    if (v == "errNonUniqueArray")
      return 5000;
    if (v == "errArgumentIsTooLarge")
      return 5005;
    if (v == "errMioInternal")
      return 5010;
    if (v == "errInvalidProblemType")
      return 6000;
    if (v == "errUnhandledSolutionStatus")
      return 6010;
    if (v == "errUpperTriangle")
      return 6020;
    if (v == "errLauSingularMatrix")
      return 7000;
    if (v == "errLauNotPositiveDefinite")
      return 7001;
    if (v == "errLauInvalidLowerTriangularMatrix")
      return 7002;
    if (v == "errLauUnknown")
      return 7005;
    if (v == "errLauArgM")
      return 7010;
    if (v == "errLauArgN")
      return 7011;
    if (v == "errLauArgK")
      return 7012;
    if (v == "errLauArgTransa")
      return 7015;
    if (v == "errLauArgTransb")
      return 7016;
    if (v == "errLauArgUplo")
      return 7017;
    if (v == "errLauArgTrans")
      return 7018;
    if (v == "errLauInvalidSparseSymmetricMatrix")
      return 7019;
    if (v == "errCbfParse")
      return 7100;
    if (v == "errCbfObjSense")
      return 7101;
    if (v == "errCbfNoVariables")
      return 7102;
    if (v == "errCbfTooManyConstraints")
      return 7103;
    if (v == "errCbfTooManyVariables")
      return 7104;
    if (v == "errCbfNoVersionSpecified")
      return 7105;
    if (v == "errCbfSyntax")
      return 7106;
    if (v == "errCbfDuplicateObj")
      return 7107;
    if (v == "errCbfDuplicateCon")
      return 7108;
    if (v == "errCbfDuplicateVar")
      return 7109;
    if (v == "errCbfDuplicateInt")
      return 7110;
    if (v == "errCbfInvalidVarType")
      return 7111;
    if (v == "errCbfInvalidConType")
      return 7112;
    if (v == "errCbfInvalidDomainDimension")
      return 7113;
    if (v == "errCbfDuplicateObjacoord")
      return 7114;
    if (v == "errCbfDuplicateBcoord")
      return 7115;
    if (v == "errCbfDuplicateAcoord")
      return 7116;
    if (v == "errCbfTooFewVariables")
      return 7117;
    if (v == "errCbfTooFewConstraints")
      return 7118;
    if (v == "errCbfTooFewInts")
      return 7119;
    if (v == "errCbfTooManyInts")
      return 7120;
    if (v == "errCbfInvalidIntIndex")
      return 7121;
    if (v == "errCbfUnsupported")
      return 7122;
    if (v == "errCbfDuplicatePsdvar")
      return 7123;
    if (v == "errCbfInvalidPsdvarDimension")
      return 7124;
    if (v == "errCbfTooFewPsdvar")
      return 7125;
    if (v == "errMioInvalidRootOptimizer")
      return 7130;
    if (v == "errMioInvalidNodeOptimizer")
      return 7131;
    if (v == "errToconicConstrQNotPsd")
      return 7150;
    if (v == "errToconicConstraintFx")
      return 7151;
    if (v == "errToconicConstraintRa")
      return 7152;
    if (v == "errToconicConstrNotConic")
      return 7153;
    if (v == "errToconicObjectiveNotPsd")
      return 7155;
    if (v == "errServerConnect")
      return 8000;
    if (v == "errServerProtocol")
      return 8001;
    if (v == "errServerStatus")
      return 8002;
    if (v == "errServerToken")
      return 8003;
    if (v == "trmMaxIterations")
      return 10000;
    if (v == "trmMaxTime")
      return 10001;
    if (v == "trmObjectiveRange")
      return 10002;
    if (v == "trmMioNearRelGap")
      return 10003;
    if (v == "trmMioNearAbsGap")
      return 10004;
    if (v == "trmMioNumRelaxs")
      return 10008;
    if (v == "trmMioNumBranches")
      return 10009;
    if (v == "trmNumMaxNumIntSolutions")
      return 10015;
    if (v == "trmStall")
      return 10006;
    if (v == "trmUserCallback")
      return 10007;
    if (v == "trmMaxNumSetbacks")
      return 10020;
    if (v == "trmNumericalProblem")
      return 10025;
    if (v == "trmInternal")
      return 10030;
    if (v == "trmInternalStop")
      return 10031;
    return -1;
  }

  private static int String_to_scalingtype_value(string v)
  {
    if (v == "free")
      return 0;
    if (v == "none")
      return 1;
    if (v == "moderate")
      return 2;
    if (v == "aggressive")
      return 3;
    return -1;
  }

  private static int String_to_prosta_value(string v)
  {
    if (v == "unknown")
      return 0;
    if (v == "primAndDualFeas")
      return 1;
    if (v == "primFeas")
      return 2;
    if (v == "dualFeas")
      return 3;
    if (v == "nearPrimAndDualFeas")
      return 8;
    if (v == "nearPrimFeas")
      return 9;
    if (v == "nearDualFeas")
      return 10;
    if (v == "primInfeas")
      return 4;
    if (v == "dualInfeas")
      return 5;
    if (v == "primAndDualInfeas")
      return 6;
    if (v == "illPosed")
      return 7;
    if (v == "primInfeasOrUnbounded")
      return 11;
    return -1;
  }

  private static int String_to_rescodetype_value(string v)
  {
    if (v == "ok")
      return 0;
    if (v == "wrn")
      return 1;
    if (v == "trm")
      return 2;
    if (v == "err")
      return 3;
    if (v == "unk")
      return 4;
    return -1;
  }
}

}
