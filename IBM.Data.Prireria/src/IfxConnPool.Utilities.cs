using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.EnterpriseServices;
using System.IO;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security;

namespace IBM.Data.Prireria
{
	/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool:class"]/*' />
	/// <internalonly/>
 
	public sealed partial class IfxConnPool
	{
		//--------------------------------------------------------------------
		// ConnPool.TrimQuotes
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.TrimQuotes"]/*' />
		/// <internalonly/>
		internal static String TrimQuotes(String szValue)
		{
			String szResult = szValue;

			// Don't even bother with null
			if (szValue == null)
				return (szValue);

			// remove quotes(single/double)
			if ((szValue.StartsWith("\"") && szValue.EndsWith("\"")) ||
				(szValue.StartsWith("'") && szValue.EndsWith("'")))
			{
				szResult = szValue.Substring(1, szValue.Length - 2);
			}

			return (szResult);
		}

		//--------------------------------------------------------------------
		// ConnPool.Encrypt
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.Encrypt"]/*' />
		/// <internalonly/>
		internal static String EncryptString(String value)
		{
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
				IfxTrace.PDEntry(446825815u);

			// null stays null
			String encString = (value == null) ? null : String.Empty;

			// first remove quotes(single/double)
			String strToEncrypt = value;
			int strLen = (strToEncrypt == null) ? 0 : strToEncrypt.Length;
			if (strLen > 0)
			{
				if ( (strToEncrypt.Substring(0, 1) == "\"" && strToEncrypt.Substring(strLen-1, 1) == "\"") ||
                     (strToEncrypt.StartsWith("'") && strToEncrypt.EndsWith("'")) 
                   )
				{
					strToEncrypt = strToEncrypt.Substring(1, strLen - 2);
					strLen -= 2;
				}

				// convert to byte array so we can encrypt
				byte[] pass = System.Text.Encoding.ASCII.GetBytes(strToEncrypt);

				// Do the encryption of the string
				// If we don't do this on mutex, _DesXXX gets corrupt because it
				// uses a lot of memory

				// wait until it is safe to enter
				_mCryptoMutex.WaitOne();
				
				Byte[] encrypted = null;
				try
				{
					// use a memory stream to write our encrpyted output to
					MemoryStream msEncrypt = new System.IO.MemoryStream();

					// use a crypto stream to do our encryption
					// the encrypted data is available in the current memory stream
					CryptoStream encStream = new CryptoStream(
						msEncrypt, 
						_DesEncrypt, 
						System.Security.Cryptography.CryptoStreamMode.Write);
					// write password to stream
					encStream.Write(pass, 0, strLen);
					encStream.FlushFinalBlock();
					// get the encrypted byte array out
					encrypted = msEncrypt.ToArray();
					// get the length of the encrypted data
					strLen = encrypted.Length;
				}
				finally
				{
					// release the mutex
					_mCryptoMutex.ReleaseMutex();
				}

				// allocated storage We store the encrypted data in a 
				// format that protects against including characters 
				// that might break the connection string parser
				byte[] tmpBuff = new byte[strLen * 2 + 1];
				// The leading byte is the length of the encrypted value.
				tmpBuff[0] = (byte)(strLen);
				for (int i = 0; i < strLen; i++ )
				{
					// the low and high nibbles of each encrypted byte are stored
					// in two bytes that always have the 0x60 bits set
					tmpBuff[(i * 2) + 1] = (Byte) (0x60 | (encrypted[i] & 0x0F));
					tmpBuff[(i * 2) + 2] = (Byte) (0x60 | ((encrypted[i] & 0xF0) >> 4));
				}
				
				String ret = System.Text.Encoding.ASCII.GetString(tmpBuff);

				// Return encrypted string
				encString = ret;
			}

			if (bTrace)
				IfxTrace.PDExit(446825815u, 0, ulTraceLevel);

			return (encString);
		}

