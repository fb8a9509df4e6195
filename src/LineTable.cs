/*
 * Table class whose only setting is the tableName "Line", initialised by AllTables.Init.
 */
using Project.Framework.TableReader;

public class LineTable : BaseTable<LineTable>
{
    public LineTable()
    {
        tableName = "Line";
    }
}
