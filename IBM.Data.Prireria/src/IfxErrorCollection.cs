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

namespace IBM.Data.Prireria
{
   /// <summary>
   /// <para> IfxErrorCollection contains all the <see cref="IfxError"/> objects created by a <see cref="IfxException"/>. </para> 
   /// <para> There is only one <see cref="IfxException"/> that results, even if some 
   ///    of the errors are warnings. </para> 
   /// <para> A collection of one or more <see cref="IfxError"/> objects that give detailed information about data-source errors and warnings.</para>
   /// </summary> 
   /// <remarks> 
   /// <para> The <see cref="IfxException"/> class provides information about exceptions that occur while the 
   /// provider is executing commands against a data 
   /// source.</para>
   /// <para>The <see cref="IfxErrorCollection"/> always contains at least one <see cref="IfxError"/> object.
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
   /// using IBM.Data.Prireria;
   ///
   /// namespace examples
   /// {
   ///    public class IfxExceptionDemo : System.Windows.Forms.Form
   /// {
   ///       #region implementation
   ///
   ///       public IfxExceptionDemo()
   ///       {
   ///       cmdExceptionSample.Click += new EventHandler(cmdExceptionSample_Click);
   ///       cmdExit.Click += new EventHandler(cmdExit_Click);
   ///       } // IfxExceptionDemo()
   ///
   ///       private void cmdExceptionSample_Click(object sender, EventArgs e)
   ///    {
   ///          IfxConnection con = null;
   ///
   ///       try
   ///       {
   ///          con = new IfxConnection("Database=prireria; User ID=prireria; PassWord=userpass");
   ///          con.Open();
   ///       }
   ///       catch (IfxException ifxe)
   ///       {
   ///          MessageBox.Show("Connection failed: " + ifxe.GetType().Name + " caught.");
   ///
   ///
   ///          MessageBox.Show(ifxe.Errors.Count + " error(s) generated.  Results:\n" + ifxe.ToString());
   ///       }
   ///       finally
   ///       {
   ///          if (con != null)
   ///             con.Close();
   ///       } // finally
   /// 
   ///       } // cmdExceptionSample_Click()
   ///       #endregion
   /// } // class IfxExceptionDemo
   /// } // namespace examples 
   ///
   /// </code>
   /// <seealso cref=" IBM.Data.Prireria.IfxError"/>
   /// <seealso cref="IBM.Data.Prireria.IfxException"/>
   /// </example>
   [Serializable]
   public sealed class IfxErrorCollection : ICollection
   {
      private const uint ConstructorTraceId = 446824640u;
      private const uint CountTraceId = 446891696u;
      private const uint IndexerTraceId = 446891697u;
      private const uint CopyToTraceId = 446891698u;
      private const uint GetEnumeratorTraceId = 446891699u;
      private const uint ClearTraceId = 446891700u;

      /// <summary>
      /// Added to each error's row number as it is added; reset to zero by Clear.
      /// </summary>
      int _iRowNumberOffset = 0; 
		
      // Built by the IfxException(IfxError) constructor
      List<IfxError> _items = new List<IfxError>();
        
      /// <summary>
      /// Type void constructor.
      /// </summary>
      internal IfxErrorCollection()
      {
        bool tracingEnabled = (false == Environment.HasShutdownStarted && 
          IfxTrace.IsTraceOn());
        ulong apiID = 0;

        if (tracingEnabled)
        {
          IfxTrace.PDEntry(ConstructorTraceId);
        }

        if (tracingEnabled)
        {
          IfxTrace.PDExit(
		    ConstructorTraceId, 0, apiID
		  );
        }
      } // IfxErrorCollection()

      /// <summary> 
      /// <para>Internal function to set the row number offset to be added to parameter information 
      /// in sub-sequently created <see cref="IfxError"/> objects. </para>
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
      /// <para>Gets the number of <see cref="IfxError"/> objects in the collection.</para>
      /// </summary>
      /// <value>
      /// <para>The number of <see cref="IfxError"/> in the collection </para>
      /// </value>
      public int Count
      {
        get
        {
          bool tracingEnabled = (false == Environment.HasShutdownStarted && 
            IfxTrace.IsTraceOn());
          ulong apiID = 0;

          if (tracingEnabled)
          {
            IfxTrace.PDEntry(CountTraceId);
          }

          if (tracingEnabled)
          {
              IfxTrace.PDExit1(CountTraceId, 0, apiID, 
              (uint)PD.CLASST.Int32, 0, (Object)_items.Count);
          }

          return _items.Count;			
        }
      } // Count
      
