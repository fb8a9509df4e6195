/// <summary>
/// Four identifier fields, each stored as a string.
/// </summary>
public struct SDKInitSucessInfo
{
    public string DeviceID;
    public string InstallID;
    public string SsID;
    public string UserUniqueID;
}
