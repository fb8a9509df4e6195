/*
 * Table class whose only setting is the tableName "TransStationLv", initialised by AllTables.Init.
 */
using Project.Framework.TableReader;

public class TransStationLvTable : BaseTable<TransStationLvTable>
{
    public TransStationLvTable()
    {
        tableName = "TransStationLv";
    }
}
