/*
 * Enumerations for column-name casing, target platform and database kind.
 */
using System.Runtime.CompilerServices;

namespace RENSANEX.Database.Management
{
    public enum ColumnNameType
    {
        NONE,
        UPPER,
        LOWER
    }

    public enum DatabasePlatform
    {
        Any,
        x86,
        x64
    }

    public enum DatabaseType
    {
        ODBC,
        OLEDB,
        SQLSERVER,
        MYSQL,
        SQLITE,
        ORACLE,
        SAP = 100,
        DZ_SDB = 200,
        AMARANTH = 300,
        /// <summary>
        /// ORACLE is implicitly 5, so 6 is the next free number.
        /// </summary>
        POSTGRESQL = 6
    }
}
