/*
 * Table class whose only setting is the tableName "Global", initialised by AllTables.Init.
 */
using Project.Framework.TableReader;

public class GlobalTable : BaseTable<GlobalTable>
{
    public GlobalTable()
    {
        tableName = "Global";
    }
}