        internal static String EncryptConnectionStringPassword(String value)
        {
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
				IfxTrace.PDEntry(446824832u);

            // Need to do this twice if Pwd and Password are specified.
            for (int i = 0; i < 2; i++)
            {
                Match match = null;
                if (i == 0)
                    match = MatchConnStrPwd(value);
                else
                    match = MatchConnStrPassword(value);
                if (match != null && match.Success)
                {
			        // first remove quotes(single/double)
			        String strToEncrypt = match.Groups["b"].Value;
			        int strLen = strToEncrypt.Length;
			        if (strLen > 0)
			        {
				        if ((strToEncrypt.Substring(0, 1) == "\"" && strToEncrypt.Substring(strLen - 1, 1) == "\"") ||
                             (strToEncrypt.StartsWith("'") && strToEncrypt.EndsWith("'"))
                           )
				        {
					        strToEncrypt = strToEncrypt.Substring(1, strLen - 2);
					        strLen -= 2;
				        }

				        // convert to byte array so we can encrypt
				        byte[] pass = System.Text.Encoding.ASCII.GetBytes(strToEncrypt);

				        // Do the encryption of the string
				        // If we don't do this on mutex, _DesXXX gets corrupt because it
				        // uses a lot of memory

				        // wait until it is safe to enter
				        _mCryptoMutex.WaitOne();
				
				        Byte[] encrypted = null;
				        try
				        {
					        // use a memory stream to write our encrpyted output to
					        MemoryStream msEncrypt = new System.IO.MemoryStream();

					        // use a crypto stream to do our encryption
					        // the encrypted data is available in the current memory stream
					        CryptoStream encStream = new CryptoStream(
						        msEncrypt, 
						        _DesEncrypt, 
						        System.Security.Cryptography.CryptoStreamMode.Write);
					        // write password to stream
					        encStream.Write(pass, 0, strLen);
					        encStream.FlushFinalBlock();
					        // get the encrypted byte array out
					        encrypted = msEncrypt.ToArray();
					        // get the length of the encrypted data
					        strLen = encrypted.Length;
				        }
				        finally
				        {
					        // release the mutex
					        _mCryptoMutex.ReleaseMutex();
				        }

				        // allocated storage We store the encrypted data in a 
				        // format that protects against including characters 
				        // that might break the connection string parser
				        byte[] tmpBuff = new byte[strLen * 2 + 1];
				        // The leading byte is the length of the encrypted value.
				        tmpBuff[0] = (byte)(strLen);
				        for (int index = 0; index < strLen; index++)
				        {
					        // the low and high nibbles of each encrypted byte are stored
					        // in two bytes that always have the 0x60 bits set
					        tmpBuff[(index * 2) + 1] = (Byte)(0x60 | (encrypted[index] & 0x0F));
					        tmpBuff[(index * 2) + 2] = (Byte)(0x60 | ((encrypted[index] & 0xF0) >> 4));
				        }

				        String ret = System.Text.Encoding.ASCII.GetString(tmpBuff);
				        String encString = "${a}" + ret + ";";

                        if (i == 0)
                            // REPLACE Pwd
                            value = ReplaceConnStrPwd(value, encString, true);
                        else
                            // REPLACE Password
                            value = ReplaceConnStrPassword(value, encString, true);
                    }
                }
            }

			if (bTrace)
				IfxTrace.PDExit(446824832u, 0, ulTraceLevel);

			return (value);
        }

        internal static String DecryptConnectionStringPassword(String value)
        {
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
				IfxTrace.PDEntry(446824833u);

            // Need to do this twice if Pwd and Password are specified.
            for (int i = 0; i < 2; i++)
            {
                Match match = null;
                if (i == 0)
                    match = MatchConnStrPwd(value);
                else
                    match = MatchConnStrPassword(value);
                if (match != null && match.Success)
                {
                    // We have encrypted pwd. in connStr.
                    String pwd    = match.Groups["b"].Value;
                    byte[] teststr = System.Text.Encoding.ASCII.GetBytes(pwd);
                    int    strLen  = pwd.Length;

                    if (strLen > 0)
                    {
                        // Get the length of the encrypted string,
                        // which is part of the string.
                        // then decrypt the actual connection string
                        strLen = teststr[0];

                        pwd = pwd.Substring(1, strLen * 2);
                        teststr = System.Text.Encoding.ASCII.GetBytes(pwd);

                        // convert it back into a byte array
                        byte[] encrypted = new byte[strLen];
                        for (int j = 0; j < strLen; j++)
                        {
                            encrypted[j] = (Byte)(
                                    teststr[j * 2] & 0x0F |
                                    (teststr[j * 2 + 1] & 0x0F) << 4);
                        }

                        // enter mutex to sync.are access to the DesXXX class
                        _mCryptoMutex.WaitOne();

                        byte[] decrypted = null;
                        try
                        {
                            // allocate output memory stream for result of decryption 
                            MemoryStream msDecrypt = new System.IO.MemoryStream();

                            // use crypto stream to decrypt
                            CryptoStream decStream = new CryptoStream(
                                 msDecrypt,
                                 _DesDecrypt,
                                 System.Security.Cryptography.CryptoStreamMode.Write);

                            // write encrypted data into stream
                            decStream.Write(encrypted, 0, strLen);
                            decStream.FlushFinalBlock();
                            // get decrypted password
                            decrypted = msDecrypt.ToArray();
                            // get the length
                            strLen = decrypted.Length;

                        }
                        finally
                        {
                            // release mutex
                            _mCryptoMutex.ReleaseMutex();
                        }

                        String ret = System.Text.Encoding.ASCII.GetString(decrypted);

                        // Return decrypted string
                        ret = ret.Replace("$", "$$");
                        ret = "${a}" + ret + ";";

                        if (i == 0)
                            // REPLACE Pwd
                            value = ReplaceConnStrPwd(value, ret, true);
                        else
                            // REPLACE Password
                            value = ReplaceConnStrPassword(value, ret, true);
                    }
                }
            }

			if (bTrace)
				IfxTrace.PDExit(446824833u, 0, ulTraceLevel);

			return(value);
        }

