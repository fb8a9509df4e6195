/*
 * Verdicts for sensitive-word checks; values start at 1, so the default value 0 matches no member.
 */
namespace FenvaDex.Union
{
    public enum SensitiveWordsEnum
    {
        PASS = 1,
        REJIECT = 2,
        UNKNOW = 3
    }
}
