/*
 * Abstract contract for the floating ball and its ad-volume mode; CreateBall has one overload
 * without coordinates and one taking x and y.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public abstract class LGAbsFloatBall
    {
        public abstract void TryShowAdVolumeInRewardVideoScene(System.Action onRewardCallback);
        
        public abstract void ExitAdVolumeMode();

        public abstract void CreateBall();

        public abstract void CreateBall(int x,int y);
        
        public abstract void Dispose();
    }
}