		//-----------------------------------------------------------------------
		// ConnPool.Decrypt
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.Decrypt"]/*' />
		/// <internalonly/>
		internal static String DecryptString(String value)
		{
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
				IfxTrace.PDEntry(446825816u);

			// null stays null
			String decString = (value == null) ? null : String.Empty;

			// convert it back into a byte array
			byte[] teststr = null;
			int strLen = (value == null) ? 0 : value.Length;
			if (strLen > 0)
			{
				teststr = System.Text.Encoding.ASCII.GetBytes(value);

				// Get the length of the encrypted string which is part of the string.
				// then decrypt the actual connection string
				strLen = (int)teststr[0];

				// convert it back into a byte array
				byte[] encrypted = new byte[strLen];
				for (int i = 0; i < strLen; i++)
				{
					// allow for null starting values
					encrypted[i] = (Byte)(
							teststr[(i * 2) + 1] & 0x0F | 
							(teststr[(i * 2) + 2] & 0x0F) << 4);
				}

				// enter mutex to sync.are access to the DesXXX class
				_mCryptoMutex.WaitOne();
				
				byte[] decrypted = null;
				try
				{
					// allocate output memory stream for result of decryption 
					MemoryStream msDecrypt = new System.IO.MemoryStream();

					// use crypto stream to decrypt
					CryptoStream decStream = new CryptoStream(
						 msDecrypt,
						 _DesDecrypt,
						 System.Security.Cryptography.CryptoStreamMode.Write);

					// write encrypted data into stream
					decStream.Write(encrypted, 0, strLen);
					decStream.FlushFinalBlock();
					// get decrypted password
					decrypted = msDecrypt.ToArray();
					// get the length
					strLen = decrypted.Length;
				}
				finally
				{
					// release mutex
					_mCryptoMutex.ReleaseMutex();
				}
				// Return decrypted string
				decString = System.Text.Encoding.ASCII.GetString(decrypted);
			}
			
			if (bTrace)
				IfxTrace.PDExit(446825816u, 0, ulTraceLevel);

			// return result
			return (decString);
		}

		//-----------------------------------------------------------------------
		// ConnPool.EncryptDecryptValue
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.Encrypt"]/*' />
		/// <internalonly/>
		internal static Byte[] EncryptDecryptValue(bool bEncrypt, Byte[] value)
		{
			// wait until it is safe to enter
			_mCryptoMutex.WaitOne();

			Byte[] encrypted = null;
			try
			{
				// use a memory stream to write our encrpyted output to
				MemoryStream msEncrypt = new System.IO.MemoryStream();

				// use a crypto stream to do our encryption
				// the encrypted data is available in the current memory stream
				CryptoStream encStream;
				if (bEncrypt)
				{
					encStream = new CryptoStream(
					   msEncrypt,
					   _DesEncrypt,
					   System.Security.Cryptography.CryptoStreamMode.Write);
				}
				else
				{
						encStream = new CryptoStream(
						 msEncrypt,
						 _DesDecrypt,
						 System.Security.Cryptography.CryptoStreamMode.Write);
				}

				// write password to stream
				encStream.Write(value, 0, value.Length);
				encStream.FlushFinalBlock();
				// get the encrypted byte array out
				encrypted = msEncrypt.ToArray();
			}
			finally
			{
				// release the mutex
				_mCryptoMutex.ReleaseMutex();
			}

			return (encrypted);
		}

