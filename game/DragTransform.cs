/*
 * Lets the user drag this object with the mouse: a press on its collider starts a coroutine that
 * moves the object each frame to follow the cursor while the left button stays down.
 */
using UnityEngine;
[AddComponentMenu("Scripts/DragTransform")]
public class DragTransform : MonoBehaviour
{
    protected System.Collections.IEnumerator OnMouseDown()
    {
        Vector3 screenSpace = Camera.main.WorldToScreenPoint(transform.position);
        // The offset keeps the grabbed spot under the pointer instead of snapping the pivot to the
        // cursor, and the fixed screen depth keeps the object in one plane facing the camera.
        Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
        while (Input.GetMouseButton(0))
        {
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
            transform.position = curPosition;
            yield return 1;
        }
    }
}
