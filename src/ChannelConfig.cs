/// <summary>
/// Holds the channel name as a compile-time constant shared by callers.
/// </summary>
public static class ChannelConfig
{
    public const string ChannelName = "官网";
}