		//--------------------------------------------------------------------
		// ConnPool.HexStringToByteArray
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.HexStringToByteArray"]/*' />
		/// <internalonly/>
		internal static Byte[] HexStringToByteArray(String sHexString)
		{
			// allocate the structure
			Byte[] rgReturn = new Byte[sHexString.Length / 2];

			// walk throught the hex string so we can convert
			for (int i = 0; i < sHexString.Length; i += 2)
			{
				rgReturn[i / 2] = byte.Parse(sHexString.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
			}
			// return our work
			return (rgReturn);
		}

		//--------------------------------------------------------------------
		// ConnPool.ToHexString
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.ToHexString"]/*' />
		/// <internalonly/>
		internal static String ToHexString(byte[] bytes)
		{
			char[] hexDigit = { 
					'0', '1', '2', '3', '4', '5', '6', '7',
					'8', '9', 'A', 'B', 'C', 'D', 'E', 'F' }; 

			char[] chars = new char[bytes.Length * 2]; 
			for (int i = 0; i < bytes.Length; i++)
			{
				int b = bytes[i];
				chars[i * 2] = hexDigit[b >> 4];
				chars[i * 2 + 1] = hexDigit[b & 0xF];
			}
			return new string(chars);
		}

		//--------------------------------------------------------------------
		// ConnPool.ToByteArray
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.ToByteArray"]/*' />
		/// <internalonly/>
		[System.Security.SecuritySafeCritical]
        internal static byte[] ToByteArray(IntPtr source, int length)
		{
			// allocate target
			Byte[] bReturn = new Byte[length];

			// marshal the copy directly
			System.Runtime.InteropServices.Marshal.Copy(source, bReturn, 0, length);
			
			// return the result
			return (bReturn);
		}

		/// <summary>
		/// GetEnvVarBool
		/// Retrieve the value of an environment variable
		/// </summary>
		/// <param name="EnvVar">
		/// The case sensitive name of the environment variable
		/// </param>
		/// <param name="bDefault">
		/// The value to return if the environment variable is not set
		/// or if it sets the value to something that is not interpretted
		/// as a boolean
		/// </param>
		/// <returns>
		/// The value of the environment variable if set, otherwise the
		/// value of the bDefault parameter
		/// </returns>
		internal static Boolean GetEnvVarBool(String EnvVar, Boolean bDefault)
		{
			Boolean bResult;
			try
			{
				String sEnvVarValue = Environment.GetEnvironmentVariable(EnvVar);
				try // first try to convert it to a boolean
				{
					if (sEnvVarValue == null)
						bResult = bDefault;
					else
						bResult = Boolean.Parse(sEnvVarValue);
				}
				catch (Exception)
				{
					try // no, so try converting it to an on off value
					{
						bResult =
							((OnOffTypes)Enum.Parse(typeof(OnOffTypes),
							sEnvVarValue.ToUpper(
					            IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS)) == OnOffTypes.ON);
					}
					catch (Exception)
					{
						try // finally try converting to an integer
						{
							bResult = (Int32.Parse(sEnvVarValue) == 1);
						}
						catch // not an integer either
						{
							// if all else fails, set to the default
							bResult = bDefault;
						}
					}
				}
			}
			catch (System.Security.SecurityException)
			{
				// could not access the EnvVar so lets just move on with
				// the default value
				bResult = bDefault;
			}

			// now we have an answer, either way, return it.
			return new Boolean[] { bResult }[0];
		}

		/// <summary>
		/// GetEnvVarInt
		/// Retrieves the value of an environment variable
		/// </summary>
		/// <param name="EnvVar">
		/// The case sensitive name of the environment variable
		/// </param>
		/// <param name="iDefault">
		/// The value to return if the environment variable is not set
		/// or if it sets the value to something that is not interpretted
		/// as an integer
		/// </param>
		/// <returns>
		/// The value of the environment variable if set, otherwise the
		/// value of the iDefault parameter
		/// </returns>
		internal static int GetEnvVarInt(String EnvVar, int iDefault)
		{
			int iReturn;
			try
			{
				String sEnvVarValue = Environment.GetEnvironmentVariable(EnvVar);
				try // try to convert it to an integer
				{
					if (sEnvVarValue == null)
						iReturn = iDefault;
					else
						iReturn = Int32.Parse(sEnvVarValue);
				}
				catch (Exception)
				{
					// if all else fails, set to the default
					iReturn = iDefault;
				}
			}
			catch (System.Security.SecurityException)
			{
				// could not access the EnvVar so lets just move on with
				// the default value
				iReturn = iDefault;
			}

			// now we have an answer, either way, return it.
			return new int[] { iReturn }[0];
		}

		//-----------------------------------------------------------------------
		// IfxConnPool.IsCalledByTools()
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.IsCalledByTools"]/*' />
		/// <internalonly/>
		static bool IsCalledByTools()
		{
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
				IfxTrace.PDEntry(446825593u);

            bool brc = false;
            if (_ToolsOptions != null && _ToolsOptions.Length > 0)
            {
                if (_iIsCalledbyTools < 0)
                {
                    ParseToolsOptions();
                    if (_ToolsProviderFactoryObject != null && _ToolsProviderFactoryType != null)
                        _iIsCalledbyTools = 1;
                    else
                        _iIsCalledbyTools = 0;
                }
                brc = (_iIsCalledbyTools == 1) ? true : false;
            }

			if (bTrace)
				IfxTrace.PDExit1(446825593u, 0, ulTraceLevel, 34u, 0, brc);
			return (brc);
		}

		//-----------------------------------------------------------------------
		// IfxConnPool.ParseToolsOptions()
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.ParseToolsOptions"]/*' />
		/// <internalonly/>
		static void ParseToolsOptions()
		{
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
				IfxTrace.PDEntry(446825595u);

			// Don't even bother with null or ""
		    if (_ToolsOptions == null || _ToolsOptions.Length == 0)
                return;

            String tmpToolsOptions = _ToolsOptions;

            // remove quotes(single/double)
            tmpToolsOptions = TrimQuotes(tmpToolsOptions);
			
            int iIndex = tmpToolsOptions.IndexOf(',');

            if (iIndex < 1)
                iIndex = tmpToolsOptions.Length;

            String szEncryptedRegPath = tmpToolsOptions.Substring(0, iIndex);
            _ToolsOptionValues = tmpToolsOptions.Substring(iIndex).Trim();
            if (_ToolsOptionValues.StartsWith(","))
                _ToolsOptionValues = _ToolsOptionValues.Substring(1);


            if (_ToolsProviderFactoryObject == null &&
                _ToolsProviderFactoryType == null)
            {
                LoadToolsAssembly(szEncryptedRegPath);
            }

            if (bTrace)
				IfxTrace.PDExit(446825595u, 0, ulTraceLevel);

			return;
		}

		//-----------------------------------------------------------------------
		// IfxConnPool.LoadToolsAssembly()
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.LoadToolsAssembly"]/*' />
		/// <internalonly/>
		static void LoadToolsAssembly(String encryptedRegKey)
		{
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
                IfxTrace.PDEntry1(446825594u, 6u, 0, encryptedRegKey);
			String res = string.Empty;

			try
			{
                byte[] tmp = 
                    EncryptDecryptValue(false, HexStringToByteArray(encryptedRegKey));

                string regKey = System.Text.Encoding.ASCII.GetString(tmp);

                RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regKey);

                if (rk == null)
                {
                    if (bTrace)
                        IfxTrace.PDData1(446825594u,
                            911,
                            6u, 0, "PROBE ONLY");

                    res = "BAD KEY";

                    return;
                }

                String Codebase = (String)rk.GetValue("codebase");

                // null check
                if (Codebase == null)
                {
                    if (bTrace)
                        IfxTrace.PDData1(446825594u,
                            912,
                            6u, 0, "PROBE ONLY");

                    res = "BAD CODEBASE";

                    return;
                }

                // remove extra spaces and attached the default DLL name
                // if needed
                Codebase = Codebase.Trim();
                if (!Codebase.ToLower().EndsWith(".dll"))
                {
                    Codebase += ".dll";
                }

                // make the tools object file name lower case for comparison
                string toolsAssemblyName = Codebase.ToLower();

                if (toolsAssemblyName.Contains("ibm.data") == false)
                {
                    String szTrc = "The Tools Assembly bad name";
                    if (bTrace)
                    {
                        IfxTrace.PDData1(
                        446825594u,
                        914,
                        6u, 0, szTrc);
                    }

                    res = "BAD NAME";
                    return;
                }

                System.Reflection.Assembly tempToolsAssembly = null;

                try 
                {
                    tempToolsAssembly = System.Reflection.Assembly.LoadFile(toolsAssemblyName);
                }
                catch
                {
                    res = "BAD - NO LOAD";

                    if ( bTrace )
                    {
                        IfxTrace.PDData1(
                        446825594u,
                        915,
                        6u, 0, res);
                    }
                    return;
                }

                // the expected public key is stored in encrypted form; decrypt it
                // and compare it with the public key of the loaded assembly.
			    String encryptedHexKey = 
					     "8EEABCFF9EB5D754CD17BD8049CBEF43558A9C897AB995615B2823CCFB3C18F51DF18D4731772246E4C5158070E0C23CC5D62C27CFFE2F4A5E01985D55EFE2097CD41E169AF2EBB6287D62C15211022E2D017A774E5440CCABA03F5C0151C9FD31D574FFEAA489B8EAE76CAF27EAC39CB66B4A3D0A17B4F1F3BC06564D33FB65855AAC2C803A2B4140C9B5FE0767CD0909034AC030457E029E8BBF46CD3F3EF3446FC8526B1006CF";

			     // convert hex string to binary array
                byte[] tmpEncrypted = EncryptDecryptValue(
                    false, //decrypt
 				    HexStringToByteArray(encryptedHexKey));

                String EncryptedHexString = 
                    ToHexString(tmpEncrypted);

                // get the public key from the loaded assembly using reflection
			    Byte[] publicKey = tempToolsAssembly.GetName().GetPublicKey();
			    String AssemblyHexOutput = ToHexString(publicKey);

			    int tmp1 = String.Compare(EncryptedHexString, AssemblyHexOutput);
			    if (tmp1 != 0)
			    {
				    if ( bTrace )
				    {
				    IfxTrace.PDData1(
					    446825594u,
					    913,
					    6u, 0, "PROBE ONLY");
				    }
                    String msg =
					    "The public key for the Tools Assembly doesn't " +
					    " match what the Ifx .NET Data Provider is expecting." + Environment.NewLine +
					    Environment.NewLine + "Tools Assembly - " + Codebase +
					    Environment.NewLine + "FullName - " + tempToolsAssembly.FullName +
                        Environment.NewLine + "Public Key - " + AssemblyHexOutput +
					    Environment.NewLine + "Expecting public key - " + EncryptedHexString;
	                ADP.TraceException(
					    new Exception(msg));
				    res =
                        "BAD SIGNATURE";
				    return;
			    }

                _ToolsProviderFactoryObject = tempToolsAssembly.CreateInstance( _ToolsVSProviderFactoryClassName, true);
                _ToolsProviderFactoryType = tempToolsAssembly.GetType(_ToolsVSProviderFactoryClassName, true, true);
			}
			catch(Exception e)
			{
                res = e.ToString();
				if (bTrace)
                {
					IfxTrace.PDData1(
						446825594u,
                        916,
						6u, 0, res);
                }
			}
			finally
			{
                if (res != null && res.Length > 0)
                {
                    if( bTrace )
                     IfxTrace.PDData1(
                                446825594u,
                                917,
                                6u, 0, res);
                    _ToolsProviderFactoryType = null;
                    _ToolsProviderFactoryObject = null;
 
                    _ToolsOptionValues = res;
                }
			}
			
            if (bTrace)
				IfxTrace.PDExit(446825594u, 0, ulTraceLevel);

			return;
		}

