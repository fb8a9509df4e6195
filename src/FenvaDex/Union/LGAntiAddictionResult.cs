/*
 * Data handed to the global anti-addiction callback, plus an enum of limit types with explicit
 * values zero to five.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAntiAddictionResult
    {
        public int CanPlayTime;
        public bool AutoPopup;
    }

    public enum LGAntiAddictionLimitType
    {
        None = 0,
        TeenagerOnlineTimeLimit = 1,
        TeenagerInLimitDuration = 2,
        GuestRecreate = 3,
        GuestExperienceTimeLimit = 4,
        PreReminder = 5
    }
}
