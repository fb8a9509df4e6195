using DG.Tweening;
using UnityEngine;

/// <summary>
/// Clicking the arrow tweens the camera to x = 7.5 over half a second, keeping its y and z.
/// </summary>
public class MoveCameraArrow : MonoBehaviour
{
    public CameraController cameraController;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnMouseUp()
    {
        Debug.Log("移动到右边");
        cameraController.transform.DOMove(new Vector3(7.5f, cameraController.transform.position.y, cameraController.transform.position.z), 0.5f);

    }

}
