/*
 * Table class whose only setting is the tableName "TextMap", initialised by AllTables.Init.
 */
using Project.Framework.TableReader;

public class TextMapTable : BaseTable<TextMapTable>
{
    public TextMapTable()
    {
        tableName = "TextMap";
    }
}
