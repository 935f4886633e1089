/*
 * Holds one component fetched from the server: its identifying numbers and strings, its raw bytes,
 * and a type string. ComponentAsStream hands the bytes out as a stream and marks the component
 * consumed. IsPrimaryDoc classifies the component from the type string, and ToString joins the
 * descriptive fields for display.
 */
using System;
using System.Text;
using System.IO;
using System.Data.Common;
namespace IBM.Data.DB2
{
    //************************************************************
    /// <summary>
    /// Contains internal representation for each component we fetch from
    /// the server, and function to easily convert the component into 
    /// Stream
    /// </summary>
    //************************************************************
    internal sealed class DB2XsrComponent
    {
        internal Int64 _objectId;
        internal String _objectSchema;
        internal String _objectName;
        internal String _targetNamespace;
        internal String _schemaLocation;
        internal Int64 _componentId;
        internal byte[] _component;
        internal String _hType;
        /// <summary>
        /// False from construction; the first ComponentAsStream read sets it to true, and nothing
        /// here resets it.
        /// </summary>
        internal Boolean _bConsumed;

        //************************************************************
        /// <summary>
        /// constructor
        /// </summary>
        //************************************************************
        internal DB2XsrComponent(Int64 objectId, String objectSchema, String objectName, String targetNamespace, String schemaLocation, Int64 componentId, byte[] component, String hType)
        {
            this._objectId = objectId;
            this._objectSchema = objectSchema;
            this._objectName = objectName;
            this._targetNamespace = targetNamespace;
            this._schemaLocation = schemaLocation;
            this._componentId = componentId;
            this._component = component;
            this._hType = hType;

            _bConsumed = false;
        }


        //************************************************************
        /// <summary>
        /// Convert to Stream
        /// </summary>
        //************************************************************
        public Stream ComponentAsStream
        {
            get
            {
                // The flag is set before the stream is built, so it is true even if a null
                // _component makes the MemoryStream constructor throw; each read returns a new
                // stream over the same array.
                this._bConsumed = true;
                return new MemoryStream(_component);
            }
        }

        public Boolean IsPrimaryDoc()
        {
            // Case-sensitive prefix test: an hType of "P" or "PX" gives true, while "p", "S" or
            // null give false.
            if (null != _hType && _hType.StartsWith("P"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Fields are joined with ", " after hType, objectName and targetNamespace and with ","
            // elsewhere; null strings concatenate as empty, so hType "P", id 5, schema "S", name
            // "N" and two null strings give "P, 5,S,N, , ".
            sb.Append(_hType + ", " + _objectId + "," + _objectSchema + "," + _objectName + ", " + _targetNamespace + ", " + _schemaLocation);
            return sb.ToString();
        }


    }
}
