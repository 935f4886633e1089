/*
 * Runs XQuery text through an internal DB2Command marked as an XML command. Callers set
 * CommandText without the keyword, and the setter adds the "xquery " prefix before forwarding it.
 * RootTag is stored on the same command, and ExecuteXmlReader or ExecuteStream run the command and
 * return its result unchanged.
 */
using System;
using System.Xml;
using System.Transactions;
using System.IO;
using System.Security;

namespace IBM.Data.DB2
{
    public sealed class InternalClass1
    {
        /// <summary>
        /// The trailing space separates the keyword, so "for $x in ..." becomes "xquery for $x in
        /// ...".
        /// </summary>
        private const string XQUERY = "xquery ";

        private string m_xqueryText;
        /// <summary>
        /// Created per instance with empty text; every property and execute method forwards to it.
        /// </summary>
        private DB2Command m_cmd;

        public InternalClass1(DB2Connection connection)
        {
            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
            {
                DB2Trace.PDEntry1(446890286, 6, 0, connection);
            }
            m_cmd = new DB2Command("", connection);
            // Flags the command as an XML command.
            m_cmd._bIsXmlCommand = true;
            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
            {
                DB2Trace.PDExit(446890286, 0, 0);
            }
            return;
        }
        public string CommandText
        {
            get
            {
                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                {
                    DB2Trace.PDEntry(446890288);
                }
                ulong log1 = 0;
                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                {
                    DB2Trace.PDExit1(446890288, 0, log1, 6, 0, m_xqueryText);
                }
                // Text that was never set reads as an empty string rather than null.
                return (null != m_xqueryText) ? m_xqueryText : string.Empty;
            }
            set
            {
                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                {
                    DB2Trace.PDEntry1(446890289, 6, 0, value);
                }
                ulong log1 = 0;
                // Text already starting with the keyword in any case is rejected because the
                // prefix is added here. For example "xQuery for ..." and even "xqueryx" throw, and
                // this runs before the empty check.
                if (null != value && value.ToUpperInvariant().StartsWith("XQUERY"))
                {
                    if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                    {
                        log1 = log1 | 1;
                    }
                    throw ADP.InvalidXmlCommandText(value);
                }

                // CommandText cannot be null or length 0
                if (null == value || value.Length == 0)
                {
                    if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                    {
                        log1 = log1 | 2;
                    }
                    // Null or empty text throws, naming ExecuteXmlReader as the operation that
                    // needs it.
                    throw ADP.CommandTextRequired("ExecuteXmlReader");
                }
                // Setting the same text again leaves the command's text untouched.
                if (m_xqueryText != value)
                {
                    m_xqueryText = value;
                    m_cmd.CommandText = XQUERY + value;
                }
                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                {
                    DB2Trace.PDExit(446890289, 0, log1);
                }
                return;
            }
        }

        public string RootTag
        {
            get
            {
                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                {
                    DB2Trace.PDEntry(446890381);
                }
                ulong log1 = 0;
                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                {
                    DB2Trace.PDExit1(446890381, 0, log1, 6, 0, m_cmd._xmlRoot);
                }
                return (null != m_cmd._xmlRoot) ? m_cmd._xmlRoot : string.Empty;
            }
            set
            {
                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                {
                    DB2Trace.PDEntry1(446890382, 6, 0, value);
                }
                ulong log1 = 0;
                // Null or empty is stored as is and reads back as empty. A non-empty tag
                // containing a bracket is rejected, so "rows" is accepted and "<rows>" throws.
                if (null != value && value.Length > 0)
                {
                    // Need to validate that the root tag is not already encased by < >
                    if (value.IndexOf("<") != -1 || value.IndexOf(">") != -1)
                    {
                        if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                        {
                            log1 = log1 | 1;
                        }
                        throw ADP.InvalidRootTag(value);
                    }
                }
                // Stored directly on the command.
                m_cmd._xmlRoot = value;
                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                {
                    DB2Trace.PDExit(446890382, 0, log1);
                }
                return;
            }
        }
        public XmlReader ExecuteXmlReader()
        {
            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
            {
                DB2Trace.PDEntry(446890383);
            }
            // The reader from the command is returned unchanged; log2 stays zero in the exit
            // trace.
            XmlReader log1 = m_cmd.ExecuteXmlReader();
            ulong log2 = 0;
            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
            {
                DB2Trace.PDExit(446890383, 0, log2);
            }
            return log1;
        }

        public Stream ExecuteStream()
        {
            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
            {
                DB2Trace.PDEntry(446890392);
            }
            // The stream from the command is returned unchanged, traced like ExecuteXmlReader.
            Stream log1 = m_cmd.ExecuteStream();
            ulong log2 = 0;
            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
            {
                DB2Trace.PDExit(446890392, 0, log2);
            }
            return log1;
        }
    }
}
