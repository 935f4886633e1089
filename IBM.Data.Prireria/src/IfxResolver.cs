using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using Microsoft.Win32.SafeHandles;
namespace IBM.Data.Prireria
{
    //***********************************************************
    /// <summary>
    /// Implement XMLResolver, and know how to resolver schema for a particular component
    /// It gets called when there is a xml:import or something similar inside the component xml or
    /// schema/dtd
    /// </summary>
    // **********************************************************
    internal sealed class IfxResolver : XmlUrlResolver
    {

        /// <summary>
        /// List of all components fetched for the schema. GetEntity searches it and skips the
        /// current component.
        /// </summary>
        private List<IfxXsrComponent> _xsrComponentList = null;
        /// <summary>
        /// Must be set before any resolution starts. Both overrides throw when it is null.
        /// </summary>
        internal IfxXsrComponent _currentComponent = null;
        internal Uri _currentBaseUri = null;
        internal String _currentRelativeUriString = null;

        //***********************************************************
        /// <summary>
        /// constructor
        /// </summary>
        //***********************************************************
        internal IfxResolver(List<IfxXsrComponent> xsrComponentList)
            : base()
        {
            this._xsrComponentList = xsrComponentList;
        }

        //***********************************************************
        /// <summary>
        /// base class xmlresolver will try to resolve the uri for the components
        /// absolute uri is need for method getentity
        /// </summary>
        /// <param name="baseUri">base directory</param>
        /// <param name="relativeUri">relative uri</param>
        //***********************************************************        
        public override Uri ResolveUri(Uri baseUri, String relativeUri)
        {
            // Tracing is skipped during shutdown, since the trace facility may already be gone.
            bool f_tracing = ((Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
            ulong localDefect = 0;

            if (f_tracing)
            { IfxTrace.PDEntry(IfxTraceLoc.XmlResolverResolveUri); }


            // Both overrides depend on the current component, so fail early rather than resolve
            // against nothing.
            if (_currentComponent == null)
            {
                throw ADP.ArgumentNull("Current Component");
            }

            // The raw arguments are kept because GetEntity only receives the merged absolute URI.
            // Matching case 2 and case 3 needs the relative string as the document wrote it.
            _currentBaseUri = baseUri;
            _currentRelativeUriString = relativeUri;

            if (f_tracing)
            { IfxTrace.PDExit(IfxTraceLoc.XmlResolverResolveUri, 0, localDefect); }

            // Resolution itself is left to XmlUrlResolver. This override only records its inputs.
            return base.ResolveUri(baseUri, relativeUri);            
        }

        //***********************************************************
        /// <summary>
        /// This is necessary because base class (XMLResolver) has
        /// internal xml resolution cache, and it cannot tell the difference
        /// between resource with the same name from different directory
        /// </summary>
        /// <param name="absoluteUri">absolute uri, needed to download the content, already
        /// 'merged' together with baseuri, and relative uri</param>
        //***********************************************************	
        public override Object GetEntity(Uri absoluteUri, String role, Type ofObjectToReturn)
        {

            bool f_tracing = ((Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
            ulong localDefect = 0;

            if (f_tracing)
            { IfxTrace.PDEntry(IfxTraceLoc.XmlResolverGetEntity); }


            if (_currentComponent == null)
            {
                throw ADP.ArgumentNull("Current Component");
            }

            if (_xsrComponentList == null)
            {
                throw ADP.ArgumentNull("xsrComponentList");
            }

            // Set by each case and never reset, so once one component matches, the loop returns
            // it.
            short match = 0;
            foreach (IfxXsrComponent component in _xsrComponentList)
            {
                // Skipped so that a document importing its own location is not handed back to
                // itself.
                if (component._componentId == _currentComponent._componentId)
                {
                    continue;
                }

                if (f_tracing)
                { IfxTrace.PDData1(IfxTraceLoc.XmlResolverResolveUri, 10, 6, 0, component._schemaLocation); }

                // Case 1. matching absolute uri
                if (String.Compare(component._schemaLocation, absoluteUri.AbsoluteUri, false) == 0)
                {
                    
                    if (f_tracing)
                    { localDefect |= 0x0001; }
                    
                    match = 1;
                    
                }
                    // Case 2. matching relative uri with argument passed to us
                else if (String.Compare(component._schemaLocation, _currentRelativeUriString, false) == 0)
                {
                    
                    if (f_tracing)
                    { localDefect |= 0x0002; }
                    
                    match = 2;
                }
                    // Case 3
                    // Find out if the relativeUri is relative to current component instead
                    // if so, try to resolve it, and compare with component location
                else if (_currentComponent._schemaLocation.LastIndexOf("/") >= 0)
                {
                    String currentComponentLocation = _currentComponent._schemaLocation;
                    Uri currentComponentSchemaLocationDir = new Uri(currentComponentLocation.Substring(0, (currentComponentLocation.LastIndexOf("/") + 1)));
                    Uri mergedRelativeUri = base.ResolveUri(currentComponentSchemaLocationDir,  _currentRelativeUriString);

                    // Unlike cases 1 and 2, this comparison ignores case.
                    if (String.Compare(component._schemaLocation, mergedRelativeUri.AbsoluteUri, true) == 0)
                    {
                        
                        if (f_tracing)
                        { localDefect |= 0x0004; }
                        
                        match = 3;
                    }
                }

                // Return Stream, if match is found
                if (match > 0)
                {
                    
                    if (f_tracing)
                    { IfxTrace.PDExit(IfxTraceLoc.XmlResolverGetEntity, 0, localDefect); }
                    
                    return component.ComponentAsStream;
                }
            } // end of foreach
            
            if (f_tracing)
            { IfxTrace.PDExit(IfxTraceLoc.XmlResolverGetEntity, 0, localDefect); }

            // When no component matches, the base class fetches the URI itself, for example from
            // the file system or network.
            return base.GetEntity(absoluteUri, role, ofObjectToReturn);
        }

    }

}
