using UnityEngine;

/// <summary>
/// The zipper: while the left button is held it follows the pointer, and its sound plays from the
/// moment the drag starts.
/// </summary>
public class FollowMouse : MonoBehaviour
{
    public AudioSource sondZipper;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            sondZipper.Play();
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = 0;
            transform.position = mousePosition;
        }
    }
}
