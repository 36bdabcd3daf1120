/*
 * Defines compile-time constants shared inside the assembly: build settings, module folder paths
 * and short scheme tokens for each data source kind. Nothing here runs or holds state. Each value
 * is a const, so it is copied into every place that uses it when that code is built, and changing
 * a value requires rebuilding all of its users.
 */
namespace Quest.Toad
{
    /// <summary>
    /// Because IsBeta is const false, any check against it is settled when the code is built, not
    /// at run time.
    /// </summary>
    internal static class ToadWideConstants
    {
        internal const bool IsBeta = false;

        internal const long BetaDate = 0L;

        /// <summary>
        /// The build number is stored as text, so callers compare and concatenate it as a string,
        /// not as a number.
        /// </summary>
        internal const string BranchBuild = "360";

        internal const string DevExpressVersion = "v18.2";
    }

    /// <summary>
    /// Paths are relative, with no drive or leading separator. They are verbatim strings, so each
    /// backslash is a literal separator and not an escape. Most paths sit under Plugins, while
    /// SSMSInstallation sits beside it.
    /// </summary>
    internal static class ToadWideDirectories
    {
        internal const string ModuleDirectory_Plugins = @"Plugins";
        internal const string ModuleDirectory_Core = @"Plugins\Core";
        internal const string ModuleDirectory_JobManagement = @"Plugins\Core\JobManagement";
        internal const string ModuleDirectory_SQLTuning = @"Plugins\Core\SQL Tuning";
        internal const string ModuleDirectory_64bit = @"";
        internal const string ModuleDirectory_Analytics = @"Plugins\TDP2Analytics";
        internal const string ModuleDirectory_Automation = @"Plugins\Automation";
        internal const string ModuleDirectory_Dashboard = @"Plugins\Dashboard";
        internal const string ModuleDirectory_DataCompare = @"Plugins\DataCompare";
        internal const string ModuleDirectory_DataGenerator = @"Plugins\DataGenerator";
        internal const string ModuleDirectory_DatabaseMap = @"Plugins\DatabaseMap";
        internal const string ModuleDirectory_Developer = @"Plugins\Developer";
        internal const string ModuleDirectory_Diff = @"Plugins\Diff";
        internal const string ModuleDirectory_ServerDiscovery = @"Plugins\ServerDiscovery";
        internal const string ModuleDirectory_SmartGrid = @"Plugins\SmartGrid";
        internal const string ModuleDirectory_SSMSInstallation = @"SSMSInstallation";
        internal const string ModuleDirectory_Testing = @"Plugins\Testing";
        internal const string ModuleDirectory_VersionControl = @"Plugins\VersionControl";
        internal const string ModuleDirectory_Workflow = @"Plugins\Workflow";
        internal const string ModuleDirectory_SchemaCompare = @"Plugins\SchemaCompare";
        internal const string ModuleDirectory_SchemaCompare_SmokeTests = @"Plugins\SchemaCompare\SmokeTests";
        internal const string ModuleDirectory_DB2 = @"Plugins\DB2";
        /// <summary>
        /// A nested constant spells out its parent's full path instead of building on the parent
        /// constant, so renaming a parent folder means editing each child; for example,
        /// DB2_Compare_Smoke repeats Plugins\DB2\Compare in full.
        /// </summary>
        internal const string ModuleDirectory_DB2_Compare = @"Plugins\DB2\Compare";
        internal const string ModuleDirectory_DB2_Compare_Smoke = @"Plugins\DB2\Compare\Smoke";
        /// <summary>
        /// The DB2 data generator, migration and schema entries all resolve inside
        /// Plugins\DB2\Compare.
        /// </summary>
        internal const string ModuleDirectory_DB2_DataGenerator = @"Plugins\DB2\Compare\DataGenerator";
        internal const string ModuleDirectory_DB2_Migration = @"Plugins\DB2\Compare\Migration";
        internal const string ModuleDirectory_DB2_SchemaCompare = @"Plugins\DB2\Compare\Schema";
        internal const string ModuleDirectory_CloudDB = @"Plugins\CloudDB";
        internal const string ModuleDirectory_LocalDB = @"Plugins\LocalDB";
        internal const string ModuleDirectory_MySQL = @"Plugins\MySQL";
        internal const string ModuleDirectory_MySQL_Compare = @"Plugins\MySQL\Compare";
        internal const string ModuleDirectory_Odbc = @"Plugins\Odbc";
        internal const string ModuleDirectory_Oracle = @"Plugins\Oracle";
        internal const string ModuleDirectory_Postgres = @"Plugins\Postgres";
        internal const string ModuleDirectory_SAP = @"Plugins\SAP";
        internal const string ModuleDirectory_SqlServer = @"Plugins\SqlServer";
        internal const string ModuleDirectory_SqlServer_ServerCompare = @"Plugins\SqlServer\ServerCompare";
        internal const string ModuleDirectory_SqlServer_LogReader = @"Plugins\SqlServer\LogReader";
        internal const string ModuleDirectory_Teradata = @"Plugins\Teradata";
    }

    /// <summary>
    /// Most tokens are lowercase single words, but the Sybase and SapHana tokens use mixed case,
    /// and "SAP Hana" contains a space, so an ordinal comparison must match that casing exactly.
    /// </summary>
    internal static class TrlSchemes
    {
        internal const string Access = "access";
        internal const string CloudDB = "cloud";
        internal const string DB2 = "db2";
        internal const string Excel = "excel";
        internal const string LocalDB = "localdb";
        internal const string LocalDbHetero = "heterodb";
        internal const string MySQL = "mysql";
        internal const string Odbc = "odbc";
        internal const string Oracle = "oracle";
        internal const string PostgreSQL = "postgres";
        /// <summary>
        /// This constant is declared public, but the enclosing class is internal, so it is still
        /// reachable only from this assembly and its friend assemblies.
        /// </summary>
        public const string SybaseASE = "Sybase";
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "sqlserver";
        internal const string Teradata = "teradata";
    }
}
