/*
 * Table class whose only setting is the tableName "Factory", initialised by AllTables.Init.
 */
using Project.Framework.TableReader;

public class FactoryTable : BaseTable<FactoryTable>
{
    public FactoryTable()
    {
        tableName = "Factory";
    }
}
