/*
 * Gives each trace point a fixed integer ID and a matching printable string. Every public constant
 * is an index into TraceStr, so TraceStr[n] is the text for ID n. Index 0 holds the fallback
 * "UnknownFunction" and no constant uses it, so the constants run 1 through 864 with no gap.
 * Nothing checks that the two lists stay in step; only their order ties them. Because the members
 * are const, their values are compiled into any referencing assembly, so callers keep old numbers
 * until they are rebuilt against a renumbered list.
 */
using System;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// re: aitraceid_original.h
	/// </summary>
	public class VSAITraceID
	{
		/// <summary>
		/// The lowest ID is 1 because TraceStr[0] is the fallback entry; a lookup with this
		/// constant reads TraceStr[1], the second element of the array.
		/// </summary>
		public const int SQLT_VSAI_TraceOn = 1; //vsaiTraceOn
		/// <summary>
		/// The VSConnectionIfx1170 IDs take 2 and 3, the first class-specific values. Their strings
		/// sit at TraceStr[2] and TraceStr[3].
		/// </summary>
		public const int SQLT_VSAI_VSConnectionIfx1170_InitializeConnection = 2; //VSConnectionIfx1170.InitializeConnection
		public const int SQLT_VSAI_VSConnectionIfx1170_InitializeFeatureList = 3; //VSConnectionIfx1170.InitializeFeatureList
		/// <summary>
		/// ProcedureIfx1170 gets 4 and 5 here and a third ID, 469, far below. IDs for one class are
		/// not always contiguous, so finding all of a class's IDs means scanning the whole list.
		/// </summary>
		public const int SQLT_VSAI_ProcedureIfx1170_GetCreateDDL = 4; //ProcedureIfx1170.GetCreateDDL
		public const int SQLT_VSAI_ProcedureIfx1170_GetAlterDDL = 5; //ProcedureIfx1170.GetAlterDDL
		/// <summary>
		/// UnifiedDebugLaunch owns the two values 6 and 7.
		/// </summary>
		public const int SQLT_VSAI_UnifiedDebugLaunch_LaunchDebugger = 6; //UnifiedDebugLaunch.LaunchDebugger
		public const int SQLT_VSAI_UnifiedDebugLaunch_QueryStatusDebug = 7; //UnifiedDebugLaunch.QueryStatusDebug
		/// <summary>
		/// The SPIDWidget run covers 8 through 11, four values whose strings sit at the same four
		/// indexes of TraceStr.
		/// </summary>
		public const int SQLT_VSAI_SPIDWidget_InitializeTheChildren = 8; //SPIDWidget.InitializeTheChildren
		public const int SQLT_VSAI_SPIDWidget_PostInitialize = 9; //SPIDWidget.PostInitialize
		public const int SQLT_VSAI_SPIDWidget_FromObject = 10; //SPIDWidget.FromObject
		public const int SQLT_VSAI_SPIDWidget_ToObject = 11; //SPIDWidget.FromObject
		/// <summary>
		/// DataConnDB2 has a single ID, 12, between the SPIDWidget run and the DB2VSProvider run.
		/// </summary>
		public const int SQLT_VSAI_DataConnDB2_ServerTypeVersionStr = 12; //DataConnDB2.ServerTypeVersionStr
		/// <summary>
		/// The DB2VSProvider run spans 13 to 19, which is 19 − 13 + 1 = 7 entries. TraceStr[13]
		/// through TraceStr[19] hold their strings in the same order.
		/// </summary>
		public const int SQLT_VSAI_DB2VSProvider_DbEnumerationSupport = 13; //DB2VSProvider.DbEnumerationSupport
		public const int SQLT_VSAI_DB2VSProvider_DbDirectConnectSupport = 14; //DB2VSProvider.DbDirectConnectSupport
		public const int SQLT_VSAI_DB2VSProvider_DbDiscoverySupport = 15; //DB2VSProvider.DbDiscoverySupport
		public const int SQLT_VSAI_DB2VSProvider_DbCreateDropDbSupport = 16; //DB2VSProvider.DbCreateDropDbSupport
		public const int SQLT_VSAI_DB2VSProvider_CreateConnection = 17; //DB2VSProvider.CreateConnection
		public const int SQLT_VSAI_DB2VSProvider_ConvertToDbType = 18; //DB2VSProvider.ConvertToDbType
		public const int SQLT_VSAI_DB2VSProvider_ServerTypeVersionStr = 19; //DB2VSProvider.ServerTypeVersionStr
		/// <summary>
		/// The UnifiedDebugger IDs are 20 through 24, five values. Their strings are read exactly
		/// as written at TraceStr[20] to TraceStr[24].
		/// </summary>
		public const int SQLT_VSAI_UnifiedDebugger_InitializeClient = 20; //UnifiedDebugger.InitializeClient
		public const int SQLT_VSAI_UnifiedDebugger_RecvClientReports = 21; //UnifiedDebugger.RecvClientReports
		public const int SQLT_VSAI_UnifiedDebugger_SendClientCommands = 22; //UnifiedDebugger_SendClientCommands
		public const int SQLT_VSAI_UnifiedDebugger_SendClientRequests = 23; //UnifiedDebugger_SendClientRequests
		public const int SQLT_VSAI_UnifiedDebugger_TerminateClient = 24; //UnifiedDebugger_TerminateClient
		/// <summary>
		/// The TriggerPropertiesDB2 run holds ten IDs, 25 through 34. The TriggerPropertiesIfx run
		/// at 480–491 lists similar members in a different order, so one run's values cannot be
		/// mapped onto the other's by a fixed offset.
		/// </summary>
		public const int SQLT_VSAI_TriggerPropertiesDB2_setSchemaList = 25; //TriggerPropertiesDB2.setSchemaList
		public const int SQLT_VSAI_TriggerPropertiesDB2_SetDefaults = 26; //TriggerPropertiesDB2.SetDefaults
		public const int SQLT_VSAI_TriggerPropertiesDB2_GetDataForGridRow = 27; //TriggerPropertiesDB2.GetDataForGridRow
		public const int SQLT_VSAI_TriggerPropertiesDB2_QueryListBox = 28; //TriggerPropertiesDB2.QueryListBox
		public const int SQLT_VSAI_TriggerPropertiesDB2_EnableDisableProperties_Initialize = 29; //TriggerPropertiesDB2.EnableDisableProperties_Initialize
		public const int SQLT_VSAI_TriggerPropertiesDB2_EnableDisableProperties = 30; //TriggerPropertiesDB2.EnableDisableProperties
		public const int SQLT_VSAI_TriggerPropertiesDB2_enableDisableProperties_BeforeTrigger = 31; //TriggerPropertiesDB2.enableDisableProperties_BeforeTrigger
		public const int SQLT_VSAI_TriggerPropertiesDB2_enableDisableProperties_After_EachRow_Trigger = 32; //TriggerPropertiesDB2.enableDisableProperties_After_EachRow_Trigger
		public const int SQLT_VSAI_TriggerPropertiesDB2_enableDisableProperties_After_EachSt_Trigger = 33; //TriggerPropertiesDB2.enableDisableProperties_After_EachSt_Trigger
		public const int SQLT_VSAI_TriggerPropertiesDB2_EnableDisableProperties_Create = 34; //TriggerPropertiesDB2.EnableDisableProperties_Create
		/// <summary>
		/// The VSConnectionDB2 IDs are 35 to 38, four entries. VSConnectionIfx has a related pair
		/// at 222–223 and a GetCastAsStringForType ID at 498.
		/// </summary>
		public const int SQLT_VSAI_VSConnectionDB2_InitializeConnection = 35; //VSConnectionDB2.InitializeConnection
		public const int SQLT_VSAI_VSConnectionDB2_SetParameterTypeFromDatabaseType = 36; //VSConnectionDB2.SetParameterTypeFromDatabaseType
		public const int SQLT_VSAI_VSConnectionDB2_GetCastAsStringForType = 37; //VSConnectionDB2.GetCastAsStringForType
		public const int SQLT_VSAI_VSConnectionDB2_InitializeFeatureList = 38; //VSConnectionDB2.InitializeFeatureList
		/// <summary>
		/// VSConstraintDB2 takes 39 and 40.
		/// </summary>
		public const int SQLT_VSAI_VSConstraintDB2_GetConstraintCode = 39; //VSConstraintDB2.GetConstraintCode
		public const int SQLT_VSAI_VSConstraintDB2_isCheckConstraintAltered = 40; //VSConstraintDB2.isCheckConstraintAltered
		/// <summary>
		/// The VSForeignKeyDB2 IDs run 41 to 43.
		/// </summary>
		public const int SQLT_VSAI_VSForeignKeyDB2_GetFKCodeGen = 41; //VSForeignKeyDB2.GetFKCodeGen
		public const int SQLT_VSAI_VSForeignKeyDB2_constructAlterFKeySql = 42; //VSForeignKeyDB2.constructAlterFKeySql
		public const int SQLT_VSAI_VSForeignKeyDB2_isFKeyAltered = 43; //VSForeignKeyDB2.isFKeyAltered
		/// <summary>
		/// The VSFuncDB2 run is 44 through 49, six values.
		/// </summary>
		public const int SQLT_VSAI_VSFuncDB2_GetCreateDDL = 44; //VSFuncDB2.GetCreateDDL
		public const int SQLT_VSAI_VSFuncDB2_GetAlterDDL = 45; //VSFuncDB2.GetAlterDDL
		public const int SQLT_VSAI_VSFuncDB2_constructAlterPrivilegesSql = 46; //VSFuncDB2.constructAlterPrivilegesSql
		public const int SQLT_VSAI_VSFuncDB2_generateGrantRevokeStatement_ForPrivileges = 47; //VSFuncDB2.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_VSFuncDB2_GetXmlDbObjectDetailsDeep = 48; //VSFuncDB2.GetXmlDbObjectDetailsDeep
		public const int SQLT_VSAI_VSFuncDB2_GetComments = 49; //VSFuncDB2.GetComments
		/// <summary>
		/// VSIndexDB2 has nine consecutive IDs, 50 to 58. The matching strings fill TraceStr[50] to
		/// TraceStr[58].
		/// </summary>
		public const int SQLT_VSAI_VSIndexDB2_GetDbObjectDrop = 50; //VSIndexDB2.GetDbObjectDrop
		public const int SQLT_VSAI_VSIndexDB2_GetComments = 51; //VSIndexDB2.GetComments
		public const int SQLT_VSAI_VSIndexDB2_GetAlterDDL = 52; //VSIndexDB2.GetAlterDDL
		public const int SQLT_VSAI_VSIndexDB2_GenerateAlterStatement = 53; //VSIndexDB2.GenerateAlterStatement
		public const int SQLT_VSAI_VSIndexDB2_GenerateDropStatement = 54; //VSIndexDB2.GenerateDropStatement
		public const int SQLT_VSAI_VSIndexDB2_GenerateCreateStatement = 55; //VSIndexDB2.GenerateCreateStatement
		public const int SQLT_VSAI_VSIndexDB2_GetDropDDL = 56; //VSIndexDB2.GetDropDDL
		public const int SQLT_VSAI_VSIndexDB2_GetDropSource = 57; //VSIndexDB2.GetDropSource
		public const int SQLT_VSAI_VSIndexDB2_GetCreateDDL = 58; //VSIndexDB2.GetCreateDDL
		/// <summary>
		/// VSPrimaryKeyDB2 has the pair 59 and 60.
		/// </summary>
		public const int SQLT_VSAI_VSPrimaryKeyDB2_GetPKCodeGen = 59; //VSPrimaryKeyDB2.GetPKCodeGen
		public const int SQLT_VSAI_VSPrimaryKeyDB2_constructAlterPKeySql = 60; //VSPrimaryKeyDB2.constructAlterPKeySql
		/// <summary>
		/// The VSPrivilegeDB2 IDs run 61 to 63.
		/// </summary>
		public const int SQLT_VSAI_VSPrivilegeDB2_GetGrantRevokeStatement = 61; //VSPrivilegeDB2.GetGrantRevokeStatement
		public const int SQLT_VSAI_VSPrivilegeDB2_CreateGrantRevokeStatement = 62; //VSPrivilegeDB2.CreateGrantRevokeStatement
		public const int SQLT_VSAI_VSPrivilegeDB2_checkForDuplicateObjects = 63; //VSPrivilegeDB2.checkForDuplicateObjects
		/// <summary>
		/// The VSProcDB2 run is 64 to 68, five values.
		/// </summary>
		public const int SQLT_VSAI_VSProcDB2_GetAlterDDL = 64; //VSProcDB2.GetAlterDDL
		public const int SQLT_VSAI_VSProcDB2_GetComments = 65; //VSProcDB2.GetComments
		public const int SQLT_VSAI_VSProcDB2_constructAlterPrivilegesSql = 66; //VSProcDB2.constructAlterPrivilegesSql
		public const int SQLT_VSAI_VSProcDB2_GetXmlDbObjectDetailsDeep = 67; //VSProcDB2.GetXmlDbObjectDetailsDeep
		public const int SQLT_VSAI_VSProcDB2_deriveRs = 68; //VSProcDB2.deriveRs
		/// <summary>
		/// VSTableDB2 has one ID, 69.
		/// </summary>
		public const int SQLT_VSAI_VSTableDB2_GetXmlDbObjectDetailsDeep = 69; //VSTableDB2.GetXmlDbObjectDetailsDeep
		/// <summary>
		/// VSTriggerDB2 holds the nine IDs 70 through 78.
		/// </summary>
		public const int SQLT_VSAI_VSTriggerDB2_GetComments = 70; //VSTriggerDB2.GetComments
		public const int SQLT_VSAI_VSTriggerDB2_GetAlterDDL = 71; //VSTriggerDB2.GetAlterDDL
		public const int SQLT_VSAI_VSTriggerDB2_GetCreateDDL = 72; //VSTriggerDB2.GetCreateDDL
		public const int SQLT_VSAI_VSTriggerDB2_GetDropDDL = 73; //VSTriggerDB2.GetDropDDL
		public const int SQLT_VSAI_VSTriggerDB2_GetDropSource = 74; //VSTriggerDB2.GetDropSource
		public const int SQLT_VSAI_VSTriggerDB2_GenerateDropStatement = 75; //VSTriggerDB2.GenerateDropStatement
		public const int SQLT_VSAI_VSTriggerDB2_GenerateCreateStatement = 76; //VSTriggerDB2.GenerateCreateStatement
		public const int SQLT_VSAI_VSTriggerDB2_GenerateAlterStatement = 77; //VSTriggerDB2.GenerateAlterStatement
		public const int SQLT_VSAI_VSTriggerDB2_GetDbObjectDrop = 78; //VSTriggerDB2.GetDbObjectDrop
		/// <summary>
		/// VSUniqueKeyDB2 takes 79 and 80.
		/// </summary>
		public const int SQLT_VSAI_VSUniqueKeyDB2_GetUKCodeGen = 79; //VSUniqueKeyDB2.GetUKCodeGen
		public const int SQLT_VSAI_VSUniqueKeyDB2_isKeyAltered = 80; //VSUniqueKeyDB2.isKeyAltered
		/// <summary>
		/// The VSViewDB2 IDs are 81 to 83, followed by a single VSWebServiceDB2 ID at 84.
		/// </summary>
		public const int SQLT_VSAI_VSViewDB2_generateAlterStatement_ForTriggers = 81; //VSViewDB2.generateAlterStatement_ForTriggers
		public const int SQLT_VSAI_VSViewDB2_constructAlterPrivilegesSql = 82; //VSViewDB2.constructAlterPrivilegesSql
		public const int SQLT_VSAI_VSViewDB2_GetXmlDbObjectDetailsDeep = 83; //VSViewDB2.GetXmlDbObjectDetailsDeep
		public const int SQLT_VSAI_VSWebServiceDB2_GetXmlDbObjectDetailsDeep = 84; //VSWebServiceDB2.GetXmlDbObjectDetailsDeep
		/// <summary>
		/// The AuthorizationView run is the longest in this part of the list: 85 through 99,
		/// fifteen values.
		/// </summary>
		public const int SQLT_VSAI_AuthorizationView_DefineIdentifierGridcolumns = 85; //AuthorizationView.DefineIdentifierGridcolumns
		public const int SQLT_VSAI_AuthorizationView_DefinePrivilegesGridColumns = 86; //AuthorizationView.DefinePrivilegesGridColumns
		public const int SQLT_VSAI_AuthorizationView_definePrivilegesGridRows = 87; //AuthorizationView.definePrivilegesGridRows
		public const int SQLT_VSAI_AuthorizationView_AddGridRowMethod = 88; //AuthorizationView.AddGridRowMethod
		public const int SQLT_VSAI_AuthorizationView_grantAllbtn_click = 89; //AuthorizationView.grantAllbtn_click
		public const int SQLT_VSAI_AuthorizationView_allowAllbtn_click = 90; //AuthorizationView.allowAllbtn_click
		public const int SQLT_VSAI_AuthorizationView_revokeAllbtn_click = 91; //AuthorizationView.revokeAllbtn_click
		public const int SQLT_VSAI_AuthorizationView_PrivilegesGrid_GridEnterCell = 92; //AuthorizationView.PrivilegesGrid_GridEnterCell
		public const int SQLT_VSAI_AuthorizationView_IdentifierGrid_GridEnterCell = 93; //AuthorizationView.IdentifierGrid_GridEnterCell
		public const int SQLT_VSAI_AuthorizationView_IdentifierGrid_GridComboClose = 94; //AuthorizationView.IdentifierGrid_GridComboClose
		public const int SQLT_VSAI_AuthorizationView_IdentifierGrid_GridComboDropDown = 95; //AuthorizationView.IdentifierGrid_GridComboDropDown
		public const int SQLT_VSAI_AuthorizationView_setObjectPrivileges = 96; //AuthorizationView.setObjectPrivileges
		public const int SQLT_VSAI_AuthorizationView_clonePrivilegesList = 97; //AuthorizationView.clonePrivilegesList
		public const int SQLT_VSAI_AuthorizationView_getRowIndexInDtForaValue = 98; //AuthorizationView.getRowIndexInDtForaValue
		public const int SQLT_VSAI_AuthorizationView_IdentifierGrid_removeGridRow = 99; //AuthorizationView.IdentifierGrid_removeGridRow
		/// <summary>
		/// DataViewDesigner takes 100 to 102. Since index 0 is the fallback, ID 100 is the 101st
		/// element of TraceStr.
		/// </summary>
		public const int SQLT_VSAI_DataViewDesigner_PostInitialize = 100; //DataViewDesigner.PostInitialize
		public const int SQLT_VSAI_DataViewDesigner_GetDesignerViews = 101; //DataViewDesigner.GetDesignerViews
		public const int SQLT_VSAI_DataViewDesigner_GetDesignerToolBarItems = 102; //DataViewDesigner.GetDesignerToolBarItems
		/// <summary>
		/// The DataViewMainView IDs are 103 through 108, six entries.
		/// </summary>
		public const int SQLT_VSAI_DataViewMainView_DataViewMainView = 103; //DataViewMainView.DataViewMainView
		public const int SQLT_VSAI_DataViewMainView_LaunchVisualizer = 104; //DataViewMainView.LaunchVisualizer
		public const int SQLT_VSAI_DataViewMainView_SaveData = 105; //DataViewMainView.SaveData
		public const int SQLT_VSAI_DataViewMainView_saveForExport = 106; //DataViewMainView.saveForExport
		public const int SQLT_VSAI_DataViewMainView_dataFilterWidget1_ApplyButtonClicked_1 = 107; //DataViewMainView.dataFilterWidget1_ApplyButtonClicked_1
		public const int SQLT_VSAI_DataViewMainView_PostInitialize = 108; //DataViewMainView.PostInitialize
		/// <summary>
		/// DB2ProcResultsetDefView has the pair 109 and 110.
		/// </summary>
		public const int SQLT_VSAI_DB2ProcResultsetDefView_InitializeTheChildren = 109; //DB2ProcResultsetDefView.InitializeTheChildren
		public const int SQLT_VSAI_DB2ProcResultsetDefView_PostInitialize = 110; //DB2ProcResultsetDefView.PostInitialize
		/// <summary>
		/// The DerivedForeignKeyWidget run holds 111 to 114.
		/// </summary>
		public const int SQLT_VSAI_DerivedForeignKeyWidget_UpdateCurrentForeignKeyObject = 111; //DerivedForeignKeyWidget.UpdateCurrentForeignKeyObject
		public const int SQLT_VSAI_DerivedForeignKeyWidget_UpdateFKColumnsList = 112; //DerivedForeignKeyWidget.UpdateFKColumnsList
		public const int SQLT_VSAI_DerivedForeignKeyWidget_GetListOfColumnNames = 113; //DerivedForeignKeyWidget.GetListOfColumnNames
		public const int SQLT_VSAI_DerivedForeignKeyWidget_ComboEntriesAreDifferent = 114; //DerivedForeignKeyWidget.ComboEntriesAreDifferent
		/// <summary>
		/// The FunctionDesigner run spans 115 to 124, ten values.
		/// </summary>
		public const int SQLT_VSAI_FunctionDesigner_GenerateDropStatement = 115; //FunctionDesigner.GenerateDropStatement
		public const int SQLT_VSAI_FunctionDesigner_OnNonGuiErrorEvent = 116; //FunctionDesigner.OnNonGuiErrorEvent
		public const int SQLT_VSAI_FunctionDesigner_GenerateCreateStatement = 117; //FunctionDesigner.GenerateCreateStatement
		public const int SQLT_VSAI_FunctionDesigner_GenerateGrantStatement = 118; //FunctionDesigner.GenerateGrantStatement
		public const int SQLT_VSAI_FunctionDesigner_GenerateComments = 119; //FunctionDesigner.GenerateComments
		public const int SQLT_VSAI_FunctionDesigner_GenerateCommentsForAlter = 120; //FunctionDesigner.GenerateCommentsForAlter
		public const int SQLT_VSAI_FunctionDesigner_GenerateAlterStatement = 121; //FunctionDesigner.GenerateAlterStatement
		public const int SQLT_VSAI_FunctionDesigner_EnableOrDisableExecute = 122; //FunctionDesigner.EnableOrDisableExecute
		public const int SQLT_VSAI_FunctionDesigner_FNDesigner_OnExecute = 123; //FunctionDesigner.FNDesigner_OnExecute
		public const int SQLT_VSAI_FunctionDesigner_QueryStatusExecute = 124; //FunctionDesigner.QueryStatusExecute
		/// <summary>
		/// FunctionMainView takes the five IDs 125 through 129.
		/// </summary>
		public const int SQLT_VSAI_FunctionMainView_FromObject = 125; //FunctionMainView.FromObject
		public const int SQLT_VSAI_FunctionMainView_restrictUIForAlter = 126; //FunctionMainView.restrictUIForAlter
		public const int SQLT_VSAI_FunctionMainView_ToObject = 127; //FunctionMainView.ToObject
		public const int SQLT_VSAI_FunctionMainView_populateFnParams = 128; //FunctionMainView.populateFnParams
		public const int SQLT_VSAI_FunctionMainView_populateFnParamWidget = 129; //FunctionMainView.populateFnParamWidget
		/// <summary>
		/// ScriptViewMain has the single ID 130, and the ScriptViewDesigner values follow at 131 to
		/// 133.
		/// </summary>
		public const int SQLT_VSAI_ScriptViewMain_PostInitialize = 130; //ScriptViewMain.PostInitialize
		public const int SQLT_VSAI_ScriptViewDesigner_PostInitialize = 131; //ScriptViewDesigner.PostInitialize
		public const int SQLT_VSAI_ScriptViewDesigner_GetDesignerViews = 132; //ScriptViewDesigner.GetDesignerViews
		public const int SQLT_VSAI_ScriptViewDesigner_TaskResultSetAdded = 133; //ScriptViewDesigner.TaskResultSetAdded
		/// <summary>
		/// The SPDesigner IDs split into two runs: 134 to 141 here (eight values) and 612 to 616
		/// further down (five more), thirteen in all.
		/// </summary>
		public const int SQLT_VSAI_SPDesigner_GenerateAlterStatement = 134; //SPDesigner.GenerateAlterStatement
		public const int SQLT_VSAI_SPDesigner_ActivateMainView = 135; //SPDesigner.ActivateMainView
		public const int SQLT_VSAI_SPDesigner_OpenSQLBodySection = 136; //SPDesigner.OpenSQLBodySection
		public const int SQLT_VSAI_SPDesigner_OpenParameterSection = 137; //SPDesigner.OpenParameterSection
		public const int SQLT_VSAI_SPDesigner_SPDesigner_OnStepInto = 138; //SPDesigner.SPDesigner_OnStepInto
		public const int SQLT_VSAI_SPDesigner_OnNonGuiErrorEvent = 139; //SPDesigner.OnNonGuiErrorEvent
		public const int SQLT_VSAI_SPDesigner_GenerateCreateStatement = 140; //SPDesigner.GenerateCreateStatement
		public const int SQLT_VSAI_SPDesigner_GenerateDropStatement = 141; //SPDesigner.GenerateDropStatement
		/// <summary>
		/// SPMainView holds 142 through 144.
		/// </summary>
		public const int SQLT_VSAI_SPMainView_InitializeTheChildren = 142; //SPMainView.InitializeTheChildren
		public const int SQLT_VSAI_SPMainView_initializeThePropertyClass = 143; //SPMainView.initializeThePropertyClass
		public const int SQLT_VSAI_SPMainView_PostInitialize = 144; //SPMainView.PostInitialize
		/// <summary>
		/// SPParamWidge gets 145 to 147 here plus one more at 207, after the WSUDFDesigner run.
		/// </summary>
		public const int SQLT_VSAI_SPParamWidge_InitializeTheChildren = 145; //SPParamWidge.InitializeTheChildren
		public const int SQLT_VSAI_SPParamWidge_ToObject = 146; //SPParamWidge.ToObject
		public const int SQLT_VSAI_SPParamWidge_OnImportMethod = 147; //SPParamWidge.OnImportMethod
		/// <summary>
		/// SQLViewDesigner has ID 148 and SQLViewDesignerTaskListener has 149.
		/// </summary>
		public const int SQLT_VSAI_SQLViewDesigner_Execute_OnMenu1Click = 148; //SQLViewDesigner.Execute_OnMenu1Click
		public const int SQLT_VSAI_SQLViewDesignerTaskListener_TaskResultSetAdded = 149; //SQLViewDesignerTaskListener.TaskResultSetAdded
		/// <summary>
		/// The TableCheckConstraintsView IDs run 150 to 154.
		/// </summary>
		public const int SQLT_VSAI_TableCheckConstraintsView_OnActivateHandler = 150; //TableCheckConstraintsView.OnActivateHandler
		public const int SQLT_VSAI_TableCheckConstraintsView_RemoveGridRowMethod = 151; //TableCheckConstraintsView.RemoveGridRowMethod
		public const int SQLT_VSAI_TableCheckConstraintsView_ToObject = 152; //TableCheckConstraintsView.ToObject
		public const int SQLT_VSAI_TableCheckConstraintsView_FromObject = 153; //TableCheckConstraintsView.FromObject
		public const int SQLT_VSAI_TableCheckConstraintsView_AfterRemoveGridRowMethod = 154; //TableCheckConstraintsView.AfterRemoveGridRowMethod
		/// <summary>
		/// TableColumnsView spans 155 through 160, six values.
		/// </summary>
		public const int SQLT_VSAI_TableColumnsView_ToObject = 155; //TableColumnsView.ToObject
		public const int SQLT_VSAI_TableColumnsView_FromObject = 156; //TableColumnsView.FromObject
		public const int SQLT_VSAI_TableColumnsView_restrictUIForAlter = 157; //TableColumnsView.restrictUIForAlter
		public const int SQLT_VSAI_TableColumnsView_OnImportMethod = 158; //TableColumnsView.OnImportMethod
		public const int SQLT_VSAI_TableColumnsView_ValidateData = 159; //TableColumnsView.ValidateData
		public const int SQLT_VSAI_TableColumnsView_PopulateTheTableSpaceComboBox = 160; //TableColumnsView.PopulateTheTableSpaceComboBox
		/// <summary>
		/// The TableDesigner run is 161 to 168, eight entries.
		/// </summary>
		public const int SQLT_VSAI_TableDesigner_GenerateDropStatement = 161; //TableDesigner.GenerateDropStatement
		public const int SQLT_VSAI_TableDesigner_GenerateCreateStatement = 162; //TableDesigner.GenerateCreateStatement
		public const int SQLT_VSAI_TableDesigner_GenerateAlterStatement = 163; //TableDesigner.GenerateAlterStatement
		public const int SQLT_VSAI_TableDesigner_GenerateGrantStatement = 164; //TableDesigner.GenerateGrantStatement
		public const int SQLT_VSAI_TableDesigner_GenerateComments = 165; //TableDesigner.GenerateComments
		public const int SQLT_VSAI_TableDesigner_GenerateCommentsForAlter = 166; //TableDesigner.GenerateCommentsForAlter
		public const int SQLT_VSAI_TableDesigner_cleanUpColumnsListAfterAlter = 167; //TableDesigner.cleanUpColumnsListAfterAlter
		public const int SQLT_VSAI_TableDesigner_cleanUpKeysListAfterAlter = 168; //TableDesigner.cleanUpKeysListAfterAlter
		/// <summary>
		/// TableIndexView takes eleven IDs, 169 through 179. TableXMLIndexView at 713–726 reuses
		/// many of the same member names, but its order differs, so no fixed offset links the two.
		/// </summary>
		public const int SQLT_VSAI_TableIndexView_init = 169; //TableIndexView.init
		public const int SQLT_VSAI_TableIndexView_updateGrid = 170; //TableIndexView.updateGrid
		public const int SQLT_VSAI_TableIndexView_updateProperty = 171; //TableIndexView.updateProperty
		public const int SQLT_VSAI_TableIndexView_updateGridData = 172; //TableIndexView.updateGridData
		public const int SQLT_VSAI_TableIndexView_updatePropertyControlData = 173; //TableIndexView.updatePropertyControlData
		public const int SQLT_VSAI_TableIndexView_RemoveGridRowMethod = 174; //TableIndexView.RemoveGridRowMethod
		public const int SQLT_VSAI_TableIndexView_updatePropertyFromColumnList = 175; //TableIndexView.updatePropertyFromColumnList
		public const int SQLT_VSAI_TableIndexView_getAvailableColumns = 176; //TableIndexView.getAvailableColumns
		public const int SQLT_VSAI_TableIndexView_ToObject = 177; //TableIndexView.ToObject
		public const int SQLT_VSAI_TableIndexView_CleanupAfterSave = 178; //TableIndexView.CleanupAfterSave
		public const int SQLT_VSAI_TableIndexView_FromObject = 179; //TableIndexView.FromObject
		/// <summary>
		/// The TableKeysView run covers fifteen IDs, 180 through 194.
		/// </summary>
		public const int SQLT_VSAI_TableKeysView_UpdatePKeyInfoFromColumnsView = 180; //TableKeysView.UpdatePKeyInfoFromColumnsView
		public const int SQLT_VSAI_TableKeysView_FromObject = 181; //TableKeysView.FromObject
		public const int SQLT_VSAI_TableKeysView_ToObject = 182; //TableKeysView.ToObject
		public const int SQLT_VSAI_TableKeysView_GetListOfAvailableColumns = 183; //TableKeysView.GetListOfAvailableColumns
		public const int SQLT_VSAI_TableKeysView_Set_IsPrimaryKey_Property = 184; //TableKeysView.Set_IsPrimaryKey_Property
		public const int SQLT_VSAI_TableKeysView_UpdatePropertyMethod = 185; //TableKeysView.UpdatePropertyMethod
		public const int SQLT_VSAI_TableKeysView_OnGridComboCloseMethod = 186; //TableKeysView.OnGridComboCloseMethod
		public const int SQLT_VSAI_TableKeysView_PopulateForeignKeyWidget = 187; //TableKeysView.PopulateForeignKeyWidget
		public const int SQLT_VSAI_TableKeysView_PopulateAvailableKeyColumns = 188; //TableKeysView.PopulateAvailableKeyColumns
		public const int SQLT_VSAI_TableKeysView_UpdateKeyColumnsData = 189; //TableKeysView.UpdateKeyColumnsData
		public const int SQLT_VSAI_TableKeysView_CreateXMLToSetFKWidget = 190; //TableKeysView.CreateXMLToSetFKWidget
		public const int SQLT_VSAI_TableKeysView_ValidateData = 191; //TableKeysView.ValidateData
		public const int SQLT_VSAI_TableKeysView_RemoveGridRowMethod = 192; //TableKeysView.RemoveGridRowMethod
		public const int SQLT_VSAI_TableKeysView_updatePropertyData_UniqueKey = 193; //TableKeysView.updatePropertyData_UniqueKey
		public const int SQLT_VSAI_TableKeysView_updatePropertyData_ForeignKey = 194; //TableKeysView.updatePropertyData_ForeignKey
		/// <summary>
		/// TriggersView owns the nine values 195 to 203.
		/// </summary>
		public const int SQLT_VSAI_TriggersView_InitializeTheChildren = 195; //TriggersView.InitializeTheChildren
		public const int SQLT_VSAI_TriggersView_initKeyListWidget = 196; //TriggersView.initKeyListWidget
		public const int SQLT_VSAI_TriggersView_AfterExecuteScriptMethod = 197; //TriggersView.AfterExecuteScriptMethod
		public const int SQLT_VSAI_TriggersView_updateGrid = 198; //TriggersView.updateGrid
		public const int SQLT_VSAI_TriggersView_updateProperty = 199; //TriggersView.updateProperty
		public const int SQLT_VSAI_TriggersView_FromObject = 200; //TriggersView.FromObject
		public const int SQLT_VSAI_TriggersView_initialize = 201; //TriggersView.initialize
		public const int SQLT_VSAI_TriggersView_ToObject = 202; //TriggersView.ToObject
		public const int SQLT_VSAI_TriggersView_ValidateData = 203; //TriggersView.ValidateData
		/// <summary>
		/// The WSUDFDesigner IDs are 204 to 206.
		/// </summary>
		public const int SQLT_VSAI_WSUDFDesigner_GenerateDropStatement = 204; //WSUDFDesigner.GenerateDropStatement
		public const int SQLT_VSAI_WSUDFDesigner_GenerateCreateStatement = 205; //WSUDFDesigner.GenerateCreateStatement
		public const int SQLT_VSAI_WSUDFDesigner_GenerateGrantStatement = 206; //WSUDFDesigner.GenerateGrantStatement
		/// <summary>
		/// This SPParamWidge ID sits apart from the rest of its class at 145–147. Putting it next
		/// to 147 instead would move every later value up by one and break the match with TraceStr.
		/// </summary>
		public const int SQLT_VSAI_SPParamWidge_FromObject = 207; //SPParamWidge.FromObject
		/// <summary>
		/// ColumnsGridWidget has two runs: 208 to 212 here and 241 to 260 below, 5 + 20 = 25 IDs in
		/// all.
		/// </summary>
		public const int SQLT_VSAI_ColumnsGridWidget_UpdateGridMethod = 208; //ColumnsGridWidget.UpdateGridMethod
		public const int SQLT_VSAI_ColumnsGridWidget_UpdatePrimaryKeyInfo = 209; //ColumnsGridWidget.UpdatePrimaryKeyInfo
		public const int SQLT_VSAI_ColumnsGridWidget_SetUpForDtypes = 210; //ColumnsGridWidget.SetUpForDtypes
		public const int SQLT_VSAI_ColumnsGridWidget_ToXML = 211; //ColumnsGridWidget.ToXML
		public const int SQLT_VSAI_ColumnsGridWidget_FromXML = 212; //ColumnsGridWidget.FromXML
		/// <summary>
		/// The first FunctionIfx run is 213 to 215. A second run for the same class sits at
		/// 446–450.
		/// </summary>
		public const int SQLT_VSAI_FunctionIfx_GetDbObject = 213; //FunctionIfx.GetDbObject
		public const int SQLT_VSAI_FunctionIfx_GetDbObjectDetails = 214; //FunctionIfx.GetDbObjectDetails
		public const int SQLT_VSAI_FunctionIfx_GetTableFunctionColumns = 215; //FunctionIfx.GetTableFunctionColumns
		/// <summary>
		/// IndexIfx takes 216 and 217 here and six more at 453–458.
		/// </summary>
		public const int SQLT_VSAI_IndexIfx_GetDbObjectDetails = 216; //IndexIfx.GetDbObjectDetails
		public const int SQLT_VSAI_IndexIfx_GetDbObject = 217; //IndexIfx.GetDbObject
		/// <summary>
		/// ProcedureIfx has one ID here, 218; its other eight are at 461–468.
		/// </summary>
		public const int SQLT_VSAI_ProcedureIfx_GetDbObjectDetails = 218; //ProcedureIfx.GetDbObjectDetails
		/// <summary>
		/// The TableIfx pair is 219 and 220.
		/// </summary>
		public const int SQLT_VSAI_TableIfx_GetDbObjectDetails = 219; //TableIfx.GetDbObjectDetails
		public const int SQLT_VSAI_TableIfx_GetDataReaderForeignKeys = 220; //TableIfx.GetDataReaderForeignKeys
		/// <summary>
		/// ViewIfx gets 221 here and three more at 495–497.
		/// </summary>
		public const int SQLT_VSAI_ViewIfx_GetDbObjectDetails = 221; //ViewIfx.GetDbObjectDetails
		/// <summary>
		/// VSConnectionIfx takes 222 and 223 here; a third ID is 498.
		/// </summary>
		public const int SQLT_VSAI_VSConnectionIfx_InitializeConnection = 222; //VSConnectionIfx.InitializeConnection
		public const int SQLT_VSAI_VSConnectionIfx_InitializeFeatureList = 223; //VSConnectionIfx.InitializeFeatureList
		/// <summary>
		/// IfxVSCommonProvider has 224 and 225, and IfxVSCommonProvider3002 repeats the same two
		/// member names at 226 and 227, an offset of 2.
		/// </summary>
		public const int SQLT_VSAI_IfxVSCommonProvider_SignUpFeatureList = 224; //IfxVSCommonProvider.SignUpFeatureList
		public const int SQLT_VSAI_IfxVSCommonProvider_CreateConnection = 225; //IfxVSCommonProvider.CreateConnection
		public const int SQLT_VSAI_IfxVSCommonProvider3002_SignUpFeatureList = 226; //IfxVSCommonProvider3002.SignUpFeatureList
		public const int SQLT_VSAI_IfxVSCommonProvider3002_CreateConnection = 227; //IfxVSCommonProvider3002.CreateConnection
		/// <summary>
		/// ColumnsCore has 228 and 229 here and a second run of six at 373–378.
		/// </summary>
		public const int SQLT_VSAI_ColumnsCore_SetTriggersXML = 228; //ColumnsCore.SetTriggersXML
		public const int SQLT_VSAI_ColumnsCore_GetTriggersXML = 229; //ColumnsCore.GetTriggersXML
		/// <summary>
		/// Three privilege classes follow with three IDs each in the same member order:
		/// PrivilegeTableIfx 230–232, PrivilegeViewIfx 233–235, PrivilegeRoutineIfx 236–238. A
		/// given member is therefore 3 apart between neighbours; GetPrivileges is 231, 234 and 237.
		/// </summary>
		public const int SQLT_VSAI_PrivilegeTableIfx_GetDbObjectDetails = 230; //PrivilegeTableIfx.GetDbObjectDetails
		public const int SQLT_VSAI_PrivilegeTableIfx_GetPrivileges = 231; //PrivilegeTableIfx.GetPrivileges
		public const int SQLT_VSAI_PrivilegeTableIfx_GenerateGrantRevokeStatement = 232; //PrivilegeTableIfx.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_PrivilegeViewIfx_GetDbObjectDetails = 233; //PrivilegeViewIfx.GetDbObjectDetails
		public const int SQLT_VSAI_PrivilegeViewIfx_GetPrivileges = 234; //PrivilegeViewIfx.GetPrivileges
		public const int SQLT_VSAI_PrivilegeViewIfx_GenerateGrantRevokeStatement = 235; //PrivilegeViewIfx.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_PrivilegeRoutineIfx_GetDbObjectDetails = 236; //PrivilegeRoutineIfx.GetDbObjectDetails
		public const int SQLT_VSAI_PrivilegeRoutineIfx_GetPrivileges = 237; //PrivilegeRoutineIfx.GetPrivileges
		public const int SQLT_VSAI_PrivilegeRoutineIfx_GenerateGrantRevokeStatement = 238; //PrivilegeRoutineIfx.GenerateGrantRevokeStatement
		/// <summary>
		/// PrivilegeUserIfx has the single ID 239 and PrivilegeGroupIfx the single ID 240.
		/// </summary>
		public const int SQLT_VSAI_PrivilegeUserIfx_GetDbObject = 239; //PrivilegeUserIfx.GetDbObject
		public const int SQLT_VSAI_PrivilegeGroupIfx_GetDbObject = 240; //PrivilegeGroupIfx.GetDbObject
		/// <summary>
		/// The second ColumnsGridWidget run starts here and runs to 260, twenty values.
		/// </summary>
		public const int SQLT_VSAI_ColumnsGridWidget_OnGridBeforeEdit = 241; //ColumnsGridWidget.OnGridBeforeEdit
		public const int SQLT_VSAI_ColumnsGridWidget_OnGridEnterCell = 242; //ColumnsGridWidget.OnGridEnterCell
		public const int SQLT_VSAI_ColumnsGridWidget_OnGridComboClose = 243; //ColumnsGridWidget.OnGridComboClose
		public const int SQLT_VSAI_ColumnsGridWidget_HasAtleastOneNonComputedColumn = 244; //ColumnsGridWidget.HasAtleastOneNonComputedColumn
		public const int SQLT_VSAI_ColumnsGridWidget_EnableDisableFieldsForAlter = 245; //ColumnsGridWidget.EnableDisableFieldsForAlter
		public const int SQLT_VSAI_ColumnsGridWidget_EnableDisableFields = 246; //ColumnsGridWidget.EnableDisableFields
		public const int SQLT_VSAI_ColumnsGridWidget_CheckForCancelEdit = 247; //ColumnsGridWidget.CheckForCancelEdit
		public const int SQLT_VSAI_ColumnsGridWidget_ProperlySetDtypeAttributes_DoNotSetDefaults = 248; //ColumnsGridWidget.ProperlySetDtypeAttributes_DoNotSetDefaults
		public const int SQLT_VSAI_ColumnsGridWidget_ProperlySetDtypeAttributes = 249; //ColumnsGridWidget.ProperlySetDtypeAttributes
		public const int SQLT_VSAI_ColumnsGridWidget_UpdatePropertyMethod = 250; //ColumnsGridWidget.UpdatePropertyMethod
		public const int SQLT_VSAI_ColumnsGridWidget_btnUp_Click = 251; //ColumnsGridWidget.btnUp_Click
		public const int SQLT_VSAI_ColumnsGridWidget_checkForDuplicateAndGetColumnName = 252; //ColumnsGridWidget.checkForDuplicateAndGetColumnName
		public const int SQLT_VSAI_ColumnsGridWidget_PopulateTheTableColumnListWithImportedCols = 253; //ColumnsGridWidget.PopulateTheTableColumnListWithImportedCols
		public const int SQLT_VSAI_ColumnsGridWidget_checkIfReorderIsAllowed = 254; //ColumnsGridWidget.checkIfReorderIsAllowed
		public const int SQLT_VSAI_ColumnsGridWidget_btnDown_Click = 255; //ColumnsGridWidget.btnDown_Click
		public const int SQLT_VSAI_ColumnsGridWidget_DefineGridColumnsForAlter = 256; //ColumnsGridWidget.DefineGridColumnsForAlter
		public const int SQLT_VSAI_ColumnsGridWidget_DefineGridColumns = 257; //ColumnsGridWidget.DefineGridColumns
		public const int SQLT_VSAI_ColumnsGridWidget_RemoveGridRow = 258; //ColumnsGridWidget.RemoveGridRow
		public const int SQLT_VSAI_ColumnsGridWidget_AddGridRow = 259; //ColumnsGridWidget.AddGridRow
		public const int SQLT_VSAI_ColumnsGridWidget_GetDataForGridRow = 260; //ColumnsGridWidget.GetDataForGridRow
		/// <summary>
		/// ColumnsSelectorWidget holds twelve IDs, 261 through 272.
		/// </summary>
		public const int SQLT_VSAI_ColumnsSelectorWidget_UpdateColumnsList = 261; //ColumnsSelectorWidget.UpdateColumnsList
		public const int SQLT_VSAI_ColumnsSelectorWidget_GetRowDataForSelectedColumnsGrid = 262; //ColumnsSelectorWidget.GetRowDataForSelectedColumnsGrid
		public const int SQLT_VSAI_ColumnsSelectorWidget_GetRowDataForAvailableColumnsGrid = 263; //ColumnsSelectorWidget.GetRowDataForAvailableColumnsGrid
		public const int SQLT_VSAI_ColumnsSelectorWidget_GetSelectedColumns = 264; //ColumnsSelectorWidget.GetSelectedColumns
		public const int SQLT_VSAI_ColumnsSelectorWidget_SetSelectedColumns = 265; //ColumnsSelectorWidget.SetSelectedColumns
		public const int SQLT_VSAI_ColumnsSelectorWidget_SetAvailableColumns = 266; //ColumnsSelectorWidget.SetAvailableColumns
		public const int SQLT_VSAI_ColumnsSelectorWidget_btnDown_Click = 267; //ColumnsSelectorWidget.btnDown_Click
		public const int SQLT_VSAI_ColumnsSelectorWidget_btnBack_Click = 268; //ColumnsSelectorWidget.btnBack_Click
		public const int SQLT_VSAI_ColumnsSelectorWidget_btnForward_Click = 269; //ColumnsSelectorWidget.btnForward_Click
		public const int SQLT_VSAI_ColumnsSelectorWidget_btnUp_Click = 270; //ColumnsSelectorWidget.btnUp_Click
		public const int SQLT_VSAI_ColumnsSelectorWidget_DefineSelectedGridColumns = 271; //ColumnsSelectorWidget.DefineSelectedGridColumns
		public const int SQLT_VSAI_ColumnsSelectorWidget_DefineAvailableGridColumns = 272; //ColumnsSelectorWidget.DefineAvailableGridColumns
		/// <summary>
		/// The DB2ResultsetDefWidget run spans 273 to 285, thirteen values.
		/// </summary>
		public const int SQLT_VSAI_DB2ResultsetDefWidget_btnDiscover_Click = 273; //DB2ResultsetDefWidget.btnDiscover_Click
		public const int SQLT_VSAI_DB2ResultsetDefWidget_SelectedItemValueChanged = 274; //DB2ResultsetDefWidget.SelectedItemValueChanged
		public const int SQLT_VSAI_DB2ResultsetDefWidget_btnImport_Click = 275; //DB2ResultsetDefWidget.btnImport_Click
		public const int SQLT_VSAI_DB2ResultsetDefWidget_PopulateTheTreeWithDiscoveredColumns = 276; //DB2ResultsetDefWidget.PopulateTheTreeWithDiscoveredColumns
		public const int SQLT_VSAI_DB2ResultsetDefWidget_DataMapTableObject = 277; //DB2ResultsetDefWidget.DataMapTableObject
		public const int SQLT_VSAI_DB2ResultsetDefWidget_tableAlreadyInTheList = 278; //DB2ResultsetDefWidget.tableAlreadyInTheList
		public const int SQLT_VSAI_DB2ResultsetDefWidget_ItemMoveDownButton_Click = 279; //DB2ResultsetDefWidget.ItemMoveDownButton_Click
		public const int SQLT_VSAI_DB2ResultsetDefWidget_ItemMoveUpButton_Click = 280; //DB2ResultsetDefWidget.ItemMoveUpButton_Click
		public const int SQLT_VSAI_DB2ResultsetDefWidget_PopulateDataType = 281; //DB2ResultsetDefWidget.PopulateDataType
		public const int SQLT_VSAI_DB2ResultsetDefWidget_AddButton_Click = 282; //DB2ResultsetDefWidget.AddButton_Click
		public const int SQLT_VSAI_DB2ResultsetDefWidget_RemoveButton_Click = 283; //DB2ResultsetDefWidget.RemoveButton_Click
		public const int SQLT_VSAI_DB2ResultsetDefWidget_DataTblTree_AfterSelect = 284; //DB2ResultsetDefWidget.DataTblTree_AfterSelect
		public const int SQLT_VSAI_DB2ResultsetDefWidget_DB2ResultsetDefWidget = 285; //DB2ResultsetDefWidget.DB2ResultsetDefWidget
		/// <summary>
		/// frmPackageVar has the pair 286 and 287.
		/// </summary>
		public const int SQLT_VSAI_frmPackageVar_updatePropertyControlData = 286; //frmPackageVar.updatePropertyControlData
		public const int SQLT_VSAI_frmPackageVar_getDataForGridRow = 287; //frmPackageVar.getDataForGridRow
		/// <summary>
		/// FunctionNameWidget takes ten IDs, 288 through 297.
		/// </summary>
		public const int SQLT_VSAI_FunctionNameWidget_txtObjectSpecificName_TextChanged = 288; //FunctionNameWidget.txtObjectSpecificName_TextChanged
		public const int SQLT_VSAI_FunctionNameWidget_txtObjectSpecificName_Leave = 289; //FunctionNameWidget.txtObjectSpecificName_Leave
		public const int SQLT_VSAI_FunctionNameWidget_txtObjectNameTextBox_LostFocus = 290; //FunctionNameWidget.txtObjectNameTextBox_LostFocus
		public const int SQLT_VSAI_FunctionNameWidget_txtObjectName_Leave = 291; //FunctionNameWidget.txtObjectName_Leave
		public const int SQLT_VSAI_FunctionNameWidget_txtObjectName_Enter = 292; //FunctionNameWidget.txtObjectName_Enter
		public const int SQLT_VSAI_FunctionNameWidget_FromXML = 293; //FunctionNameWidget.FromXML
		public const int SQLT_VSAI_FunctionNameWidget_ToXML = 294; //FunctionNameWidget.ToXML
		public const int SQLT_VSAI_FunctionNameWidget_InitConnectionXml = 295; //FunctionNameWidget.InitConnectionXml
		public const int SQLT_VSAI_FunctionNameWidget_EnableField = 296; //FunctionNameWidget.EnableField
		public const int SQLT_VSAI_FunctionNameWidget_Visibility = 297; //FunctionNameWidget.Visibility
		/// <summary>
		/// Three classes get one ID each: GridControlWidget 298, KeysListWidget 299 and
		/// MSWebServiceDlg 300.
		/// </summary>
		public const int SQLT_VSAI_GridControlWidget_SetItemArray = 298; //GridControlWidget.SetItemArray
		public const int SQLT_VSAI_KeysListWidget_DefineGridColumns = 299; //KeysListWidget.DefineGridColumns
		public const int SQLT_VSAI_MSWebServiceDlg_initIbmVsSqlEditor = 300; //MSWebServiceDlg.initIbmVsSqlEditor
		/// <summary>
		/// The run from 301 to 306 covers six IDs; 305 carries a prefix that differs from its
		/// neighbours but still takes the next value in sequence.
		/// </summary>
		public const int SQLT_VSAI_ObjectNameWidget_FromXML = 301; //ObjectNameWidget.FromXML
		public const int SQLT_VSAI_ObjectNameWidget_ToXML = 302; //ObjectNameWidget.ToXML
		public const int SQLT_VSAI_ObjectNameWidget_SetDefaultTablespace = 303; //ObjectNameWidget.SetDefaultTablespace
		public const int SQLT_VSAI_ObjectNameWidget_InitConnectionXml = 304; //ObjectNameWidget.InitConnectionXml
		public const int SQLT_VSAI_ObjectNameWidgett_EnableField = 305; //ObjectNameWidgett.EnableField
		public const int SQLT_VSAI_ObjectNameWidget_Visibility = 306; //ObjectNameWidget.Visibility
		/// <summary>
		/// OLEDBColumnGridWidget owns 307 through 313, seven values. OLEDBColumnMappingWidget
		/// follows with 314.
		/// </summary>
		public const int SQLT_VSAI_OLEDBColumnGridWidget_GetDataForGridRow = 307; //OLEDBColumnGridWidget.GetDataForGridRow
		public const int SQLT_VSAI_OLEDBColumnGridWidget_RemoveGridRow = 308; //OLEDBColumnGridWidget.RemoveGridRow
		public const int SQLT_VSAI_OLEDBColumnGridWidget_AddGridRow = 309; //OLEDBColumnGridWidget.AddGridRow
		public const int SQLT_VSAI_OLEDBColumnGridWidget_EnableDisableFields = 310; //OLEDBColumnGridWidget.EnableDisableFields
		public const int SQLT_VSAI_OLEDBColumnGridWidget_UpdatePropertyMethod = 311; //OLEDBColumnGridWidget.UpdatePropertyMethod
		public const int SQLT_VSAI_OLEDBColumnGridWidget_UpdateGridMethod = 312; //OLEDBColumnGridWidget.UpdateGridMethod
		public const int SQLT_VSAI_OLEDBColumnGridWidget_DefineGridColumns = 313; //OLEDBColumnGridWidget.DefineGridColumns
		public const int SQLT_VSAI_OLEDBColumnMappingWidget_InitializeTheChildren = 314; //OLEDBColumnMappingWidget.InitializeTheChildren
		/// <summary>
		/// PrivilegesRolesWidget has 315 and 316, and PrivilegesWidget continues with 317 to 321.
		/// </summary>
		public const int SQLT_VSAI_PrivilegesRolesWidget_btnRemove_Click = 315; //PrivilegesRolesWidget.btnRemove_Click
		public const int SQLT_VSAI_PrivilegesRolesWidget_SetRolesGridColumnsDefinition = 316; //PrivilegesRolesWidget.SetRolesGridColumnsDefinition
		public const int SQLT_VSAI_PrivilegesWidget_RemoveGridRow = 317; //PrivilegesWidget.RemoveGridRow
		public const int SQLT_VSAI_PrivilegesWidget_SetPrivilegesGridColumnsDefinition = 318; //PrivilegesWidget.SetPrivilegesGridColumnsDefinition
		public const int SQLT_VSAI_PrivilegesWidget_SetIdentifierGridColumnsDefinition = 319; //PrivilegesWidget.SetIdentifierGridColumnsDefinition
		public const int SQLT_VSAI_PrivilegesWidget_PrivilegesGrid_GridValidating = 320; //PrivilegesWidget.PrivilegesGrid_GridValidating
		public const int SQLT_VSAI_PrivilegesWidget_IdentifierGrid_GridAfterRowColChange = 321; //PrivilegesWidget.IdentifierGrid_GridAfterRowColChange
		/// <summary>
		/// The ProcParamDataView pair is 322 and 323.
		/// </summary>
		public const int SQLT_VSAI_ProcParamDataView_ExecuteCommand = 322; //ProcParamDataView.ExecuteCommand
		public const int SQLT_VSAI_ProcParamDataView_popParamsWithValue = 323; //ProcParamDataView.popParamsWithValue
		/// <summary>
		/// ReferencingClauseForm takes 324 to 326.
		/// </summary>
		public const int SQLT_VSAI_ReferencingClauseForm_txtNewRow_Enter = 324; //ReferencingClauseForm.txtNewRow_Enter
		public const int SQLT_VSAI_ReferencingClauseForm_EnableField = 325; //ReferencingClauseForm.EnableField
		public const int SQLT_VSAI_ReferencingClauseForm_Visibility = 326; //ReferencingClauseForm.Visibility
		/// <summary>
		/// ResultsetDefdlg spans 327 through 332, six IDs.
		/// </summary>
		public const int SQLT_VSAI_ResultsetDefdlg_SaveToModel = 327; //ResultsetDefdlg.SaveToModel
		public const int SQLT_VSAI_ResultsetDefdlg_PopulateResultDefFromDataset = 328; //ResultsetDefdlg.PopulateResultDefFromDataset
		public const int SQLT_VSAI_ResultsetDefdlg_OnImportMethod = 329; //ResultsetDefdlg.OnImportMethod
		public const int SQLT_VSAI_ResultsetDefdlg_resultDef_DiscoverButtonClicked = 330; //ResultsetDefdlg.resultDef_DiscoverButtonClicked
		public const int SQLT_VSAI_ResultsetDefdlg_Discover = 331; //ResultsetDefdlg.Discover
		public const int SQLT_VSAI_ResultsetDefdlg_Initialize = 332; //ResultsetDefdlg.Initialize
		/// <summary>
		/// ReturnTypeGridWidget holds ten IDs, 333 to 342, then ReturnTypeWidget has 343 and 344.
		/// The same ten member names appear for SPParamGridWidget in the same order, each 12
		/// higher: RemoveGridRow is 333 here and 345 there.
		/// </summary>
		public const int SQLT_VSAI_ReturnTypeGridWidget_RemoveGridRow = 333; //ReturnTypeGridWidget.RemoveGridRow
		public const int SQLT_VSAI_ReturnTypeGridWidget_PopulateTheSPParamListWithImportedCols = 334; //ReturnTypeGridWidget.PopulateTheSPParamListWithImportedCols
		public const int SQLT_VSAI_ReturnTypeGridWidget_EnableDisableFields_Func = 335; //ReturnTypeGridWidget.EnableDisableFields_Func
		public const int SQLT_VSAI_ReturnTypeGridWidget_EnableDisableFields_Proc = 336; //ReturnTypeGridWidget.EnableDisableFields_Proc
		public const int SQLT_VSAI_ReturnTypeGridWidget_EnableDisableFields = 337; //ReturnTypeGridWidget.EnableDisableFields
		public const int SQLT_VSAI_ReturnTypeGridWidget_UpdatePropertyMethod = 338; //ReturnTypeGridWidget.UpdatePropertyMethod
		public const int SQLT_VSAI_ReturnTypeGridWidget_AddGridRow = 339; //ReturnTypeGridWidget.AddGridRow
		public const int SQLT_VSAI_ReturnTypeGridWidget_GetDataForGridRow = 340; //ReturnTypeGridWidget.GetDataForGridRow
		public const int SQLT_VSAI_ReturnTypeGridWidget_UpdateGridMethod = 341; //ReturnTypeGridWidget.UpdateGridMethod
		public const int SQLT_VSAI_ReturnTypeGridWidget_DefineGridColumns = 342; //ReturnTypeGridWidget.DefineGridColumns
		public const int SQLT_VSAI_ReturnTypeWidget_OnImportMethod = 343; //ReturnTypeWidget.OnImportMethod
		public const int SQLT_VSAI_ReturnTypeWidget_InitializeTheChildren = 344; //ReturnTypeWidget.InitializeTheChildren
		/// <summary>
		/// The SPParamGridWidget run is 345 to 354. Each value equals its ReturnTypeGridWidget
		/// counterpart plus 12, e.g. DefineGridColumns 342 + 12 = 354.
		/// </summary>
		public const int SQLT_VSAI_SPParamGridWidget_RemoveGridRow = 345; //SPParamGridWidget.RemoveGridRow
		public const int SQLT_VSAI_SPParamGridWidget_PopulateTheSPParamListWithImportedCols = 346; //SPParamGridWidget.PopulateTheSPParamListWithImportedCols
		public const int SQLT_VSAI_SPParamGridWidget_EnableDisableFields_Func = 347; //SPParamGridWidget.EnableDisableFields_Func
		public const int SQLT_VSAI_SPParamGridWidget_EnableDisableFields_Proc = 348; //SPParamGridWidget.EnableDisableFields_Proc
		public const int SQLT_VSAI_SPParamGridWidget_EnableDisableFields = 349; //SPParamGridWidget.EnableDisableFields
		public const int SQLT_VSAI_SPParamGridWidget_UpdatePropertyMethod = 350; //SPParamGridWidget.UpdatePropertyMethod
		public const int SQLT_VSAI_SPParamGridWidget_AddGridRow = 351; //SPParamGridWidget.AddGridRow
		public const int SQLT_VSAI_SPParamGridWidget_GetDataForGridRow = 352; //SPParamGridWidget.GetDataForGridRow
		public const int SQLT_VSAI_SPParamGridWidget_UpdateGridMethod = 353; //SPParamGridWidget.UpdateGridMethod
		public const int SQLT_VSAI_SPParamGridWidget_DefineGridColumns = 354; //SPParamGridWidget.DefineGridColumns
		/// <summary>
		/// Four classes get one ID each: webServiceInvocationDlgWindow 355, WSDLWidget 356,
		/// frmArrayTypes 357 and ArrayValues 358.
		/// </summary>
		public const int SQLT_VSAI_webServiceInvocationDlgWindow_addGridRow = 355; //webServiceInvocationDlgWindow.addGridRow
		public const int SQLT_VSAI_WSDLWidget_SetGridColumnsDefinition = 356; //WSDLWidget.SetGridColumnsDefinition
		public const int SQLT_VSAI_frmArrayTypes_DefineGridColumnsForArrayTypes = 357; //frmArrayTypes.DefineGridColumnsForArrayTypes
		public const int SQLT_VSAI_ArrayValues_DefineGridColumnsForArrayTypes = 358; //ArrayValues.DefineGridColumnsForArrayTypes
		/// <summary>
		/// WebSvceAdvOptionsWidget takes six IDs, 359 through 364.
		/// </summary>
		public const int SQLT_VSAI_WebSvceAdvOptionsWidget_initParamGridForApache = 359; //WebSvceAdvOptionsWidget.initParamGridForApache
		public const int SQLT_VSAI_WebSvceAdvOptionsWidget_initParamGridForWASCE = 360; //WebSvceAdvOptionsWidget.initParamGridForWASCE
		public const int SQLT_VSAI_WebSvceAdvOptionsWidget_GetDataForGridRow = 361; //WebSvceAdvOptionsWidget.GetDataForGridRow
		public const int SQLT_VSAI_WebSvceAdvOptionsWidget_RemoveGridRow = 362; //WebSvceAdvOptionsWidget.RemoveGridRow
		public const int SQLT_VSAI_WebSvceAdvOptionsWidget_AddGridRow = 363; //WebSvceAdvOptionsWidget.AddGridRow
		public const int SQLT_VSAI_WebSvceAdvOptionsWidget_DefineGridColumns = 364; //WebSvceAdvOptionsWidget.DefineGridColumns
		/// <summary>
		/// The WebSvceOperationsWidget run is 365 to 369, five values.
		/// </summary>
		public const int SQLT_VSAI_WebSvceOperationsWidget_GetDataForGridRow = 365; //WebSvceOperationsWidget.GetDataForGridRow
		public const int SQLT_VSAI_WebSvceOperationsWidget_RemoveGridRow = 366; //WebSvceOperationsWidget.RemoveGridRow
		public const int SQLT_VSAI_WebSvceOperationsWidget_AddGridRow = 367; //WebSvceOperationsWidget.AddGridRow
		public const int SQLT_VSAI_WebSvceOperationsWidget_UpdateGridMethod = 368; //WebSvceOperationsWidget.UpdateGridMethod
		public const int SQLT_VSAI_WebSvceOperationsWidget_DefineGridColumns = 369; //WebSvceOperationsWidget.DefineGridColumns
		/// <summary>
		/// XSRObjectNameWidget has 370 to 372.
		/// </summary>
		public const int SQLT_VSAI_XSRObjectNameWidget_InitConnectionXml = 370; //XSRObjectNameWidget.InitConnectionXml
		public const int SQLT_VSAI_XSRObjectNameWidget_EnableField = 371; //XSRObjectNameWidget.EnableField
		public const int SQLT_VSAI_XSRObjectNameWidget_Visibility = 372; //XSRObjectNameWidget.Visibility
		/// <summary>
		/// This is the second ColumnsCore run, 373 to 378, six values, after the pair at 228–229.
		/// </summary>
		public const int SQLT_VSAI_ColumnsCore_GetString = 373; //ColumnsCore.GetString
		public const int SQLT_VSAI_ColumnsCore_ColumnsListClone = 374; //ColumnsCore.ColumnsListClone
		public const int SQLT_VSAI_ColumnsCore_TriggersListClone = 375; //ColumnsCore.TriggersListClone
		public const int SQLT_VSAI_ColumnsCore_AreTriggeresDirty = 376; //ColumnsCore.AreTriggeresDirty
		public const int SQLT_VSAI_ColumnsCore_AreIndexDirty = 377; //ColumnsCore.AreIndexDirty
		public const int SQLT_VSAI_ColumnsCore_CleanUpTriggersListAfterAlter = 378; //ColumnsCore.CleanUpTriggersListAfterAlter
		/// <summary>
		/// ForeignKey takes 379 and 380.
		/// </summary>
		public const int SQLT_VSAI_ForeignKey_Clone = 379; //ForeignKey.Clone
		public const int SQLT_VSAI_ForeignKey_GetColumnsString = 380; //ForeignKey.GetColumnsString
		/// <summary>
		/// The Function IDs run 381 to 389 here. One more, 393, comes after the Privilege IDs, so
		/// the class spans ten values over two runs.
		/// </summary>
		public const int SQLT_VSAI_Function_SetOLEDBTblFunctionXML = 381; //Function.SetOLEDBTblFunctionXML
		public const int SQLT_VSAI_Function_GetXML = 382; //Function.GetXML
		public const int SQLT_VSAI_Function_SetFunctionXML = 383; //Function.SetFunctionXML
		public const int SQLT_VSAI_Function_SetIDSFunctionXML = 384; //Function.SetIDSFunctionXML
		public const int SQLT_VSAI_Function_SetPrivilegesSetXML = 385; //Function.SetPrivilegesSetXML
		public const int SQLT_VSAI_Function_GetColumnsXml = 386; //Function.GetColumnsXml
		public const int SQLT_VSAI_Function_GetXML_perf = 387; //Function.GetXML_perf
		public const int SQLT_VSAI_Function_IsDirty_perf = 388; //Function.IsDirty_perf
		public const int SQLT_VSAI_Function_IsDirty = 389; //Function.IsDirty
		/// <summary>
		/// Privilege holds 390 to 392, with the stray Function ID at 393 right after it.
		/// </summary>
		public const int SQLT_VSAI_Privilege_Clone = 390; //Privilege.Clone
		public const int SQLT_VSAI_Privilege_GetListofGroups = 391; //Privilege.GetListofGroups
		public const int SQLT_VSAI_Privilege_GetListOfusers = 392; //Privilege.GetListOfusers
		public const int SQLT_VSAI_Function_IsGroupSupported = 393; //Function.IsGroupSupported
		/// <summary>
		/// RoutineCore has 394 and ServerCore has 395.
		/// </summary>
		public const int SQLT_VSAI_RoutineCore_Clone = 394; //RoutineCore.Clone
		public const int SQLT_VSAI_ServerCore_CleanPrivilegesListAfterSuccessfulSave = 395; //ServerCore.CleanPrivilegesListAfterSuccessfulSave
		/// <summary>
		/// StoredProcedure owns ten consecutive IDs, 396 to 405.
		/// </summary>
		public const int SQLT_VSAI_StoredProcedure_Clone = 396; //StoredProcedure.Clone
		public const int SQLT_VSAI_StoredProcedure_GetPrivilegesXML = 397; //StoredProcedure.GetPrivilegesXML
		public const int SQLT_VSAI_StoredProcedure_GetColumnsXml = 398; //StoredProcedure.GetColumnsXml
		public const int SQLT_VSAI_StoredProcedure_GetXML_perf = 399; //StoredProcedure.GetXML_perf
		public const int SQLT_VSAI_StoredProcedure_GetXML = 400; //StoredProcedure.GetXML
		public const int SQLT_VSAI_StoredProcedure_IsDirty_perf = 401; //StoredProcedure.IsDirty_perf
		public const int SQLT_VSAI_StoredProcedure_IsDirty = 402; //StoredProcedure.IsDirty
		public const int SQLT_VSAI_StoredProcedure_SetPrivilegesSetXML = 403; //StoredProcedure.SetPrivilegesSetXML
		public const int SQLT_VSAI_StoredProcedure_SetProcedureXML = 404; //StoredProcedure.SetProcedureXML
		public const int SQLT_VSAI_StoredProcedure_GetSource = 405; //StoredProcedure.GetSource
		/// <summary>
		/// The Table run is the longest class run in the list: twenty IDs from 406 to 425.
		/// </summary>
		public const int SQLT_VSAI_Table_IsDirty_perf = 406; //Table.IsDirty_perf
		public const int SQLT_VSAI_Table_IsDirty = 407; //Table.IsDirty
		public const int SQLT_VSAI_Table_SetPrivilegesSetXML = 408; //Table.SetPrivilegesSetXML
		public const int SQLT_VSAI_Table_GetPrivilegesXML = 409; //Table.GetPrivilegesXML
		public const int SQLT_VSAI_Table_Clone = 410; //Table.Clone
		public const int SQLT_VSAI_Table_SetCheckConstraintXml = 411; //Table.SetCheckConstraintXml
		public const int SQLT_VSAI_Table_GetCheckConstraintXml = 412; //Table.GetCheckConstraintXml
		public const int SQLT_VSAI_Table_SetFKeysXml = 413; //Table.SetFKeysXml
		public const int SQLT_VSAI_Table_GetFKeysXml = 414; //Table.GetFKeysXml
		public const int SQLT_VSAI_Table_SetUKeysXml = 415; //Table.SetUKeysXml
		public const int SQLT_VSAI_Table_GetUKeysXml = 416; //Table.GetUKeysXml
		public const int SQLT_VSAI_Table_SetPKeysXml = 417; //Table.SetPKeysXml
		public const int SQLT_VSAI_Table_GetPKeysXml = 418; //Table.GetPKeysXml
		public const int SQLT_VSAI_Table_SetColumnsXml = 419; //Table.SetColumnsXml
		public const int SQLT_VSAI_Table_SetIndexXml = 420; //Table.SetIndexXml
		public const int SQLT_VSAI_Table_GetIndexXml = 421; //Table.GetIndexXml
		public const int SQLT_VSAI_Table_SetTableXML = 422; //Table.SetTableXML
		public const int SQLT_VSAI_Table_GetColumnsXml = 423; //Table.GetColumnsXml
		public const int SQLT_VSAI_Table_GetXML_perf = 424; //Table.GetXML_perf
		public const int SQLT_VSAI_Table_GetXML = 425; //Table.GetXML
		/// <summary>
		/// Trigger has the pair 426 and 427.
		/// </summary>
		public const int SQLT_VSAI_Trigger_Clone = 426; //Trigger.Clone
		public const int SQLT_VSAI_Trigger_SetXML = 427; //Trigger.SetXML
		/// <summary>
		/// View gets 428 to 432 here and one more, 729, near the end of the list.
		/// </summary>
		public const int SQLT_VSAI_View_SetPrivilegesSetXML = 428; //View.SetPrivilegesSetXML
		public const int SQLT_VSAI_View_View = 429; //View.View
		public const int SQLT_VSAI_View_setXMLForObject = 430; //View.setXMLForObject
		public const int SQLT_VSAI_View_IsDirty_perf = 431; //View.IsDirty_perf
		public const int SQLT_VSAI_View_IsDirty = 432; //View.IsDirty
		/// <summary>
		/// WebService takes 433 through 436.
		/// </summary>
		public const int SQLT_VSAI_WebService_GetOperationsXml = 433; //WebService.GetOperationsXml
		public const int SQLT_VSAI_WebService_GetXML = 434; //WebService.GetXML
		public const int SQLT_VSAI_WebService_IsDirty = 435; //WebService.IsDirty
		public const int SQLT_VSAI_WebService_SetWebServiceXML = 436; //WebService.SetWebServiceXML
		/// <summary>
		/// XmlSchema has 437 and 438, and XmlSchemaComponent repeats the same two member names at
		/// 439 and 440, two higher.
		/// </summary>
		public const int SQLT_VSAI_XmlSchema_SetPrivilegesSetXML = 437; //XmlSchema.SetPrivilegesSetXML
		public const int SQLT_VSAI_XmlSchema_setXMLForObject = 438; //XmlSchema.setXMLForObject
		public const int SQLT_VSAI_XmlSchemaComponent_SetPrivilegesSetXML = 439; //XmlSchemaComponent.SetPrivilegesSetXML
		public const int SQLT_VSAI_XmlSchemaComponent_setXMLForObject = 440; //XmlSchemaComponent.setXMLForObject
		/// <summary>
		/// The ForeignKeyIfx run is 441 to 445.
		/// </summary>
		public const int SQLT_VSAI_ForeignKeyIfx_ConvertOnDeleteRuleToString = 441; //ForeignKeyIfx.ConvertOnDeleteRuleToString
		public const int SQLT_VSAI_ForeignKeyIfx_GetDbObjectDetails = 442; //ForeignKeyIfx.GetDbObjectDetails
		public const int SQLT_VSAI_ForeignKeyIfx_isFKeyAltered = 443; //ForeignKeyIfx.isFKeyAltered
		public const int SQLT_VSAI_ForeignKeyIfx_constructAlterFKeySql = 444; //ForeignKeyIfx.constructAlterFKeySql
		public const int SQLT_VSAI_ForeignKeyIfx_GetFKCodeGen = 445; //ForeignKeyIfx.GetFKCodeGen
		/// <summary>
		/// Second FunctionIfx run, 446 to 450, giving that class eight IDs in total with 213–215.
		/// </summary>
		public const int SQLT_VSAI_FunctionIfx_GetDbObjectDrop = 446; //FunctionIfx.GetDbObjectDrop
		public const int SQLT_VSAI_FunctionIfx_constructAlterPrivilegesSql = 447; //FunctionIfx.constructAlterPrivilegesSql
		public const int SQLT_VSAI_FunctionIfx_GetAlterDDL = 448; //FunctionIfx.GetAlterDDL
		public const int SQLT_VSAI_FunctionIfx_generateGrantRevokeStatement_ForPrivileges = 449; //FunctionIfx.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_FunctionIfx_GetCreateDDL = 450; //FunctionIfx.GetCreateDDL
		/// <summary>
		/// RoutineIfx1170 has 451 and 452.
		/// </summary>
		public const int SQLT_VSAI_RoutineIfx1170_RefreshRoutineDetails = 451; //RoutineIfx1170.RefreshRoutineDetails
		public const int SQLT_VSAI_RoutineIfx1170_RefreshRoutines = 452; //RoutineIfx1170.RefreshRoutines
		/// <summary>
		/// Second IndexIfx run, 453 to 458; with 216–217 the class has eight IDs.
		/// </summary>
		public const int SQLT_VSAI_IndexIfx_GetCreateDDL = 453; //IndexIfx.GetCreateDDL
		public const int SQLT_VSAI_IndexIfx_GetDropSource = 454; //IndexIfx.GetDropSource
		public const int SQLT_VSAI_IndexIfx_GetDropDDL = 455; //IndexIfx.GetDropDDL
		public const int SQLT_VSAI_IndexIfx_GenerateCreateStatement = 456; //IndexIfx.GenerateCreateStatement
		public const int SQLT_VSAI_IndexIfx_GenerateDropStatement = 457; //IndexIfx.GenerateDropStatement
		public const int SQLT_VSAI_IndexIfx_GenerateAlterStatement = 458; //IndexIfx.GenerateAlterStatement
		/// <summary>
		/// PrimaryKeyIfx takes 459 and 460.
		/// </summary>
		public const int SQLT_VSAI_PrimaryKeyIfx_GetDbObjectDetails = 459; //PrimaryKeyIfx.GetDbObjectDetails
		public const int SQLT_VSAI_PrimaryKeyIfx_GetPKCodeGen = 460; //PrimaryKeyIfx.GetPKCodeGen
		/// <summary>
		/// The main ProcedureIfx run spans 461 to 468, eight values.
		/// </summary>
		public const int SQLT_VSAI_ProcedureIfx_GetDbObjectDrop = 461; //ProcedureIfx.GetDbObjectDrop
		public const int SQLT_VSAI_ProcedureIfx_deriveRs = 462; //ProcedureIfx.deriveRs
		/// <summary>
		/// The string at index 463 differs from the one at 465 only by the case of one letter, so
		/// any lookup by text that ignores case cannot tell these two IDs apart.
		/// </summary>
		public const int SQLT_VSAI_ProcedureIfx__getAlterDDL = 463; //ProcedureIfx.getAlterDDL
		public const int SQLT_VSAI_ProcedureIfx_constructAlterPrivilegesSql = 464; //ProcedureIfx.constructAlterPrivilegesSql
		public const int SQLT_VSAI_ProcedureIfx_GetAlterDDL = 465; //ProcedureIfx.GetAlterDDL
		public const int SQLT_VSAI_ProcedureIfx_GetCreateDDL = 466; //ProcedureIfx.GetCreateDDL
		public const int SQLT_VSAI_ProcedureIfx_generateGrantRevokeStatement_ForPrivileges = 467; //ProcedureIfx.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_ProcedureIfx_GetDbObject = 468; //ProcedureIfx.GetDbObject
		/// <summary>
		/// This third ProcedureIfx1170 ID, 469, sits far from that class's 4 and 5.
		/// </summary>
		public const int SQLT_VSAI_ProcedureIfx1170_GetDbObject = 469; //ProcedureIfx1170.GetDbObject
		/// <summary>
		/// TriggerIfx owns ten IDs, 470 through 479.
		/// </summary>
		public const int SQLT_VSAI_TriggerIfx_getSQLDetails = 470; //TriggerIfx.getSQLDetails
		public const int SQLT_VSAI_TriggerIfx_GetDbObjectDetails = 471; //TriggerIfx.GetDbObjectDetails
		public const int SQLT_VSAI_TriggerIfx_GetDbObjectDrop = 472; //TriggerIfx.GetDbObjectDrop
		public const int SQLT_VSAI_TriggerIfx_GenerateAlterStatement = 473; //TriggerIfx.GenerateAlterStatement
		public const int SQLT_VSAI_TriggerIfx_GenerateCreateStatement = 474; //TriggerIfx.GenerateCreateStatement
		public const int SQLT_VSAI_TriggerIfx_GenerateDropStatement = 475; //TriggerIfx.GenerateDropStatement
		public const int SQLT_VSAI_TriggerIfx_GetDropSource = 476; //TriggerIfx.GetDropSource
		public const int SQLT_VSAI_TriggerIfx_GetDropDDL = 477; //TriggerIfx.GetDropDDL
		public const int SQLT_VSAI_TriggerIfx_GetCreateDDL = 478; //TriggerIfx.GetCreateDDL
		public const int SQLT_VSAI_TriggerIfx_GetAlterDDL = 479; //TriggerIfx.GetAlterDDL
		/// <summary>
		/// TriggerPropertiesIfx takes twelve IDs, 480 to 491, two more than the
		/// TriggerPropertiesDB2 run and in nearly the reverse member order.
		/// </summary>
		public const int SQLT_VSAI_TriggerPropertiesIfx_EnableDisableProperties_Alter = 480; //TriggerPropertiesIfx.EnableDisableProperties_Alter
		public const int SQLT_VSAI_TriggerPropertiesIfx_EnableDisableProperties_Create = 481; //TriggerPropertiesIfx.EnableDisableProperties_Create
		public const int SQLT_VSAI_TriggerPropertiesIfx_enableDisableProperties_After_EachSt_Trigger = 482; //TriggerPropertiesIfx.enableDisableProperties_After_EachSt_Trigger
		public const int SQLT_VSAI_TriggerPropertiesIfx_enableDisableProperties_After_EachRow_Trigger = 483; //TriggerPropertiesIfx.enableDisableProperties_After_EachRow_Trigger
		public const int SQLT_VSAI_TriggerPropertiesIfx_enableDisableProperties_BeforeTrigger = 484; //TriggerPropertiesIfx.enableDisableProperties_BeforeTrigger
		public const int SQLT_VSAI_TriggerPropertiesIfx_EnableDisableProperties = 485; //TriggerPropertiesIfx.EnableDisableProperties
		public const int SQLT_VSAI_TriggerPropertiesIfx_EnableDisableProperties_Initialize = 486; //TriggerPropertiesIfx.EnableDisableProperties_Initialize
		public const int SQLT_VSAI_TriggerPropertiesIfx_QueryListBox = 487; //TriggerPropertiesIfx.QueryListBox
		public const int SQLT_VSAI_TriggerPropertiesIfx_GetDataForGridRow = 488; //TriggerPropertiesIfx.GetDataForGridRow
		public const int SQLT_VSAI_TriggerPropertiesIfx_getADefaultTrigText = 489; //TriggerPropertiesIfx.getADefaultTrigText
		public const int SQLT_VSAI_TriggerPropertiesIfx_SetDefaults = 490; //TriggerPropertiesIfx.SetDefaults
		public const int SQLT_VSAI_TriggerPropertiesIfx_setSchemaList = 491; //TriggerPropertiesIfx.setSchemaList
		/// <summary>
		/// UniqueKeyIfx holds 492 to 494.
		/// </summary>
		public const int SQLT_VSAI_UniqueKeyIfx_GetDbObjectDetails = 492; //UniqueKeyIfx.GetDbObjectDetails
		public const int SQLT_VSAI_UniqueKeyIfx_isKeyAltered = 493; //UniqueKeyIfx.isKeyAltered
		public const int SQLT_VSAI_UniqueKeyIfx_GetUKCodeGen = 494; //UniqueKeyIfx.GetUKCodeGen
		/// <summary>
		/// The second ViewIfx run, 495 to 497, joins the lone 221.
		/// </summary>
		public const int SQLT_VSAI_ViewIfx_constructAlterPrivilegesSql = 495; //ViewIfx.constructAlterPrivilegesSql
		public const int SQLT_VSAI_ViewIfx_generateAlterStatement_ForTriggers = 496; //ViewIfx.generateAlterStatement_ForTriggers
		public const int SQLT_VSAI_ViewIfx_GetAlterDDL = 497; //ViewIfx.GetAlterDDL
		/// <summary>
		/// VSConnectionIfx adds one ID here, 498, beside its pair at 222–223.
		/// </summary>
		public const int SQLT_VSAI_VSConnectionIfx_GetCastAsStringForType = 498; //VSConnectionIfx.GetCastAsStringForType
		/// <summary>
		/// VSConstraintIfx takes 499 through 501.
		/// </summary>
		public const int SQLT_VSAI_VSConstraintIfx_GetDbObjectDetails = 499; //VSConstraintIfx.GetDbObjectDetails
		public const int SQLT_VSAI_VSConstraintIfx_isCheckConstraintAltered = 500; //VSConstraintIfx.isCheckConstraintAltered
		public const int SQLT_VSAI_VSConstraintIfx_GetConstraintCode = 501; //VSConstraintIfx.GetConstraintCode
		/// <summary>
		/// ConstraintI has 502 and 503.
		/// </summary>
		public const int SQLT_VSAI_ConstraintI_GetConstraintCode = 502; //ConstraintI.GetConstraintCode
		public const int SQLT_VSAI_ConstraintI_GetDbObjectDetails = 503; //ConstraintI.GetDbObjectDetails
		/// <summary>
		/// The ForeignKeyI run is 504 to 507.
		/// </summary>
		public const int SQLT_VSAI_ForeignKeyI_GetFKCodeGen = 504; //ForeignKeyI.GetFKCodeGen
		public const int SQLT_VSAI_ForeignKeyI_ConvertOnUpdateRuleToString = 505; //ForeignKeyI.ConvertOnUpdateRuleToString
		public const int SQLT_VSAI_ForeignKeyI_ConvertOnDeleteRuleToString = 506; //ForeignKeyI.ConvertOnDeleteRuleToString
		public const int SQLT_VSAI_ForeignKeyI_GetDbObjectDetails = 507; //ForeignKeyI.GetDbObjectDetails
		/// <summary>
		/// FunctionI takes 508 and 509.
		/// </summary>
		public const int SQLT_VSAI_FunctionI_GetRunRoutineCmdScalarUDF = 508; //FunctionI.GetRunRoutineCmdScalarUDF
		public const int SQLT_VSAI_FunctionI_GetDbObjectDetails = 509; //FunctionI.GetDbObjectDetails
		/// <summary>
		/// IndexI has the pair 510 and 511.
		/// </summary>
		public const int SQLT_VSAI_IndexI_GetDbObject = 510; //IndexI.GetDbObject
		public const int SQLT_VSAI_IndexI_GetDbObjectDetails = 511; //IndexI.GetDbObjectDetails
		/// <summary>
		/// PrimaryKeyI has 512 and 513.
		/// </summary>
		public const int SQLT_VSAI_PrimaryKeyI_GetPKCodeGen = 512; //PrimaryKeyI.GetPKCodeGen
		public const int SQLT_VSAI_PrimaryKeyI_GetDbObjectDetails = 513; //PrimaryKeyI.GetDbObjectDetails
		/// <summary>
		/// ProcedureI spans 514 to 518, then ProcedureIv54 takes 519 and 520.
		/// </summary>
		public const int SQLT_VSAI_ProcedureI_generateGrantRevokeStatement_ForPrivileges = 514; //ProcedureI.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_ProcedureI_GetCreateDDL = 515; //ProcedureI.GetCreateDDL
		public const int SQLT_VSAI_ProcedureI_GetRoutineSource = 516; //ProcedureI.GetRoutineSource
		public const int SQLT_VSAI_ProcedureI_GetDbObjectDrop = 517; //ProcedureI.GetDbObjectDrop
		public const int SQLT_VSAI_ProcedureI_GetDbObjectDetails = 518; //ProcedureI.GetDbObjectDetails
		public const int SQLT_VSAI_ProcedureIv54_GetCreateDDL = 519; //ProcedureIv54.GetCreateDDL
		public const int SQLT_VSAI_ProcedureIv54_GetDbObjectDetails = 520; //ProcedureIv54.GetDbObjectDetails
		/// <summary>
		/// TableI owns twelve IDs, 521 through 532. TableZ at 634–645 has the same twelve member
		/// names in a different order, so only some share an offset.
		/// </summary>
		public const int SQLT_VSAI_TableI_constructAlterPrivilegesSql = 521; //TableI.constructAlterPrivilegesSql
		public const int SQLT_VSAI_TableI_constructAlterTriggersSql = 522; //TableI.constructAlterTriggersSql
		public const int SQLT_VSAI_TableI_constructAlterIndexSql = 523; //TableI.constructAlterIndexSql
		public const int SQLT_VSAI_TableI_constructAlterChkConstsSql = 524; //TableI.constructAlterChkConstsSql
		public const int SQLT_VSAI_TableI_constructAlterFKeysSql = 525; //TableI.constructAlterFKeysSql
		public const int SQLT_VSAI_TableI_constructAlterUKeysSql = 526; //TableI.constructAlterUKeysSql
		public const int SQLT_VSAI_TableI_isKeyAltered = 527; //TableI.isKeyAltered
		public const int SQLT_VSAI_TableI_constructAlterPKeysSql = 528; //TableI.constructAlterPKeysSql
		public const int SQLT_VSAI_TableI_GetAlterIdentityString = 529; //TableI.GetAlterIdentityString
		public const int SQLT_VSAI_TableI_constructAlterColumnsSql = 530; //TableI.constructAlterColumnsSql
		public const int SQLT_VSAI_TableI_GetAlterDDL = 531; //TableI.GetAlterDDL
		public const int SQLT_VSAI_TableI_GetDbObjectDetails = 532; //TableI.GetDbObjectDetails
		/// <summary>
		/// TriggerI takes 533 to 535.
		/// </summary>
		public const int SQLT_VSAI_TriggerI_getSQLDetails = 533; //TriggerI.getSQLDetails
		public const int SQLT_VSAI_TriggerI_GetDbObjectDetails = 534; //TriggerI.GetDbObjectDetails
		public const int SQLT_VSAI_TriggerI_GenerateCreateStatement = 535; //TriggerI.GenerateCreateStatement
		/// <summary>
		/// TriggerPropertiesI holds 536 to 538.
		/// </summary>
		public const int SQLT_VSAI_TriggerPropertiesI_EnableDisableProperties_Alter = 536; //TriggerPropertiesI.EnableDisableProperties_Alter
		public const int SQLT_VSAI_TriggerPropertiesI_getADefaultTrigText = 537; //TriggerPropertiesI.getADefaultTrigText
		public const int SQLT_VSAI_TriggerPropertiesI_TriggerPropertiesI = 538; //TriggerPropertiesI.TriggerPropertiesI
		/// <summary>
		/// UniqueKeyI has 539 and 540.
		/// </summary>
		public const int SQLT_VSAI_UniqueKeyI_GetUKCodeGen = 539; //UniqueKeyI.GetUKCodeGen
		public const int SQLT_VSAI_UniqueKeyI_GetDbObjectDetails = 540; //UniqueKeyI.GetDbObjectDetails
		/// <summary>
		/// ViewI takes 541 and 542.
		/// </summary>
		public const int SQLT_VSAI_ViewI_generateAlterStatement_ForTriggers = 541; //ViewI.generateAlterStatement_ForTriggers
		public const int SQLT_VSAI_ViewI_GetDbObjectDetails = 542; //ViewI.GetDbObjectDetails
		/// <summary>
		/// Three classes get two IDs each: VSPrivilegeRoutineI 543–544, VSPrivilegeViewI 545–546
		/// and VSPrivilegeTableI 547–548, each with the same member order.
		/// </summary>
		public const int SQLT_VSAI_VSPrivilegeRoutineI_GenerateGrantRevokeStatement = 543; //VSPrivilegeRoutineI.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_VSPrivilegeRoutineI_GetPrivileges = 544; //VSPrivilegeRoutineI.GetPrivileges
		public const int SQLT_VSAI_VSPrivilegeViewI_GenerateGrantRevokeStatement = 545; //VSPrivilegeViewI.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_VSPrivilegeViewI_GetPrivileges = 546; //VSPrivilegeViewI.GetPrivileges
		public const int SQLT_VSAI_VSPrivilegeTableI_GenerateGrantRevokeStatement = 547; //VSPrivilegeTableI.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_VSPrivilegeTableI_GetPrivileges = 548; //VSPrivilegeTableI.GetPrivileges
		/// <summary>
		/// ConstraintLUW has the single ID 549.
		/// </summary>
		public const int SQLT_VSAI_ConstraintLUW_GetDbObjectDetails = 549; //ConstraintLUW.GetDbObjectDetails
		/// <summary>
		/// ForeignKeyLUW takes 550 to 552.
		/// </summary>
		public const int SQLT_VSAI_ForeignKeyLUW_ConvertOnUpdateRuleToString = 550; //ForeignKeyLUW.ConvertOnUpdateRuleToString
		public const int SQLT_VSAI_ForeignKeyLUW_ConvertOnDeleteRuleToString = 551; //ForeignKeyLUW.ConvertOnDeleteRuleToString
		public const int SQLT_VSAI_ForeignKeyLUW_GetDbObjectDetails = 552; //ForeignKeyLUW.GetDbObjectDetails
		/// <summary>
		/// FunctionLUW holds 553 to 555, and FunctionLUWv97 repeats the same three member names at
		/// 556 to 558, each 3 higher.
		/// </summary>
		public const int SQLT_VSAI_FunctionLUW_GetFunctionDetails = 553; //FunctionLUW.GetFunctionDetails
		public const int SQLT_VSAI_FunctionLUW_GetTableFunctionColumns = 554; //FunctionLUW.GetTableFunctionColumns
		public const int SQLT_VSAI_FunctionLUW_GetDbObjectDetails = 555; //FunctionLUW.GetDbObjectDetails
		public const int SQLT_VSAI_FunctionLUWv97_GetFunctionDetails = 556; //FunctionLUWv97.GetFunctionDetails
		public const int SQLT_VSAI_FunctionLUWv97_GetTableFunctionColumns = 557; //FunctionLUWv97.GetTableFunctionColumns
		public const int SQLT_VSAI_FunctionLUWv97_GetDbObjectDetails = 558; //FunctionLUWv97.GetDbObjectDetails
		/// <summary>
		/// IndexLUW has 559 and 560.
		/// </summary>
		public const int SQLT_VSAI_IndexLUW_GetDbObject = 559; //IndexLUW.GetDbObject
		public const int SQLT_VSAI_IndexLUW_GetDbObjectDetails = 560; //IndexLUW.GetDbObjectDetails
		/// <summary>
		/// PrimaryKeyLUW has one ID, 561.
		/// </summary>
		public const int SQLT_VSAI_PrimaryKeyLUW_GetDbObjectDetails = 561; //PrimaryKeyLUW.GetDbObjectDetails
		/// <summary>
		/// PrivilegeGroupLUW takes 562 and PrivilegeUserLUW takes 563.
		/// </summary>
		public const int SQLT_VSAI_PrivilegeGroupLUW_GetDbObject = 562; //PrivilegeGroupLUW.GetDbObject
		public const int SQLT_VSAI_PrivilegeUserLUW_GetDbObject = 563; //PrivilegeUserLUW.GetDbObject
		/// <summary>
		/// PrivilegeRoutineLUW97 has 564 alone; PrivilegeRoutineLUW, PrivilegeViewLUW and
		/// PrivilegeTableLUW then take three each at 565–567, 568–570 and 571–573, each triple in
		/// its own member order.
		/// </summary>
		public const int SQLT_VSAI_PrivilegeRoutineLUW97_GetDbObjectDetails = 564; //PrivilegeRoutineLUW97.GetDbObjectDetails
		public const int SQLT_VSAI_PrivilegeRoutineLUW_GenerateGrantRevokeStatement = 565; //PrivilegeRoutineLUW.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_PrivilegeRoutineLUW_GetPrivileges = 566; //PrivilegeRoutineLUW.GetPrivileges
		public const int SQLT_VSAI_PrivilegeRoutineLUW_GetDbObjectDetails = 567; //PrivilegeRoutineLUW.GetDbObjectDetails
		public const int SQLT_VSAI_PrivilegeViewLUW_GetPrivileges = 568; //PrivilegeViewLUW.GetPrivileges
		public const int SQLT_VSAI_PrivilegeViewLUW_GetDbObjectDetails = 569; //PrivilegeViewLUW.GetDbObjectDetails
		public const int SQLT_VSAI_PrivilegeViewLUW_GenerateGrantRevokeStatement = 570; //PrivilegeViewLUW.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_PrivilegeTableLUW_GenerateGrantRevokeStatement = 571; //PrivilegeTableLUW.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_PrivilegeTableLUW_GetPrivileges = 572; //PrivilegeTableLUW.GetPrivileges
		public const int SQLT_VSAI_PrivilegeTableLUW_GetDbObjectDetails = 573; //PrivilegeTableLUW.GetDbObjectDetails
		/// <summary>
		/// ProcedureLUW spans 574 to 577, ProcedureLUWv9 578 to 581 and ProcedureLUWv97 has 582.
		/// </summary>
		public const int SQLT_VSAI_ProcedureLUW_constructAlterPrivilegesSql = 574; //ProcedureLUW.constructAlterPrivilegesSql
		public const int SQLT_VSAI_ProcedureLUW_generateGrantRevokeStatement_ForPrivileges = 575; //ProcedureLUW.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_ProcedureLUW_GetCreateDDL = 576; //ProcedureLUW.GetCreateDDL
		public const int SQLT_VSAI_ProcedureLUW_GetDbObjectDetails = 577; //ProcedureLUW.GetDbObjectDetails
		public const int SQLT_VSAI_ProcedureLUWv9_constructAlterPrivilegesSql = 578; //ProcedureLUWv9.constructAlterPrivilegesSql
		public const int SQLT_VSAI_ProcedureLUWv9_generateGrantRevokeStatement_ForPrivileges = 579; //ProcedureLUWv9.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_ProcedureLUWv9_GetCreateDDLForAlter = 580; //ProcedureLUWv9.GetCreateDDLForAlter
		public const int SQLT_VSAI_ProcedureLUWv9_GetCreateDDL = 581; //ProcedureLUWv9.GetCreateDDL
		public const int SQLT_VSAI_ProcedureLUWv97_GetDbObjectDetails = 582; //ProcedureLUWv97.GetDbObjectDetails
		/// <summary>
		/// TableLUW owns eleven IDs, 583 through 593, with no GetAlterIdentityString entry such as
		/// TableI and TableZ have.
		/// </summary>
		public const int SQLT_VSAI_TableLUW_constructAlterFKeysSql = 583; //TableLUW.constructAlterFKeysSql
		public const int SQLT_VSAI_TableLUW_constructAlterChkConstsSql = 584; //TableLUW.constructAlterChkConstsSql
		public const int SQLT_VSAI_TableLUW_constructAlterUKeysSql = 585; //TableLUW.constructAlterUKeysSql
		public const int SQLT_VSAI_TableLUW_isKeyAltered = 586; //TableLUW.isKeyAltered
		public const int SQLT_VSAI_TableLUW_constructAlterPKeysSql = 587; //TableLUW.constructAlterPKeysSql
		public const int SQLT_VSAI_TableLUW_constructAlterTriggersSql = 588; //TableLUW.constructAlterTriggersSql
		public const int SQLT_VSAI_TableLUW_constructAlterIndexSql = 589; //TableLUW.constructAlterIndexSql
		public const int SQLT_VSAI_TableLUW_constructAlterColumnsSql = 590; //TableLUW.constructAlterColumnsSql
		public const int SQLT_VSAI_TableLUW_constructAlterPrivilegesSql = 591; //TableLUW.constructAlterPrivilegesSql
		public const int SQLT_VSAI_TableLUW_GetAlterDDL = 592; //TableLUW.GetAlterDDL
		public const int SQLT_VSAI_TableLUW_GetDbObjectDetails = 593; //TableLUW.GetDbObjectDetails
		/// <summary>
		/// TriggerLUW has 594 and 595, then TriggerPropertiesLUW takes 596 and 597.
		/// </summary>
		public const int SQLT_VSAI_TriggerLUW_getSQLDetails = 594; //TriggerLUW.getSQLDetails
		public const int SQLT_VSAI_TriggerLUW_GetDbObjectDetails = 595; //TriggerLUW.GetDbObjectDetails
		public const int SQLT_VSAI_TriggerPropertiesLUW_EnableDisableProperties_Alter = 596; //TriggerPropertiesLUW.EnableDisableProperties_Alter
		public const int SQLT_VSAI_TriggerPropertiesLUW_getADefaultTrigText = 597; //TriggerPropertiesLUW.getADefaultTrigText
		/// <summary>
		/// UniqueKeyLUW has the single ID 598.
		/// </summary>
		public const int SQLT_VSAI_UniqueKeyLUW_GetDbObjectDetails = 598; //UniqueKeyLUW.GetDbObjectDetails
		/// <summary>
		/// ViewLUW holds 599 to 601.
		/// </summary>
		public const int SQLT_VSAI_ViewLUW_constructAlterPrivilegesSql = 599; //ViewLUW.constructAlterPrivilegesSql
		public const int SQLT_VSAI_ViewLUW_generateAlterStatement_ForTriggers = 600; //ViewLUW.generateAlterStatement_ForTriggers
		public const int SQLT_VSAI_ViewLUW_GetDbObjectDetails = 601; //ViewLUW.GetDbObjectDetails
		/// <summary>
		/// WebServiceLUW takes 602 through 604.
		/// </summary>
		public const int SQLT_VSAI_WebServiceLUW_GetDbObjectDetails = 602; //WebServiceLUW.GetDbObjectDetails
		public const int SQLT_VSAI_WebServiceLUW_GetFunctionDetails = 603; //WebServiceLUW.GetFunctionDetails
		public const int SQLT_VSAI_WebServiceLUW_GetTableFunctionColumns = 604; //WebServiceLUW.GetTableFunctionColumns
		/// <summary>
		/// ConstraintZ has one ID, 605; its TraceStr entry is the text on this line, read as
		/// written.
		/// </summary>
		public const int SQLT_VSAI_ConstraintZ_GetDbObjectDetails = 605; //ConstraintZ.tDbObjectDetails
		/// <summary>
		/// ForeignKeyZ has 606 and 607.
		/// </summary>
		public const int SQLT_VSAI_ForeignKeyZ_ConvertOnDeleteRuleToString = 606; //ForeignKeyZ.ConvertOnDeleteRuleToString
		public const int SQLT_VSAI_ForeignKeyZ_GetDbObjectDetails = 607; //ForeignKeyZ.GetDbObjectDetails
		/// <summary>
		/// FunctionZ takes 608 to 610.
		/// </summary>
		public const int SQLT_VSAI_FunctionZ_GetRunRoutineCmdScalarUDF = 608; //FunctionZ.GetRunRoutineCmdScalarUDF
		public const int SQLT_VSAI_FunctionZ_GetDbObjectDrop = 609; //FunctionZ.GetDbObjectDrop
		public const int SQLT_VSAI_FunctionZ_GetDbObjectDetails = 610; //FunctionZ.GetDbObjectDetails
		/// <summary>
		/// IBMVSScriptDesigner has 611 alone, and the second SPDesigner run follows at 612 to 616.
		/// </summary>
		public const int SQLT_VSAI_IBMVSScriptDesigner_showScript = 611; //IBMVSScriptDesigner.showScript
		public const int SQLT_VSAI_SPDesigner_GenerateCode = 612; //SPDesigner.GenerateCode
		public const int SQLT_VSAI_SPDesigner_QueryStatusExecute = 613; //SPDesigner.QueryStatusExecute
		public const int SQLT_VSAI_SPDesigner_Execute = 614; //SPDesigner.Execute
		public const int SQLT_VSAI_SPDesigner_QueryStatusDebug = 615; //SPDesigner.QueryStatusDebug
		public const int SQLT_VSAI_SPDesigner_LaunchDebugger = 616; //SPDesigner.LaunchDebugger
		/// <summary>
		/// IndexZ has 617 and 618, then IndexZv9 takes 619.
		/// </summary>
		public const int SQLT_VSAI_IndexZ_customizeVSDataTableDetails = 617; //IndexZ.customizeVSDataTableDetails
		public const int SQLT_VSAI_IndexZ_GetDbObjectDetails = 618; //IndexZ.GetDbObjectDetails
		public const int SQLT_VSAI_IndexZv9_GetDbObjectDetails = 619; //IndexZv9.GetDbObjectDetails
		/// <summary>
		/// PrimaryKeyZ has 620 and PrimaryKeyZv6 has 621.
		/// </summary>
		public const int SQLT_VSAI_PrimaryKeyZ_GetDbObjectDetails = 620; //PrimaryKeyZ.GetDbObjectDetails
		public const int SQLT_VSAI_PrimaryKeyZv6_GetDbObjectDetails = 621; //PrimaryKeyZv6.GetDbObjectDetails
		/// <summary>
		/// ProcedureZ owns seven IDs, 622 to 628, and ProcedureZv9 follows with five, 629 to 633.
		/// </summary>
		public const int SQLT_VSAI_ProcedureZ_GetVersionRoutineCmd = 622; //ProcedureZ.GetVersionRoutineCmd
		public const int SQLT_VSAI_ProcedureZ_GetComments = 623; //ProcedureZ.GetComments
		public const int SQLT_VSAI_ProcedureZ_GetDbObjectDrop = 624; //ProcedureZ.GetDbObjectDrop
		public const int SQLT_VSAI_ProcedureZ_constructAlterPrivilegesSql = 625; //ProcedureZ.constructAlterPrivilegesSql
		public const int SQLT_VSAI_ProcedureZ_generateGrantRevokeStatement_ForPrivileges = 626; //ProcedureZ.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_ProcedureZ_GetCreateDDL = 627; //ProcedureZ.GetCreateDDL
		public const int SQLT_VSAI_ProcedureZ_GetDbObjectDetails = 628; //ProcedureZ.GetDbObjectDetails
		public const int SQLT_VSAI_ProcedureZv9_GetDbObjectDetails = 629; //ProcedureZv9.GetDbObjectDetails
		public const int SQLT_VSAI_ProcedureZv9_GetAlterDDL = 630; //ProcedureZv9.GetAlterDDL
		public const int SQLT_VSAI_ProcedureZv9_generateGrantRevokeStatement_ForPrivileges = 631; //ProcedureZv9.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_ProcedureZv9_GetCreateDDL = 632; //ProcedureZv9.GetCreateDDL
		public const int SQLT_VSAI_ProcedureZv9_GetDbObjectDrop = 633; //ProcedureZv9.GetDbObjectDrop
		/// <summary>
		/// TableZ takes twelve IDs, 634 through 645, and TableZv9 adds 646.
		/// </summary>
		public const int SQLT_VSAI_TableZ_constructAlterTriggersSql = 634; //TableZ.constructAlterTriggersSql
		public const int SQLT_VSAI_TableZ_constructAlterIndexSql = 635; //TableZ.constructAlterIndexSql
		public const int SQLT_VSAI_TableZ_constructAlterChkConstsSql = 636; //TableZ.constructAlterChkConstsSql
		public const int SQLT_VSAI_TableZ_constructAlterFKeysSql = 637; //TableZ.constructAlterFKeysSql
		public const int SQLT_VSAI_TableZ_constructAlterUKeysSql = 638; //TableZ.constructAlterUKeysSql
		public const int SQLT_VSAI_TableZ_isKeyAltered = 639; //TableZ.isKeyAltered
		public const int SQLT_VSAI_TableZ_constructAlterPKeysSql = 640; //TableZ.constructAlterPKeysSql
		public const int SQLT_VSAI_TableZ_GetAlterIdentityString = 641; //TableZ.GetAlterIdentityString
		public const int SQLT_VSAI_TableZ_constructAlterColumnsSql = 642; //TableZ.constructAlterColumnsSql
		public const int SQLT_VSAI_TableZ_constructAlterPrivilegesSql = 643; //TableZ.constructAlterPrivilegesSql
		public const int SQLT_VSAI_TableZ_GetAlterDDL = 644; //TableZ.GetAlterDDL
		public const int SQLT_VSAI_TableZ_GetDbObjectDetails = 645; //TableZ.GetDbObjectDetails
		public const int SQLT_VSAI_TableZv9_GetDbObjectDetails = 646; //TableZv9.GetDbObjectDetails
		/// <summary>
		/// TriggerPropertiesZ has 647 and 648.
		/// </summary>
		public const int SQLT_VSAI_TriggerPropertiesZ_EnableDisableProperties_Alter = 647; //TriggerPropertiesZ.EnableDisableProperties_Alter
		public const int SQLT_VSAI_TriggerPropertiesZ_getADefaultTrigText = 648; //TriggerPropertiesZ.getADefaultTrigText
		/// <summary>
		/// TriggerZ holds 649 to 651, and TriggerZv10 repeats the same three member names at 652 to
		/// 654, each 3 higher.
		/// </summary>
		public const int SQLT_VSAI_TriggerZ_getSQLDetails = 649; //TriggerZ.getSQLDetails
		public const int SQLT_VSAI_TriggerZ_GetDbObjectDetails = 650; //TriggerZ.GetDbObjectDetails
		public const int SQLT_VSAI_TriggerZ_setCurrentSchemaSQL = 651; //TriggerZ.setCurrentSchemaSQL
		public const int SQLT_VSAI_TriggerZv10_getSQLDetails = 652; //TriggerZv10.getSQLDetails
		public const int SQLT_VSAI_TriggerZv10_GetDbObjectDetails = 653; //TriggerZv10.GetDbObjectDetails
		public const int SQLT_VSAI_TriggerZv10_setCurrentSchemaSQL = 654; //TriggerZv10.setCurrentSchemaSQL
		/// <summary>
		/// UniqueKeyZ has 655 and 656, and UniqueKeyZv6 repeats both at 657 and 658, 2 higher.
		/// </summary>
		public const int SQLT_VSAI_UniqueKeyZ_GetDbObjectDetails = 655; //UniqueKeyZ.GetDbObjectDetails
		public const int SQLT_VSAI_UniqueKeyZ_getSQLDetails = 656; //UniqueKeyZ.getSQLDetails
		public const int SQLT_VSAI_UniqueKeyZv6_GetDbObjectDetails = 657; //UniqueKeyZv6.GetDbObjectDetails
		public const int SQLT_VSAI_UniqueKeyZv6_getSQLDetails = 658; //UniqueKeyZv6.getSQLDetails
		/// <summary>
		/// ViewZ takes 659 through 662.
		/// </summary>
		public const int SQLT_VSAI_ViewZ_constructAlterPrivilegesSql = 659; //ViewZ.constructAlterPrivilegesSql
		public const int SQLT_VSAI_ViewZ_generateAlterStatement_ForTriggers = 660; //ViewZ.generateAlterStatement_ForTriggers
		public const int SQLT_VSAI_ViewZ_GetAlterDDL = 661; //ViewZ.GetAlterDDL
		public const int SQLT_VSAI_ViewZ_GetDbObjectDetails = 662; //ViewZ.GetDbObjectDetails
		/// <summary>
		/// The VSConnectionZ family covers 663 to 677: VSConnectionZ 663–666, VSConnectionZv10 667,
		/// VSConnectionZv8 668–672 and VSConnectionZv9 673–677. Zv8 and Zv9 share five member names
		/// in the same order, 5 apart, e.g. ExecuteScript at 672 and 677.
		/// </summary>
		public const int SQLT_VSAI_VSConnectionZ_executeSQL390 = 663; //VSConnectionZ.executeSQL390
		public const int SQLT_VSAI_VSConnectionZ_getExecStatus = 664; //VSConnectionZ.getExecStatus
		public const int SQLT_VSAI_VSConnectionZ_ExecuteCommand = 665; //VSConnectionZ.ExecuteCommand
		public const int SQLT_VSAI_VSConnectionZ_ExecuteScript = 666; //VSConnectionZ.ExecuteScript
		public const int SQLT_VSAI_VSConnectionZv10_ExecuteCommand = 667; //VSConnectionZv10.ExecuteCommand
		public const int SQLT_VSAI_VSConnectionZv8_InitializeDebug = 668; //VSConnectionZv8.InitializeDebug
		public const int SQLT_VSAI_VSConnectionZv8_executeSQL390 = 669; //VSConnectionZv8.executeSQL390
		public const int SQLT_VSAI_VSConnectionZv8_getExecStatus = 670; //VSConnectionZv8.getExecStatus
		public const int SQLT_VSAI_VSConnectionZv8_ExecuteCommand = 671; //VSConnectionZv8.ExecuteCommand
		public const int SQLT_VSAI_VSConnectionZv8_ExecuteScript = 672; //VSConnectionZv8.ExecuteScript
		public const int SQLT_VSAI_VSConnectionZv9_InitializeDebug = 673; //VSConnectionZv9.InitializeDebug
		public const int SQLT_VSAI_VSConnectionZv9_executeSQL390 = 674; //VSConnectionZv9.executeSQL390
		public const int SQLT_VSAI_VSConnectionZv9_getExecStatus = 675; //VSConnectionZv9.getExecStatus
		public const int SQLT_VSAI_VSConnectionZv9_ExecuteCommand = 676; //VSConnectionZv9.ExecuteCommand
		public const int SQLT_VSAI_VSConnectionZv9_ExecuteScript = 677; //VSConnectionZv9.ExecuteScript
		/// <summary>
		/// PrivilegeUserZ has the single ID 678.
		/// </summary>
		public const int SQLT_VSAI_PrivilegeUserZ_GetDbObject = 678; //PrivilegeUserZ.GetDbObject
		/// <summary>
		/// Three privilege classes take three IDs each: VSPrivilegeRoutineZ 679–681,
		/// VSPrivilegeViewZ 682–684, VSPrivilegeTableZ 685–687. The member order inside each triple
		/// differs, so GetPrivileges is 680, 684 and 687 rather than evenly spaced.
		/// </summary>
		public const int SQLT_VSAI_VSPrivilegeRoutineZ_GenerateGrantRevokeStatement = 679; //VSPrivilegeRoutineZ.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_VSPrivilegeRoutineZ_GetPrivileges = 680; //VSPrivilegeRoutineZ.GetPrivileges
		public const int SQLT_VSAI_VSPrivilegeRoutineZ_GetDbObjectDetails = 681; //VSPrivilegeRoutineZ.GetDbObjectDetails
		public const int SQLT_VSAI_VSPrivilegeViewZ_GetDbObjectDetails = 682; //VSPrivilegeViewZ.GetDbObjectDetails
		public const int SQLT_VSAI_VSPrivilegeViewZ_GenerateGrantRevokeStatement = 683; //VSPrivilegeViewZ.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_VSPrivilegeViewZ_GetPrivileges = 684; //VSPrivilegeViewZ.GetPrivileges
		public const int SQLT_VSAI_VSPrivilegeTableZ_GetDbObjectDetails = 685; //VSPrivilegeTableZ.GetDbObjectDetails
		public const int SQLT_VSAI_VSPrivilegeTableZ_GenerateGrantRevokeStatement = 686; //VSPrivilegeTableZ.GenerateGrantRevokeStatement
		public const int SQLT_VSAI_VSPrivilegeTableZ_GetPrivileges = 687; //VSPrivilegeTableZ.GetPrivileges
		/// <summary>
		/// ProcedureRSetSE, ProcedureRSet and ProcedureRSets get one ID each, 688, 689 and 690.
		/// </summary>
		public const int SQLT_VSAI_ProcedureRSetSE_Enumerate = 688; //ProcedureRSetSE.Enumerate
		public const int SQLT_VSAI_ProcedureRSet_Enumerate = 689; //ProcedureRSet.Enumerate
		public const int SQLT_VSAI_ProcedureRSets_Enumerate = 690; //ProcedureRSets.Enumerate
		/// <summary>
		/// Procedures takes 691 and 692.
		/// </summary>
		public const int SQLT_VSAI_Procedures_Click_NewProcCLRWiz = 691; //Procedures.Click_NewProcCLRWiz
		public const int SQLT_VSAI_Procedures_Click_NewProcWiz = 692; //Procedures.Click_NewProcWiz
		/// <summary>
		/// The WSUDFView run is 693 to 695.
		/// </summary>
		public const int SQLT_VSAI_WSUDFView_addGridRow = 693; //WSUDFView.addGridRow
		public const int SQLT_VSAI_WSUDFView_ToObject = 694; //WSUDFView.ToObject
		public const int SQLT_VSAI_WSUDFView_DefineGridcolumns = 695; //WSUDFView.DefineGridcolumns
		/// <summary>
		/// DSWSDesigner has 696 alone, and DataWebSvceDesigner follows with six IDs, 697 to 702.
		/// </summary>
		public const int SQLT_VSAI_DSWSDesigner_DesignerInitializer = 696; //DSWSDesigner.DesignerInitializer
		public const int SQLT_VSAI_DataWebSvceDesigner_DWSDesigner_OnExecute = 697; //DataWebSvceDesigner.DWSDesigner_OnExecute
		public const int SQLT_VSAI_DataWebSvceDesigner_GetDesignerToolBarItems = 698; //DataWebSvceDesigner.GetDesignerToolBarItems
		public const int SQLT_VSAI_DataWebSvceDesigner_ExecuteScript = 699; //DataWebSvceDesigner.ExecuteScript
		public const int SQLT_VSAI_DataWebSvceDesigner_GenerateCreateStatement = 700; //DataWebSvceDesigner.GenerateCreateStatement
		public const int SQLT_VSAI_DataWebSvceDesigner_OnNonGuiErrorEvent = 701; //DataWebSvceDesigner.OnNonGuiErrorEvent
		public const int SQLT_VSAI_DataWebSvceDesigner_DesignerInitializer = 702; //DataWebSvceDesigner.DesignerInitializer
		/// <summary>
		/// WebSvceInfoView holds 703 through 708.
		/// </summary>
		public const int SQLT_VSAI_WebSvceInfoView_ValidateData = 703; //WebSvceInfoView.ValidateData
		public const int SQLT_VSAI_WebSvceInfoView_ToObject = 704; //WebSvceInfoView.ToObject
		public const int SQLT_VSAI_WebSvceInfoView_restrictUIForAlter = 705; //WebSvceInfoView.restrictUIForAlter
		public const int SQLT_VSAI_WebSvceInfoView_FromObject = 706; //WebSvceInfoView.FromObject
		public const int SQLT_VSAI_WebSvceInfoView_generateWSDLForShowScript = 707; //WebSvceInfoView.generateWSDLForShowScript
		public const int SQLT_VSAI_WebSvceInfoView_transformXML = 708; //WebSvceInfoView.transformXML
		/// <summary>
		/// AnnotatedXSRDesigner takes 709 and 710, and DataViewXMLView follows with 711 and 712.
		/// </summary>
		public const int SQLT_VSAI_AnnotatedXSRDesigner_ExecuteScript = 709; //AnnotatedXSRDesigner.ExecuteScript
		public const int SQLT_VSAI_AnnotatedXSRDesigner_GetDesignerToolBarItems = 710; //AnnotatedXSRDesigner.GetDesignerToolBarItems
		public const int SQLT_VSAI_DataViewXMLView_ScriptView_OnActivateHandler = 711; //DataViewXMLView.ScriptView_OnActivateHandler
		public const int SQLT_VSAI_DataViewXMLView_PostInitialize = 712; //DataViewXMLView.PostInitialize
		/// <summary>
		/// TableXMLIndexView owns fourteen IDs, 713 through 726.
		/// </summary>
		public const int SQLT_VSAI_TableXMLIndexView_xmlPatternGen1_XMLPatternChanged = 713; //TableXMLIndexView.xmlPatternGen1_XMLPatternChanged
		public const int SQLT_VSAI_TableXMLIndexView_activateXMLIndexView = 714; //TableXMLIndexView.activateXMLIndexView
		public const int SQLT_VSAI_TableXMLIndexView_FromObject = 715; //TableXMLIndexView.FromObject
		public const int SQLT_VSAI_TableXMLIndexView_CleanupAfterSave = 716; //TableXMLIndexView.CleanupAfterSave
		public const int SQLT_VSAI_TableXMLIndexView_setObjectXMLIndexes = 717; //TableXMLIndexView.setObjectXMLIndexes
		public const int SQLT_VSAI_TableXMLIndexView_getAvailableColumns = 718; //TableXMLIndexView.getAvailableColumns
		public const int SQLT_VSAI_TableXMLIndexView_updatePropertyFromColumnList = 719; //TableXMLIndexView.updatePropertyFromColumnList
		public const int SQLT_VSAI_TableXMLIndexView_getDataForGridRow = 720; //TableXMLIndexView.getDataForGridRow
		public const int SQLT_VSAI_TableXMLIndexView_RemoveGridRowMethod = 721; //TableXMLIndexView.RemoveGridRowMethod
		public const int SQLT_VSAI_TableXMLIndexView_updatePropertyControlData = 722; //TableXMLIndexView.updatePropertyControlData
		public const int SQLT_VSAI_TableXMLIndexView_updateGridData = 723; //TableXMLIndexView.updateGridData
		public const int SQLT_VSAI_TableXMLIndexView_updateProperty = 724; //TableXMLIndexView.updateProperty
		public const int SQLT_VSAI_TableXMLIndexView_updateGrid = 725; //TableXMLIndexView.updateGrid
		public const int SQLT_VSAI_TableXMLIndexView_init = 726; //TableXMLIndexView.init
		/// <summary>
		/// XSRDesigner has 727 and 728; AnnotatedXSRDesigner at 709–710 uses the same two member
		/// names in the same order, 18 lower.
		/// </summary>
		public const int SQLT_VSAI_XSRDesigner_ExecuteScript = 727; //XSRDesigner.ExecuteScript
		public const int SQLT_VSAI_XSRDesigner_GetDesignerToolBarItems = 728; //XSRDesigner.GetDesignerToolBarItems
		/// <summary>
		/// This second View ID, 729, is apart from that class's run at 428–432.
		/// </summary>
		public const int SQLT_VSAI_View_GetDbObjectDetails = 729; //View.GetDbObjectDetails
		/// <summary>
		/// IfxVSProvider has 730 and CacheUtil has 731.
		/// </summary>
		public const int SQLT_VSAI_IfxVSProvider_CreateConnection = 730; //IfxVSProvider.CreateConnection
		public const int SQLT_VSAI_CacheUtil_vsCreateDataConnectionTemplate = 731; //CacheUtil.vsCreateDataConnectionTemplate
		/// <summary>
		/// Model takes four IDs, 732 to 735.
		/// </summary>
		public const int SQLT_VSAI_Model_GetVSConnStrFromConnName = 732; //Model.GetVSConnStrFromConnName
		public const int SQLT_VSAI_Model_GetVSConnStr = 733; //Model.GetVSConnStr
		public const int SQLT_VSAI_Model_GetVSConnXmlStr = 734; //Model.GetVSConnXmlStr
		public const int SQLT_VSAI_Model_GetVSFilterInfoStr = 735; //Model.GetVSFilterInfoStr
		/// <summary>
		/// ExtensionFactory has 736 alone, and ExtensionManager follows with seven IDs, 737 through
		/// 743.
		/// </summary>
		public const int SQLT_VSAI_ExtensionFactory_InitializeMetaData = 736; //ExtensionFactory.InitializeMetaData
		public const int SQLT_VSAI_ExtensionManager_CreateExtension = 737; //ExtensionManager.CreateExtension
		public const int SQLT_VSAI_ExtensionManager_GetExtension = 738; //ExtensionManager.GetExtension
		public const int SQLT_VSAI_ExtensionManager_GetExtensionFromList = 739; //ExtensionManager.GetExtensionFromList
		public const int SQLT_VSAI_ExtensionManager_GetAssembly = 740; //ExtensionManager.GetAssembly
		public const int SQLT_VSAI_ExtensionManager_RegisterExtension = 741; //ExtensionManager.RegisterExtension
		public const int SQLT_VSAI_ExtensionManager_GetAssemblyDefnFromName = 742; //ExtensionManager.GetAssemblyDefnFromName
		public const int SQLT_VSAI_ExtensionManager_GetExtensions = 743; //ExtensionManager.GetExtensions
		/// <summary>
		/// ExtensionUtil has 744 and VSHelperFncs has 745.
		/// </summary>
		public const int SQLT_VSAI_ExtensionUtil_GetIBMVSToolsInstallLocation = 744; //ExtensionUtil.GetIBMVSToolsInstallLocation
		public const int SQLT_VSAI_VSHelperFncs_GetToolsInstallPath = 745; //VSHelperFncs.GetToolsInstallPath
		/// <summary>
		/// VSServiceProviderIfmx owns nine IDs, 746 to 754. Its last seven member names repeat for
		/// VSServiceProvider at 755 to 761, each 7 higher, e.g. FixConnNameInVSCache at 748 and
		/// 755.
		/// </summary>
		public const int SQLT_VSAI_VSServiceProviderIfmx_QueryStatus = 746; //VSServiceProviderIfmx.QueryStatus
		public const int SQLT_VSAI_VSServiceProviderIfmx_Exec = 747; //VSServiceProviderIfmx.Exec
		public const int SQLT_VSAI_VSServiceProviderIfmx_FixConnNameInVSCache = 748; //VSServiceProviderIfmx.FixConnNameInVSCache
		public const int SQLT_VSAI_VSServiceProviderIfmx_RemoveUnKnownConnectionsFromVSCache = 749; //VSServiceProviderIfmx.RemoveUnKnownConnectionsFromVSCache
		public const int SQLT_VSAI_VSServiceProviderIfmx_QueryClose = 750; //VSServiceProviderIfmx.QueryClose
		public const int SQLT_VSAI_VSServiceProviderIfmx_GetFilterInfoFromSEConn = 751; //VSServiceProviderIfmx.GetFilterInfoFromSEConn
		public const int SQLT_VSAI_VSServiceProviderIfmx_SetRegistryRoot = 752; //VSServiceProviderIfmx.SetRegistryRoot
		public const int SQLT_VSAI_VSServiceProviderIfmx_GetService = 753; //VSServiceProviderIfmx.GetService
		public const int SQLT_VSAI_VSServiceProviderIfmx_initializeTaskSystem = 754; //VSServiceProviderIfmx.initializeTaskSystem
		/// <summary>
		/// VSServiceProvider holds 755 to 761, with no counterparts for the first two
		/// VSServiceProviderIfmx members.
		/// </summary>
		public const int SQLT_VSAI_VSServiceProvider_FixConnNameInVSCache = 755; //VSServiceProvider.FixConnNameInVSCache
		public const int SQLT_VSAI_VSServiceProvider_RemoveUnKnownConnectionsFromVSCache = 756; //VSServiceProvider.RemoveUnKnownConnectionsFromVSCache
		public const int SQLT_VSAI_VSServiceProvider_QueryClose = 757; //VSServiceProvider.QueryClose
		public const int SQLT_VSAI_VSServiceProvider_GetFilterInfoFromSEConn = 758; //VSServiceProvider.GetFilterInfoFromSEConn
		public const int SQLT_VSAI_VSServiceProvider_SetRegistryRoot = 759; //VSServiceProvider.SetRegistryRoot
		public const int SQLT_VSAI_VSServiceProvider_GetService = 760; //VSServiceProvider.GetService
		public const int SQLT_VSAI_VSServiceProvider_initializeTaskSystem = 761; //VSServiceProvider.initializeTaskSystem
		/// <summary>
		/// Three classes take one ID each: DB2DataSourceInformation 762, DB2ConnectionProperties
		/// 763 and DB2DataViewSupport 764.
		/// </summary>
		public const int SQLT_VSAI_DB2DataSourceInformation_RetrieveValue = 762; //DB2DataSourceInformation.RetrieveValue
		public const int SQLT_VSAI_DB2ConnectionProperties_Parse = 763; //DB2ConnectionProperties.Parse
		public const int SQLT_VSAI_DB2DataViewSupport_GetDataViews = 764; //DB2DataViewSupport.GetDataViews
		/// <summary>
		/// VSCommand owns eleven IDs, 765 through 775.
		/// </summary>
		public const int SQLT_VSAI_VSCommand_DeriveResultSetsDataSource = 765; //VSCommand.DeriveResultSetsDataSource
		public const int SQLT_VSAI_VSCommand_DeriveVersions = 766; //VSCommand.DeriveVersions
		public const int SQLT_VSAI_VSCommand_DeriveResultSets = 767; //VSCommand.DeriveResultSets
		public const int SQLT_VSAI_VSCommand_GetDataReader = 768; //VSCommand.GetDataReader
		public const int SQLT_VSAI_VSCommand_ExecuteReader = 769; //VSCommand.ExecuteReader
		public const int SQLT_VSAI_VSCommand_GetDataSetBasic = 770; //VSCommand.GetDataSetBasic
		public const int SQLT_VSAI_VSCommand_GetDataSet = 771; //VSCommand.GetDataSet
		public const int SQLT_VSAI_VSCommand_GetSchemaDataSetDataSource = 772; //VSCommand.GetSchemaDataSetDataSource
		public const int SQLT_VSAI_VSCommand_GetSchemaDataSet = 773; //VSCommand.GetSchemaDataSet
		public const int SQLT_VSAI_VSCommand_GetDataTable = 774; //VSCommand.GetDataTable
		public const int SQLT_VSAI_VSCommand_ExecuteCommand = 775; //VSCommand.ExecuteCommand
		/// <summary>
		/// VSDataViewCommandHandler has the single ID 776.
		/// </summary>
		public const int SQLT_VSAI_VSDataViewCommandHandler_OnSiteChanged = 776; //VSDataViewCommandHandler.OnSiteChanged
		/// <summary>
		/// VSConnection takes five IDs, 777 to 781, and VSConnectionManager adds 782.
		/// </summary>
		public const int SQLT_VSAI_VSConnection_DeriveProcResultSets = 777; //VSConnection.DeriveProcResultSets
		public const int SQLT_VSAI_VSConnection_CreateCommand = 778; //VSConnection.CreateCommand
		public const int SQLT_VSAI_VSConnection_PreRefresh = 779; //VSConnection.PreRefresh
		public const int SQLT_VSAI_VSConnection_SignUpFeatureList = 780; //VSConnection.SignUpFeatureList
		public const int SQLT_VSAI_VSConnection_ClearDataTypes = 781; //VSConnection.ClearDataTypes
		public const int SQLT_VSAI_VSConnectionManager_GetConnection = 782; //VSConnectionManager.GetConnection
		/// <summary>
		/// Five classes get one ID each from 783 to 787, all with the same member name.
		/// </summary>
		public const int SQLT_VSAI_VSConstranint_GetXmlDbObjectDetails = 783; //VSConstranint.GetXmlDbObjectDetails
		public const int SQLT_VSAI_VSForeignKey_GetXmlDbObjectDetails = 784; //VSForeignKey.GetXmlDbObjectDetails
		public const int SQLT_VSAI_VSPrimareKey_GetXmlDbObjectDetails = 785; //VSPrimareKey.GetXmlDbObjectDetails
		public const int SQLT_VSAI_VSUniqueKey_GetXmlDbObjectDetails = 786; //VSUniqueKey.GetXmlDbObjectDetails
		public const int SQLT_VSAI_VSIndex_GetXmlDbObjectDetails = 787; //VSIndex.GetXmlDbObjectDetails
		/// <summary>
		/// VSFunc holds 788 to 791.
		/// </summary>
		public const int SQLT_VSAI_VSFunc_GetDbObjectDrop = 788; //VSFunc.GetDbObjectDrop
		public const int SQLT_VSAI_VSFunc_GetRunRoutineCmdIDSSPLFunc = 789; //VSFunc.GetRunRoutineCmdIDSSPLFunc
		public const int SQLT_VSAI_VSFunc_GetRunRoutineCmdTableUDF = 790; //VSFunc.GetRunRoutineCmdTableUDF
		public const int SQLT_VSAI_VSFunc_GetRunRoutineCmdScalarUDF = 791; //VSFunc.GetRunRoutineCmdScalarUDF
		/// <summary>
		/// VSProc owns nine IDs, 792 through 800.
		/// </summary>
		public const int SQLT_VSAI_VSProc_cleanUpDatasetForMsBug = 792; //VSProc.cleanUpDatasetForMsBug
		public const int SQLT_VSAI_VSProc_generateGrantRevokeStatement_ForPrivileges = 793; //VSProc.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_VSProc_GetSource = 794; //VSProc.GetSource
		public const int SQLT_VSAI_VSProc_GetDbObjectDrop = 795; //VSProc.GetDbObjectDrop
		public const int SQLT_VSAI_VSProc_GetXmlDbObjectDetailsDeep = 796; //VSProc.GetXmlDbObjectDetailsDeep
		public const int SQLT_VSAI_VSProc_ExecuteCreateObject = 797; //VSProc.ExecuteCreateObject
		public const int SQLT_VSAI_VSProc_ExecuteAlterObject = 798; //VSProc.ExecuteAlterObject
		public const int SQLT_VSAI_VSProc_ExecuteRoutine = 799; //VSProc.ExecuteRoutine
		public const int SQLT_VSAI_VSProc_GetDeriveResultSetRoutineCmd = 800; //VSProc.GetDeriveResultSetRoutineCmd
		/// <summary>
		/// VSView takes ten IDs, 801 to 810.
		/// </summary>
		public const int SQLT_VSAI_VSView_generateDropStatement_ForTriggers = 801; //VSView.generateDropStatement_ForTriggers
		public const int SQLT_VSAI_VSView_GetDropSource = 802; //VSView.GetDropSource
		public const int SQLT_VSAI_VSView_GetDropDDL = 803; //VSView.GetDropDDL
		public const int SQLT_VSAI_VSView_generateGrantRevokeStatement_ForPrivileges = 804; //VSView.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_VSView_generateCreateStatement_ForTriggers = 805; //VSView.generateCreateStatement_ForTriggers
		public const int SQLT_VSAI_VSView_GetDbObjectDrop = 806; //VSView.GetDbObjectDrop
		public const int SQLT_VSAI_VSView_GetSource = 807; //VSView.GetSource
		public const int SQLT_VSAI_VSView_GetComments = 808; //VSView.GetComments
		public const int SQLT_VSAI_VSView_GetXmlDbObjectDetails = 809; //VSView.GetXmlDbObjectDetails
		public const int SQLT_VSAI_VSView_GetXmlDbObjectDetailsDeep = 810; //VSView.GetXmlDbObjectDetailsDeep
		/// <summary>
		/// VSWebService has one ID, 811.
		/// </summary>
		public const int SQLT_VSAI_VSWebService_constructCreateSQL = 811; //VSWebService.constructCreateSQL
		/// <summary>
		/// VSTable owns eighteen IDs, 812 through 829.
		/// </summary>
		public const int SQLT_VSAI_VSTable_GetDataReaderTriggers = 812; //VSTable.GetDataReaderTriggers
		public const int SQLT_VSAI_VSTable_GetDataReaderIndexes = 813; //VSTable.GetDataReaderIndexes
		public const int SQLT_VSAI_VSTable_GetDataReaderUniqueKeys = 814; //VSTable.GetDataReaderUniqueKeys
		public const int SQLT_VSAI_VSTable_GetDataReaderForeignKeys = 815; //VSTable.GetDataReaderForeignKeys
		public const int SQLT_VSAI_VSTable_GetDataReaderConstraints = 816; //VSTable.GetDataReaderConstraints
		public const int SQLT_VSAI_VSTable_GetDataReaderPrimaryKeys = 817; //VSTable.GetDataReaderPrimaryKeys
		public const int SQLT_VSAI_VSTable_GetXmlDbObjectDetails = 818; //VSTable.GetXmlDbObjectDetails
		public const int SQLT_VSAI_VSTable_GetComments = 819; //VSTable.GetComments
		public const int SQLT_VSAI_VSTable_GetXmlDbObjectDetailsDeep = 820; //VSTable.GetXmlDbObjectDetailsDeep
		public const int SQLT_VSAI_VSTable_generateGrantRevokeStatement_ForPrivileges = 821; //VSTable.generateGrantRevokeStatement_ForPrivileges
		public const int SQLT_VSAI_VSTable_generateCreateStatement_ForIndexes = 822; //VSTable.generateCreateStatement_ForIndexes
		public const int SQLT_VSAI_VSTable_generateCreateStatement_ForTriggers = 823; //VSTable.generateCreateStatement_ForTriggers
		public const int SQLT_VSAI_VSTable_generateCreateStatement_ForCheckConstraints = 824; //VSTable.generateCreateStatement_ForCheckConstraints
		public const int SQLT_VSAI_VSTable_generateCreateStatement_ForForeignKeys = 825; //VSTable.generateCreateStatement_ForForeignKeys
		public const int SQLT_VSAI_VSTable_generateCreateStatement_ForUniqueKeys = 826; //VSTable.generateCreateStatement_ForUniqueKeys
		public const int SQLT_VSAI_VSTable_generateCreateStatement_ForPrimaryKey = 827; //VSTable.generateCreateStatement_ForPrimaryKey
		public const int SQLT_VSAI_VSTable_constructCreateSQL = 828; //VSTable.constructCreateSQL
		public const int SQLT_VSAI_VSTable_GetDbObjectDrop = 829; //VSTable.GetDbObjectDrop
		/// <summary>
		/// VSProvider has 830 and 831.
		/// </summary>
		public const int SQLT_VSAI_VSProvider_DeriveResultSets = 830; //VSProvider.DeriveResultSets
		public const int SQLT_VSAI_VSProvider_CreateConnection = 831; //VSProvider.CreateConnection
		/// <summary>
		/// VSProviderFactory takes 832 to 836 here and one more at 863, near the end.
		/// </summary>
		public const int SQLT_VSAI_VSProviderFactory_CreateConnectionFromConnGuid = 832; //VSProviderFactory.CreateConnectionFromConnGuid
		public const int SQLT_VSAI_VSProviderFactory_CreateConnectionFromConnStr = 833; //VSProviderFactory.CreateConnectionFromConnStr
		public const int SQLT_VSAI_VSProviderFactory_CreateConnection = 834; //VSProviderFactory.CreateConnection
		public const int SQLT_VSAI_VSProviderFactory_DeriveResultSets = 835; //VSProviderFactory.DeriveResultSets
		public const int SQLT_VSAI_VSProviderFactory_LoadMetaData = 836; //VSProviderFactory.LoadMetaData
		/// <summary>
		/// VSDbProviderObjectBase holds twelve IDs, 837 through 848.
		/// </summary>
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetDataReaderDbObject = 837; //VSDbProviderObjectBase.GetDataReaderDbObject
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetDataReaderDbObjectLookupCacheWB = 838; //VSDbProviderObjectBase.GetDataReaderDbObjectLookupCacheWB
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetDataReaderDbObjectLookupCache = 839; //VSDbProviderObjectBase.GetDataReaderDbObjectLookupCache
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetDataReaderDbObjectDetailsWB = 840; //VSDbProviderObjectBase.GetDataReaderDbObjectDetailsWB
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetDataReaderDbObjectDetails = 841; //VSDbProviderObjectBase.GetDataReaderDbObjectDetails
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetDataReaderDbTableFunctionColumns = 842; //VSDbProviderObjectBase.GetDataReaderDbTableFunctionColumns
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetStringFromVSCache = 843; //VSDbProviderObjectBase.GetStringFromVSCache
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetStringDetailsFromVSCache = 844; //VSDbProviderObjectBase.GetStringDetailsFromVSCache
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetDataReaderDetailsFromVSCacheWB = 845; //VSDbProviderObjectBase.GetDataReaderDetailsFromVSCacheWB
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetDataReaderDetailsFromVSCache = 846; //VSDbProviderObjectBase.GetDataReaderDetailsFromVSCache
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetXmlDbObject = 847; //VSDbProviderObjectBase.GetXmlDbObject
		public const int SQLT_VSAI_VSDbProviderObjectBase_GetXmlDbObjectDetails = 848; //VSDbProviderObjectBase.GetXmlDbObjectDetails
		/// <summary>
		/// VSProviderObjectBase has 849 and VSProviderObject has 850.
		/// </summary>
		public const int SQLT_VSAI_VSProviderObjectBase_GenerateShowScript = 849; //VSProviderObjectBase.GenerateShowScript
		public const int SQLT_VSAI_VSProviderObject_GetRoutineSource = 850; //VSProviderObject.GetRoutineSource
		/// <summary>
		/// VSProviderUtil takes 851 and 852.
		/// </summary>
		public const int SQLT_VSAI_VSProviderUtil_GetListOfWindowsUsersAndGroups = 851; //VSProviderUtil.GetListOfWindowsUsersAndGroups
		public const int SQLT_VSAI_VSProviderUtil_GetVSFilterInfoFromStr = 852; //VSProviderUtil.GetVSFilterInfoFromStr
		/// <summary>
		/// AddConnTaskListener has 853 and 854.
		/// </summary>
		public const int SQLT_VSAI_AddConnTaskListener_TaskResultSetAdded = 853; //AddConnTaskListener.TaskResultSetAdded
		public const int SQLT_VSAI_AddConnTaskListener_InitializeUI = 854; //AddConnTaskListener.InitializeUI
		/// <summary>
		/// TaskDbAccess has 855 and TaskServerDataAccess has 856.
		/// </summary>
		public const int SQLT_VSAI_TaskDbAccess_executeScript = 855; //TaskDbAccess.executeScript
		public const int SQLT_VSAI_TaskServerDataAccess_createTaskExecuteScript = 856; //TaskServerDataAccess.createTaskExecuteScript
		/// <summary>
		/// UIUtilities owns six IDs, 857 through 862.
		/// </summary>
		public const int SQLT_VSAI_UIUtilities_GetANewName_ShortVersion = 857; //UIUtilities.GetANewName_ShortVersion
		public const int SQLT_VSAI_UIUtilities_GetANewName = 858; //UIUtilities.GetANewName
		public const int SQLT_VSAI_UIUtilities_IsPropertyChanged = 859; //UIUtilities.IsPropertyChanged
		public const int SQLT_VSAI_UIUtilities_GetChildNodeToString = 860; //UIUtilities.GetChildNodeToString
		public const int SQLT_VSAI_UIUtilities_GetListOfTablespaces = 861; //UIUtilities.GetListOfTablespaces
		public const int SQLT_VSAI_UIUtilities_GetListOfSchemas = 862; //UIUtilities.GetListOfSchemas
		/// <summary>
		/// This sixth VSProviderFactory ID sits after the UIUtilities run, far from 832–836.
		/// </summary>
		public const int SQLT_VSAI_VSProviderFactory_InternalOperation26 = 863; //VSProviderFactory.InternalOperation26
		/// <summary>
		/// 864 is the highest ID and its string is the final array element. A new ID must take 865
		/// and its string must be appended at the end of TraceStr; putting either anywhere else
		/// shifts every later lookup.
		/// </summary>
		public const int SQLT_VSAI_IBMDataObjectIdentifierResolver_ExpandIdentifier = 864; //IBMDataObjectIdentifierResolver.ExpandIdentifier

		#region Automatic Conversion from aitraceid_original.h
		/// <summary>
		/// Element n is the text for ID n, and element 0 is the fallback no constant points at, so
		/// the array has one more element than there are constants: 865 for IDs 1–864. Reading it
		/// with any value outside 0 to 864 throws IndexOutOfRangeException. Being internal, it can
		/// be read only from inside this assembly, while the constants are public.
		/// </summary>
		internal static String[] TraceStr = { 
			"UnknownFunction",
			"vsaiTraceOn",
			"VSConnectionIfx1170.InitializeConnection",
			"VSConnectionIfx1170.InitializeFeatureList",
			"ProcedureIfx1170.GetCreateDDL",
			"ProcedureIfx1170.GetAlterDDL",
			"UnifiedDebugLaunch.LaunchDebugger",
			"UnifiedDebugLaunch.QueryStatusDebug",
			"SPIDWidget.InitializeTheChildren",
			"SPIDWidget.PostInitialize",
			"SPIDWidget.FromObject",
			"SPIDWidget.FromObject",
			"DataConnDB2.ServerTypeVersionStr",
			"DB2VSProvider.DbEnumerationSupport",
			"DB2VSProvider.DbDirectConnectSupport",
			"DB2VSProvider.DbDiscoverySupport",
			"DB2VSProvider.DbCreateDropDbSupport",
			"DB2VSProvider.CreateConnection",
			"DB2VSProvider.ConvertToDbType",
			"DB2VSProvider.ServerTypeVersionStr",
			"UnifiedDebugger.InitializeClient",
			"UnifiedDebugger.RecvClientReports",
			"UnifiedDebugger_SendClientCommands",
			"UnifiedDebugger_SendClientRequests",
			"UnifiedDebugger_TerminateClient",
			"TriggerPropertiesDB2.setSchemaList",
			"TriggerPropertiesDB2.SetDefaults",
			"TriggerPropertiesDB2.GetDataForGridRow",
			"TriggerPropertiesDB2.QueryListBox",
			"TriggerPropertiesDB2.EnableDisableProperties_Initialize",
			"TriggerPropertiesDB2.EnableDisableProperties",
			"TriggerPropertiesDB2.enableDisableProperties_BeforeTrigger",
			"TriggerPropertiesDB2.enableDisableProperties_After_EachRow_Trigger",
			"TriggerPropertiesDB2.enableDisableProperties_After_EachSt_Trigger",
			"TriggerPropertiesDB2.EnableDisableProperties_Create",
			"VSConnectionDB2.InitializeConnection",
			"VSConnectionDB2.SetParameterTypeFromDatabaseType",
			"VSConnectionDB2.GetCastAsStringForType",
			"VSConnectionDB2.InitializeFeatureList",
			"VSConstraintDB2.GetConstraintCode",
			"VSConstraintDB2.isCheckConstraintAltered",
			"VSForeignKeyDB2.GetFKCodeGen",
			"VSForeignKeyDB2.constructAlterFKeySql",
			"VSForeignKeyDB2.isFKeyAltered",
			"VSFuncDB2.GetCreateDDL",
			"VSFuncDB2.GetAlterDDL",
			"VSFuncDB2.constructAlterPrivilegesSql",
			"VSFuncDB2.generateGrantRevokeStatement_ForPrivileges",
			"VSFuncDB2.GetXmlDbObjectDetailsDeep",
			"VSFuncDB2.GetComments",
			"VSIndexDB2.GetDbObjectDrop",
			"VSIndexDB2.GetComments",
			"VSIndexDB2.GetAlterDDL",
			"VSIndexDB2.GenerateAlterStatement",
			"VSIndexDB2.GenerateDropStatement",
			"VSIndexDB2.GenerateCreateStatement",
			"VSIndexDB2.GetDropDDL",
			"VSIndexDB2.GetDropSource",
			"VSIndexDB2.GetCreateDDL",
			"VSPrimaryKeyDB2.GetPKCodeGen",
			"VSPrimaryKeyDB2.constructAlterPKeySql",
			"VSPrivilegeDB2.GetGrantRevokeStatement",
			"VSPrivilegeDB2.CreateGrantRevokeStatement",
			"VSPrivilegeDB2.checkForDuplicateObjects",
			"VSProcDB2.GetAlterDDL",
			"VSProcDB2.GetComments",
			"VSProcDB2.constructAlterPrivilegesSql",
			"VSProcDB2.GetXmlDbObjectDetailsDeep",
			"VSProcDB2.deriveRs",
			"VSTableDB2.GetXmlDbObjectDetailsDeep",
			"VSTriggerDB2.GetComments",
			"VSTriggerDB2.GetAlterDDL",
			"VSTriggerDB2.GetCreateDDL",
			"VSTriggerDB2.GetDropDDL",
			"VSTriggerDB2.GetDropSource",
			"VSTriggerDB2.GenerateDropStatement",
			"VSTriggerDB2.GenerateCreateStatement",
			"VSTriggerDB2.GenerateAlterStatement",
			"VSTriggerDB2.GetDbObjectDrop",
			"VSUniqueKeyDB2.GetUKCodeGen",
			"VSUniqueKeyDB2.isKeyAltered",
			"VSViewDB2.generateAlterStatement_ForTriggers",
			"VSViewDB2.constructAlterPrivilegesSql",
			"VSViewDB2.GetXmlDbObjectDetailsDeep",
			"VSWebServiceDB2.GetXmlDbObjectDetailsDeep",
			"AuthorizationView.DefineIdentifierGridcolumns",
			"AuthorizationView.DefinePrivilegesGridColumns",
			"AuthorizationView.definePrivilegesGridRows",
			"AuthorizationView.AddGridRowMethod",
			"AuthorizationView.grantAllbtn_click",
			"AuthorizationView.allowAllbtn_click",
			"AuthorizationView.revokeAllbtn_click",
			"AuthorizationView.PrivilegesGrid_GridEnterCell",
			"AuthorizationView.IdentifierGrid_GridEnterCell",
			"AuthorizationView.IdentifierGrid_GridComboClose",
			"AuthorizationView.IdentifierGrid_GridComboDropDown",
			"AuthorizationView.setObjectPrivileges",
			"AuthorizationView.clonePrivilegesList",
			"AuthorizationView.getRowIndexInDtForaValue",
			"AuthorizationView.IdentifierGrid_removeGridRow",
			"DataViewDesigner.PostInitialize",
			"DataViewDesigner.GetDesignerViews",
			"DataViewDesigner.GetDesignerToolBarItems",
			"DataViewMainView.DataViewMainView",
			"DataViewMainView.LaunchVisualizer",
			"DataViewMainView.SaveData",
			"DataViewMainView.saveForExport",
			"DataViewMainView.dataFilterWidget1_ApplyButtonClicked_1",
			"DataViewMainView.PostInitialize",
			"DB2ProcResultsetDefView.InitializeTheChildren",
			"DB2ProcResultsetDefView.PostInitialize",
			"DerivedForeignKeyWidget.UpdateCurrentForeignKeyObject",
			"DerivedForeignKeyWidget.UpdateFKColumnsList",
			"DerivedForeignKeyWidget.GetListOfColumnNames",
			"DerivedForeignKeyWidget.ComboEntriesAreDifferent",
			"FunctionDesigner.GenerateDropStatement",
			"FunctionDesigner.OnNonGuiErrorEvent",
			"FunctionDesigner.GenerateCreateStatement",
			"FunctionDesigner.GenerateGrantStatement",
			"FunctionDesigner.GenerateComments",
			"FunctionDesigner.GenerateCommentsForAlter",
			"FunctionDesigner.GenerateAlterStatement",
			"FunctionDesigner.EnableOrDisableExecute",
			"FunctionDesigner.FNDesigner_OnExecute",
			"FunctionDesigner.QueryStatusExecute",
			"FunctionMainView.FromObject",
			"FunctionMainView.restrictUIForAlter",
			"FunctionMainView.ToObject",
			"FunctionMainView.populateFnParams",
			"FunctionMainView.populateFnParamWidget",
			"ScriptViewMain.PostInitialize",
			"ScriptViewDesigner.PostInitialize",
			"ScriptViewDesigner.GetDesignerViews",
			"ScriptViewDesigner.TaskResultSetAdded",
			"SPDesigner.GenerateAlterStatement",
			"SPDesigner.ActivateMainView",
			"SPDesigner.OpenSQLBodySection",
			"SPDesigner.OpenParameterSection",
			"SPDesigner.SPDesigner_OnStepInto",
			"SPDesigner.OnNonGuiErrorEvent",
			"SPDesigner.GenerateCreateStatement",
			"SPDesigner.GenerateDropStatement",
			"SPMainView.InitializeTheChildren",
			"SPMainView.initializeThePropertyClass",
			"SPMainView.PostInitialize",
			"SPParamWidge.InitializeTheChildren",
			"SPParamWidge.ToObject",
			"SPParamWidge.OnImportMethod",
			"SQLViewDesigner.Execute_OnMenu1Click",
			"SQLViewDesignerTaskListener.TaskResultSetAdded",
			"TableCheckConstraintsView.OnActivateHandler",
			"TableCheckConstraintsView.RemoveGridRowMethod",
			"TableCheckConstraintsView.ToObject",
			"TableCheckConstraintsView.FromObject",
			"TableCheckConstraintsView.AfterRemoveGridRowMethod",
			"TableColumnsView.ToObject",
			"TableColumnsView.FromObject",
			"TableColumnsView.restrictUIForAlter",
			"TableColumnsView.OnImportMethod",
			"TableColumnsView.ValidateData",
			"TableColumnsView.PopulateTheTableSpaceComboBox",
			"TableDesigner.GenerateDropStatement",
			"TableDesigner.GenerateCreateStatement",
			"TableDesigner.GenerateAlterStatement",
			"TableDesigner.GenerateGrantStatement",
			"TableDesigner.GenerateComments",
			"TableDesigner.GenerateCommentsForAlter",
			"TableDesigner.cleanUpColumnsListAfterAlter",
			"TableDesigner.cleanUpKeysListAfterAlter",
			"TableIndexView.init",
			"TableIndexView.updateGrid",
			"TableIndexView.updateProperty",
			"TableIndexView.updateGridData",
			"TableIndexView.updatePropertyControlData",
			"TableIndexView.RemoveGridRowMethod",
			"TableIndexView.updatePropertyFromColumnList",
			"TableIndexView.getAvailableColumns",
			"TableIndexView.ToObject",
			"TableIndexView.CleanupAfterSave",
			"TableIndexView.FromObject",
			"TableKeysView.UpdatePKeyInfoFromColumnsView",
			"TableKeysView.FromObject",
			"TableKeysView.ToObject",
			"TableKeysView.GetListOfAvailableColumns",
			"TableKeysView.Set_IsPrimaryKey_Property",
			"TableKeysView.UpdatePropertyMethod",
			"TableKeysView.OnGridComboCloseMethod",
			"TableKeysView.PopulateForeignKeyWidget",
			"TableKeysView.PopulateAvailableKeyColumns",
			"TableKeysView.UpdateKeyColumnsData",
			"TableKeysView.CreateXMLToSetFKWidget",
			"TableKeysView.ValidateData",
			"TableKeysView.RemoveGridRowMethod",
			"TableKeysView.updatePropertyData_UniqueKey",
			"TableKeysView.updatePropertyData_ForeignKey",
			"TriggersView.InitializeTheChildren",
			"TriggersView.initKeyListWidget",
			"TriggersView.AfterExecuteScriptMethod",
			"TriggersView.updateGrid",
			"TriggersView.updateProperty",
			"TriggersView.FromObject",
			"TriggersView.initialize",
			"TriggersView.ToObject",
			"TriggersView.ValidateData",
			"WSUDFDesigner.GenerateDropStatement",
			"WSUDFDesigner.GenerateCreateStatement",
			"WSUDFDesigner.GenerateGrantStatement",
			"SPParamWidge.FromObject",
			"ColumnsGridWidget.UpdateGridMethod",
			"ColumnsGridWidget.UpdatePrimaryKeyInfo",
			"ColumnsGridWidget.SetUpForDtypes",
			"ColumnsGridWidget.ToXML",
			"ColumnsGridWidget.FromXML",
			"FunctionIfx.GetDbObject",
			"FunctionIfx.GetDbObjectDetails",
			"FunctionIfx.GetTableFunctionColumns",
			"IndexIfx.GetDbObjectDetails",
			"IndexIfx.GetDbObject",
			"ProcedureIfx.GetDbObjectDetails",
			"TableIfx.GetDbObjectDetails",
			"TableIfx.GetDataReaderForeignKeys",
			"ViewIfx.GetDbObjectDetails",
			"VSConnectionIfx.InitializeConnection",
			"VSConnectionIfx.InitializeFeatureList",
			"IfxVSCommonProvider.SignUpFeatureList",
			"IfxVSCommonProvider.CreateConnection",
			"IfxVSCommonProvider3002.SignUpFeatureList",
			"IfxVSCommonProvider3002.CreateConnection",
			"ColumnsCore.SetTriggersXML",
			"ColumnsCore.GetTriggersXML",
			"PrivilegeTableIfx.GetDbObjectDetails",
			"PrivilegeTableIfx.GetPrivileges",
			"PrivilegeTableIfx.GenerateGrantRevokeStatement",
			"PrivilegeViewIfx.GetDbObjectDetails",
			"PrivilegeViewIfx.GetPrivileges",
			"PrivilegeViewIfx.GenerateGrantRevokeStatement",
			"PrivilegeRoutineIfx.GetDbObjectDetails",
			"PrivilegeRoutineIfx.GetPrivileges",
			"PrivilegeRoutineIfx.GenerateGrantRevokeStatement",
			"PrivilegeUserIfx.GetDbObject",
			"PrivilegeGroupIfx.GetDbObject",
			"ColumnsGridWidget.OnGridBeforeEdit",
			"ColumnsGridWidget.OnGridEnterCell",
			"ColumnsGridWidget.OnGridComboClose",
			"ColumnsGridWidget.HasAtleastOneNonComputedColumn",
			"ColumnsGridWidget.EnableDisableFieldsForAlter",
			"ColumnsGridWidget.EnableDisableFields",
			"ColumnsGridWidget.CheckForCancelEdit",
			"ColumnsGridWidget.ProperlySetDtypeAttributes_DoNotSetDefaults",
			"ColumnsGridWidget.ProperlySetDtypeAttributes",
			"ColumnsGridWidget.UpdatePropertyMethod",
			"ColumnsGridWidget.btnUp_Click",
			"ColumnsGridWidget.checkForDuplicateAndGetColumnName",
			"ColumnsGridWidget.PopulateTheTableColumnListWithImportedCols",
			"ColumnsGridWidget.checkIfReorderIsAllowed",
			"ColumnsGridWidget.btnDown_Click",
			"ColumnsGridWidget.DefineGridColumnsForAlter",
			"ColumnsGridWidget.DefineGridColumns",
			"ColumnsGridWidget.RemoveGridRow",
			"ColumnsGridWidget.AddGridRow",
			"ColumnsGridWidget.GetDataForGridRow",
			"ColumnsSelectorWidget.UpdateColumnsList",
			"ColumnsSelectorWidget.GetRowDataForSelectedColumnsGrid",
			"ColumnsSelectorWidget.GetRowDataForAvailableColumnsGrid",
			"ColumnsSelectorWidget.GetSelectedColumns",
			"ColumnsSelectorWidget.SetSelectedColumns",
			"ColumnsSelectorWidget.SetAvailableColumns",
			"ColumnsSelectorWidget.btnDown_Click",
			"ColumnsSelectorWidget.btnBack_Click",
			"ColumnsSelectorWidget.btnForward_Click",
			"ColumnsSelectorWidget.btnUp_Click",
			"ColumnsSelectorWidget.DefineSelectedGridColumns",
			"ColumnsSelectorWidget.DefineAvailableGridColumns",
			"DB2ResultsetDefWidget.btnDiscover_Click",
			"DB2ResultsetDefWidget.SelectedItemValueChanged",
			"DB2ResultsetDefWidget.btnImport_Click",
			"DB2ResultsetDefWidget.PopulateTheTreeWithDiscoveredColumns",
			"DB2ResultsetDefWidget.DataMapTableObject",
			"DB2ResultsetDefWidget.tableAlreadyInTheList",
			"DB2ResultsetDefWidget.ItemMoveDownButton_Click",
			"DB2ResultsetDefWidget.ItemMoveUpButton_Click",
			"DB2ResultsetDefWidget.PopulateDataType",
			"DB2ResultsetDefWidget.AddButton_Click",
			"DB2ResultsetDefWidget.RemoveButton_Click",
			"DB2ResultsetDefWidget.DataTblTree_AfterSelect",
			"DB2ResultsetDefWidget.DB2ResultsetDefWidget",
			"frmPackageVar.updatePropertyControlData",
			"frmPackageVar.getDataForGridRow",
			"FunctionNameWidget.txtObjectSpecificName_TextChanged",
			"FunctionNameWidget.txtObjectSpecificName_Leave",
			"FunctionNameWidget.txtObjectNameTextBox_LostFocus",
			"FunctionNameWidget.txtObjectName_Leave",
			"FunctionNameWidget.txtObjectName_Enter",
			"FunctionNameWidget.FromXML",
			"FunctionNameWidget.ToXML",
			"FunctionNameWidget.InitConnectionXml",
			"FunctionNameWidget.EnableField",
			"FunctionNameWidget.Visibility",
			"GridControlWidget.SetItemArray",
			"KeysListWidget.DefineGridColumns",
			"MSWebServiceDlg.initIbmVsSqlEditor",
			"ObjectNameWidget.FromXML",
			"ObjectNameWidget.ToXML",
			"ObjectNameWidget.SetDefaultTablespace",
			"ObjectNameWidget.InitConnectionXml",
			"ObjectNameWidgett.EnableField",
			"ObjectNameWidget.Visibility",
			"OLEDBColumnGridWidget.GetDataForGridRow",
			"OLEDBColumnGridWidget.RemoveGridRow",
			"OLEDBColumnGridWidget.AddGridRow",
			"OLEDBColumnGridWidget.EnableDisableFields",
			"OLEDBColumnGridWidget.UpdatePropertyMethod",
			"OLEDBColumnGridWidget.UpdateGridMethod",
			"OLEDBColumnGridWidget.DefineGridColumns",
			"OLEDBColumnMappingWidget.InitializeTheChildren",
			"PrivilegesRolesWidget.btnRemove_Click",
			"PrivilegesRolesWidget.SetRolesGridColumnsDefinition",
			"PrivilegesWidget.RemoveGridRow",
			"PrivilegesWidget.SetPrivilegesGridColumnsDefinition",
			"PrivilegesWidget.SetIdentifierGridColumnsDefinition",
			"PrivilegesWidget.PrivilegesGrid_GridValidating",
			"PrivilegesWidget.IdentifierGrid_GridAfterRowColChange",
			"ProcParamDataView.ExecuteCommand",
			"ProcParamDataView.popParamsWithValue",
			"ReferencingClauseForm.txtNewRow_Enter",
			"ReferencingClauseForm.EnableField",
			"ReferencingClauseForm.Visibility",
			"ResultsetDefdlg.SaveToModel",
			"ResultsetDefdlg.PopulateResultDefFromDataset",
			"ResultsetDefdlg.OnImportMethod",
			"ResultsetDefdlg.resultDef_DiscoverButtonClicked",
			"ResultsetDefdlg.Discover",
			"ResultsetDefdlg.Initialize",
			"ReturnTypeGridWidget.RemoveGridRow",
			"ReturnTypeGridWidget.PopulateTheSPParamListWithImportedCols",
			"ReturnTypeGridWidget.EnableDisableFields_Func",
			"ReturnTypeGridWidget.EnableDisableFields_Proc",
			"ReturnTypeGridWidget.EnableDisableFields",
			"ReturnTypeGridWidget.UpdatePropertyMethod",
			"ReturnTypeGridWidget.AddGridRow",
			"ReturnTypeGridWidget.GetDataForGridRow",
			"ReturnTypeGridWidget.UpdateGridMethod",
			"ReturnTypeGridWidget.DefineGridColumns",
			"ReturnTypeWidget.OnImportMethod",
			"ReturnTypeWidget.InitializeTheChildren",
			"SPParamGridWidget.RemoveGridRow",
			"SPParamGridWidget.PopulateTheSPParamListWithImportedCols",
			"SPParamGridWidget.EnableDisableFields_Func",
			"SPParamGridWidget.EnableDisableFields_Proc",
			"SPParamGridWidget.EnableDisableFields",
			"SPParamGridWidget.UpdatePropertyMethod",
			"SPParamGridWidget.AddGridRow",
			"SPParamGridWidget.GetDataForGridRow",
			"SPParamGridWidget.UpdateGridMethod",
			"SPParamGridWidget.DefineGridColumns",
			"webServiceInvocationDlgWindow.addGridRow",
			"WSDLWidget.SetGridColumnsDefinition",
			"frmArrayTypes.DefineGridColumnsForArrayTypes",
			"ArrayValues.DefineGridColumnsForArrayTypes",
			"WebSvceAdvOptionsWidget.initParamGridForApache",
			"WebSvceAdvOptionsWidget.initParamGridForWASCE",
			"WebSvceAdvOptionsWidget.GetDataForGridRow",
			"WebSvceAdvOptionsWidget.RemoveGridRow",
			"WebSvceAdvOptionsWidget.AddGridRow",
			"WebSvceAdvOptionsWidget.DefineGridColumns",
			"WebSvceOperationsWidget.GetDataForGridRow",
			"WebSvceOperationsWidget.RemoveGridRow",
			"WebSvceOperationsWidget.AddGridRow",
			"WebSvceOperationsWidget.UpdateGridMethod",
			"WebSvceOperationsWidget.DefineGridColumns",
			"XSRObjectNameWidget.InitConnectionXml",
			"XSRObjectNameWidget.EnableField",
			"XSRObjectNameWidget.Visibility",
			"ColumnsCore.GetString",
			"ColumnsCore.ColumnsListClone",
			"ColumnsCore.TriggersListClone",
			"ColumnsCore.AreTriggeresDirty",
			"ColumnsCore.AreIndexDirty",
			"ColumnsCore.CleanUpTriggersListAfterAlter",
			"ForeignKey.Clone",
			"ForeignKey.GetColumnsString",
			"Function.SetOLEDBTblFunctionXML",
			"Function.GetXML",
			"Function.SetFunctionXML",
			"Function.SetIDSFunctionXML",
			"Function.SetPrivilegesSetXML",
			"Function.GetColumnsXml",
			"Function.GetXML_perf",
			"Function.IsDirty_perf",
			"Function.IsDirty",
			"Privilege.Clone",
			"Privilege.GetListofGroups",
			"Privilege.GetListOfusers",
			"Function.IsGroupSupported",
			"RoutineCore.Clone",
			"ServerCore.CleanPrivilegesListAfterSuccessfulSave",
			"StoredProcedure.Clone",
			"StoredProcedure.GetPrivilegesXML",
			"StoredProcedure.GetColumnsXml",
			"StoredProcedure.GetXML_perf",
			"StoredProcedure.GetXML",
			"StoredProcedure.IsDirty_perf",
			"StoredProcedure.IsDirty",
			"StoredProcedure.SetPrivilegesSetXML",
			"StoredProcedure.SetProcedureXML",
			"StoredProcedure.GetSource",
			"Table.IsDirty_perf",
			"Table.IsDirty",
			"Table.SetPrivilegesSetXML",
			"Table.GetPrivilegesXML",
			"Table.Clone",
			"Table.SetCheckConstraintXml",
			"Table.GetCheckConstraintXml",
			"Table.SetFKeysXml",
			"Table.GetFKeysXml",
			"Table.SetUKeysXml",
			"Table.GetUKeysXml",
			"Table.SetPKeysXml",
			"Table.GetPKeysXml",
			"Table.SetColumnsXml",
			"Table.SetIndexXml",
			"Table.GetIndexXml",
			"Table.SetTableXML",
			"Table.GetColumnsXml",
			"Table.GetXML_perf",
			"Table.GetXML",
			"Trigger.Clone",
			"Trigger.SetXML",
			"View.SetPrivilegesSetXML",
			"View.View",
			"View.setXMLForObject",
			"View.IsDirty_perf",
			"View.IsDirty",
			"WebService.GetOperationsXml",
			"WebService.GetXML",
			"WebService.IsDirty",
			"WebService.SetWebServiceXML",
			"XmlSchema.SetPrivilegesSetXML",
			"XmlSchema.setXMLForObject",
			"XmlSchemaComponent.SetPrivilegesSetXML",
			"XmlSchemaComponent.setXMLForObject",
			"ForeignKeyIfx.ConvertOnDeleteRuleToString",
			"ForeignKeyIfx.GetDbObjectDetails",
			"ForeignKeyIfx.isFKeyAltered",
			"ForeignKeyIfx.constructAlterFKeySql",
			"ForeignKeyIfx.GetFKCodeGen",
			"FunctionIfx.GetDbObjectDrop",
			"FunctionIfx.constructAlterPrivilegesSql",
			"FunctionIfx.GetAlterDDL",
			"FunctionIfx.generateGrantRevokeStatement_ForPrivileges",
			"FunctionIfx.GetCreateDDL",
			"RoutineIfx1170.RefreshRoutineDetails",
			"RoutineIfx1170.RefreshRoutines",
			"IndexIfx.GetCreateDDL",
			"IndexIfx.GetDropSource",
			"IndexIfx.GetDropDDL",
			"IndexIfx.GenerateCreateStatement",
			"IndexIfx.GenerateDropStatement",
			"IndexIfx.GenerateAlterStatement",
			"PrimaryKeyIfx.GetDbObjectDetails",
			"PrimaryKeyIfx.GetPKCodeGen",
			"ProcedureIfx.GetDbObjectDrop",
			"ProcedureIfx.deriveRs",
			"ProcedureIfx.getAlterDDL",
			"ProcedureIfx.constructAlterPrivilegesSql",
			"ProcedureIfx.GetAlterDDL",
			"ProcedureIfx.GetCreateDDL",
			"ProcedureIfx.generateGrantRevokeStatement_ForPrivileges",
			"ProcedureIfx.GetDbObject",
			"ProcedureIfx1170.GetDbObject",
			"TriggerIfx.getSQLDetails",
			"TriggerIfx.GetDbObjectDetails",
			"TriggerIfx.GetDbObjectDrop",
			"TriggerIfx.GenerateAlterStatement",
			"TriggerIfx.GenerateCreateStatement",
			"TriggerIfx.GenerateDropStatement",
			"TriggerIfx.GetDropSource",
			"TriggerIfx.GetDropDDL",
			"TriggerIfx.GetCreateDDL",
			"TriggerIfx.GetAlterDDL",
			"TriggerPropertiesIfx.EnableDisableProperties_Alter",
			"TriggerPropertiesIfx.EnableDisableProperties_Create",
			"TriggerPropertiesIfx.enableDisableProperties_After_EachSt_Trigger",
			"TriggerPropertiesIfx.enableDisableProperties_After_EachRow_Trigger",
			"TriggerPropertiesIfx.enableDisableProperties_BeforeTrigger",
			"TriggerPropertiesIfx.EnableDisableProperties",
			"TriggerPropertiesIfx.EnableDisableProperties_Initialize",
			"TriggerPropertiesIfx.QueryListBox",
			"TriggerPropertiesIfx.GetDataForGridRow",
			"TriggerPropertiesIfx.getADefaultTrigText",
			"TriggerPropertiesIfx.SetDefaults",
			"TriggerPropertiesIfx.setSchemaList",
			"UniqueKeyIfx.GetDbObjectDetails",
			"UniqueKeyIfx.isKeyAltered",
			"UniqueKeyIfx.GetUKCodeGen",
			"ViewIfx.constructAlterPrivilegesSql",
			"ViewIfx.generateAlterStatement_ForTriggers",
			"ViewIfx.GetAlterDDL",
			"VSConnectionIfx.GetCastAsStringForType",
			"VSConstraintIfx.GetDbObjectDetails",
			"VSConstraintIfx.isCheckConstraintAltered",
			"VSConstraintIfx.GetConstraintCode",
			"ConstraintI.GetConstraintCode",
			"ConstraintI.GetDbObjectDetails",
			"ForeignKeyI.GetFKCodeGen",
			"ForeignKeyI.ConvertOnUpdateRuleToString",
			"ForeignKeyI.ConvertOnDeleteRuleToString",
			"ForeignKeyI.GetDbObjectDetails",
			"FunctionI.GetRunRoutineCmdScalarUDF",
			"FunctionI.GetDbObjectDetails",
			"IndexI.GetDbObject",
			"IndexI.GetDbObjectDetails",
			"PrimaryKeyI.GetPKCodeGen",
			"PrimaryKeyI.GetDbObjectDetails",
			"ProcedureI.generateGrantRevokeStatement_ForPrivileges",
			"ProcedureI.GetCreateDDL",
			"ProcedureI.GetRoutineSource",
			"ProcedureI.GetDbObjectDrop",
			"ProcedureI.GetDbObjectDetails",
			"ProcedureIv54.GetCreateDDL",
			"ProcedureIv54.GetDbObjectDetails",
			"TableI.constructAlterPrivilegesSql",
			"TableI.constructAlterTriggersSql",
			"TableI.constructAlterIndexSql",
			"TableI.constructAlterChkConstsSql",
			"TableI.constructAlterFKeysSql",
			"TableI.constructAlterUKeysSql",
			"TableI.isKeyAltered",
			"TableI.constructAlterPKeysSql",
			"TableI.GetAlterIdentityString",
			"TableI.constructAlterColumnsSql",
			"TableI.GetAlterDDL",
			"TableI.GetDbObjectDetails",
			"TriggerI.getSQLDetails",
			"TriggerI.GetDbObjectDetails",
			"TriggerI.GenerateCreateStatement",
			"TriggerPropertiesI.EnableDisableProperties_Alter",
			"TriggerPropertiesI.getADefaultTrigText",
			"TriggerPropertiesI.TriggerPropertiesI",
			"UniqueKeyI.GetUKCodeGen",
			"UniqueKeyI.GetDbObjectDetails",
			"ViewI.generateAlterStatement_ForTriggers",
			"ViewI.GetDbObjectDetails",
			"VSPrivilegeRoutineI.GenerateGrantRevokeStatement",
			"VSPrivilegeRoutineI.GetPrivileges",
			"VSPrivilegeViewI.GenerateGrantRevokeStatement",
			"VSPrivilegeViewI.GetPrivileges",
			"VSPrivilegeTableI.GenerateGrantRevokeStatement",
			"VSPrivilegeTableI.GetPrivileges",
			"ConstraintLUW.GetDbObjectDetails",
			"ForeignKeyLUW.ConvertOnUpdateRuleToString",
			"ForeignKeyLUW.ConvertOnDeleteRuleToString",
			"ForeignKeyLUW.GetDbObjectDetails",
			"FunctionLUW.GetFunctionDetails",
			"FunctionLUW.GetTableFunctionColumns",
			"FunctionLUW.GetDbObjectDetails",
			"FunctionLUWv97.GetFunctionDetails",
			"FunctionLUWv97.GetTableFunctionColumns",
			"FunctionLUWv97.GetDbObjectDetails",
			"IndexLUW.GetDbObject",
			"IndexLUW.GetDbObjectDetails",
			"PrimaryKeyLUW.GetDbObjectDetails",
			"PrivilegeGroupLUW.GetDbObject",
			"PrivilegeUserLUW.GetDbObject",
			"PrivilegeRoutineLUW97.GetDbObjectDetails",
			"PrivilegeRoutineLUW.GenerateGrantRevokeStatement",
			"PrivilegeRoutineLUW.GetPrivileges",
			"PrivilegeRoutineLUW.GetDbObjectDetails",
			"PrivilegeViewLUW.GetPrivileges",
			"PrivilegeViewLUW.GetDbObjectDetails",
			"PrivilegeViewLUW.GenerateGrantRevokeStatement",
			"PrivilegeTableLUW.GenerateGrantRevokeStatement",
			"PrivilegeTableLUW.GetPrivileges",
			"PrivilegeTableLUW.GetDbObjectDetails",
			"ProcedureLUW.constructAlterPrivilegesSql",
			"ProcedureLUW.generateGrantRevokeStatement_ForPrivileges",
			"ProcedureLUW.GetCreateDDL",
			"ProcedureLUW.GetDbObjectDetails",
			"ProcedureLUWv9.constructAlterPrivilegesSql",
			"ProcedureLUWv9.generateGrantRevokeStatement_ForPrivileges",
			"ProcedureLUWv9.GetCreateDDLForAlter",
			"ProcedureLUWv9.GetCreateDDL",
			"ProcedureLUWv97.GetDbObjectDetails",
			"TableLUW.constructAlterFKeysSql",
			"TableLUW.constructAlterChkConstsSql",
			"TableLUW.constructAlterUKeysSql",
			"TableLUW.isKeyAltered",
			"TableLUW.constructAlterPKeysSql",
			"TableLUW.constructAlterTriggersSql",
			"TableLUW.constructAlterIndexSql",
			"TableLUW.constructAlterColumnsSql",
			"TableLUW.constructAlterPrivilegesSql",
			"TableLUW.GetAlterDDL",
			"TableLUW.GetDbObjectDetails",
			"TriggerLUW.getSQLDetails",
			"TriggerLUW.GetDbObjectDetails",
			"TriggerPropertiesLUW.EnableDisableProperties_Alter",
			"TriggerPropertiesLUW.getADefaultTrigText",
			"UniqueKeyLUW.GetDbObjectDetails",
			"ViewLUW.constructAlterPrivilegesSql",
			"ViewLUW.generateAlterStatement_ForTriggers",
			"ViewLUW.GetDbObjectDetails",
			"WebServiceLUW.GetDbObjectDetails",
			"WebServiceLUW.GetFunctionDetails",
			"WebServiceLUW.GetTableFunctionColumns",
			"ConstraintZ.tDbObjectDetails",
			"ForeignKeyZ.ConvertOnDeleteRuleToString",
			"ForeignKeyZ.GetDbObjectDetails",
			"FunctionZ.GetRunRoutineCmdScalarUDF",
			"FunctionZ.GetDbObjectDrop",
			"FunctionZ.GetDbObjectDetails",
			"IBMVSScriptDesigner.showScript",
			"SPDesigner.GenerateCode",
			"SPDesigner.QueryStatusExecute",
			"SPDesigner.Execute",
			"SPDesigner.QueryStatusDebug",
			"SPDesigner.LaunchDebugger",
			"IndexZ.customizeVSDataTableDetails",
			"IndexZ.GetDbObjectDetails",
			"IndexZv9.GetDbObjectDetails",
			"PrimaryKeyZ.GetDbObjectDetails",
			"PrimaryKeyZv6.GetDbObjectDetails",
			"ProcedureZ.GetVersionRoutineCmd",
			"ProcedureZ.GetComments",
			"ProcedureZ.GetDbObjectDrop",
			"ProcedureZ.constructAlterPrivilegesSql",
			"ProcedureZ.generateGrantRevokeStatement_ForPrivileges",
			"ProcedureZ.GetCreateDDL",
			"ProcedureZ.GetDbObjectDetails",
			"ProcedureZv9.GetDbObjectDetails",
			"ProcedureZv9.GetAlterDDL",
			"ProcedureZv9.generateGrantRevokeStatement_ForPrivileges",
			"ProcedureZv9.GetCreateDDL",
			"ProcedureZv9.GetDbObjectDrop",
			"TableZ.constructAlterTriggersSql",
			"TableZ.constructAlterIndexSql",
			"TableZ.constructAlterChkConstsSql",
			"TableZ.constructAlterFKeysSql",
			"TableZ.constructAlterUKeysSql",
			"TableZ.isKeyAltered",
			"TableZ.constructAlterPKeysSql",
			"TableZ.GetAlterIdentityString",
			"TableZ.constructAlterColumnsSql",
			"TableZ.constructAlterPrivilegesSql",
			"TableZ.GetAlterDDL",
			"TableZ.GetDbObjectDetails",
			"TableZv9.GetDbObjectDetails",
			"TriggerPropertiesZ.EnableDisableProperties_Alter",
			"TriggerPropertiesZ.getADefaultTrigText",
			"TriggerZ.getSQLDetails",
			"TriggerZ.GetDbObjectDetails",
			"TriggerZ.setCurrentSchemaSQL",
			"TriggerZv10.getSQLDetails",
			"TriggerZv10.GetDbObjectDetails",
			"TriggerZv10.setCurrentSchemaSQL",
			"UniqueKeyZ.GetDbObjectDetails",
			"UniqueKeyZ.getSQLDetails",
			"UniqueKeyZv6.GetDbObjectDetails",
			"UniqueKeyZv6.getSQLDetails",
			"ViewZ.constructAlterPrivilegesSql",
			"ViewZ.generateAlterStatement_ForTriggers",
			"ViewZ.GetAlterDDL",
			"ViewZ.GetDbObjectDetails",
			"VSConnectionZ.executeSQL390",
			"VSConnectionZ.getExecStatus",
			"VSConnectionZ.ExecuteCommand",
			"VSConnectionZ.ExecuteScript",
			"VSConnectionZv10.ExecuteCommand",
			"VSConnectionZv8.InitializeDebug",
			"VSConnectionZv8.executeSQL390",
			"VSConnectionZv8.getExecStatus",
			"VSConnectionZv8.ExecuteCommand",
			"VSConnectionZv8.ExecuteScript",
			"VSConnectionZv9.InitializeDebug",
			"VSConnectionZv9.executeSQL390",
			"VSConnectionZv9.getExecStatus",
			"VSConnectionZv9.ExecuteCommand",
			"VSConnectionZv9.ExecuteScript",
			"PrivilegeUserZ.GetDbObject",
			"VSPrivilegeRoutineZ.GenerateGrantRevokeStatement",
			"VSPrivilegeRoutineZ.GetPrivileges",
			"VSPrivilegeRoutineZ.GetDbObjectDetails",
			"VSPrivilegeViewZ.GetDbObjectDetails",
			"VSPrivilegeViewZ.GenerateGrantRevokeStatement",
			"VSPrivilegeViewZ.GetPrivileges",
			"VSPrivilegeTableZ.GetDbObjectDetails",
			"VSPrivilegeTableZ.GenerateGrantRevokeStatement",
			"VSPrivilegeTableZ.GetPrivileges",
			"ProcedureRSetSE.Enumerate",
			"ProcedureRSet.Enumerate",
			"ProcedureRSets.Enumerate",
			"Procedures.Click_NewProcCLRWiz",
			"Procedures.Click_NewProcWiz",
			"WSUDFView.addGridRow",
			"WSUDFView.ToObject",
			"WSUDFView.DefineGridcolumns",
			"DSWSDesigner.DesignerInitializer",
			"DataWebSvceDesigner.DWSDesigner_OnExecute",
			"DataWebSvceDesigner.GetDesignerToolBarItems",
			"DataWebSvceDesigner.ExecuteScript",
			"DataWebSvceDesigner.GenerateCreateStatement",
			"DataWebSvceDesigner.OnNonGuiErrorEvent",
			"DataWebSvceDesigner.DesignerInitializer",
			"WebSvceInfoView.ValidateData",
			"WebSvceInfoView.ToObject",
			"WebSvceInfoView.restrictUIForAlter",
			"WebSvceInfoView.FromObject",
			"WebSvceInfoView.generateWSDLForShowScript",
			"WebSvceInfoView.transformXML",
			"AnnotatedXSRDesigner.ExecuteScript",
			"AnnotatedXSRDesigner.GetDesignerToolBarItems",
			"DataViewXMLView.ScriptView_OnActivateHandler",
			"DataViewXMLView.PostInitialize",
			"TableXMLIndexView.xmlPatternGen1_XMLPatternChanged",
			"TableXMLIndexView.activateXMLIndexView",
			"TableXMLIndexView.FromObject",
			"TableXMLIndexView.CleanupAfterSave",
			"TableXMLIndexView.setObjectXMLIndexes",
			"TableXMLIndexView.getAvailableColumns",
			"TableXMLIndexView.updatePropertyFromColumnList",
			"TableXMLIndexView.getDataForGridRow",
			"TableXMLIndexView.RemoveGridRowMethod",
			"TableXMLIndexView.updatePropertyControlData",
			"TableXMLIndexView.updateGridData",
			"TableXMLIndexView.updateProperty",
			"TableXMLIndexView.updateGrid",
			"TableXMLIndexView.init",
			"XSRDesigner.ExecuteScript",
			"XSRDesigner.GetDesignerToolBarItems",
			"View.GetDbObjectDetails",
			"IfxVSProvider.CreateConnection",
			"CacheUtil.vsCreateDataConnectionTemplate",
			"Model.GetVSConnStrFromConnName",
			"Model.GetVSConnStr",
			"Model.GetVSConnXmlStr",
			"Model.GetVSFilterInfoStr",
			"ExtensionFactory.InitializeMetaData",
			"ExtensionManager.CreateExtension",
			"ExtensionManager.GetExtension",
			"ExtensionManager.GetExtensionFromList",
			"ExtensionManager.GetAssembly",
			"ExtensionManager.RegisterExtension",
			"ExtensionManager.GetAssemblyDefnFromName",
			"ExtensionManager.GetExtensions",
			"ExtensionUtil.GetIBMVSToolsInstallLocation",
			"VSHelperFncs.GetToolsInstallPath",
			"VSServiceProviderIfmx.QueryStatus",
			"VSServiceProviderIfmx.Exec",
			"VSServiceProviderIfmx.FixConnNameInVSCache",
			"VSServiceProviderIfmx.RemoveUnKnownConnectionsFromVSCache",
			"VSServiceProviderIfmx.QueryClose",
			"VSServiceProviderIfmx.GetFilterInfoFromSEConn",
			"VSServiceProviderIfmx.SetRegistryRoot",
			"VSServiceProviderIfmx.GetService",
			"VSServiceProviderIfmx.initializeTaskSystem",
			"VSServiceProvider.FixConnNameInVSCache",
			"VSServiceProvider.RemoveUnKnownConnectionsFromVSCache",
			"VSServiceProvider.QueryClose",
			"VSServiceProvider.GetFilterInfoFromSEConn",
			"VSServiceProvider.SetRegistryRoot",
			"VSServiceProvider.GetService",
			"VSServiceProvider.initializeTaskSystem",
			"DB2DataSourceInformation.RetrieveValue",
			"DB2ConnectionProperties.Parse",
			"DB2DataViewSupport.GetDataViews",
			"VSCommand.DeriveResultSetsDataSource",
			"VSCommand.DeriveVersions",
			"VSCommand.DeriveResultSets",
			"VSCommand.GetDataReader",
			"VSCommand.ExecuteReader",
			"VSCommand.GetDataSetBasic",
			"VSCommand.GetDataSet",
			"VSCommand.GetSchemaDataSetDataSource",
			"VSCommand.GetSchemaDataSet",
			"VSCommand.GetDataTable",
			"VSCommand.ExecuteCommand",
			"VSDataViewCommandHandler.OnSiteChanged",
			"VSConnection.DeriveProcResultSets",
			"VSConnection.CreateCommand",
			"VSConnection.PreRefresh",
			"VSConnection.SignUpFeatureList",
			"VSConnection.ClearDataTypes",
			"VSConnectionManager.GetConnection",
			"VSConstranint.GetXmlDbObjectDetails",
			"VSForeignKey.GetXmlDbObjectDetails",
			"VSPrimareKey.GetXmlDbObjectDetails",
			"VSUniqueKey.GetXmlDbObjectDetails",
			"VSIndex.GetXmlDbObjectDetails",
			"VSFunc.GetDbObjectDrop",
			"VSFunc.GetRunRoutineCmdIDSSPLFunc",
			"VSFunc.GetRunRoutineCmdTableUDF",
			"VSFunc.GetRunRoutineCmdScalarUDF",
			"VSProc.cleanUpDatasetForMsBug",
			"VSProc.generateGrantRevokeStatement_ForPrivileges",
			"VSProc.GetSource",
			"VSProc.GetDbObjectDrop",
			"VSProc.GetXmlDbObjectDetailsDeep",
			"VSProc.ExecuteCreateObject",
			"VSProc.ExecuteAlterObject",
			"VSProc.ExecuteRoutine",
			"VSProc.GetDeriveResultSetRoutineCmd",
			"VSView.generateDropStatement_ForTriggers",
			"VSView.GetDropSource",
			"VSView.GetDropDDL",
			"VSView.generateGrantRevokeStatement_ForPrivileges",
			"VSView.generateCreateStatement_ForTriggers",
			"VSView.GetDbObjectDrop",
			"VSView.GetSource",
			"VSView.GetComments",
			"VSView.GetXmlDbObjectDetails",
			"VSView.GetXmlDbObjectDetailsDeep",
			"VSWebService.constructCreateSQL",
			"VSTable.GetDataReaderTriggers",
			"VSTable.GetDataReaderIndexes",
			"VSTable.GetDataReaderUniqueKeys",
			"VSTable.GetDataReaderForeignKeys",
			"VSTable.GetDataReaderConstraints",
			"VSTable.GetDataReaderPrimaryKeys",
			"VSTable.GetXmlDbObjectDetails",
			"VSTable.GetComments",
			"VSTable.GetXmlDbObjectDetailsDeep",
			"VSTable.generateGrantRevokeStatement_ForPrivileges",
			"VSTable.generateCreateStatement_ForIndexes",
			"VSTable.generateCreateStatement_ForTriggers",
			"VSTable.generateCreateStatement_ForCheckConstraints",
			"VSTable.generateCreateStatement_ForForeignKeys",
			"VSTable.generateCreateStatement_ForUniqueKeys",
			"VSTable.generateCreateStatement_ForPrimaryKey",
			"VSTable.constructCreateSQL",
			"VSTable.GetDbObjectDrop",
			"VSProvider.DeriveResultSets",
			"VSProvider.CreateConnection",
			"VSProviderFactory.CreateConnectionFromConnGuid",
			"VSProviderFactory.CreateConnectionFromConnStr",
			"VSProviderFactory.CreateConnection",
			"VSProviderFactory.DeriveResultSets",
			"VSProviderFactory.LoadMetaData",
			"VSDbProviderObjectBase.GetDataReaderDbObject",
			"VSDbProviderObjectBase.GetDataReaderDbObjectLookupCacheWB",
			"VSDbProviderObjectBase.GetDataReaderDbObjectLookupCache",
			"VSDbProviderObjectBase.GetDataReaderDbObjectDetailsWB",
			"VSDbProviderObjectBase.GetDataReaderDbObjectDetails",
			"VSDbProviderObjectBase.GetDataReaderDbTableFunctionColumns",
			"VSDbProviderObjectBase.GetStringFromVSCache",
			"VSDbProviderObjectBase.GetStringDetailsFromVSCache",
			"VSDbProviderObjectBase.GetDataReaderDetailsFromVSCacheWB",
			"VSDbProviderObjectBase.GetDataReaderDetailsFromVSCache",
			"VSDbProviderObjectBase.GetXmlDbObject",
			"VSDbProviderObjectBase.GetXmlDbObjectDetails",
			"VSProviderObjectBase.GenerateShowScript",
			"VSProviderObject.GetRoutineSource",
			"VSProviderUtil.GetListOfWindowsUsersAndGroups",
			"VSProviderUtil.GetVSFilterInfoFromStr",
			"AddConnTaskListener.TaskResultSetAdded",
			"AddConnTaskListener.InitializeUI",
			"TaskDbAccess.executeScript",
			"TaskServerDataAccess.createTaskExecuteScript",
			"UIUtilities.GetANewName_ShortVersion",
			"UIUtilities.GetANewName",
			"UIUtilities.IsPropertyChanged",
			"UIUtilities.GetChildNodeToString",
			"UIUtilities.GetListOfTablespaces",
			"UIUtilities.GetListOfSchemas",
			"VSProviderFactory.InternalOperation26",
			"IBMDataObjectIdentifierResolver.ExpandIdentifier",
			};
		#endregion Automatic Conversion from aitraceid_original.h
	}
}
