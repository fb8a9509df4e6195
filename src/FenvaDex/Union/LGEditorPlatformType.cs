/*
 * Target platforms; Android is 0, and iOS and Editor follow as 1 and 2.
 */
namespace FenvaDex.Union
{
    public enum LGEditorPlatformType
    {
        Android = 0,
        iOS,
        Editor
    }
}
