/// <summary>
/// Calls Init on the shared Instance of each of the twelve table classes in turn, so one call at
/// startup readies all twelve.
/// </summary>
public static class AllTables
{
    public static void Init()
    {
        		FactoryTable.Instance.Init();
		GlobalTable.Instance.Init();
		LineTable.Instance.Init();
		MainTaskTable.Instance.Init();
		MaterialStationTable.Instance.Init();
		MaterialStationLvTable.Instance.Init();
		PackStationLvTable.Instance.Init();
		ProcessingStationLvTable.Instance.Init();
		ProcessStationTable.Instance.Init();
		ProductTable.Instance.Init();
		TextMapTable.Instance.Init();
		TransStationLvTable.Instance.Init();
	
    }
}
