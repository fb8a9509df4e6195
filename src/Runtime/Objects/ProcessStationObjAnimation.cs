using UnityEngine;

namespace Runtime.Objects
{
public partial class ProcessStationObj
    {
        void PlayProcessAnimation()
        {
        }
    }
}
