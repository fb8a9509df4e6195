/*
 * Table class whose only setting is the tableName "Product", initialised by AllTables.Init.
 */
using Project.Framework.TableReader;

public class ProductTable : BaseTable<ProductTable>
{
    public ProductTable()
    {
        tableName = "Product";
    }
}
