using UnityEngine;

public class LightRotate : MonoBehaviour
{
    private RectTransform _rect;
    public float rotateSpeed = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        _rect = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Rotation is applied per frame, not per second, so the turn speed follows the frame rate.
        _rect.Rotate(-Vector3.forward * rotateSpeed);
    }
}