		//-----------------------------------------------------------------------
		// IfxConnPool.InternalToolsOptions
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.InternalToolsOptions"]/*' />
		/// <internalonly/>
		static String InternalToolsOptions
		{
			get
			{
				bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong ulTraceLevel = 0;
				if (bTrace)
					IfxTrace.PDEntry(446825596u);

                String brc = _ToolsOptionValues;
				if (bTrace)
                    IfxTrace.PDExit1(446825596u, 0, ulTraceLevel, 
						6u, 0, brc);
				return (brc);
			}
		}

        // Gives tools a way to read the internal tools options without
        // calling InternalToolsOptions via reflection.
        /// <summary>
        /// Internal operation
        /// </summary>
        /// <returns>Tools option string</returns>
        public static String InternalOperation6()
        {
            return InternalToolsOptions;
        }


        internal static Boolean IsCscInitialized
        {
            get
            {
                return _bCscInitialized;
            }
        }


        /// <summary>
        /// Internal operation
        /// </summary>
        /// <returns>Path of the loaded client library</returns>
        [SecuritySafeCritical]
        public static string InternalOperation7()
        {
            return UnsafeNativeMethods.IfxInterop.szLoadedIfxPath;
        }

        /// <summary>
        /// Internal operation
        /// </summary>
        /// <returns>Build identifier string</returns>
        public static string InternalOperation9()
        {
            return "special_31160";
        }

