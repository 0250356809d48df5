/*
 * Turns the first finger on Android and iPhone, or a held left mouse button in the Windows editor,
 * into Touched messages on the 2D collider under it. On other platforms Update does nothing.
 */
using UnityEngine;

public class TouchManager2D : MonoBehaviour {

    /// <summary>
    /// Read once, when the component is created.
    /// </summary>
    RuntimePlatform platform = Application.platform;
    Collider2D lastCollider;

    void Update () {
        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer){
            if (Input.touchCount > 0){
                // Only Began and Moved phases are checked, so a finger held still sends nothing
                // new.
                if ((Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetTouch(0).phase == TouchPhase.Moved){
                    checkTouch(Input.GetTouch(0).position);
                }
            } else {
                lastCollider = null;
            }


        } else if (platform == RuntimePlatform.WindowsEditor){
            if (Input.GetMouseButton(0)){
                checkTouch(Input.mousePosition);
            } else {
                lastCollider = null;
            }
        }
    }

    void checkTouch(Vector3 pos){
        Vector2 v2 = new Vector2(pos.x, pos.y);
        // Casts from the point's world position along the camera's forward axis; with nothing hit,
        // collider is null, which also resets lastCollider.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(v2), Camera.main.transform.forward);

        // Touched fires once for each collider entered, so holding still on a point does not send
        // it again; lifting and touching again sends it anew.
        if (hit.collider != null && lastCollider != hit.collider){
            hit.transform.gameObject.SendMessage("Touched", 0, SendMessageOptions.DontRequireReceiver);
        }

        lastCollider = hit.collider;
    }
}
