/*
 * Exposes the rows of an IfxDataReader as a flat XML node stream through the XmlReader API, and
 * loads such streams into XPathDocument objects. IfxXmlReader gives fixed answers for the
 * XmlReader features it does not model, and it owns the cursor state shared with its subclass: the
 * read state, the selected attribute index (-1 means the element itself) and a flag for
 * ReadAttributeValue. IfxForXmlReader overrides navigation so that each data row becomes one
 * element whose attributes are the row's non-null columns. When requested, a run of schema
 * elements built from GetSchemaTable comes before the rows. Callers set DoSchema before the first
 * Read, then alternate Read with the attribute moves before asking for Name and Value;
 * IfxXmlAdapter drains a command's XML reader into an XPathDocument.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Text;

namespace IBM.Data.Prireria
{
    //
    // Class      : IfxXmlReader
    // Description:
    //
    // An IfxXmlReader is an implementation of the abstract class XmlReader
    //
    // IfxForXmlReader is derived from it.

    internal abstract class IfxXmlReader : XmlReader
    {
        /// <summary>
        /// Read state reported by ReadState, EOF, Depth and HasValue, and tested by most members
        /// before they touch data; subclasses advance it in Read and Close.
        /// </summary>
        internal ReadState _readState;		// current read state of the reader

        // The current index of the atttribute that is exposed through the 
        //  XmlReader.{Name, Value, NodeType, etc} properties. -1 if no selected attribute
        internal int _currentAttributeIndex = 0;

        // Set once the value of the selected attribute has been read through ReadAttributeValue.
        internal bool _attributeValueRead = false;

        /// <summary>
        /// Puts the reader before its first node: state Initial and no attribute selected. Setting
        /// the index to -1 here overrides the field initializer of 0, so NodeType reports Element
        /// until an attribute is chosen.
        /// </summary>
        internal IfxXmlReader()
            : base()
        {

            // Trace calls in this file sit behind this same pair of checks, so no entry or exit
            // record is written once the runtime has begun shutting down or while tracing is off.
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446824650u);
            }

            _readState = System.Xml.ReadState.Initial;
            _currentAttributeIndex = -1;

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446824650u, 0, 0ul);
            }
        }


        //
        // XmlReader members
        // 

        public override string NamespaceURI
        {
            // Namespaces are not modelled, so the empty namespace is returned whatever node is
            // current.
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890265u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890265u, 0, 0ul);
                }

                return "";
            }
        }

        /// <summary>
        /// Attribute values are reported as double-quoted; IfxForXmlReader.ReadOuterXml reads this
        /// property when it wraps each value, so changing it changes that output too.
        /// </summary>
        public override char QuoteChar
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446891737u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446891737u, 0, 0ul);
                }

                return '\"';

            }
        }

        /// <summary>
        /// No xml:lang scope is tracked, so the empty string is returned for any node.
        /// </summary>
        public override string XmlLang
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446891738u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446891738u, 0, 0ul);
                }

                return "";

            }
        }

        /// <summary>
        /// No xml:space scope is tracked either, so XmlSpace.None is returned whatever the node.
        /// </summary>
        public override XmlSpace XmlSpace
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446891739u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446891739u, 0, 0ul);
                }

                return XmlSpace.None;
            }
        }

        /// <summary>
        /// No document location is known, so the base URI is the empty string.
        /// </summary>
        public override string BaseURI
        {
            // Not supported
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890264u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890264u, 0, 0ul);
                }

                return "";
            }
        }

        /// <summary>
        /// Names carry no prefix, which is why LocalName can simply return Name.
        /// </summary>
        public override string Prefix
        {
            // Not supported
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890263u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890263u, 0, 0ul);
                }

                return "";
            }
        }

        /// <summary>
        /// No name table is kept, so callers that atomize names through it get
        /// NotSupportedException.
        /// </summary>
        public override XmlNameTable NameTable
        {
            // Not supported
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890259u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890259u, 0, 0ul);
                }

                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Without prefixes the local name equals the qualified name, so this defers to Name, which
        /// dispatches to the subclass override.
        /// </summary>
        public override string LocalName
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446891740u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446891740u, 0, 0ul);
                }

                return Name;
            }
        }

        /// <summary>
        /// Elements are never reported as empty, whatever the number of attributes.
        /// </summary>
        public override bool IsEmptyElement
        {
            // Not supported
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890274u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890274u, 0, 0ul);
                }

                return false;

            }
        }

        /// <summary>
        /// No attribute is reported as coming from a DTD or schema default.
        /// </summary>
        public override bool IsDefault
        {
            // Not supported
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890271u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890271u, 0, 0ul);
                }

                return false;
            }
        }

        /// <summary>
        /// The base name is null for any node; IfxForXmlReader supplies table, column and schema
        /// names instead.
        /// </summary>
        public override string Name
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890275u);
                }
                string r = null;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDData1(446890275u, 10u, 6u, 0, r);
                }
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890275u, 0, 0ul);
                }

                return r;
            }
        }
        /// <summary>
        /// Only two node kinds exist here: Element while the index is -1 and Attribute for any
        /// other index, for example after MoveToAttribute(2). The read state is not consulted, so
        /// an Initial reader also reports Element.
        /// </summary>
        public override XmlNodeType NodeType
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890273u);
                }
                XmlNodeType r;

                if (_currentAttributeIndex == -1)
                {
                    r = XmlNodeType.Element;
                }
                else
                {
                    r = XmlNodeType.Attribute;
                }


                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit1(446890273u, 0, 0ul, 6u, 0, r);
                }

                return r;
            }
        }
        /// <summary>
        /// Returns the shared field with no side effect, so it reflects the last Read or Close.
        /// </summary>
        public override ReadState ReadState
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890272u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit1(446890272u, 0, 0ul, 6u, 0, _readState);
                }

                return _readState;

            }
        }
        /// <summary>
        /// The base reports no attributes; IfxForXmlReader returns the data reader's field count
        /// instead.
        /// </summary>
        public override int AttributeCount
        {
            // Not supported
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890270u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890270u, 0, 0ul);
                }

                return 0;
            }
        }

        /// <summary>
        /// True only after Read has stored EndOfFile; a Closed reader reports false.
        /// </summary>
        public override bool EOF
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890269u);
                }
                bool r = _readState == ReadState.EndOfFile;


                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit1(446890269u, 0, 0ul, 34u, 0, r);
                }

                return r;
            }
        }
        /// <summary>
        /// The base returns the empty string for any index, with no range or state check.
        /// </summary>
        public override string this[int i]
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890260u);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890260u, 0, 0ul);
                }

                return "";
            }
        }

        /// <summary>
        /// Lookup by name likewise returns the empty string for any name.
        /// </summary>
        public override string this[string name]
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry1(446890261u, 6u, 0, name);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890261u, 0, 0ul);
                }

                return "";
            }
        }

        /// <summary>
        /// Namespace-qualified lookup is unsupported and throws after tracing.
        /// </summary>
        public override string this[string name, string namespaceURI]
        {
            // Not supported
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry2(446890262u, 6u, 0, name, 6u, 0, namespaceURI);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890262u, 0, 0ul);
                }

                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The document is flat: the current node sits at depth 0 while Interactive and -1 in any
        /// other state, and attributes report the same depth as their element.
        /// </summary>
        public override int Depth
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890268u);
                }
                int r;

                if (_readState == ReadState.Interactive)
                    r = 0;
                else
                    r = -1;


                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit1(446890268u, 0, 0ul, 13u, 0, r);
                }

                return r;
            }
        }
        /// <summary>
        /// Depends only on the read state, so an element reports a value too while Interactive,
        /// even though its Value is the empty string.
        /// </summary>
        public override bool HasValue
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890267u);
                }
                bool r;


                if (_readState == ReadState.Interactive)
                    r = true;
                else
                    r = false;

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit1(446890267u, 0, 0ul, 34u, 0, r);
                }

                return r;
            }

        }
        /// <summary>
        /// The base value is empty; ReadString below calls this property virtually, so it reaches
        /// the subclass override.
        /// </summary>
        public override string Value
        {
            // Not supported
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890266u);
                }
                string r = "";


                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit1(446890266u, 0, 0ul, 6u, 0, r);
                }

                return r;
            }
        }


        // Methods
        public override bool Read()
        {
            // Reports no further nodes and leaves _readState as it was, so a subclass that keeps
            // this Read stays in Initial.
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890258u);
            }
            bool r = false;


            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDData1(446890258u, 10u, 6u, 0, _readState);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890258u, 0, 0ul, 34u, 0, r);
            }

            return r;
        }

        /// <summary>
        /// The base releases nothing and leaves the state unchanged; IfxForXmlReader closes its
        /// data reader and moves to Closed.
        /// </summary>
        public override void Close()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890257u);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890257u, 0, 0ul);
            }
        }

        /// <summary>
        /// The base has no attributes, so the selection never moves from here.
        /// </summary>
        public override bool MoveToFirstAttribute()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890256u);
            }
            bool r = false;


            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890256u, 0, 0ul, 34u, 0, r);
            }


            return r;
        }

        public override bool MoveToNextAttribute()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890255u);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDData1(446890255u, 5u, 34u, 0, _currentAttributeIndex);
            }
            // The index is traced before and after, but the base never moves it and always answers
            // false.
            bool r = false;
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDData1(446890255u, 10u, 6u, 0, _currentAttributeIndex);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890255u, 0, 0ul, 34u, 0, r);
            }

            return r;
        }

        /// <summary>
        /// Returns null outside Interactive and the empty string inside, whatever i is; the
        /// selection is not changed.
        /// </summary>
        public override string GetAttribute(int i)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890246u, 13u, 0, i);
            }

            if (_readState != ReadState.Interactive)
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890246u, 0, 0ul);
                }
                return null;
            }
            else
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890246u, 0, 0ul);
                }
                return "";
            }
        }

        /// <summary>
        /// Same rule as the ordinal overload: null unless Interactive, otherwise the empty string
        /// for any name.
        /// </summary>
        public override string GetAttribute(string name)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890247u, 6u, 0, name);
            }

            if (_readState != ReadState.Interactive)
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890247u, 0, 0ul);
                }
                return null;
            }
            else
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890247u, 0, 0ul);
                }
                return "";
            }
        }

        /// <summary>
        /// Namespace-qualified attribute lookup is unsupported.
        /// </summary>
        public override string GetAttribute(string name, string namespaceURI)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry2(446890248u, 6u, 0, name, 6u, 0, namespaceURI);
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890248u, 0, 0ul);
            }

            throw new NotSupportedException();

        }

        /// <summary>
        /// Selects attribute i only while Interactive and re-arms ReadAttributeValue; in other
        /// states the call is ignored. i is stored as given, so callers must pass 0 to
        /// AttributeCount - 1 for later Name and Value calls to resolve.
        /// </summary>
        public override void MoveToAttribute(int i)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890244u, 13u, 0, i);
            }


            if (_readState == ReadState.Interactive)
            {
                _currentAttributeIndex = i;
                _attributeValueRead = false;
            }


            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDData1(446890244u, 20u, 6u, 0, _currentAttributeIndex);
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890244u, 0, 0ul);
            }
        }

        /// <summary>
        /// The base finds no attribute by name, so it returns false and keeps the current index.
        /// </summary>
        public override bool MoveToAttribute(string name)
        {
            bool b = false;

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890253u, 6u, 0, name);
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDData1(446890253u, 10u, 6u, 0, _currentAttributeIndex);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890253u, 0, 0ul, 34u, 0, b);
            }

            return b;
        }

        /// <summary>
        /// Namespace-qualified moves are unsupported.
        /// </summary>
        public override bool MoveToAttribute(string name, string ns)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry2(446890254u, 6u, 0, name, 6u, 0, ns);
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890254u, 0, 0ul);
            }

            throw new NotSupportedException();

        }

        /// <summary>
        /// Returns to the element by clearing the index to -1 and re-arms ReadAttributeValue.
        /// Outside Interactive, including Initial before the first Read, nothing changes and false
        /// is returned.
        /// </summary>
        public override bool MoveToElement()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890252u);
            }
            bool rc = false;

            if (_readState == ReadState.Interactive)
            {
                _currentAttributeIndex = -1;
                _attributeValueRead = false;
                rc = true;
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890252u, 0, 0ul, 34u, 0, rc);
            }

            return rc;
        }

        /// <summary>
        /// Null outside Interactive; inside, the empty string, since elements here have no child
        /// content. The cursor does not advance.
        /// </summary>
        public override string ReadInnerXml()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890251u);
            }
            if (_readState != ReadState.Interactive)
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890251u, 0, 0ul);
                }
                return null;
            }
            else
            {

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890251u, 0, 0ul);
                }
                return "";
            }
        }

        /// <summary>
        /// The base has no markup to report: null outside Interactive, otherwise the empty string.
        /// </summary>
        public override string ReadOuterXml()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890250u);
            }
            if (_readState != ReadState.Interactive)
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890250u, 0, 0ul);
                }
                return null;
            }
            else
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890250u, 0, 0ul);
                }
                return "";
            }
        }

        /// <summary>
        /// Returns Value through a virtual call, so on IfxForXmlReader it yields the selected
        /// column's text, or the empty string on an element; the reader is not advanced.
        /// </summary>
        public override string ReadString()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890249u);
            }

            if (_readState != ReadState.Interactive)
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890249u, 0, 0ul);
                }

                return null;
            }
            else
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890249u, 0, 0ul);
                }

                return Value;
            }

        }

        /// <summary>
        /// Namespace prefixes are not resolved, so lookup throws.
        /// </summary>
        public override string LookupNamespace(string prefix)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890245u, 6u, 0, prefix);
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890245u, 0, 0ul);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// The flag is cleared by Read, MoveToAttribute, MoveToElement and the subclass attribute
        /// moves. Example: after MoveToAttribute(1) the first call returns true and the second
        /// false; with the index at -1 every call returns false.
        /// </summary>
        public override bool ReadAttributeValue()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890243u);
            }
            bool b = false;
            // A selected attribute (index 0 or more) reports its value once until the next move.
            // The index does not move.
            if (_currentAttributeIndex >= 0 && !_attributeValueRead)
            {
                b = true;
                _attributeValueRead = true;
            }


            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890243u, 0, 0ul, 34u, 0, b);
            }

            return b;
        }

        /// <summary>
        /// No entity reference nodes are produced, so resolving one is unsupported.
        /// </summary>
        public override void ResolveEntity()
        {

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890242u);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890242u, 0, 0ul);
            }

            throw new NotSupportedException();
        }

    }

    /// <summary>
    /// Walks an IfxDataReader as XML. In the data phase each Read advances the data reader one row;
    /// the element is named from the command text, and attributes are column name and value pairs
    /// with null columns skipped. In the optional schema phase, _currentSchemaPos counts Reads:
    /// position 0 is Root, position 1 is ElementType carrying the table name, and positions 2 to
    /// _schemaRows + 1 each describe one result column. After that the same Read call switches to
    /// the data rows.
    /// </summary>
    internal sealed class IfxForXmlReader : IfxXmlReader
    {

        /// <summary>
        /// Supplies rows, names, values and the schema table; Close closes it through this
        /// reference.
        /// </summary>
        private IfxDataReader _dataReader;

        /// <summary>
        /// Fetched once at schema position 0 and null until then. That is why Value tests
        /// _bDoSchema before reading it.
        /// </summary>
        private DataTable _schemaTb;

        /// <summary>
        /// Besides starting the schema phase, this makes each data Read arm _bSchemaAttribute and
        /// makes Value format DateTime columns.
        /// </summary>
        private bool _bDoSchema;			// do we first output the table schema
        /// <summary>
        /// While true, Name, Value, Read and the attribute moves answer from schema positions
        /// instead of the data reader; Read clears it after the last schema row.
        /// </summary>
        private bool _bInSchema;			// are we currently outputting the schema
        /// <summary>
        /// Armed by each successful data Read when DoSchema is on. The first MoveToFirstAttribute
        /// or MoveToNextAttribute afterwards consumes it and returns true without landing on a
        /// column.
        /// </summary>
        private bool _bSchemaAttribute;	// This is to get around the bug in the XmlTextWriter
        // which writes both attribute fields
        // for GetBaseSchma on MoveToFirstAttribute
        private int _currentSchemaPos = 0;
        /// <summary>
        /// Number of rows in _schemaTb, one per result column. The schema phase ends when
        /// _currentSchemaPos reaches _schemaRows + 1.
        /// </summary>
        private int _schemaRows = 0;

        /// <summary>
        /// Schema position starts at -1 so that, in schema mode, the first Read lands on position 0
        /// (Root) and the second loads the schema table. All flags stay off until DoSchema is set.
        /// </summary>
        internal IfxForXmlReader(IfxDataReader dr)
            : base()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446824753u);
            }
            _dataReader = dr;

            _currentSchemaPos = -1;
            _bInSchema = false;
            _bSchemaAttribute = false;
            _bDoSchema = false;

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446824753u, 0, 0ul);
            }
        }

        /// <summary>
        /// Write-only. Setting it true before the first Read enters the schema phase from position
        /// -1. Setting it false also ends any schema phase at once, and later data Reads then skip
        /// the DateTime formatting.
        /// </summary>
        internal bool DoSchema
        {
            set
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry1(446824789u, 34u, 0, value);
                }

                _bDoSchema = value;
                _bInSchema = _bDoSchema;
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446824789u, 0, 0ul);
                }
            }
        }
        /// <summary>
        /// Null outside Interactive. Otherwise the element or the selected attribute is named from
        /// the data reader, or from fixed schema names in the schema phase.
        /// </summary>
        public override string Name
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890324u);
                }

                string r = null;

                if (_readState == ReadState.Interactive)
                {
                    r = "";
                    // The index is -1 on the element itself and a column ordinal on an attribute.
                    if (_currentAttributeIndex != -1)
                    {
                        if (_bInSchema == false)
                        {
                            r = _dataReader.GetName(_currentAttributeIndex);
                        }
                        else
                        {
                            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                            {
                                IfxTrace.PDData1(446890324u, 5u, 6u, 0, _currentSchemaPos);
                            }
                            // The ElementType element at position 1 has one attribute, named
                            // "name"; every attribute at later positions is named "AttributeType".
                            if (_currentSchemaPos == 1)
                                r = "name";
                            else
                                r = "AttributeType";
                        }

                    }
                    else
                    {
                        if (_bInSchema == false)
                        {
                            r = _dataReader.GetTableNameFromCommandText();
                        }
                        else
                        {
                            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                            {
                                IfxTrace.PDData1(446890324u, 6u, 13u, 0, _currentSchemaPos);
                            }
                            // Position 0 gives Root, 1 gives ElementType, and each
                            // column-describing position from 2 on gives "name".
                            if (_currentSchemaPos == 0)
                                r = "Root";
                            else if (_currentSchemaPos == 1)
                                r = "ElementType";
                            else
                                r = "name";
                        }
                    }
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit1(446890324u, 0, 0ul, 6u, 0, r);
                }

                return r;
            }

        }
        /// <summary>
        /// Counts every column, including null ones that MoveToNextAttribute skips. The count is
        /// the same in the schema phase.
        /// </summary>
        public override int AttributeCount
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890319u);
                }
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit1(446890319u, 0, 0ul, 13u, 0, _dataReader.FieldCount);
                }

                return _dataReader.FieldCount;
            }
        }

        /// <summary>
        /// Current row's column i as text, with no read-state check; a DBNull field gives the empty
        /// string, and range errors come from the data reader.
        /// </summary>
        public override string this[int i]
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry1(446890309u, 13u, 0, i);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890309u, 0, 0ul);
                }

                return _dataReader.GetValue(i).ToString();
            }
        }

        /// <summary>
        /// Column looked up by name on the current row and returned as text, whatever the read
        /// state.
        /// </summary>
        public override string this[string name]
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry1(446890310u, 6u, 0, name);
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890310u, 0, 0ul);
                }

                return _dataReader[name].ToString();
            }
        }

        /// <summary>
        /// Empty string outside Interactive or on an element. For a data attribute it is the column
        /// text. In the schema phase, position 1 yields the table name; each later position reads
        /// schema row position - 2, and the index picks "attr value", ColumnName or DataType for 0,
        /// 1 or 2.
        /// </summary>
        public override string Value
        {
            get
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDEntry(446890315u);
                }
                string r = "";

                if (_readState == ReadState.Interactive)
                {
                    if (NodeType == XmlNodeType.Attribute)
                    {
                        if (_bInSchema == false)
                        {
                            // _bDoSchema is tested first so that _schemaTb, which is null without
                            // a schema phase, is not touched. Schema row i is taken to describe
                            // column i, matched by the attribute index.
                            if ((_bDoSchema == false) || (_schemaTb.Rows[_currentAttributeIndex]["DataType"].ToString() != "System.DateTime"))
                            {
                                // Non-DateTime values use their own ToString, so number formatting
                                // follows the current culture.
                                r = _dataReader.GetValue(_currentAttributeIndex).ToString();
                            }
                            else
                            {	// DateTimes must be output in W3C format to be valid
                                // The format gives microsecond precision with a zone offset, for
                                // example 2001-02-03T04:05:06.000000-05:00. The invariant culture
                                // keeps the separators and calendar fixed. A DateTime column
                                // holding DBNull would fail this cast, but MoveToNextAttribute
                                // skips null fields.
                                r = ((DateTime)_dataReader.GetValue(_currentAttributeIndex)).ToString(@"yyyy-MM-ddTHH:mm:ss.ffffffzzz", System.Globalization.CultureInfo.InvariantCulture);
                            }


                        }
                        else
                        {

                            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                            {
                                IfxTrace.PDData1(446890315u, 5u, 13u, 0, _currentSchemaPos);
                            }
                            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                            {
                                IfxTrace.PDData1(446890315u, 15u, 13u, 0, _currentAttributeIndex);
                            }
                            // Position 1 is the ElementType element, whose single attribute
                            // carries the table name from the command text.
                            if (_currentSchemaPos == 1)
                                r = _dataReader.GetTableNameFromCommandText();
                            else
                            {
                                if (_currentAttributeIndex == 1)
                                {
                                    // Position 2 maps to schema row 0. With three columns,
                                    // positions 2, 3 and 4 cover rows 0, 1 and 2.
                                    r = (String)_schemaTb.Rows[_currentSchemaPos - 2]["ColumnName"];
                                }
                                else if (_currentAttributeIndex == 2)
                                    r = _schemaTb.Rows[_currentSchemaPos - 2]["DataType"].ToString();
                                else
                                    r = "attr value";
                            }
                        }
                    }
                }

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit1(446890315u, 0, 0ul, 6u, 0, r);
                }

                return r;
            }


        }

        /// <summary>
        /// In the schema phase it steps _currentSchemaPos and returns true. Once past the last
        /// schema row it falls through to the data reader in the same call. From then on it returns
        /// the data reader's answer, with EndOfFile recorded when no row is left.
        /// </summary>
        public override bool Read()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890307u);
            }

            // Example with 3 schema rows: Reads move the position from -1 to 0 (Root), then 0 to 1
            // (loads the schema), then to 2, 3 and 4. On the next Read the position is 4, which
            // equals 3 + 1, so the schema phase ends and this call reads the first data row.
            if ((_bInSchema == true) && (_currentSchemaPos > 0) && (_currentSchemaPos == (_schemaRows + 1)))
            {
                _bInSchema = false;
                _currentAttributeIndex = -1;
            }

            // Each new node re-arms ReadAttributeValue.
            _attributeValueRead = false;
            bool b;
            if (_bInSchema == false)
            {
                // A false result moves to EndOfFile. Later calls still ask the data reader again
                // and stay at EndOfFile while it returns false.
                b = _dataReader.Read();
                if (b)
                {
                    _readState = ReadState.Interactive;
                    _currentAttributeIndex = -1;	// init attribute couter

                    // The flag is re-armed for every row, not only the first, so each row's first
                    // attribute move is consumed.
                    if (_bDoSchema)
                        _bSchemaAttribute = true;	// Little trick to get around bug in XmlTextWriter

                }
                else
                    _readState = ReadState.EndOfFile;
            }
            else
            {
                // Position 0 is reached on the second Read of a fresh reader, so the schema table
                // is loaded before any column-describing position is used.
                if (_currentSchemaPos == 0)
                {
                    _schemaTb = _dataReader.GetSchemaTable();
                    _schemaRows = _schemaTb.Rows.Count;
                    if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                    {
                        IfxTrace.PDData1(446890307u, 20u, 13u, 0, _schemaRows);
                    }
                }

                _currentSchemaPos++;
                // From position 2 on, each Read starts on attribute 0, so NodeType reports
                // Attribute straight after Read. Positions 0 and 1 keep whatever index was
                // selected before, -1 on a fresh reader.
                if (_currentSchemaPos > 1)
                    _currentAttributeIndex = 0;	// Start of attribute fields
                // starts at 0.

                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDData1(446890307u, 5u, 13u, 0, _currentSchemaPos);
                }

                // A schema-phase Read never reports the end of input.
                b = true;

                _readState = ReadState.Interactive;
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDData1(446890307u, 10u, 6u, 0, _readState);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890307u, 0, 0ul, 34u, 0, b);
            }

            return b;
        }

        /// <summary>
        /// Closes the data reader and moves to Closed. EOF then reports false, and the
        /// state-checked members return null or false.
        /// </summary>
        public override void Close()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890306u);
            }
            _dataReader.Close();
            _readState = ReadState.Closed;
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890306u, 0, 0ul);
            }
        }

        /// <summary>
        /// Clears the ReadAttributeValue flag. In the data phase it returns true and selects field
        /// 0 even when that field is null, unlike MoveToNextAttribute; field count and read state
        /// are not checked.
        /// </summary>
        public override bool MoveToFirstAttribute()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890305u);
            }
            bool b = false;
            _attributeValueRead = false;

            if (_bInSchema == false)
            {
                // While armed, the flag is consumed, the reader stays on the element (index -1)
                // and true is returned. A following MoveToNextAttribute then steps from -1 to the
                // first non-null column, for example to column 1 when column 0 is null.
                if (_bSchemaAttribute)	// Little trick to get around bug in XmlTextWriter
                {
                    _bSchemaAttribute = false;
                    _currentAttributeIndex = -1;
                }
                else
                    _currentAttributeIndex = 0;
                b = true;
            }
            else
            {
                // Schema positions 1 and later have attributes, starting at index 0. At Root
                // (position 0) or before it, false is returned and the index is unchanged.
                if (_currentSchemaPos >= 1)
                {
                    _currentAttributeIndex = 0;
                    b = true;
                }
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890305u, 0, 0ul, 34u, 0, b);
            }

            return b;
        }

        /// <summary>
        /// Returns false outside Interactive. In the data phase it steps to the next non-null
        /// column; in the schema phase it steps within a fixed bound that depends on the position.
        /// </summary>
        public override bool MoveToNextAttribute()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890304u);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDData1(446890304u, 5u, 13u, 0, _currentAttributeIndex);
            }

            bool b = false;
            // Any move re-arms ReadAttributeValue, even one that returns false.
            _attributeValueRead = false;

            if (_readState == ReadState.Interactive)
            {
                if (_bInSchema == false)
                {
                    // Consumes the flag set by Read and returns true with the index unchanged.
                    if (_bSchemaAttribute) // This is to get around the bug in the XmlTextWriter
                    // which writes both attribute fields
                    // for GetBaseSchma on MoveToFirstAttribute
                    {
                        _bSchemaAttribute = false;
                        b = true;
                    }
                    else
                    {

                        // Example with 4 fields at index 0, where field 1 is null and field 2 is
                        // not: the index stops at 2 and true is returned. On the next call field 3
                        // is null, so the loop ends with false and the index left at 3. Further
                        // calls also return false until Read resets it.
                        while (_currentAttributeIndex < (_dataReader.FieldCount - 1))
                        {
                            _currentAttributeIndex++;
                            if (!_dataReader.IsDBNull(_currentAttributeIndex))
                            {
                                b = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Position 1 has one attribute, reachable from -1 by this step or set directly
                    // by MoveToFirstAttribute.
                    if (_currentSchemaPos == 1)	// Name field
                    {
                        if (_currentAttributeIndex < 0)
                        {
                            _currentAttributeIndex++;
                            b = true;
                        }
                    }
                    else if (_currentSchemaPos <= 4)
                    {
                        // Positions 2 to 4 allow indexes 0, 1 and 2, which Value maps to "attr
                        // value", ColumnName and DataType.
                        if (_currentAttributeIndex < 2)
                        {
                            _currentAttributeIndex++;
                            b = true;
                        }
                    }
                    else
                    {
                        // Above position 4 the index may rise to _schemaRows - 1. For example,
                        // with 6 schema rows at position 5 it can reach 5; Value reports "attr
                        // value" for indexes other than 1 and 2.
                        if (_currentAttributeIndex < (_schemaRows - 1))
                        {
                            _currentAttributeIndex++;
                            b = true;
                        }
                    }
                }
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDData1(446890304u, 10u, 13u, 0, _currentAttributeIndex);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890304u, 0, 0ul, 34u, 0, b);
            }

            return b;
        }

        /// <summary>
        /// Reads column i of the current row without changing the selection. The result is null
        /// outside Interactive, and a DBNull field yields the empty string.
        /// </summary>
        public override string GetAttribute(int i)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890295u, 13u, 0, i);
            }

            if (_readState != ReadState.Interactive)
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890295u, 0, 0ul);
                }

                return null;
            }
            else
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890295u, 0, 0ul);
                }

                return _dataReader[i].ToString();
            }
        }

        /// <summary>
        /// Same as the ordinal overload, with the column found by the data reader's name lookup.
        /// </summary>
        public override string GetAttribute(string name)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890296u, 6u, 0, name);
            }

            if (_readState != ReadState.Interactive)
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890296u, 0, 0ul);
                }

                return null;
            }
            else
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890296u, 0, 0ul);
                }

                return _dataReader[name].ToString();
            }
        }

        /// <summary>
        /// Compares each column name to name with case-sensitive ordinal string equality and
        /// selects the first match, null columns included. On a miss, or outside Interactive, it
        /// returns false and the index is unchanged. Column names are used in the schema phase too.
        /// </summary>
        public override bool MoveToAttribute(string name)
        {
            bool b = false;

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890302u, 6u, 0, name);
            }

            if (_readState == ReadState.Interactive)
            {
                for (int i = 0; i < AttributeCount; i++)
                {
                    if (_dataReader.GetName(i) == name)
                    {
                        _currentAttributeIndex = i;
                        _attributeValueRead = false;
                        b = true;
                        // Setting i to AttributeCount ends the loop after the first match, so a
                        // duplicated column name resolves to its lowest ordinal.
                        i = AttributeCount;
                    }
                }
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDData1(446890302u, 10u, 13u, 0, _currentAttributeIndex);
            }
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit1(446890302u, 0, 0ul, 34u, 0, b);
            }

            return b;
        }


        /// <summary>
        /// Renders the current row as one self-closing element, whatever attribute is selected,
        /// without moving the cursor. Null outside Interactive. Example: table t with id 1 and note
        /// A&lt;B gives &lt;t id="1" note="A&amp;lt;B" /&gt;.
        /// </summary>
        public override string ReadOuterXml()
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry(446890299u);
            }
            if (_readState != ReadState.Interactive)
            {
                if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
                {
                    IfxTrace.PDExit(446890299u, 0, 0ul);
                }

                return null;
            }

            // The element name here comes from GetBaseTableName, while Name uses
            // GetTableNameFromCommandText, so the two can differ.
            StringBuilder sb = new StringBuilder("");
            sb.Append("<");

            // The element is named after the base table of column 0, or "row" when that name is
            // null. Values are appended as escaped ToString output, and null fields are
            // written as attributes too, unlike MoveToNextAttribute.
            if (null != _dataReader.GetBaseTableName(0))
            {
                sb.Append(_dataReader.GetBaseTableName(0));
            }
            else
            {
                sb.Append("row");
            }

            // A space follows the element name and each attribute, so the output always has a
            // space before the closing "/>".
            sb.Append(" ");

            // Every field is written in ordinal order; a row with no fields gives just the element
            // name and "/>".
            for (int i = 0; i < _dataReader.FieldCount; i++)
            {
                sb.Append(_dataReader.GetName(i));
                sb.Append("=");
                sb.Append(QuoteChar);
                // SecurityElement.Escape replaces <, >, &, " and ' with entity references; column
                // names are appended without escaping.
                sb.Append(System.Security.SecurityElement.Escape(_dataReader[i].ToString()));
                sb.Append(QuoteChar);
                sb.Append(" ");

            }
            // Self-closing, because elements here have no child content.
            sb.Append("/>");

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890299u, 0, 0ul);
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Runs a query through the connection and materialises the resulting XML reader into an
    /// in-memory XPathDocument. Callers then query the document without holding a reader open.
    /// </summary>
    internal sealed class IfxXmlAdapter
    {
        /// <summary>
        /// Used to create commands; this class neither opens nor closes it.
        /// </summary>
        private IfxConnection _conn;

        public IfxXmlAdapter(IfxConnection conn)
        {

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890442u, 6u, 0, conn);
            }

            _conn = conn;

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890442u, 0, 0ul);
            }
        }

        /// <summary>
        /// The connection must be usable by CreateCommand and ExecuteXmlReader. Errors from
        /// executing or loading propagate to the caller, after the finally block has closed the
        /// reader and disposed the command if the reader was obtained.
        /// </summary>
        public XPathDocument FillSQL(string command)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890443u, 6u, 0, command);
            }

            IfxCommand cmd = null;
            XmlReader xr = null;
            XPathDocument ixd = null;


            // The command text is run as given. The returned document holds the loaded result, and
            // the reader it was loaded from is closed here.
            cmd = _conn.CreateCommand();
            cmd.CommandText = command;

            // The reader is obtained outside the try, so the finally block runs only once a reader
            // exists.
            xr = cmd.ExecuteXmlReader();
            try
            {
                // XPathDocument reads the reader to its end while it is constructed, so the
                // document stays usable after the reader is closed below.
                ixd = new XPathDocument(xr);
            }
            finally
            {
                xr.Close();
                cmd.Dispose();
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890443u, 0, 0ul);
            }

            return ixd;

        }

        /// <summary>
        /// Same flow as FillSQL, but through InternalClass1, with the document returned through the
        /// out parameter. If the load throws, the exception propagates after the reader is closed.
        /// </summary>
        public void Fill(out XPathDocument xpd, string xquery)
        {
            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDEntry1(446890642u, 6u, 0, xquery);
            }
            // The query text is passed to InternalClass1 unchanged, together with this adapter's
            // connection.
            InternalClass1 icmd = new InternalClass1(_conn);
            icmd.CommandText = xquery;

            XmlReader xr = icmd.ExecuteXmlReader();
            try
            {
                // The whole result is consumed here, before the reader is closed.
                xpd = new XPathDocument(xr);
            }
            finally
            {
                xr.Close();
            }

            if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
            {
                IfxTrace.PDExit(446890642u, 0, 0ul);
            }
        }


    }
}