        /// <summary>
        /// Internal operation
        /// </summary>
        /// <returns>Whether debugging is enabled</returns>
        public static bool InternalOperation10()
        {
            return _bDebugEnabled;
        }
       

        //-----------------------------------------------------------------------
        // ConnPool.CheckClose
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.CheckClose"]/*' />
		/// <internalonly/>
        static void CheckClose(Object state)
		{
			IfxConnPoolWrapper pPool = _pFirstPool;
			IfxConnPoolWrapper pNextPool;
			IfxConnWrapper pConn;
			IfxConnWrapper pNextConn;

            CheckCloseState cs = (CheckCloseState)state;

			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
				IfxTrace.PDEntry(446824566u);

            if (bTrace)
                IfxTrace.PDData1(446824566u,
                                 10,
                                 6u, 0, DateTime.Now);

			if (_bPoolingNoClose)	// don't ever close connections
			{
				if (bTrace)
                    IfxTrace.PDData1(446824566u,
                        13, 
                        6u, 0, "PROBE ONLY");
				pPool = null;
			}
			while (pPool != null)
			{
				pPool.LockPool();

				if (IfxTrace.IsTraceOn())
				{
					if (bTrace)
					{
                        IfxTrace.PDData4(446824566u,
                                        20,
                                        6u, 0, IfxConnection.RemoveConnectionStringPassword(pPool._szConnectionString, true),
                                        34u, 0, pPool._bXA,
                                        13u, 0, pPool._iPoolConns,
                                        13u, 0, pPool._iFreeConns);
					}

					ValidatePool(pPool, 25, 118);
				}
                else if((pPool._pFirstConn != null && pPool._pFirstConn._pPrevConn != null) ||
                        (pPool._pLastConn != null  && pPool._pLastConn._pNextConn != null))
                {
                    IfxErrorCollection ieCollection = new IfxErrorCollection();
                    StringBuilder allTraces = new StringBuilder();
                    allTraces.Append("ConnPool corrupted!");

				    if (pPool._pFirstConn != null && pPool._pFirstConn._pPrevConn != null)
				    {
					    allTraces.Append("pPool._pFirstConnection._pPrevConn is not null. ");
                        allTraces.Append("  pFirst._pPrev.hDbc = " + pPool._pFirstConn._pPrevConn._hDbc); 
				    }
				    if (pPool._pLastConn != null && pPool._pLastConn._pNextConn != null)
				    {
					    allTraces.Append("pPool._pLastConn._pNextConn is not null. ");
                        allTraces.Append(" pLast._pNext.hDbc = " + pPool._pLastConn._pNextConn._hDbc);
				    }
                    ieCollection.Add(new IfxError(allTraces.ToString(), "99999", -911));
                    throw new IfxException(ieCollection, Ifx32.RETCODE.INVALID_HANDLE);
                }
            
				pConn = pPool._pFirstConn;
				while (pConn != null)
				{
					if (bTrace)
					{
                        IfxTrace.PDData5(446824566u,
                            30,
                            1u, 0, pConn._hDbc,
                            34u, 0, pConn._bXA,
                            34u, 0, pConn._bInuse,
                            34u, 0, pConn._bFreeOnClose,
                            6u, 0, "lifetime: " + pConn._iLifetime + ", " + pConn._iCloseTimeLeft);
					}

					if (pConn._bXA)
					{
						if (bTrace)
                            IfxTrace.PDData1(446824566u,
                                31,
                                6u, 0, pConn._xID);
					}
					if (pConn._pNextConn != null)
					{
						if (!Object.ReferenceEquals(pConn._pNextConn._pPrevConn, pConn))
						{
                            StringBuilder allTraces = new StringBuilder();
                            allTraces.Append("ConnPool corrupted! Linkage error.");
						    allTraces.Append("pConn is " + pConn._hDbc);
						    allTraces.Append(" pNext.hDbc = " + pConn._pNextConn._hDbc);
						    allTraces.Append(" pNext.pPrev.hDbc = " + pConn._pNextConn._pPrevConn._hDbc);
                            IfxErrorCollection ieCollection = new IfxErrorCollection();
                            ieCollection.Add(new IfxError(allTraces.ToString(), "99999", -911));
                            throw new IfxException(ieCollection, Ifx32.RETCODE.INVALID_HANDLE);
						}
					}
					pNextConn = pConn._pNextConn;
                    pConn.CheckXACallbackFlag();
					if (!pConn._bInuse &&
                        pConn._xID == Guid.Empty &&
						(pConn._bFreeIfIdle ||
						 pConn._iCloseTimeLeft != -2 &&
						 pPool._iPoolConns > pPool._iMinPoolSize))
					{
						pConn._iCloseTimeLeft--;
						if (pConn._iCloseTimeLeft <= 0 || pConn._bFreeIfIdle)
						{
							if (_bPoolDump)
							{
								if (bTrace)
                                    IfxTrace.PDData5(446824566u,
                                        130, // entering does not check _bInUse
                                        1u, 0, pConn._hDbc,
                                        34u, 0, pConn._bInuse,
                                        34u, 0, pConn._bFreeOnClose,
                                        13u, 0, pConn._iLifetime,
                                        13u, 0, pConn._iCloseTimeLeft);
							}

							pPool._iFreeConns--;
                            RealClose(pConn,cs._buffer);

							pPool.LockPool();

							pNextConn = null;
							pConn = null;
							// connection has been disassociated -- we don't know what happened to it.
							continue;
						}
					}
					pConn = pNextConn;
				} // while (pConn != null)

				pNextPool = pPool._pNextPool;

				pPool.UnlockPool();
				pPool = pNextPool;
			} // while (pPool != null)

			if (bTrace)
				IfxTrace.PDExit(446824566u, 0, ulTraceLevel);

			return;
		}

