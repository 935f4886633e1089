/*
 * Declares an abstract large-object base that subclasses fill in with nullness, openness, sizing,
 * positioning, seeking, timestamps, truncation and file transfer. The class holds no state, so
 * every subclass owns its own data and any call order. The concrete members (Flags, Close,
 * GetLocator, Lock, Open, Release and Unlock) are not virtual, and each one throws
 * NotImplementedException, so subclasses cannot replace them.
 */
using System;
using System.IO;

namespace IBM.Data.DB2Types {
   /// <summary>
   /// Base type for large object values.
   /// </summary>
   [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
   public abstract class DB2SmartLOB : INullable {

      /// <summary>
      /// Protected, so only derived types can create an instance, and there are no fields to set
      /// up.
      /// </summary>
      protected DB2SmartLOB() {
      }

      public abstract bool IsOpen {
         get;
      }

      public abstract bool IsNull {
         get;
      }

      public abstract long EstimatedSize {
         get;
         set;
      }

      public abstract int ExtentSize {
         get;
         set;
      }

      public abstract long MaxBytes {
         get;
         set;
      }

      public abstract string SBSpace {
         get;
         set;
      }

      public abstract long Position {
         get;
         set;
      }

      /// <summary>
      /// The offset is relative to the chosen whence, and each subclass decides what the returned
      /// value means.
      /// </summary>
      public abstract long Seek(long offset, DB2SmartLOBWhence whence);

      public abstract int LastAccessTime {
         get;
      }

      public abstract int LastChangeTime {
         get;
      }

      public abstract int LastModificationTime {
         get;
      }

      public abstract int ReferenceCount {
         get;
      }

      public abstract long Size {
         get;
      }

      public abstract void Truncate(long offset);

      public abstract string ToFile(string filename, FileMode mode, DB2SmartLOBFileLocation fileLocation);

      public abstract void FromFile(string filename, bool appendToSmartLOB, DB2SmartLOBFileLocation fileLocation);

      /// <summary>
      /// Flags has no backing field, so both reading and writing it throw on every subclass.
      /// </summary>
      public int Flags {
         get {
            throw new NotImplementedException();
         }
         set {
            throw new NotImplementedException();
         }
      }

      public void Close() {
         throw new NotImplementedException();
      }

      public DB2SmartLOBLocator GetLocator() {
         throw new NotImplementedException();
      }

      public void Lock(long smartLOBOffset, DB2SmartLOBWhence whence, long range, DB2SmartLOBLockMode lockMode) {
         throw new NotImplementedException();
      }

      public void Open(DB2SmartLOBOpenMode mode) {
         throw new NotImplementedException();
      }

      public void Release() {
         throw new NotImplementedException();
      }

      public void Unlock(long smartLOBOffset, DB2SmartLOBWhence whence, long range) {
         throw new NotImplementedException();
      }
   }
}
