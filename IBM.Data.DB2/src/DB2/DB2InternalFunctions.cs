using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using System.Data;
using System.Windows.Forms;

namespace IBM.Data.DB2
{
   /// <summary>
   /// Class FieldNameLookup
   /// </summary>
   internal sealed class FieldNameLookup
   {
      /// <summary>
      /// Local generic dictionary to store the fieldname lookup information.
      /// </summary>
      private Dictionary<string, int> _fieldNameLookup;

      /// <summary>
      /// Array to store the columns names in an DB2DataReader.
      /// </summary>
      private String[] _fieldNames;

      /// <summary>
      /// Local variable to store compare information to compare 
      /// strings based on the cultural info.
      /// </summary>
      private System.Globalization.CompareInfo _compareInfo;

      /// <summary>
      /// CultureInfo information for this lookup. This must match  
      /// the culture of the FieldNameLookup.
      /// </summary>
      private int _defaultLCID;

      /// <summary>
      /// Constructor that creates a FieldNameLookup class for DB2DataReader.
      /// </summary>
      /// <param name="reader">
      /// DB2DataReader that provides the names of the columns.
      /// </param>
      /// <param name="defaultLCID">
      /// CultureInfo information for this lookup.
      /// </param>
      internal FieldNameLookup(IDataReader reader, int defaultLCID)
      {
         // Names are stored in ordinal order; a null name is traced but kept, and GenerateLookup
         // throws on it when building the dictionary.
         int fieldCount = reader.FieldCount;

         // store names
         String[] fieldNames = new String[fieldCount];
         for (int index = 0; index < fieldCount; ++index)
         {
            fieldNames[index] = reader.GetName(index);
            if (null == fieldNames[index])
            {
               ADP.TraceException(new Exception("FieldNameLookup( dataReader ): " + "fieldNames[" + index + "] == null"));
            }
         }
         _fieldNames = fieldNames;
         _defaultLCID = defaultLCID;
      }

      /// <summary>
      /// Constructor that creates a FieldNameLookup class for DataColumnCollection.
      /// </summary>
      /// <param name="columns">
      /// DataColumnCollection that provides the names of the columns.
      /// </param>
      /// <param name="defaultLCID">
      /// CultureInfo information for this lookup.
      /// </param>
      internal FieldNameLookup(DataColumnCollection columns, int defaultLCID)
      {
         int index = 0;

         // store names
         String[] fieldNames = new String[columns.Count];
         foreach (DataColumn dataColumn in columns)
         {
            fieldNames[index] = dataColumn.ColumnName;
            if (null == fieldNames[index])
            {
               ADP.TraceException(new Exception("FieldNameLookup( DataColumnCollection ): " + "fieldNames[" + index + "] == null"));
            }
            index++;
         }
         _fieldNames = fieldNames;
         _defaultLCID = defaultLCID;
      }

      /// <summary>
      /// Constructor that creates a FieldNameLookup class for DataRow.
      /// </summary>
      /// <param name="dataRow">
      /// DataRow that provides the names of the columns.
      /// </param>
      /// <param name="defaultLCID">
      /// CultureInfo information for this lookup.
      /// </param>
      internal FieldNameLookup(DataRow dataRow, int defaultLCID)
      {
         int ncol = dataRow.ItemArray.Length;


         // store names
         String[] fieldNames = new String[ncol];
         for (int index = 0; index < ncol; ++index)
         {
            // A DataRow has no column names here, so the names are the ordinals as text, e.g. "0",
            // "1", "2".
            fieldNames[index] = index.ToString();
         }
         _fieldNames = fieldNames;
         _defaultLCID = defaultLCID;
      }

      /// <summary>
      /// Indexer property that returns a string for the given ordinal.
      /// </summary>
      internal string this[int ordinal]
      {
         get
         {
            // No range check; use GetColumnName for a null result instead of an exception.
            return _fieldNames[ordinal];
         }
      }

      /// <summary>
      /// Method returns a string for the column name for the given ordinal 
      /// if and only if the given ordinal is in the valid range.
      /// </summary>
      /// <param name="ordinal">
      /// Column number whose name is to be retrieved.
      /// </param>
      /// <returns>Specified column name.</returns>
      internal string GetColumnName(int ordinal)
      {
         string columnName = null;

         if ((ordinal >= 0) && (ordinal < _fieldNames.Length))
         {
            columnName = _fieldNames[ordinal];
         }

         return columnName;
      }

      /// <summary>
      /// Method returns the length of the FieldName
      /// </summary>
      internal int Length
      {
         get
         {
            // The dictionary is built on first use, and Length is its entry count, which is less
            // than the column count when names repeat.
            if (null == _fieldNameLookup)
            {
               GenerateLookup();
            }
            return _fieldNameLookup.Count;
         }
      }

      /// <summary>
      /// Method returns the index for the given field name.
      /// </summary>
      /// <param name="fieldName">
      /// Name of the field.
      /// </param>
      internal int GetOrdinal(string fieldName)
      {
         if (null == fieldName)
         {
            // A name not found by any comparison throws rather than returning -1.
            throw ADP.ArgumentNull("fieldName");
         }

         int index = IndexOf(fieldName);

         if (-1 == index)
         {
            throw ADP.IndexOutOfRange(fieldName);
         }

         return index;
      }

      /// <summary>
      /// Method returns the index for the given field name.
      /// </summary>
      /// <param name="fieldName">
      /// Name of the Field.
      /// </param>
      internal int IndexOfName(string fieldName)
      {
         if (null == _fieldNameLookup)
         {
            GenerateLookup();
         }
         // Exact, case-sensitive match only, with no culture fallback.
         if (_fieldNameLookup.ContainsKey(fieldName))
            return _fieldNameLookup[fieldName];
         else
            return -1;
      }


