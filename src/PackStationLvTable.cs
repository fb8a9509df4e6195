/*
 * Table class whose only setting is the tableName "PackStationLv", initialised by AllTables.Init.
 */
using Project.Framework.TableReader;

public class PackStationLvTable : BaseTable<PackStationLvTable>
{
    public PackStationLvTable()
    {
        tableName = "PackStationLv";
    }
}
