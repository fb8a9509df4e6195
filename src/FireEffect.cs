/*
 * Stop destroys the GameObject this component is attached to, which removes the effect.
 */
using UnityEngine;

public class FireEffect : MonoBehaviour
{
    public void Stop()
    {
        Destroy(gameObject);
    }
}