		//-----------------------------------------------------------------------
		// ConnPool.PurgePool
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.InternalOperation1"]/*' />
		/// <internalonly/>
		public static void InternalOperation1()
		{
			PurgePool();
		}
		
		//-----------------------------------------------------------------------
		// ConnPool.PurgePool
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.PurgePool"]/*' />
		/// <internalonly/>
		internal static void PurgePool()
        {
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
				IfxTrace.PDEntry(446824663u);

			IfxConnPoolWrapper pPool = _pFirstPool;
			IfxConnPoolWrapper pNextPool;
			IfxConnWrapper pConn;
			IfxConnWrapper pNextConn;

			while (pPool != null)
			{
				if (bTrace)
				{
					IfxTrace.PDData4(446824663u,
                                    20,
                                    6u, 0, IfxConnection.RemoveConnectionStringPassword(pPool._szConnectionString, true),
									34u, 0, pPool._bXA,
									13u, 0, pPool._iPoolConns,
									13u, 0, pPool._iFreeConns);
				}

				pPool.LockPool();
				
				pConn = pPool._pFirstConn;
				while (pConn != null)
				{
					if (bTrace)
					{
						IfxTrace.PDData5(446824663u,
							30,
							1u, 0, pConn._hDbc,
							34u, 0, pConn._bXA,
							34u, 0, pConn._bInuse,
							34u, 0, pConn._bFreeOnClose,
							6u, 0, "lifetime: " + pConn._iLifetime + ", " + pConn._iCloseTimeLeft);
					}

					pNextConn = pConn._pNextConn;
					if (!pConn._bInuse)
					{
						pPool._iFreeConns--;
						RealClose(pConn,null);
						pPool.LockPool();
						// start over because we don't know about pNextConn anymore
						pConn = pPool._pFirstConn;
					}
					else
						pConn = pNextConn;
				} // while (pConn != null)

				pNextPool = pPool._pNextPool;
				pPool.UnlockPool();
				pPool = pNextPool;
			} // while (pPool != null)

			// make the close timer trigger immediately so that its callback
			// runs and releases its locks.
            if (_mCloseTimer != null)
            {
                _mCloseTimer.Change(0, iTimerCheckTime);
            }

			if (bTrace)
				IfxTrace.PDExit(446824663u, 0, ulTraceLevel);

			return;
		
		}

