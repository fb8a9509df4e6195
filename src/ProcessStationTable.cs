/*
 * Table class whose only setting is the tableName "ProcessStation", initialised by AllTables.Init.
 */
using Project.Framework.TableReader;

public class ProcessStationTable : BaseTable<ProcessStationTable>
{
    public ProcessStationTable()
    {
        tableName = "ProcessStation";
    }
}
