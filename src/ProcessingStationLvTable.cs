/*
 * Table class whose only setting is the tableName "ProcessingStationLv", initialised by
 * AllTables.Init.
 */
using Project.Framework.TableReader;

public class ProcessingStationLvTable : BaseTable<ProcessingStationLvTable>
{
    public ProcessingStationLvTable()
    {
        tableName = "ProcessingStationLv";
    }
}
