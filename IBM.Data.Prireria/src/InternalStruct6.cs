/*
 * Holds one set of schema-discovery settings as a value type: a version string, several flags and
 * a group of filter strings. GetNew builds an instance with Initialized false, and SetDefault then
 * fills in a fixed table-type list and empty object filters and sets Initialized, which is what
 * IsNull reads. Both operators, Equals(Object) and CompareTo route through the static Equals,
 * which compares all fourteen fields by value and writes trace entry and exit records when tracing
 * is on. ToString renders each field on its own line.
 */
using System;
using System.Text;

namespace IBM.Data.Prireria
{
    public struct InternalStruct6 : IComparable, INullable
    {
        #region Fields

        // NMP component, function entry TraceID.SQLT_NMP_InternalStruct6_Equals.
        private const uint EqualsTraceId = 446824448u + (uint)TraceID.SQLT_NMP_InternalStruct6_Equals;

        public Boolean ExcludeSystemSchemas;
        public Boolean Initialized;
        public String Version;
        public String SchemaFilter;
        public String TableTypesFilter;
        public Boolean RefreshOnIDELoad;
        public Boolean DiscoverResultSets;
        public String TablesFilter;
        public String ViewsFilter;
        public String ProceduresFilter;
        public String FunctionsFilter;
        public String XMLSchemasFilter;
        public String WebServicesFilter;
        public String DbNameFilter;
        #endregion

        #region Public static members
        public static InternalStruct6 GetNew()
        {
            // Only Version "1.0" and the empty SchemaFilter and DbNameFilter carry content; the
            // other filters stay null, so a fresh instance compares unequal to one on which
            // SetDefault has run.
            return new InternalStruct6
            {
                Version = "1.0",
                Initialized = false,
                ExcludeSystemSchemas = false,
                RefreshOnIDELoad = false,
                DiscoverResultSets = false,
                SchemaFilter = "",
                TableTypesFilter = null,
                TablesFilter = null,
                ViewsFilter = null,
                ProceduresFilter = null,
                FunctionsFilter = null,
                XMLSchemasFilter = null,
                WebServicesFilter = null,
                DbNameFilter = ""
            };
        }
        /// <summary>
        /// As an instance method on a struct it changes only the variable it is called on, so
        /// calling it on a copy leaves the original untouched; Version, SchemaFilter, DbNameFilter,
        /// XMLSchemasFilter, WebServicesFilter and the two discovery flags keep their values.
        /// </summary>
        internal void SetDefault()
        {
            TableTypesFilter = "T,H,S,U,N(LUW),T(iSeries),T,G,X,N(zOS)";
            TablesFilter = "";
            ViewsFilter = "";
            ProceduresFilter = "";
            FunctionsFilter = "";
            ExcludeSystemSchemas = true;
            // From here on IsNull returns false.
            Initialized = true;
        }
        public static bool Equals(InternalStruct6 x, InternalStruct6 y)
        {
            // IsTraceOn is not consulted once the runtime has begun shutting down, and traceOn is
            // captured once so the entry and exit records are written as a pair even if tracing
            // changes in between.
            bool traceOn = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            if (traceOn)
                IfxTrace.PDEntry(EqualsTraceId);
            bool result = true;
            // This check sits outside the else-if chain below, so a mismatch here still lets the
            // chain run, but the result stays false.
            if (x.Initialized != y.Initialized)
                result = false;

            // Strings compare by value with ==, so null matches only null and differs from "":
            // GetNew's SchemaFilter "" against a null SchemaFilter gives false. The chain stops at
            // the first differing field.
            if (x.Version != y.Version)
                result = false;
            else if (x.ExcludeSystemSchemas != y.ExcludeSystemSchemas)
                result = false;
            else if (x.SchemaFilter != y.SchemaFilter)
                result = false;
            else if (x.TableTypesFilter != y.TableTypesFilter)
                result = false;
            else if (x.RefreshOnIDELoad != y.RefreshOnIDELoad)
                result = false;
            else if (x.DiscoverResultSets != y.DiscoverResultSets)
                result = false;
            else if (x.TablesFilter != y.TablesFilter)
                result = false;
            else if (x.ViewsFilter != y.ViewsFilter)
                result = false;
            else if (x.ProceduresFilter != y.ProceduresFilter)
                result = false;
            else if (x.FunctionsFilter != y.FunctionsFilter)
                result = false;
            else if (x.XMLSchemasFilter != y.XMLSchemasFilter)
                result = false;
            else if (x.WebServicesFilter != y.WebServicesFilter)
                result = false;
            else if (x.DbNameFilter != y.DbNameFilter)
                result = false;

            if (traceOn)
                IfxTrace.PDExit1(EqualsTraceId, 0, 0, 34u, 0, result);
            return result;
        }


