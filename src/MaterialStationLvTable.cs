/*
 * Table class whose only setting is the tableName "MaterialStationLv", initialised by
 * AllTables.Init.
 */
using Project.Framework.TableReader;

public class MaterialStationLvTable : BaseTable<MaterialStationLvTable>
{
    public MaterialStationLvTable()
    {
        tableName = "MaterialStationLv";
    }
}
