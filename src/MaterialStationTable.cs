/*
 * Table class whose only setting is the tableName "MaterialStation", initialised by
 * AllTables.Init.
 */
using Project.Framework.TableReader;

public class MaterialStationTable : BaseTable<MaterialStationTable>
{
    public MaterialStationTable()
    {
        tableName = "MaterialStation";
    }
}
