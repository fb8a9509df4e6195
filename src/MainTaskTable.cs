/*
 * Table class whose only setting is the tableName "MainTask", initialised by AllTables.Init.
 */
using Project.Framework.TableReader;

public class MainTaskTable : BaseTable<MainTaskTable>
{
    public MainTaskTable()
    {
        tableName = "MainTask";
    }
}