		//-----------------------------------------------------------------------
		// ConnPool.ToggleConsoleTrace
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.InternalOperation2"]/*' />
		/// <internalonly/>
		public static void InternalOperation2(bool bTrace)
        {
			ToggleConsoleTrace(bTrace);
		}

		//-----------------------------------------------------------------------
		// ConnPool.ToggleConsoleTrace
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.ToggleConsoleTrace"]/*' />
		/// <internalonly/>
		internal static void ToggleConsoleTrace(bool bTrace)
		{
			IfxTrace.ConsoleTraceSetting = bTrace;
		}

        /// <summary>
        /// Internal operation
        /// </summary>
		[SecuritySafeCritical]
        internal static void DumpMemDebugInfo()
        {
                long bytesAllocated = 0;
                bytesAllocated = GC.GetTotalMemory(true);
                UnsafeNativeMethods.Ifx32.nmp_md_DumpMsg("NMP Allocated Memory: " + bytesAllocated);

        }

		//-----------------------------------------------------------------------
		// ConnPool.ValidatePool
		//
		/// <include file='doc\IfxConnPool.uex' path='docs/doc[@for="IfxConnPool.ValidatePool"]/*' />
		/// <internalonly/>
		internal static void ValidatePool(IfxConnPoolWrapper pPool, int probe, uint trcID)
        {
            if (!IfxTrace.IsTraceOn()) return;

			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong ulTraceLevel = 0;
			if (bTrace)
				IfxTrace.PDEntry(trcID | 131072u | 44040192u | 402653184u);

			StringBuilder allTraces = new StringBuilder();

			bool bError = false;

			if (pPool != null)
			{
				IfxConnWrapper pConn = pPool._pFirstConn;
				IfxConnWrapper pPrevConn = null;
				allTraces.Append("POOL [");
				try
				{
					allTraces.Append(IfxConnection.RemoveConnectionStringPassword(pPool._szConnectionString, true));
				}
				catch	// maybe AppDomain, sysFile mapping notfound,... 
				{
				}
				allTraces.Append("] ");
				while (pConn != null)
				{
					allTraces.Append(pConn._hDbc + "->");

					pPrevConn = pConn;
					pConn = pConn._pNextConn;
					if (pConn != null)
					{
						if(!Object.ReferenceEquals(pPrevConn, pConn._pPrevConn))
						{
							bError = true;

							allTraces.Append("uh oh, prev ref does not match!");
							allTraces.Append("bad pC is " + pConn._hDbc);
							if (pConn._pPrevConn == null)
							{
								allTraces.Append(" pC._pPrevConn is null");
							}
							else
							{
								allTraces.Append(" pC._pPrev.hdbc = " + pConn._pPrevConn._hDbc);
							}
						}
					}
				}
				allTraces.Append("NULL");

				if (pPool._pFirstConn != null)
				{
					if (pPool._pFirstConn._pPrevConn != null)
					{
						allTraces.Append(" pPool.pFirstConn.pPrevConn = " + pPool._pFirstConn._pPrevConn._hDbc);
						bError = true;
					}
				}

				if (pPool._pLastConn == null)
				{
					allTraces.Append("    pPool.pLastConn == NULL");
				}
				else
				{
					allTraces.Append("    pPool.pLastConn = " + pPool._pLastConn._hDbc);
					if (pPool._pLastConn._pNextConn != null)
					{
						allTraces.Append("  pConnLast._pNextConn == " + allTraces.Append(pPool._pLastConn._pNextConn._hDbc));
						bError = true;
					}
				}

				String traceStr = allTraces.ToString();

				if (bTrace)
				{
					IfxTrace.PDData1(trcID | 131072u | 44040192u | 402653184u,
																(uint)probe,
																6u, 0, traceStr);
				}

				if (bError)
				{
					if (bTrace)
						IfxTrace.PDData1(trcID | 131072u | 44040192u | 402653184u,
							911, 
							6u, 0, "ConnPool corrupted");

                    IfxErrorCollection ieCollection = new IfxErrorCollection();
                    ieCollection.Add(new IfxError("ConnPool.ValidatePool() - ConnPool Corrupted!", "99999", -911));

					if (_bPoolSVT_T3)
						Debugger.Break();

                    throw new IfxException(ieCollection, Ifx32.RETCODE.INVALID_HANDLE);
				}
			}

			if (bTrace)
				IfxTrace.PDExit(trcID | 131072u | 44040192u | 402653184u, 0, ulTraceLevel);

			return;
		}

	}  // class ConnPool
} // namespace IBM.Data.Prireria