        public int CompareTo(Object obj)
        {
            // Unboxing makes a null argument throw NullReferenceException and a boxed value of
            // another type throw InvalidCastException.
            InternalStruct6 x = (InternalStruct6)obj;
            // Equality gives 0 and any difference gives 1; the result is never negative, so it
            // tells whether two values match rather than how they order.
            Int32 returnValue = 1;
            if (Equals(this, x))
            {
                returnValue = 0;
            }
            return returnValue;
        }
        public override bool Equals(Object obj)
        {
            // Unboxes the same way as CompareTo, so null or another type throws instead of
            // returning false.
            InternalStruct6 x = (InternalStruct6)obj;
            return this == x;
        }
        public static bool operator ==(InternalStruct6 x, InternalStruct6 y)
        {
            return Equals(x, y);
        }
        public static bool operator !=(InternalStruct6 x, InternalStruct6 y)
        {
            return !Equals(x, y);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// returns true if struct is NULL or uninitialized, else false
        /// </summary>
        public bool IsNull
        {
            // A value from GetNew reports null until SetDefault runs.
            get { return !Initialized; }
        }

        /// <summary>
        /// Returns the string representation.
        /// </summary>   
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("InternalStruct6").Append("\n{\n");
            sb.Append("  Version = ").Append(Version).Append("\n");
            sb.Append("  Initialized = ").Append(Initialized).Append("\n");
            sb.Append("  ExcludeSystemSchemas = ").Append(ExcludeSystemSchemas).Append("\n");
            sb.Append("  RefreshOnIDELoad = ").Append(RefreshOnIDELoad).Append("\n");
            sb.Append("  DiscoverResultSets = ").Append(DiscoverResultSets).Append("\n");
            // Null strings print as <NULL> so they can be told apart from empty ones, which print
            // nothing after the equals sign.
            sb.Append("  SchemaFilter = ").Append(SchemaFilter == null ? "<NULL>" : SchemaFilter).Append("\n");
            sb.Append("  TableTypesFilter = ").Append(TableTypesFilter == null ? "<NULL>" : TableTypesFilter).Append("\n");
            sb.Append("  TablesFilter = ").Append(TablesFilter == null ? "<NULL>" : TablesFilter).Append("\n");
            sb.Append("  ViewsFilter = ").Append(ViewsFilter == null ? "<NULL>" : ViewsFilter).Append("\n");
            sb.Append("  ProceduresFilter = ").Append(ProceduresFilter == null ? "<NULL>" : ProceduresFilter).Append("\n");
            sb.Append("  FunctionsFilter = ").Append(FunctionsFilter == null ? "<NULL>" : FunctionsFilter).Append("\n");
            sb.Append("  XMLSchemasFilter = ").Append(XMLSchemasFilter == null ? "<NULL>" : XMLSchemasFilter).Append("\n");
            sb.Append("  WebServicesFilter = ").Append(WebServicesFilter == null ? "<NULL>" : WebServicesFilter).Append("\n");
            sb.Append("  DbNameFilter = ").Append(DbNameFilter == null ? "<NULL>" : DbNameFilter).Append("\n");
            sb.Append("}");
            return sb.ToString();
        }
        #endregion
    }
}
