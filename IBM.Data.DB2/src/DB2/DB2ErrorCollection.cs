using System;
using System.Resources;
using System.Data.Common;
using System.Collections;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security;
using System.Transactions;
using System.Collections.Generic;

namespace IBM.Data.DB2
{
   /// <summary>
   /// <para> DB2ErrorCollection contains all the <see cref="DB2Error"/> objects created by a <see cref="DB2Exception"/>. </para> 
   /// <para> There is only one <see cref="DB2Exception"/> that results, even if some 
   ///    of the errors are warnings. </para> 
   /// <para> A collection of one or more <see cref="DB2Error"/> objects that give detailed information about data-source errors and warnings.</para>
   /// </summary> 
   /// <remarks> 
   /// <para> The <see cref="DB2Exception"/> class provides information about exceptions that occur while the 
   /// provider is executing commands against a data 
   /// source.</para>
   /// <para>The <see cref="DB2ErrorCollection"/> always contains at least one <see cref="DB2Error"/> object.
   /// </para>
   /// </remarks>
   /// <example>
   /// <para>This example shows how to use the .NET framework types to handle a database error.</para>
   /// Example:
   /// <code>
   /// using System;
   /// using System.Data;
   /// using System.Windows.Forms;
   /// using System.ComponentModel;
   /// using System.Collections;
   /// using System.Drawing;
   /// using System.Text;
   ///
   /// using IBM.Data.DB2;
   ///
   /// namespace examples
   /// {
   ///    public class DB2ExceptionDemo : System.Windows.Forms.Form
   /// {
   ///       #region implementation
   ///
   ///       public DB2ExceptionDemo()
   ///       {
   ///       cmdExceptionSample.Click += new EventHandler(cmdExceptionSample_Click);
   ///       cmdExit.Click += new EventHandler(cmdExit_Click);
   ///       } // DB2ExceptionDemo()
   ///
   ///       private void cmdExceptionSample_Click(object sender, EventArgs e)
   ///    {
   ///          DB2Connection con = null;
   ///
   ///       try
   ///       {
   ///          con = new DB2Connection("Database=prireria; User ID=prireria; PassWord=userpass");
   ///          con.Open();
   ///       }
   ///       catch (DB2Exception db2e)
   ///       {
   ///          MessageBox.Show("Connection failed: " + db2e.GetType().Name + " caught.");
   ///
   ///
   ///          MessageBox.Show(db2e.Errors.Count + " error(s) generated.  Results:\n" + db2e.ToString());
   ///       }
   ///       finally
   ///       {
   ///          if (con != null)
   ///             con.Close();
   ///       } // finally
   /// 
   ///       } // cmdExceptionSample_Click()
   ///       #endregion
   /// } // class DB2ExceptionDemo
   /// } // namespace examples 
   ///
   /// </code>
   /// <seealso cref=" IBM.Data.DB2.DB2Error"/>
   /// <seealso cref="IBM.Data.DB2.DB2Exception"/>
   /// </example>
   [Serializable]
   public sealed class DB2ErrorCollection : ICollection
   {
      private const uint ConstructorTraceId = 446824642u;
      private const uint CountTraceId = 446891698u;
      private const uint IndexerTraceId = 446891699u;
      private const uint CopyToTraceId = 446891700u;
      private const uint GetEnumeratorTraceId = 446891701u;
      private const uint ClearTraceId = 446891702u;

      /// <summary>
      /// Added to each error's row number as it is added; reset to zero by Clear.
      /// </summary>
      int _iRowNumberOffset = 0; 
		
      // Built by the DB2Exception(DB2Error) constructor
      List<DB2Error> _items = new List<DB2Error>();
        
      /// <summary>
      /// Type void constructor.
      /// </summary>
      internal DB2ErrorCollection()
      {
        bool tracingEnabled = (false == Environment.HasShutdownStarted && 
          DB2Trace.IsTraceOn());
        ulong apiID = 0;

        if (tracingEnabled)
        {
          DB2Trace.PDEntry(ConstructorTraceId);
        }

        if (tracingEnabled)
        {
          DB2Trace.PDExit(
		    ConstructorTraceId, 0, apiID
		  );
        }
      } // DB2ErrorCollection()

      /// <summary> 
      /// <para>Internal function to set the row number offset to be added to parameter information 
      /// in sub-sequently created <see cref="DB2Error"/> objects. </para>
      /// </summary>
      /// <value>
      /// Optional value, if an error is related to a specific parameter 
      /// object, this property can be used to identify which parameter object with a Zero based index. 
      /// </value>
      internal int RowNumberOffset
      {
        // Affects only errors added after it is set; errors already in the collection keep their
        // row numbers.
        set { _iRowNumberOffset = value; }
      } // RowNumberOffset
      
      //
      // implement ICollection
      //
      object ICollection.SyncRoot
      {
        // The collection itself serves as the lock object, and it is not synchronised.
        get{ return this; }
      } // SyncRoot

      bool ICollection.IsSynchronized
      {
        get{ return false; }
      }
		
