/*
 * Value type holding the flags and filter strings for browsing schemas. GetNew gives a blank
 * instance that is not initialized. SetDefault fills in the default filters and marks the instance
 * initialized, and IsNull reports whether that has happened. The static Equals compares every
 * field and backs ==, !=, Equals(object) and CompareTo. ToString writes one field per line and
 * shows null strings as <NULL>.
 */
using System;
using System.Data.SqlTypes;
using System.Text;

namespace IBM.Data.Prireria
{
    public struct IfxSchemaFilterSettings : IComparable, INullable
    {
        public string Version;
        public bool Initialized;
        public bool ExcludeSystemSchemas;
        public bool RefreshOnIDELoad;
        public bool DiscoverResultSets;
        public string SchemaFilter;
        public string TableTypesFilter;
        public string TablesFilter;
        public string ViewsFilter;
        public string ProceduresFilter;
        public string FunctionsFilter;
        public string XMLSchemasFilter;
        public string WebServicesFilter;
        public string DbNameFilter;

        /// <summary>
        /// new alone would leave every string null. GetNew differs only by setting Version to "1.0"
        /// and SchemaFilter and DbNameFilter to empty strings.
        /// </summary>
        public static IfxSchemaFilterSettings GetNew()
        {
            IfxSchemaFilterSettings settings = new IfxSchemaFilterSettings();
            settings.Version = "1.0";
            settings.Initialized = false;
            settings.ExcludeSystemSchemas = false;
            settings.RefreshOnIDELoad = false;
            settings.DiscoverResultSets = false;
            settings.SchemaFilter = "";
            settings.TableTypesFilter = null;
            settings.TablesFilter = null;
            settings.ViewsFilter = null;
            settings.ProceduresFilter = null;
            settings.FunctionsFilter = null;
            settings.XMLSchemasFilter = null;
            settings.WebServicesFilter = null;
            settings.DbNameFilter = "";
            return settings;
        }

        /// <summary>
        /// Leaves Version, SchemaFilter, DbNameFilter, XMLSchemasFilter, WebServicesFilter,
        /// RefreshOnIDELoad and DiscoverResultSets as they were. As a struct method it changes only
        /// the instance it is called on, not copies of it.
        /// </summary>
        internal void SetDefault()
        {
            TableTypesFilter = "T,H,S,U,N(LUW),T(iSeries),T,G,X,N(zOS)";
            TablesFilter = "";
            ViewsFilter = "";
            ProceduresFilter = "";
            FunctionsFilter = "";
            ExcludeSystemSchemas = true;
            Initialized = true;
        }

        /// <summary>
        /// Strings are compared with string ==, which is ordinal and case-sensitive and treats null
        /// as equal only to null, so "" and null differ. Example: two GetNew results are equal, but
        /// once SetDefault runs on one, Initialized and the filters differ and the result is false.
        /// </summary>
        public static bool Equals(IfxSchemaFilterSettings x, IfxSchemaFilterSettings y)
        {
            bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong activityId_mn = 0;
            if (bInternalTrace){IfxTrace.PDEntry(0x1AA2059B);}

            bool bEqual = true;
            // Initialized is checked on its own. The else-if chain then stops at the first
            // differing field, which saves work but does not change the result.
            if (x.Initialized != y.Initialized)
            {
                bEqual = false;
            }
            if (x.Version != y.Version)
            {
                bEqual = false;
            }
            else if (x.ExcludeSystemSchemas != y.ExcludeSystemSchemas)
            {
                bEqual = false;
            }
            else if (x.SchemaFilter != y.SchemaFilter)
            {
                bEqual = false;
            }
            else if (x.TableTypesFilter != y.TableTypesFilter)
            {
                bEqual = false;
            }
            else if (x.RefreshOnIDELoad != y.RefreshOnIDELoad)
            {
                bEqual = false;
            }
            else if (x.DiscoverResultSets != y.DiscoverResultSets)
            {
                bEqual = false;
            }
            else if (x.TablesFilter != y.TablesFilter)
            {
                bEqual = false;
            }
            else if (x.ViewsFilter != y.ViewsFilter)
            {
                bEqual = false;
            }
            else if (x.ProceduresFilter != y.ProceduresFilter)
            {
                bEqual = false;
            }
            else if (x.FunctionsFilter != y.FunctionsFilter)
            {
                bEqual = false;
            }
            else if (x.XMLSchemasFilter != y.XMLSchemasFilter)
            {
                bEqual = false;
            }
            else if (x.WebServicesFilter != y.WebServicesFilter)
            {
                bEqual = false;
            }
            else if (x.DbNameFilter != y.DbNameFilter)
            {
                bEqual = false;
            }

            if (bInternalTrace){IfxTrace.PDExit1(0x1AA2059B, 0, activityId_mn, 34, 0, bEqual);}
            return bEqual;
        }

        /// <summary>
        /// Returns 0 when the two are equal and 1 otherwise, never a negative value. The unboxing
        /// cast throws when obj is null or not this struct.
        /// </summary>
        public int CompareTo(object obj)
        {
            IfxSchemaFilterSettings other = (IfxSchemaFilterSettings)obj;
            int result = 1;
            if (Equals(this, other))
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Uses the same unboxing cast as CompareTo, so null or another type throws rather than
        /// returning false.
        /// </summary>
        public override bool Equals(object obj)
        {
            IfxSchemaFilterSettings other = (IfxSchemaFilterSettings)obj;
            return this == other;
        }

        public static bool operator ==(IfxSchemaFilterSettings x, IfxSchemaFilterSettings y)
        {
            return Equals(x, y);
        }

        public static bool operator !=(IfxSchemaFilterSettings x, IfxSchemaFilterSettings y)
        {
            return !Equals(x, y);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// True until SetDefault runs or a caller sets Initialized, so every GetNew result counts
        /// as null.
        /// </summary>
        public bool IsNull
        {
            get
            {
                return !Initialized;
            }
        }

        /// <summary>
        /// Each field goes on its own line ending in "\n". Bools print as True or False.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("IfxSchemaFilterSettings\n{\n");
            sb.Append("  Version = ").Append(Version).Append("\n");
            sb.Append("  Initialized = ").Append(Initialized).Append("\n");
            sb.Append("  ExcludeSystemSchemas = ").Append(ExcludeSystemSchemas).Append("\n");
            sb.Append("  RefreshOnIDELoad = ").Append(RefreshOnIDELoad).Append("\n");
            sb.Append("  DiscoverResultSets = ").Append(DiscoverResultSets).Append("\n");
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
    }
}