      /// <summary>
      /// Method returns the index for the given field name.
      /// </summary>
      /// <param name="fieldName">
      /// Name of the field.
      /// </param>
      internal int IndexOf(string fieldName)
      {
         if (null == _fieldNameLookup)
         {
            GenerateLookup();
         }

         int index;
         // An exact hit in the dictionary wins; then case-insensitive, then also ignoring kana
         // type and width.
         if (_fieldNameLookup.ContainsKey(fieldName))
         {
            index = _fieldNameLookup[fieldName];
         }
         else
         {
            // do case-insensitive search first
            index = LinearIndexOf(fieldName, System.Globalization.CompareOptions.IgnoreCase);

            if (-1 == index)
            {
               // then also ignore kana type and width
               index = LinearIndexOf(fieldName, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreKanaType | System.Globalization.CompareOptions.IgnoreWidth);
            }
         }
         return index;
      }

      /// <summary>
      /// Method returns the index for the given field name.
      /// </summary>
      /// <param name="fieldName">
      /// Name of the field
      /// </param>
      /// <param name="compareOptions">
      /// Lets user specify the string comparison options.
      /// </param>
      private int LinearIndexOf(string fieldName, System.Globalization.CompareOptions compareOptions)
      {
         System.Globalization.CompareInfo compareInfo = _compareInfo;

         if (null == compareInfo)
         {
            // -1 means no culture was supplied, so the current culture is used.
            if (-1 != _defaultLCID)
            {
               compareInfo = System.Globalization.CompareInfo.GetCompareInfo(_defaultLCID);
            }
            if (null == compareInfo)
            {
               compareInfo = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
            }
            // The comparer is cached, so a later culture change does not affect this lookup.
            _compareInfo = compareInfo;
         }

         int count = _fieldNames.Length;
         for (int index = 0; index < count; ++index)
         {
            if (0 == compareInfo.Compare(fieldName, _fieldNames[index], compareOptions))
            {
               // Caches the matched spelling so the next lookup of the same text is a direct hit.
               _fieldNameLookup[fieldName] = index;
               return index;
            }
         }

         return -1;
      }

      /// <summary>
      /// Method to generate the field name lookup.
      /// </summary>
      private void GenerateLookup()
      {
         int count = _fieldNames.Length;
         Dictionary<string, int> lookup = new Dictionary<string, int>(count);

         // Walks backwards so the lowest ordinal overwrites later duplicates, e.g. names A,B,A map
         // A to 0.
         for (int index = count - 1; 0 <= index; --index)
         {
            string fieldName = _fieldNames[index];
            lookup[fieldName] = index;      // first one wins for duplicate names
         }
         _fieldNameLookup = lookup;
      }
   }

   /// <summary>
   /// Class DB2GetDataColumnMask
   /// </summary>
   [SecuritySafeCritical]
   internal sealed class DB2GetDataColumnMask
   {
      /// <summary>
      /// CLI_COLUMNMASK structure pointer
      /// </summary>
      private unsafe CLI_COLUMNMASK* m_pGetDataColMask  = null;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pGetDataColMask">
      /// CLI_COLUMNMASK structure
      /// </param>
      internal unsafe DB2GetDataColumnMask(CLI_COLUMNMASK* pGetDataColMask)
      {
         GetDataColMaskPtr = pGetDataColMask;
      }

      /// <summary>
      /// Set the CLI_COLUMNMASK structure pointer
      /// </summary>
      internal unsafe CLI_COLUMNMASK* GetDataColMaskPtr
      {
         set
         {
            m_pGetDataColMask = value;
         }
      }

      /// <summary>
      /// Method to reset CLI_COLUMNMASK structure: no column of the new row has been read yet
      /// </summary>
      internal unsafe void Reset()
      {
         m_pGetDataColMask->info = 0;
      }
   }

   /// <summary>
   /// Class DB2GetDataInfo
   /// </summary>
   [SecuritySafeCritical]
   internal sealed class DB2GetDataInfo
   {
      /// <summary>
      /// CLI_GETDATAINFO structure pointer
      /// </summary>
      private unsafe CLI_GETDATAINFO* m_pGetDataInfo = null;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pGetDataInfo">
      /// CLI_GETDATAINFO structure
      /// </param>
      internal unsafe DB2GetDataInfo(CLI_GETDATAINFO* pGetDataInfo)
      {
         GetDataInfoPtr = pGetDataInfo;
      }

      /// <summary>
      /// Set the CLI_GETDATAINFO structure pointer
      /// </summary>
      internal unsafe CLI_GETDATAINFO* GetDataInfoPtr
      {
         set
         {
            m_pGetDataInfo = value;
         }
      }

      /// <summary>
      /// Method to reset CLI_GETDATAINFO structure
      /// </summary>
      internal unsafe void Reset()
      {
         // Resets transfer state; -1 row and column mark that no column is in progress. The
         // pointer must have been set to valid memory first.
         m_pGetDataInfo->fState = 0;
         m_pGetDataInfo->iTotalBytes = 0;
         m_pGetDataInfo->iTotalBytesOut = 0;
         m_pGetDataInfo->iBytesProcessed = 0;
         m_pGetDataInfo->iBytesReturned = 0;
         m_pGetDataInfo->iRowGetData = -1;
         m_pGetDataInfo->iColGetData = -1;
         m_pGetDataInfo->iSourceCodePage = 0;
         m_pGetDataInfo->iTargetCodePage = 0;
         m_pGetDataInfo->cbNullTerminate = 0;
         m_pGetDataInfo->fCPConv = 0;
         m_pGetDataInfo->fHexConv = 0;
      }
   }
}
