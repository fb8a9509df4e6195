/*
 * Editor component categories whose explicit values zero to eight keep each number fixed even if
 * members are reordered.
 */
namespace FenvaDex.Union
{
    public enum LGEditorComponentType
    {
        Core = 0,
        AdParams = 1,
        AdNet = 2,
        Account = 3,
        Push = 4,
        DevKit = 5,
        GamePlatform = 6,
        Build = 7,
        BuildPush = 8,
    }
}
