using System;
using System.IO;
using System.Xml;
using System.Transactions;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Runtime.Versioning;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Wraps an IfxCommand for queries that return XML, adding the xquery keyword to the text and
    /// checking the root tag before execution.
    /// </summary>
    public sealed class InternalClass1
    {
        // Constants

        private const string XQUERY = "xquery ";

        // Fields
        private string m_xqueryText;            //text of the query, not including XQUERY
        private IfxCommand m_cmd;                //actual command used to make the call

        // Constructors

        public InternalClass1(IfxConnection connection)
        {
            bool isTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (isTraceOn)
            {
                IfxTrace.PDEntry1(446890284u, 6u, 0, connection);
            }

            // The inner command starts with empty text, so CommandText must be set before
            // executing.
            m_cmd = new IfxCommand("", connection);
            // Marks the inner command as XML-returning, which its execute paths read.
            m_cmd._bIsXmlCommand = true;

            if (isTraceOn) IfxTrace.PDExit(446890284u, 0, scopeID);
        }

        // Properties

        /// <summary>
        /// Gets or sets the text of the command that we use to
        /// run queries that return Xml.
        /// </summary>
        public string CommandText
        {
            get
            {
                bool isTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (isTraceOn)
                {
                    IfxTrace.PDEntry(446890286u);
                }

                // A null text is returned as an empty string, so callers never get null.
                string cmdTxt = (m_xqueryText == null) ? string.Empty : m_xqueryText;

                if (isTraceOn)
                {
                    IfxTrace.PDExit1(446890286u, 0, scopeID, 6u, 0, m_xqueryText);
                }

                return cmdTxt;
            }
            set
            {
                bool isTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (isTraceOn)
                {
                    IfxTrace.PDEntry1(446890287u, 6u, 0, value);
                }

                //      - base command text must not include XQUERY
                //      - command text must not be NULL or empty
                if (null != value && value.ToUpper().StartsWith("XQUERY"))
                {
                    if (isTraceOn) scopeID |= 0x1;
                    throw ADP.InvalidXmlCommandText(value);
                }
                else if (null == value || value.Length == 0)
                {
                    if (isTraceOn) scopeID |= 0x2;
                    throw ADP.CommandTextRequired("ExecuteXmlReader");
                }

                // Skipped when the value is unchanged, so the inner command text is only rebuilt
                // on a real change.
                if (m_xqueryText != value)
                {
                    m_xqueryText = value;

                    //just prepend the XQUERY string before passing it to the engine
                    m_cmd.CommandText = XQUERY + value;
                }

                if (isTraceOn) IfxTrace.PDExit(446890287u, 0, scopeID);
            }
        }

        /// <summary>
        /// Gets or sets the root tag of the xml that will be returned
        /// by the call.
        /// </summary>
        public string RootTag
        {
            get
            {
                bool isTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (isTraceOn)
                {
                    IfxTrace.PDEntry(446890379u);
                }

                string rootTag = (m_cmd._xmlRoot == null) ? string.Empty : m_cmd._xmlRoot;

                if (isTraceOn)
                {
                    IfxTrace.PDExit1(446890379u, 0, scopeID, 6u, 0, m_cmd._xmlRoot);
                }

                return rootTag;
            }
            set
            {
                bool isTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (isTraceOn)
                {
                    IfxTrace.PDEntry1(446890380u, 6u, 0, value);
                }

                //  - root tag can not contain < or > if it's not empty or null since we will be putting it in
                //      <roottag> xml-stuff-coming-back-from-query </roottag>
                if (null != value && value.Length > 0)
                {
                    // Angle brackets would break the <roottag>...</roottag> wrapper built around
                    // the query output.
                    if (value.IndexOf("<") != -1 ||
                        value.IndexOf(">") != -1)
                    {
                        if (isTraceOn) scopeID |= 0x1;
                        throw ADP.InvalidRootTag(value);
                    }
                }

                m_cmd._xmlRoot = value; //this is ifxcommand

                if (isTraceOn) IfxTrace.PDExit(446890380u, 0, scopeID);
            }
        }

        /// <summary>
        /// Executes the command and returns a XmlReader that can then
        /// be used to read the data.
        /// </summary>
        /// <returns>A XmlReader on the data.</returns>
        public XmlReader ExecuteXmlReader()
        {
            bool isTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (isTraceOn)
            {
                IfxTrace.PDEntry(446890381u);
            }

            XmlReader xmlrdr = m_cmd.ExecuteXmlReader();

            if (isTraceOn) IfxTrace.PDExit(446890381u, 0, scopeID);

            return xmlrdr;
        }

        /// <summary>
        /// Executes the command and returns a Stream that can then
        /// be used to read the data.
        /// </summary>
        /// <returns>A Stream on the data.</returns>
        public Stream ExecuteStream()
        {
            bool isTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (isTraceOn)
            {
                IfxTrace.PDEntry(446890390u);
            }

            Stream strm = m_cmd.ExecuteStream();

            if (isTraceOn) IfxTrace.PDExit(446890390u, 0, scopeID);

            return strm;
        }
    }
}