      /// <summary>
      /// <para>Gets the number of <see cref="DB2Error"/> objects in the collection.</para>
      /// </summary>
      /// <value>
      /// <para>The number of <see cref="DB2Error"/> in the collection </para>
      /// </value>
      public int Count
      {
        get
        {
          bool tracingEnabled = (false == Environment.HasShutdownStarted && 
            DB2Trace.IsTraceOn());
          ulong apiID = 0;

          if (tracingEnabled)
          {
            DB2Trace.PDEntry(CountTraceId);
          }

          if (tracingEnabled)
          {
              DB2Trace.PDExit1(CountTraceId, 0, apiID, 
              (uint)PD.CLASST.Int32, 0, (Object)_items.Count);
          }

          return _items.Count;			
        }
      } // Count
      
      /// <summary>
      /// Gets the <see cref="DB2Error"/> at the specified index.
      /// </summary>
      /// <param name="index">
      /// Zero based index to identify the <see cref="DB2Error"/> in the collection,
      /// to be returned to the user.
      /// </param>
      public DB2Error this[int index]
      {
        get
        {
          bool tracingEnabled = (false == Environment.HasShutdownStarted && 
            DB2Trace.IsTraceOn());
          ulong apiID = 0;

          if (tracingEnabled)
          {
            DB2Trace.PDEntry1(
              IndexerTraceId, 
              (uint)PD.CLASST.Int32, 0, (Object)index);
          }

          if (tracingEnabled)
          {
           DB2Trace.PDExit(IndexerTraceId, 0, apiID);
          }

          // An out-of-range index throws ArgumentOutOfRangeException from the list.
          return _items[index];
        }
      } // this[int index]

      //
      // internal methods 
      //
      internal void Add(DB2Error error)
      {
        // Mutates the error passed in: an error built with row number -1 and an offset of 3 ends
        // up with 2.
        error._iRowNumber += _iRowNumberOffset; 
        _items.Add(error);
      } // Add

      //
      // implement ICollection
      //
      /// <summary>
      /// Copies the elements of the <see cref="DB2ErrorCollection"/> to an array.
      /// </summary> 
      /// <param name="array">A one-dimensional array that returns a collection of <see cref="DB2Error"></see>.</param>
      /// <param name="index">The zero based index of the array, returned in the 
      /// collection, required to start the element to be copied.</param>
      public void CopyTo(Array array, int index)
      {
       bool tracingEnabled = (false == Environment.HasShutdownStarted && 
         DB2Trace.IsTraceOn());
       ulong apiID = 0;

       if (tracingEnabled)
       {
         DB2Trace.PDEntry2(CopyToTraceId, 
           (uint)PD.CLASST.Object, 0, array, (uint)PD.CLASST.Int32, 0, (Object)index);
       }

       ((ICollection)_items).CopyTo(array, index);

       if (tracingEnabled)
       {
         DB2Trace.PDExit(CopyToTraceId, 0, apiID);
       }
      } // CopyTo()

      /// <summary>
      /// Returns an enumerator that can iterate through the <see cref="DB2ErrorCollection"></see>.
      /// </summary>
      /// <returns>
      /// Returns an enumerator that uses to iterate through the <see cref="DB2ErrorCollection"></see>.
      /// </returns>
      public IEnumerator GetEnumerator()
      {
       bool tracingEnabled = (false == Environment.HasShutdownStarted && 
         DB2Trace.IsTraceOn());
       ulong apiID = 0;

       if (tracingEnabled)
       {
         DB2Trace.PDEntry(GetEnumeratorTraceId);
       }

       if (tracingEnabled)
       {
         DB2Trace.PDExit(GetEnumeratorTraceId, 0, apiID);
       }

       // The enumerator becomes invalid if the collection is changed during iteration.
       return ((IEnumerator)_items.GetEnumerator());
      } // GetEnumerator

      /// <summary>
      /// Clears the contents of the <see cref="DB2ErrorCollection"></see>.
      /// The total count becomes Zero.
      /// </summary>
      public void Clear()
      {
       bool tracingEnabled = (false == Environment.HasShutdownStarted && 
         DB2Trace.IsTraceOn());

       ulong apiID = 0;

       if (tracingEnabled)
       {
         DB2Trace.PDEntry(ClearTraceId);
       }

       // Offset is reset along with the items so a reused collection starts from zero.
       _iRowNumberOffset = 0;
       _items.Clear();

       if (tracingEnabled)
       {
         DB2Trace.PDExit(ClearTraceId, 0, apiID);
       }
      } // Clear()

      //
      // internal properties
      //
      internal bool ContainsUpdateDeleteConcurrencyViolation
      { 
         get
         {
            // Scans every error and stops at the first match; an empty collection gives false.
            foreach (DB2Error error in this)
            {
               if (error.IsUpdateDeleteConcurrencyViolation)
               {
                  return true;
               }
            }
            return false;
         }
      }

   } // class DB2ErrorCollection
} // namespace IBM.Data.DB2
