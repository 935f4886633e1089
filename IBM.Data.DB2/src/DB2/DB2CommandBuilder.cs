/*
 * Adapts DbCommandBuilder for this provider by forwarding most of the work to an inner
 * CommandBuilder that the Builder property creates on first use: the adapter, the quote strings,
 * the conflict option, schema refresh and the generated insert, update and delete commands.
 * DeriveParameters fills a command's Parameters in one of two ways. For command text it prepares
 * the text and reads the native parameter descriptors. For a stored procedure it parses the
 * procedure name and reads the driver's procedure-column catalog rows. The DataAdapter setter and
 * SetRowUpdatingHandler keep one RowUpdating handler attached to the current adapter. Most members
 * wrap their work in DB2Trace entry and exit calls when tracing is on and the runtime is not
 * shutting down.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
namespace IBM.Data.DB2
{
	/// <summary>
	/// Command builder for the DB2 provider. It builds insert, update and delete commands for
	/// an DB2DataAdapter, derives parameters for text and stored procedure commands, and quotes and
	/// unquotes identifiers. The CommandBuilder it delegates to is created lazily and released on
	/// Dispose.
	/// </summary>
	public sealed class DB2CommandBuilder : DbCommandBuilder
	{
		#region Fields
		/// <summary>
		/// Null until Builder is first read. Dispose disposes it and sets it back to null, so a
		/// later read of Builder creates a fresh one.
		/// </summary>
		private CommandBuilder cmdBuilder;
		/// <summary>
		/// The delegate added to the current adapter's RowUpdating event. It is kept so the same
		/// instance can be removed when the adapter changes or the builder detaches.
		/// </summary>
		private DB2RowUpdatingEventHandler _rowUpdatingHandler;
		#endregion
		
		#region CTOR/DTOR
		/// <summary>
		/// Only traces: no adapter is set and the inner builder is not created yet.
		/// </summary>
		public DB2CommandBuilder()
        : base()
        {
          bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          if (trace)
          {
             DB2Trace.PDEntry(446891520u);
          }
          if (trace) {
            DB2Trace.PDExit(446891520u, 0, 0);
          }
          return;
        }
		
		public DB2CommandBuilder(DB2DataAdapter adapter)
        {
          bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          if (trace)
          {
             DB2Trace.PDEntry1(446891521u, 6u, 0, adapter);
          }

          // Goes through this class's DataAdapter setter into the base setter. The base setter
          // calls SetRowUpdatingHandler, which gives the adapter to the inner builder and attaches
          // the RowUpdating handler.
          DataAdapter = adapter;
          if (trace) {
            DB2Trace.PDExit(446891521u, 0, 0);
          }
          return;
        }
		#endregion
		
		#region Properties
		private CommandBuilder Builder
		{
        		
			get
			{
				// Created lazily with this builder as its owner, so any member that forwards to
				// Builder can run before an adapter is set.
				if (null == cmdBuilder)
				{
				cmdBuilder = new CommandBuilder(this);
				}
				return cmdBuilder;
			}
		}
		
		[
        DefaultValue(null),
        DB2Description("DB2CommandBuilder_DataAdapter"),
		]
		public new DB2DataAdapter DataAdapter
		{
			get
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry(446891522u);
				}
				// Reads the adapter held by the inner builder, which SetRowUpdatingHandler
				// assigns. The setter below writes base.DataAdapter instead.
				DB2DataAdapter value = (DB2DataAdapter)Builder.DataAdapter;

				if (trace)
				{
            		DB2Trace.PDExit1(446891522u, 0, 0, 6u, 0, value);
				}
				return value;
			}
			set
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry1(446891523u, 6u, 0, value);
				}
				// Compares with the adapter the base currently holds, so assigning the same
				// adapter again does nothing.
				DB2DataAdapter oldAdapter = (DB2DataAdapter)base.DataAdapter;
				if (oldAdapter != value)
				{
				if (oldAdapter != null)
				{
				// The handler is taken off the old adapter before the base setter runs, so row
				// updates on that adapter no longer reach this builder.
				oldAdapter.RowUpdating -= _rowUpdatingHandler;
				_rowUpdatingHandler = null;
				}
				base.DataAdapter = value;
				}
				if (trace)
				{
            		DB2Trace.PDExit(446891523u, 0, 0);
				}
          		return;
			}
		}
		
		[
		DB2Description("DB2CommandBuilder_QuotePrefix"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public override string QuotePrefix
		{
			get
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry(446891524u);
				}
				// QuoteIdentifier wraps identifiers with this prefix and falls back to a double
				// quote when it is empty.
				string value = Builder.QuotePrefix;

				if (trace)
				{
            		DB2Trace.PDExit1(446891524u, 0, 0, 6u, 0, value);
				}
				return value;
			}
			set
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry1(446891525u, 6u, 0, value);
				}
				// Stored on the inner builder. UnquoteIdentifier still expects double quotes
				// whatever prefix is set here.
				Builder.QuotePrefix = value;
				if (trace)
				{
            		DB2Trace.PDExit(446891525u, 0, 0);
				}
          		return;
			}
		}
		
		[
		DB2Description("DB2CommandBuilder_QuoteSuffix"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]

		public override string QuoteSuffix
		{
			get
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry(446891526u);
				}
				// QuoteIdentifier appends this suffix and falls back to a double quote when it is
				// empty.
				string value = Builder.QuoteSuffix;

				if (trace)
				{
            		DB2Trace.PDExit1(446891526u, 0, 0, 6u, 0, value);
				}
				return value;
			}
			set
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry1(446891527u, 6u, 0, value);
				}
				Builder.QuoteSuffix = value;
				if (trace)
				{
            		DB2Trace.PDExit(446891527u, 0, 0);
				}
          		return;
			}
		}
		
		
		#endregion
		#region Methods
		/// <summary>
		/// The inner builder is disposed only when disposing is true. GC.SuppressFinalize runs in
		/// both cases, after base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        	if (trace)
        	{
            	DB2Trace.PDEntry1(446891528u, 34u, 0, disposing);
        	}
        	if (disposing)
        	{
				if (null != cmdBuilder)
				{
				cmdBuilder.Dispose();
				cmdBuilder = null;
				}
			}
			base.Dispose(disposing);
			GC.SuppressFinalize(this);
			if (trace)
			{
            	DB2Trace.PDExit(446891528u, 0, 0);
			}
          	return;
		}
		
		public static void DeriveParameters(DB2Command command)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        	if (trace)
        	{
            	DB2Trace.PDEntry1(446890100u, 6u, 0, command);
        	}
        	// The checks run in this order: permission demand, null command, command type,
        	// non-empty text, non-null connection and open state. Any failure throws before the
        	// parameter collection is touched.
        	DB2Connection.DB2Permission.Demand();
			if (null == command)
			{
			throw ADP.ArgumentNull("command");
			}

			CommandType ct = command.CommandType;
			switch (ct)
			{
			case CommandType.Text:
			case CommandType.StoredProcedure:
			break;
			case CommandType.TableDirect:
			// TableDirect is rejected outright, and any value outside the three command types gets
			// InvalidCommandType.
			throw ADP.DeriveParametersNotSupported(command);
			default:
			throw ADP.InvalidCommandType(ct);
			}
			string commandText = command.CommandText;
			if (ADP.IsEmpty(commandText))
			{
			throw ADP.CommandTextRequired("DeriveParameters");
			}
			DB2Connection con = command.Connection;
			if (null == con)
			{
			throw ADP.ConnectionRequired("DeriveParameters");
			}
			ConnectionState cstate = con.State;
			if (ConnectionState.Open != cstate)
			{
			throw ADP.OpenConnectionRequired("DeriveParameters", cstate);
			}

			// Text commands are derived from the prepared statement's descriptors; StoredProcedure
			// commands are derived from the procedure-column catalog.
			DB2Parameter[] parameters = null;
			if (command.CommandType == CommandType.Text)
			{
			    parameters = DeriveParametersFromCommandText(con, command);
			}
			else
			{
			    parameters = DeriveParametersFromStoredProcedure(con, command);
			}

			DB2ParameterCollection collection = command.Parameters;
			// The collection is cleared only after derivation has returned, so an exception during
			// derivation leaves the old parameters in place. Derived parameters are added in array
			// order, with the return value first when there is one.
			collection.Clear();
			Int32 size = parameters.Length;
			if (0 < size)
			{
			for (int i = 0; i < parameters.Length; i++)
			{
			collection.Add(parameters[i]);
			}
			}

        	if (trace)
        	{
            	DB2Trace.PDExit(446890100u, 0, 0);
        	}
          	return;
			
		}

		#region Secured_DeriveParametersFromCommandText
		/// <summary>
		/// Prepares the command's adjusted text on the command's statement handle, then latches the
		/// statement to read the native data descriptor of its parameter markers. Each descriptor
		/// entry becomes a DB2Parameter. When _bRetValFound is set, an integer return-value
		/// parameter takes slot 0 and the marker parameters move up by one. The command is left
		/// marked Prepared.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		private static DB2Parameter[] DeriveParametersFromCommandText(DB2Connection con, DB2Command cmd)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        	if (trace)
        	{
            	DB2Trace.PDEntry(446824902u);
        	}

			DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
			IntPtr latchedHStmt = IntPtr.Zero;
			IntPtr stmtParams = IntPtr.Zero;
			IntPtr ptrDataDesc = IntPtr.Zero;
			IntPtr stmtHandle = cmd.GetStatementHandle();
			DB2Parameter retValParam = null;
			// Read before the two fields below, because the text scan behind AdjustedCommandText
			// is what sets _namedParamList.
			string text        = cmd.AdjustedCommandText;
			bool   bRetValFound = cmd._bRetValFound;
			List<string> nameList	   = cmd._namedParamList;

			// The option word combines 4 when extended describe is on with one of two bits chosen
			// by whether the server type is DB2_390. Any return code other than SUCCESS,
			// SUCCESS_WITH_INFO included, goes to HandleError.
			rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPrepareADONET(stmtHandle, text,  (cmd._bPreparedWithExtendedDescribe ? 4 : 0) | (cmd.Connection.eServerType == DB2ServerTypes.DB2_390 ? 536870912 : 268435456), cmd.CommandTimeout);
			if (DB232.RETCODE.SUCCESS != rc)
			{
				con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
			}

			// When named parameters are used, the return value takes nameList[0], so the marker
			// names start at index 1.
			if (bRetValFound)
			{
				retValParam = new DB2Parameter();
				if (nameList != null) retValParam.ParameterName = nameList[0];
				retValParam.Size = 4;
				retValParam.DB2Type = DB2Type.Integer;
				retValParam.IsNullable = false;
				retValParam.Direction = ParameterDirection.ReturnValue;
			}

			DB2Parameter[] parameters;
			DB2DataDescriptor dataDescriptor = null;

			try
			{
				IntPtr nameStruct = IntPtr.Zero;
				IntPtr func_path = IntPtr.Zero;


				// The descriptor is built while the statement is latched. The finally block
				// unlatches whenever a latched handle came back, even if building the descriptor
				// throws.
				UnsafeNativeMethods.DB232.SQLLatchStmtAndGetDDsADONET(stmtHandle, 4, out latchedHStmt, out nameStruct, out stmtParams, out ptrDataDesc, out func_path);
				// NOTE: stmtParams must not be freed, since the units of stmtParams are references to a sparate C structure 
				// being shared by ADO.NET and there would be a memory corruption since a free() call will be
				// attempted while accessing it the second time.
				if (ptrDataDesc != IntPtr.Zero)
				{
					dataDescriptor = new DB2DataDescriptor(ptrDataDesc, con);
				} 
			}
			finally
			{
				if (latchedHStmt != IntPtr.Zero)
				{
					UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET(latchedHStmt);
				}
			}
			
			if (dataDescriptor != null)
			{
				int j;
				if (bRetValFound)
				{
					// For example, a return value plus 3 markers gives an array of 4, with the
					// markers in slots 1 to 3.
					parameters = new DB2Parameter[dataDescriptor.numVals + 1];
					parameters[0] = retValParam;
					j = 1;
				}
				else
				{
					parameters = new DB2Parameter[dataDescriptor.numVals];
					j = 0;
				}

				for (int i = 0; i < dataDescriptor.numVals; i++)
				{

					DB2Parameter parameter = new DB2Parameter();
					// nameList must hold numVals + j names; the index i + j keeps each name
					// aligned with its slot.
					if (nameList != null) parameter.ParameterName = nameList[i+j];
					parameter.Size         = (int)dataDescriptor[i].DDlen;
					parameter.DB2Type         = DB2DataDescriptor.DDTypeToDB2Type(dataDescriptor[i].DDtype);
					// An odd descriptor type code marks a nullable parameter and an even one a
					// non-nullable one.
					parameter.IsNullable   = (dataDescriptor[i].DDtype & 0x1) == 0x1;
					parameter.Direction    = DB2DataDescriptor.GetParameterDirection(dataDescriptor[i]);

					// set new precision and scale for decimals
					if (parameter.DB2Type == DB2Type.Decimal || parameter.DB2Type == DB2Type.Numeric)
					{
						byte precision, scale;
						// Precision and scale are unpacked from the packed DDlen value, so Size is
						// then fixed at 16 instead of the packed length.
						DB2DataDescriptor.GetPrecisionAndScale(dataDescriptor[i].DDlen, out precision, out scale);
						parameter.Precision = precision;
						parameter.Scale = scale;
						parameter.Size = 16;
					}

					parameters[i+j] = parameter;
				}
			}
			else
			{
				// With no descriptor, the result is just the return value or an empty array;
				// DeriveParameters then adds nothing or only that one parameter.
				if (bRetValFound)
				{
					parameters = new DB2Parameter[1];
					parameters[0] = retValParam;
				}
				else
				{
					parameters = new DB2Parameter[0];
				}
			}
			// for derivedParameters to be negotiated again!
			cmd.Prepared = true;
			if (trace)
			{
				DB2Trace.PDExit(446824902u, 0, 0);
			}
        	return parameters;
		}
		#endregion

		#region DeriveParametersFromStoredProcedure
		/// <summary>
		/// Splits CommandText into owner, module or server, and procedure name, folds their case,
		/// and runs the procedure-column catalog query. It reads the rows through a DB2DataReader
		/// into a list that starts with an integer RETURN parameter. The final array is arranged by
		/// server type, or by the current function path when one was read. If any catalog type
		/// cannot be mapped, the whole result is replaced by deriving from the prepared text
		/// instead.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		private static DB2Parameter[] DeriveParametersFromStoredProcedure(DB2Connection connection, DB2Command command)
		{
			bool badReturnTypes = false; 
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			ulong traceFlags = 0;
        	if (trace)
        	{
            	DB2Trace.PDEntry(446824565u);
        	}
			List<DB2Parameter> parameterList = new List<DB2Parameter>();
			DB2Parameter param;
			DB2DataReader dr;
			int fldCount;
			int repeatPM = 0;
			// The smallest and largest ordinal positions seen among the accepted rows, RETURN
			// excluded. Placement subtracts firstInstance, so the lowest ordinal lands in slot 1.
			int firstInstance = int.MaxValue;
			int lastInstance = int.MinValue;
			string functionPath = null;
			string[] pathList = null;
			string currentProc = null;
			// Counts accepted rows from 1, so for each row it equals that row's index in
			// parameterList, where RETURN sits at index 0.
			int iCounter = 0;
			int iMatchCounter = 0;
			string procName     = null;
			string procOwner    = null;
			string procServer   = null;
			bool   formComplete = false;
			bool   found        = false;

			DB232.RETCODE rc;
			int iStartPos;
			DB2Parameter[] parameters;

			IntPtr funcName = IntPtr.Zero;
			IntPtr nameStruct = IntPtr.Zero;
			IntPtr stmtParams = IntPtr.Zero;

			IntPtr stmtHandle = command.GetStatementHandle();
			string cmdText = command.CommandText;

			// the following parameters are considered NULL and will not filter results
			int from = 0;
			string wServer = null;
			int[] quote;
			int idotloc = -1;

			#region locate quotes (capture whole procedure name)
			// Holds up to six double-quote positions in order, with -1 marking the ones not found.
			quote = new int[]{-1, -1, -1, -1, -1, -1};
			idotloc = -1;
			// The scan stops at the first missing quote, so any later entries stay at -1.
			for(int i = 0; i < 6; i++)
			{
				quote[i] = cmdText.IndexOf("\"", idotloc+1);
				if (quote[i] == -1)
					break;
				idotloc = quote[i];
			}
			#endregion 

			#region strip database name from procedure name
			int pos = -1;
			idotloc = 0;
			int iStrPos = 0;
			// Finds the first dot outside quotes: iStrPos counts the quotes before the dot, and it
			// carries over between dots because dots are scanned left to right. For example, with
			// "A.B".PROC, the dot at 2 has one quote before it and is skipped. The dot at 5 has
			// two quotes before it, so pos becomes 5.
			for (;(pos = cmdText.IndexOf(".", idotloc)) != -1;idotloc = (pos + 1))
			{
				while (iStrPos < quote.Length && pos > quote[iStrPos] && quote[iStrPos] != -1)
				{
					iStrPos++;
				}

				// An even quote count means the dot is not inside a quoted part.
				if (iStrPos % 2 == 0)
					break;
			}
			#endregion


			#region locate database name, else locate owner, else NULL
			// The same quote-aware scan looks for a second dot after the first one. Two dots make
			// three parts; one dot makes owner and name.
			if (pos != -1)
			{
				int dotPos = -1;
				idotloc = pos + 1;
				for (;(dotPos = cmdText.IndexOf(".", idotloc)) != -1;idotloc = (dotPos + 1))
				{
					while (iStrPos < quote.Length && dotPos > quote[iStrPos] && quote[iStrPos] != -1)
						iStrPos ++;

					if (iStrPos % 2 == 0)
						break;
				}

				if (dotPos != -1 )
				{
					// On servers with the MODULE feature, S.M.PROC gives owner S, procServer M and
					// name PROC.
					if ( connection.ServerSupports(DB2ServerFeatures.MODULE))
					{
						procOwner = cmdText.Substring(0, pos);
						procServer = cmdText.Substring((pos + 1), (dotPos - (pos+1)));
						cmdText = cmdText.Substring((dotPos + 1));
					}
					else 
					{
						// On other servers, the first of three parts is passed as the catalog
						// argument wServer and the second as the owner.
						wServer = cmdText.Substring(0, pos);
						procOwner = cmdText.Substring((pos + 1), (dotPos - (pos+1)));
						cmdText = cmdText.Substring((dotPos + 1));
					}
				}
				else
				{
					// With a single dot, the left part is the owner and the right part the
					// procedure name.
					procOwner = cmdText.Substring(0, pos);
					cmdText = cmdText.Substring((pos + 1));
				}
			}
            #endregion
			else
			#region if no database name, locate owner by connection name
			{
				// With no dot, the owner is left null. Other servers rely on the current function
				// path; IDS uses the connection's user id.
				if (trace)
				{
					traceFlags |= 16;
				}

				// Only non-IDS servers ask for the current function path.
				if (connection.eServerType != DB2ServerTypes.DB2_IDS)
				{
					// current function path will return owner quoted when it is case sensitive
					// in the same way as owner quote will behave (i.e. will use quote in typing rule).
					try
					{
						// A failure here is reported through HandleError, and any exception goes
						// to HandleUnknownErrors, so the function path may stay null.
						rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetCurrentFunctionPathADONET(stmtHandle, out funcName);
						if (DB232.RETCODE.SUCCESS != rc)
						{
							connection.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
						}
						if (funcName != IntPtr.Zero)
						{
							functionPath = Marshal.PtrToStringAnsi(funcName);
							// All double quotes are removed and the path is split on commas. Each
							// entry is later compared with a catalog row's column 1 by an
							// exact-case String.Compare.
							functionPath = functionPath.Replace("\"", "");
							pathList = functionPath.Split(new Char[] {','});
						}

						if (functionPath != null)
						{
							// formComplete switches the result to function-path selection: only
							// the rows of the nearest matching path entry are returned.
							formComplete = true;
							if (trace)
							{
								DB2Trace.PDData1(446824565u, 50u, 6u, 0, functionPath);
							}
						}
					}
					catch (Exception e)
					{
						DB2ConnPool.HandleUnknownErrors("DB2DeriveParametersFromStoredProcedure", e, true);
					}
				}
				else
				{
					// On an ANSI IDS server the user id is quoted, so the folding below keeps its
					// case.
					if (connection.isANSI_IDS())
					{
						procOwner = "\"" + connection.UserId + "\"";
					}
					else
					{
						procOwner = connection.UserId;
					}
				}
			}
			#endregion

			#region fold to owner and database to valid names
			// The owner is folded to the stored form. Double- or single-quoted names lose their
			// quotes and keep their case, non-ANSI IDS names are lowercased, and the rest are
			// uppercased. For example, myschema becomes MYSCHEMA and "MySchema" becomes MySchema.
			if (procOwner != null)
			{
				if (procOwner.StartsWith("\""))
				{
					procOwner = procOwner.Replace("\"", "");
				}
				else if (procOwner.StartsWith("'"))
				{
					procOwner = procOwner.Replace("'", "");
				}
				else if ((connection.eServerType == DB2ServerTypes.DB2_IDS && !connection.isANSI_IDS()))
				{	// if the server is IDS and it is a non ANSI server
					// then the data is stored in lower case
					procOwner = procOwner.ToLower();
				}
				else
				{
					procOwner = procOwner.ToUpper();
				}
			}
			// A quoted module or server part loses its quotes; an unquoted one is uppercased.
			if (procServer != null)
			{
				if (procServer.StartsWith("\""))
				{
					procServer = procServer.Replace("\"", "");
				}
				else
				{
					procServer = procServer.ToUpper();
				}
			}
			#endregion

			// The procedure name follows the same folding: quoted names lose every double quote,
			// IDS names are lowercased and others are uppercased.
			if (cmdText.StartsWith("\""))
			{
				cmdText = cmdText.Replace("\"", "");
			}
			else if (connection.eServerType == DB2ServerTypes.DB2_IDS)
			{	// if the server is IDS
				// then the data is stored in lower case
				cmdText = cmdText.ToLower();
			}
			else
			{
				cmdText = cmdText.ToUpper();
			}
			// Passing -3 as the name length is the ODBC null-terminated-string marker, and the
			// null column pattern with length 0 asks for all columns. Only the MODULE call passes
			// procServer.
			if (connection.ServerSupports(DB2ServerFeatures.MODULE))
				rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExtendedProcedureColumnsW(stmtHandle,
															   wServer,
															   (short)((wServer == null) ? 0 : wServer.Length),
															   procOwner,
															   (short)((procOwner == null) ? 0 : procOwner.Length),
															   cmdText,
															   (short)-3,
															   null,
															   (short)0,
															   procServer,
															   (short)((procServer == null) ? 0 : procServer.Length));
			else
				rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLProcedureColumnsW(stmtHandle,
													   wServer,
													   (short)((wServer == null) ? 0 : wServer.Length),
													   procOwner,
													   (short)((procOwner == null) ? 0 : procOwner.Length),
													   cmdText,
													   -3,
													   null,
													   0
													   );
			// Prepared is cleared before the error check, so it is false even when HandleError
			// throws.
			command.Prepared = false;
			if (DB232.RETCODE.SUCCESS != rc)
			{
				connection.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
			}


			// RETURN always takes index 0 of parameterList with ordinal 0; the later arrangements
			// rely on this.
			param = new DB2Parameter();
			param.ParameterName = "RETURN";
			param.Direction = ParameterDirection.ReturnValue;
			param.DB2Type = DB2Type.Integer;
			param.Size = 4;
			param.OrdinalPosition = 0;
			parameterList.Add(param);

			// The descriptor of the catalog result set lets the reader below decode its rows.
			rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetDataDescriptorADONET(stmtHandle, out nameStruct, out stmtParams);
			if (DB232.RETCODE.SUCCESS != rc)
			{
				connection.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
			}
			
			// The reader is built over the catalog result, and FirstResult positions it on the
			// first result that has columns before the rows are read.
			dr = new DB2DataReader(stmtHandle, IntPtr.Zero, command, CommandBehavior.Default, command._cmdWrapper, nameStruct, stmtParams);
			dr.FirstResult();
			fldCount = dr.FieldCount;

			while (dr.Read())
			{
				// A row is taken when a module part was given, when the server lacks MODULE, or
				// when column 20 is null. On MODULE servers without a module part, only rows with
				// a null column 20 are kept.
				if (procServer != null || !connection.ServerSupports(DB2ServerFeatures.MODULE) || dr.IsDBNull(20))
				{
					param = new DB2Parameter();

					iMatchCounter++;

					// 3 - PARAMETER_NAME, ProcDeriveOutputPName
					param.ParameterName = dr.GetString(3);
					// 4 - PARAMETER_TYPE, ProcDeriveOutputPTypeP
					switch ((DB232.SQL_PARAM)dr.GetInt16(4))
					{
						case DB232.SQL_PARAM.INPUT:
							param.Direction = ParameterDirection.Input;
							break;
						case DB232.SQL_PARAM.OUTPUT:
							param.Direction = ParameterDirection.Output;
							break;
						case DB232.SQL_PARAM.INPUT_OUTPUT:
							param.Direction = ParameterDirection.InputOutput;
							break;
						case DB232.SQL_PARAM.RETURN_VALUE:
							param.Direction = ParameterDirection.ReturnValue;
							break;
						default:
							// An unknown parameter kind is only traced, and the parameter keeps
							// its default direction.
							ADP.TraceException(new Exception("Unexpected Parametertype while DeriveParamters: " + dr.GetInt16(4)));
							break;
					}
					// 5 - SQL_DATA_TYPE, ProcDeriveOutputPDatatype
					Int16 iSqlType = (Int16)Convert.ChangeType(dr.GetValue(5), typeof(Int16));
					// A SQL type code that TypeMap cannot map gives DB2Type.Invalid. That sets
					// badReturnTypes, which discards this whole result at the end.
					param.DB2Type = TypeMap.FromSqlType((DB232.SQL_TYPE)iSqlType, null)._db2Type;
					if (param.DB2Type == DB2Type.Invalid)
					{
						badReturnTypes = true;
					}
					// Size comes from column 7. For decimals, column 7 also gives the precision
					// and column 9 the scale.
					param.Size = dr.GetInt32(7);
					// 11 - NULLABLE, ProcDeriveOutputPNullable
					param.IsNullable = (dr.GetInt16(11) == 1) ? true : false;
					// 17 - ORDINAL_POSITION
					param.OrdinalPosition = (int)Convert.ChangeType(dr.GetValue(17), typeof(int));
					// Tracked for every accepted row, including rows that the function-path
					// selection later leaves out.
					if (param.OrdinalPosition < firstInstance) firstInstance = param.OrdinalPosition;
					if (param.OrdinalPosition > lastInstance) lastInstance = param.OrdinalPosition;
					switch (param.DB2Type)
					{		
						case DB2Type.Decimal:
							param.Scale = (byte)Convert.ChangeType(dr.GetValue(9), typeof(byte));
							param.Precision = (byte)dr.GetInt32(7);
							break;
					}
					// The procedure is chosen by the function path. The first row whose column 1
					// matches a path entry starts a run; more rows with the same value lengthen
					// it. A different matching value that appears earlier in the path string
					// restarts the run at its own row.
					if (formComplete)
					{
						procName = dr.GetString(1);
						if (trace)
						{
							DB2Trace.PDData2(446824565u, 50u, 6u, 0, procName, 13u, 0, iMatchCounter);
						}
						found = false;
						for (iCounter = 0; iCounter < pathList.Length; iCounter++)
						{
							if (String.Compare(procName, pathList[iCounter]) == 0)
							{
								found = true;
								break;
							}
						}

						if (found)
						{
							if (currentProc == null)
							{
								currentProc = procName;
								repeatPM = 1;
								// from records this row's index in parameterList, where the
								// selected slice will start.
								from = iMatchCounter;

							}
							else
							{
								if (procName == currentProc)
								{
									repeatPM++;
								}
								else
								{
									// For example, with path S1,S2: two S2 rows give from=1 and
									// repeatPM=2. Then an S1 row at counter 3 is closer (index 0 <
									// 3), so from=3 and repeatPM=1. A second S1 row makes
									// repeatPM=2, and the result is RETURN plus parameterList[3]
									// and [4].
									if (functionPath.IndexOf(procName) < functionPath.IndexOf(currentProc))		// this one is closer
									{

										repeatPM = 1;
										from = iMatchCounter;
										currentProc = procName;
									}
								}
							}
						}
					}
					// Each accepted row is added whichever procedure it belongs to; the
					// function-path branch later copies out only the chosen slice.
					parameterList.Add(param);
				}
			}
			rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLCloseCursor(stmtHandle);

			// When only RETURN was found, these bounds make the IDS array length 0 - 1 + 2 = 1,
			// which holds just RETURN.
			if (parameterList.Count == 1)
			{
				firstInstance = 1;
				lastInstance = 0;
			}

			// Without a function path, all accepted rows are returned, arranged by server type.
			if (formComplete == false)
			{
				if (connection.eServerType != DB2ServerTypes.DB2_IDS)
				{
						parameters = new DB2Parameter[parameterList.Count];
						// On DB2_390, each parameter goes to slot ordinal - firstInstance + 1. For
						// example, ordinals 1, 2 and 3 fill slots 1 to 3, and RETURN (ordinal 0)
						// lands in slot 0.
						if (connection.eServerType == DB2ServerTypes.DB2_390)
						{
							for (iCounter = 0; iCounter < parameterList.Count; iCounter++)
							{
								parameters[(parameterList[iCounter]).OrdinalPosition - firstInstance + 1] =
									parameterList[iCounter];
							}
						}
						else
						{
							for (iCounter = 0; iCounter < parameterList.Count; iCounter++)
							{
								parameters[iCounter] = parameterList[iCounter];
							}
						}
				}
				else
				{
					// On IDS the array is sized from the ordinal range plus one slot for RETURN,
					// and the rows are placed by ordinal.
					parameters = new DB2Parameter[lastInstance - firstInstance + 1 + 1];
					parameters[0] = parameterList[0];
					for (iCounter = 1; iCounter < parameterList.Count; iCounter++)
					{
						parameters[(parameterList[iCounter]).OrdinalPosition - firstInstance + 1] = parameterList[iCounter];
					}
					// Renumbers each listed parameter's OrdinalPosition to its list index. These
					// are the same objects placed in the array above.
					for (iCounter = 0; iCounter < parameterList.Count; iCounter++)
					{
						if (parameterList[iCounter] == null)
						{
							parameterList.RemoveAt(iCounter);
						}
						else
						{
							parameterList[iCounter].OrdinalPosition = iCounter;
						}
					}
				}
			}
			else
			{
				if (trace)
				{
					DB2Trace.PDData2(446824565u, 150u, 13u, 0, repeatPM, 13u, 0, parameterList.Count);
				}

				// A run longer than the list is only traced; the copy below fills any slot past
				// the list's end with null.
				if ((repeatPM + 1) > parameterList.Count)
				{
					ADP.TraceException(new Exception("(numParamsToReturn + 1) > rParams.Count"));
				}

				// The result is RETURN plus repeatPM parameters. When no path entry matched,
				// repeatPM is 0 and only RETURN is returned.
				parameters = new DB2Parameter[repeatPM + 1];
				parameters[0] = parameterList[0];

				if (repeatPM > 0)
				{
					// Copies the slice starting at from, so the chosen procedure's rows keep the
					// catalog order.
					for (iCounter = 1, iStartPos = from; iCounter <= repeatPM; iCounter++, iStartPos++)
					{
						if ((iCounter) >= parameterList.Count)
						{
							parameters[iCounter] = null;
						}
						else
						{
							parameters[iCounter] = parameterList[iStartPos];
						}
					}
					// On DB2_390 the slice is then reordered by ordinal with the same slot formula
					// as above.
					if (connection.eServerType == DB2ServerTypes.DB2_390)
					{
						DB2Parameter[] temp = new DB2Parameter[parameters.Length];
						for (iCounter = 0; iCounter < parameters.Length; iCounter++)
						{
							temp[iCounter] = null;
						}
						for (iCounter = 0; iCounter < parameters.Length; iCounter++)
						{
							if (parameters[iCounter] != null)
							{
								temp[parameters[iCounter].OrdinalPosition - firstInstance + 1] = parameters[iCounter];
							}
						}
						parameters = temp;
					}
				}
			}

			// Because one or more types could not be mapped, a temporary command is built on the
			// same connection with the catalog parameters, and the derivation is redone from the
			// prepared statement text.
			if (badReturnTypes)
			{
				DB2Command icmd = connection.CreateCommand();
				for (iCounter = 0; iCounter < parameters.Length; iCounter++)
				{
					icmd.Parameters.Add(parameters[iCounter]);
				}
				icmd.CommandType = CommandType.StoredProcedure;
				icmd.CommandText = command.CommandText;
				// The text is replaced by the form AdjustedCommandText produces for a stored
				// procedure before the type is switched to Text, so the prepare below sees that
				// statement.
				icmd.CommandText = icmd.AdjustedCommandText;
				icmd.CommandType = CommandType.Text;
				parameters = DeriveParametersFromCommandText(connection, icmd);
			}


        	if (trace)
        	{
            	DB2Trace.PDExit(446824565u, 0, traceFlags);
        	}
			return parameters;
		}
		#endregion

		/// <summary>
		/// The parameterless overload asks the inner builder for a command whose parameters are not
		/// named after columns.
		/// </summary>
		public DB2Command GetInsertCommand()
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (trace)
			{
				DB2Trace.PDEntry(446891529u);
			}
			DB2Command value = (DB2Command)Builder.GetInsertCommand(false);
			
			if (trace)
			{
            	DB2Trace.PDExit1(446891529u, 0, 0, 6u, 0, value);
			}
			return value;
		}
		
		public DB2Command GetInsertCommand(bool useColumnNamesForParameters)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (trace)
			{
            	DB2Trace.PDEntry1(446891530u, 34u, 0, useColumnNamesForParameters);
			}
        	DB2Command rValue = (DB2Command)Builder.GetInsertCommand(useColumnNamesForParameters);
			if (trace)
			{
            	DB2Trace.PDExit1(446891530u, 0, 0, 6u, 0, rValue);
			}
        	return rValue;
		}

		/// <summary>
		/// Used internally with a column selection; it skips tracing.
		/// </summary>
		internal DB2Command GetInsertCommand(int[] columns)
		{
			return (DB2Command)Builder.GetInsertCommand(columns);
		}
		
		public DB2Command GetUpdateCommand()
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (trace)
			{
            	DB2Trace.PDEntry(446891531u);
			}
			DB2Command value = (DB2Command)Builder.GetUpdateCommand(false);
			if (trace)
			{
				DB2Trace.PDExit1(446891531u, 0, 0, 6u, 0, value);
			}
			return value;
		}
		
		public DB2Command GetUpdateCommand(bool useColumnNamesForParameters)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        	if (trace)
        	{
            	DB2Trace.PDEntry1(446891532u, 34u, 0, useColumnNamesForParameters);
        	}

			DB2Command value = (DB2Command)Builder.GetUpdateCommand(useColumnNamesForParameters);
        	if (trace)
        	{
            	DB2Trace.PDExit1(446891532u, 0, 0, 6u, 0, value);
        	}
          	return value;
		}
		
		public DB2Command GetDeleteCommand()
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (trace)
			{
            	DB2Trace.PDEntry(446891533u);
			}
			DB2Command value = (DB2Command)Builder.GetDeleteCommand(false);
			
			
			if (trace)
			{
            	DB2Trace.PDExit1(446891533u, 0, 0, 6u, 0, value);
			}
			return value;
		}
		
		public DB2Command GetDeleteCommand(bool useColumnNamesForParameters)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        	if (trace)
        	{
            	DB2Trace.PDEntry1(446891534u, 34u, 0, useColumnNamesForParameters);
        	}
        	DB2Command value = (DB2Command)Builder.GetDeleteCommand(useColumnNamesForParameters);

        	if (trace)
        	{
            	DB2Trace.PDExit1(446891534u, 0, 0, 6u, 0, value);
        	}
          	return value;
		}
		
		public override void RefreshSchema()
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (trace)
			{
				DB2Trace.PDEntry(446891535u);
			}
			// Passes straight to the inner builder, so generated commands are rebuilt from fresh
			// schema on next use.
			Builder.RefreshSchema();
			if (trace)
			{
            	DB2Trace.PDExit(446891535u, 0, 0);
			}
          	return;
		}		  
		
		public override CatalogLocation CatalogLocation
		{
			get
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry(446891536u);
				}
				
				if (trace)
				{
            		DB2Trace.PDExit1(446891536u, 0, 0, 6u, 0, CatalogLocation.Start);
				}
				// The catalog part always comes first; setting this property always throws.
				return CatalogLocation.Start;
			}
			set
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry1(446891537u, 6u, 0, value);
				}
				if (trace)
				{
            		DB2Trace.PDExit(446891537u, -1, 0);
				}
				// The exit trace records -1 before the NotSupportedException is thrown.
				throw new NotSupportedException();
			}
		}
		
		public override string CatalogSeparator
		{
			get
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry(446891538u);
				}
				string retVal;
				
				// The separator is ':' only when the adapter, its SelectCommand and that command's
				// connection are all set and the server is IDS; in every other case it is '.'.
				if(((DB2DataAdapter)base.DataAdapter) != null && ((DB2DataAdapter)base.DataAdapter).SelectCommand != null && ((DB2DataAdapter)base.DataAdapter).SelectCommand.Connection != null  &&
				  ((DB2DataAdapter)base.DataAdapter).SelectCommand.Connection.eServerType == DB2ServerTypes.DB2_IDS)
				{
					retVal = ":";
				}
				else
				{
					retVal = ".";
				}
				
				if (trace)
				{
            		DB2Trace.PDExit1(446891538u, 0, 0, 6u, 0, retVal);
				}
          		return retVal;
			}
			set
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry1(446891539u, 6u, 0, value);
				}
				if (trace)
				{
					DB2Trace.PDExit(446891539u, -1, 0);
				}
				throw new NotSupportedException();
			}
		}
		
		public override string SchemaSeparator
		{
			get
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry(446891540u);
				}
				if (trace)
				{
            		DB2Trace.PDExit1(446891540u, 0, 0, 6u, 0, ".");
				}
				// The schema separator is fixed at '.', and the setter below always throws.
				return ".";
			}
			set
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry1(446891541u, 6u, 0, value);
				}
				if (trace)
				{
				DB2Trace.PDExit(446891541u, -1, 0);
				}
				throw new NotSupportedException();
			}
		}
		
		/// <summary>
		/// Copies type, precision and scale from a schema-table row into a generated parameter. The
		/// statement type and the where-clause flag do not change what is copied.
		/// </summary>
		protected override void ApplyParameterInfo(DbParameter p, DataRow row, StatementType st, bool whereClause)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (trace)
			{
				DB2Trace.PDEntry(446825109u);
			}
			DB2Parameter db2Parameter = (DB2Parameter)p;

			// An integer ProviderType is used as the DB2Type directly. Otherwise the type is
			// mapped from DataType, and if mapping fails with ArgumentException the type is reset.
			object providerType = row["ProviderType", DataRowVersion.Default];
			// An integer ProviderType is cast straight to DB2Type. Otherwise the row's DataType is
			// mapped, and an ArgumentException from that mapping resets the parameter's type.
			if (providerType is int)
			{
				db2Parameter.DB2Type = (DB2Type)providerType;
			}
			else
			{
				try
				{
					object dataType = row["DataType", DataRowVersion.Default];
					
					db2Parameter.DB2Type = TypeMap.FromSystemType((Type)dataType)._db2Type;
				}
				catch (ArgumentException e)
				{
					if (trace)
					{
						DB2Trace.PDData1(446825109u, 100u, 6u, 0, e.ToString());
					}
					db2Parameter.ResetDbType();
				}
			}

			object val = row["NumericPrecision", DataRowVersion.Default];
			if (!Convert.IsDBNull(val))
			{
				// The value must be a boxed Int16, or the unbox throws InvalidCastException. 255
				// (0xff) becomes 0, so 10 stays 10 and 255 gives precision 0.
				byte value = (byte)(Int16)val;
				db2Parameter.m_iPrecision = (value == 0xff ? (byte)0 : value);
			}

			val = row["NumericScale", DataRowVersion.Default];
			if (!Convert.IsDBNull(val))
			{
				byte value = (byte)(Int16)val;
				db2Parameter.m_iScale = (value == 0xff ? (byte)0 : value);
			}
			if (trace)
			{
				DB2Trace.PDExit(446825109u, 0, 0);
			}
          	return;
		}
		
		
		protected override string GetParameterName(int paramOrdinal)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        	if (trace)
        	{
            	DB2Trace.PDEntry1(446825113u, 13u, 0, paramOrdinal);
        	}
        	if (trace)
        	{
            	DB2Trace.PDExit(446825113u, 0, 0);
        	}
          	// Names generated parameters by ordinal, for example 3 gives @p3.
          	return "@p" + paramOrdinal.ToString();
		}
		
		protected override string GetParameterName(String parameterName)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        	if (trace)
        	{
            	DB2Trace.PDEntry1(446825112u, 6u, 0, parameterName);
        	}
			if (trace)
			{
            	DB2Trace.PDExit(446825112u, 0, 0);
			}
			// A given parameter name is used unchanged.
			return parameterName;
		}
		
		protected override string GetParameterPlaceholder(int paramOrdinal)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        	if (trace)
        	{
            	DB2Trace.PDEntry1(446825114u, 13u, 0, paramOrdinal);
        	}
        	if (trace)
        	{
            	DB2Trace.PDExit(446825114u, 0, 0);
        	}
          	// Placeholders are positional, so generated commands bind parameters in order rather
          	// than by name.
          	return "?";
		}

		/// <summary>
		/// Covers three cases. If the adapter is the one the base already holds, the base is
		/// detaching, so the handler is removed. Another non-null adapter is given to the inner
		/// builder and gets a fresh handler. A null adapter does nothing.
		/// </summary>
		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (trace)
			{
				DB2Trace.PDEntry(446825115u);
			}
			DB2DataAdapter db2DataAdapter = (DB2DataAdapter)adapter;
			// Compared by reference with base.DataAdapter, which the base updates only after
			// calling this method.
			if (db2DataAdapter != null && db2DataAdapter == base.DataAdapter)
			{
				// The base passes its current adapter when it detaches from it, so the handler is
				// removed rather than added.
				if (_rowUpdatingHandler != null)
				{
					db2DataAdapter.RowUpdating -= _rowUpdatingHandler;
					_rowUpdatingHandler = null;
				}
			}
			else if (db2DataAdapter != null)
			{
				// Any earlier handler instance is removed from this adapter first, so the adapter
				// never holds two of this builder's handlers.
				Builder.DataAdapter = db2DataAdapter;
				if (_rowUpdatingHandler != null)
				{
					db2DataAdapter.RowUpdating -= _rowUpdatingHandler;
				}
				_rowUpdatingHandler = new DB2RowUpdatingEventHandler(DB2RowUpdatingHandler);
				db2DataAdapter.RowUpdating += _rowUpdatingHandler;
			}

			if (trace)
			{
				DB2Trace.PDExit(446825115u, 0, 0);
			}
		}
		
		private void DB2RowUpdatingHandler(Object sender, DB2RowUpdatingEventArgs ruevent)
		{
			// Passes the event to the base class's RowUpdatingHandler, which supplies the
			// builder's generated command for the row being updated.
			RowUpdatingHandler(ruevent);
		}

		public override string QuoteIdentifier(string unquotedIdentifier)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (trace)
			{
				DB2Trace.PDEntry1(446890646u, 6u, 0, unquotedIdentifier);
			}
			string retString = String.Empty;
			ADP.CheckArgumentNull(unquotedIdentifier, "QuoteIdentifier");
			StringBuilder sb = new StringBuilder();
			// With quote behavior 0, the identifier is wrapped in the prefix and suffix, or in
			// double quotes when they are empty. Any other setting returns the identifier
			// unchanged.
			if (DB2ConnPool._iQuoteBehavior == 0)
			{
				if (Builder.QuotePrefix.Length == 0)
				{
					sb.Append("\"");
				}
				else
				{
					sb.Append(Builder.QuotePrefix);
				}

				// Embedded double quotes are doubled whatever the prefix, for example a"b becomes
				// "a""b".
				sb.Append(unquotedIdentifier.Replace("\"", "\"\""));

				if (Builder.QuoteSuffix.Length == 0)
				{
					sb.Append("\"");
				}
				else
				{
					sb.Append(Builder.QuoteSuffix);
				}
			}
			else
			{
				// The identifier is returned as given, without wrapping or escaping.
				sb.Append(unquotedIdentifier);
			}
			retString = sb.ToString();
			if (trace)
			{
				DB2Trace.PDExit1(446890646u, 0, 0, 6u, 0, retString);
			}
			return retString;
		}

		public override string UnquoteIdentifier(string quotedIdentifier)
		{
			bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (trace)
			{
				DB2Trace.PDEntry1(446890647u, 6u, 0, quotedIdentifier);
			}
			string retString = String.Empty;
			ADP.CheckArgumentNull(quotedIdentifier, "UnquoeIdentifier");
			// Requires at least two characters with a double quote at each end, regardless of
			// QuotePrefix and QuoteSuffix; otherwise it throws.
			if (quotedIdentifier.Length < 2 || 
				quotedIdentifier[0] != '\"' || 
				quotedIdentifier[quotedIdentifier.Length - 1] != '\"')
				throw ADP.IdentifierIsNotQuoted();
			// Strips the outer quotes and halves doubled ones, so "a""b" gives a"b and "" gives an
			// empty string.
			retString = quotedIdentifier.Substring(1, quotedIdentifier.Length - 2).Replace("\"\"", "\"");
			if (trace)
			{
				DB2Trace.PDExit1(446890647u, 0, 0, 6u, 0, retString);
			}
			return retString;
		}
		
		public override ConflictOption ConflictOption 
		{
			get 
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry(446891500u);
				}
				ConflictOption value = Builder.ConflictOption;

				if (trace)
				{
            		DB2Trace.PDExit1(446891500u, 0, 0, 6u, 0, value);
				}
          		return value;
			} 

			set 
			{
				bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				if (trace)
				{
					DB2Trace.PDEntry1(446891501u, 6u, 0, value);
				}
				// OverwriteChanges is refused with a NotImplementedException; the other options
				// are passed to the inner builder.
				if (value == ConflictOption.OverwriteChanges)
				{
				throw ADP.TraceException(new NotImplementedException());
				}
				Builder.ConflictOption = value;
				if (trace)
				{
            		DB2Trace.PDExit(446891501u, 0, 0);
				}
          		return;
			}
		} 
		#endregion
	}
}