      /// <summary>
      /// Gets the <see cref="IfxError"/> at the specified index.
      /// </summary>
      /// <param name="index">
      /// Zero based index to identify the <see cref="IfxError"/> in the collection,
      /// to be returned to the user.
      /// </param>
      public IfxError this[int index]
      {
        get
        {
          bool tracingEnabled = (false == Environment.HasShutdownStarted && 
            IfxTrace.IsTraceOn());
          ulong apiID = 0;

          if (tracingEnabled)
          {
            IfxTrace.PDEntry1(
              IndexerTraceId, 
              (uint)PD.CLASST.Int32, 0, (Object)index);
          }

          if (tracingEnabled)
          {
           IfxTrace.PDExit(IndexerTraceId, 0, apiID);
          }

          // An out-of-range index throws ArgumentOutOfRangeException from the list.
          return _items[index];
        }
      } // this[int index]

      //
      // internal methods 
      //
      internal void Add(IfxError error)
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
      /// Copies the elements of the <see cref="IfxErrorCollection"/> to an array.
      /// </summary> 
      /// <param name="array">A one-dimensional array that returns a collection of <see cref="IfxError"></see>.</param>
      /// <param name="index">The zero based index of the array, returned in the 
      /// collection, required to start the element to be copied.</param>
      public void CopyTo(Array array, int index)
      {
       bool tracingEnabled = (false == Environment.HasShutdownStarted && 
         IfxTrace.IsTraceOn());
       ulong apiID = 0;

       if (tracingEnabled)
       {
         IfxTrace.PDEntry2(CopyToTraceId, 
           (uint)PD.CLASST.Object, 0, array, (uint)PD.CLASST.Int32, 0, (Object)index);
       }

       ((ICollection)_items).CopyTo(array, index);

       if (tracingEnabled)
       {
         IfxTrace.PDExit(CopyToTraceId, 0, apiID);
       }
      } // CopyTo()

      /// <summary>
      /// Returns an enumerator that can iterate through the <see cref="IfxErrorCollection"></see>.
      /// </summary>
      /// <returns>
      /// Returns an enumerator that uses to iterate through the <see cref="IfxErrorCollection"></see>.
      /// </returns>
      public IEnumerator GetEnumerator()
      {
       bool tracingEnabled = (false == Environment.HasShutdownStarted && 
         IfxTrace.IsTraceOn());
       ulong apiID = 0;

       if (tracingEnabled)
       {
         IfxTrace.PDEntry(GetEnumeratorTraceId);
       }

       if (tracingEnabled)
       {
         IfxTrace.PDExit(GetEnumeratorTraceId, 0, apiID);
       }

       // The enumerator becomes invalid if the collection is changed during iteration.
       return ((IEnumerator)_items.GetEnumerator());
      } // GetEnumerator

      /// <summary>
      /// Clears the contents of the <see cref="IfxErrorCollection"></see>.
      /// The total count becomes Zero.
      /// </summary>
      public void Clear()
      {
       bool tracingEnabled = (false == Environment.HasShutdownStarted && 
         IfxTrace.IsTraceOn());

       ulong apiID = 0;

       if (tracingEnabled)
       {
         IfxTrace.PDEntry(ClearTraceId);
       }

       // Offset is reset along with the items so a reused collection starts from zero.
       _iRowNumberOffset = 0;
       _items.Clear();

       if (tracingEnabled)
       {
         IfxTrace.PDExit(ClearTraceId, 0, apiID);
       }
      } // Clear()

      //
      // internal properties
      //
      internal bool ContainsCanNotGetScrollableCursorError
      { 
         get
         {
            // All three Contains checks scan every error and stop at the first match; an empty
            // collection gives false.
            foreach (IfxError error in this)
            {
               if (error.IsACanNotGetScrollableCursorError)
               {
                  return true;
               }
            }
            return false;
         }
      }

      internal bool ContainsUpdateDeleteConcurrencyViolation
      { 
         get
         {
            foreach (IfxError error in this)
            {
               if (error.IsUpdateDeleteConcurrencyViolation)
               {
                  return true;
               }
            }
            return false;
         }
      }

      internal bool ContainsProcessingCanceled
      { 
         get
         {
            foreach (IfxError error in this)
            {
               if (error.IsProcessingCanceled)
               {
                  return true;
               }
            }
            return false;
         }
      }

   } // class IfxErrorCollection
} // namespace IBM.Data.Prireria
