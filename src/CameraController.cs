/*
 * Pans the camera root when the mouse or a single touch is dragged, and changes the field of view
 * when two fingers pinch, with all input polled in Update. On press the start pointer and root
 * position are stored, and each later move offsets the root from that stored start rather than
 * adding per-frame deltas. A two-finger pinch sets isdoupleTouchOn, which blocks panning until the
 * pointer is released with one touch left.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public bool bInTouch;

    private float ClickAfter;

    public bool Dragged;

    private bool bTemporarySelect;

    public GameObject goCamera;

    public GameObject goCameraRoot;

    public float camMin_x;

    public float camMax_x;

    public float camMin_z;

    public float camMax_z;

    public float zoomMax;

    public float zoomMin;

    public bool isdoupleTouchOn;

    private Vector3 vCamRootPosOld = Vector3.zero;

    private Vector3 mousePosOld = Vector3.zero;

    private Vector3 mousePosLast = Vector3.zero;

    public bool camPanningUse = true;

    public float orthoZoomSpeed = 0.5f;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (camPanningUse)
        {
            if (Input.GetMouseButton(0))
            {
                // This is the first frame of a press, so every per-press state is reset and the
                // anchor positions for panning are captured.
                if (!bInTouch)
                {
                    bInTouch = true;
                    ClickAfter = 0f;
                    bTemporarySelect = false;
                    Dragged = false;
                    mousePosOld = Input.mousePosition;
                    mousePosLast = Input.mousePosition;
                    vCamRootPosOld = goCameraRoot.transform.position;
                }
                else if (Vector3.Distance(Input.mousePosition, mousePosLast) > 10f)
                {
                    if (!Dragged)
                    {
                        Dragged = true;
                    }
                    mousePosLast = Input.mousePosition;
                    if (Input.touchCount != 2 && !isdoupleTouchOn && camPanningUse)
                    {
                        // The pan uses 0.05 world units per pixel: a 100-pixel drag to the right
                        // gives dragOffset.x = 5, which moves the root 5 units against its right
                        // axis.
                        Vector3 dragOffset = (Input.mousePosition - mousePosOld) * 0.05f;
                        Vector3 rootUp = goCameraRoot.transform.up;
                        // Dropping z and renormalizing keeps the pan in the XY plane even when the
                        // root is rotated.
                        rootUp.z = 0f;
                        rootUp.Normalize();
                        Vector3 rootRight = goCameraRoot.transform.right;
                        rootRight.z = 0f;
                        rootRight.Normalize();
                        Vector3 panOffset = -rootUp * dragOffset.y + -rootRight * dragOffset.x;
                        goCameraRoot.transform.position = vCamRootPosOld + panOffset;
                        // x is clamped to camMin_x..camMax_x, y is clamped to camMin_z..camMax_z,
                        // and z is forced to 0.
                        goCameraRoot.transform.position = new Vector3(Mathf.Clamp(goCameraRoot.transform.position.x, camMin_x, camMax_x), Mathf.Clamp(goCameraRoot.transform.position.y, camMin_z, camMax_z), 0f);
                    }
                }
                else if (!Dragged)
                {
                    // Hold time grows only while the pointer stays inside the threshold and no
                    // drag has occurred; after 0.5 s bTemporarySelect is set.
                    ClickAfter += Time.deltaTime;
                    if (!bTemporarySelect && ClickAfter > 0.5f)
                    {
                        bTemporarySelect = true;
                    }
                }
            }
            else if (bInTouch)
            {
                bInTouch = false;
                if (isdoupleTouchOn)
                {
                    Debug.Log("touchCount : " + Input.touchCount);
                    if (Input.touchCount == 1)
                    {
                        isdoupleTouchOn = false;
                    }
                }
            }
            // This check runs every frame with two touches, whatever the mouse-button state is,
            // and clearing Dragged keeps the pinch from counting as a drag.
            if (Input.touchCount == 2)
            {
                Dragged = false;
                isdoupleTouchOn = true;
                Touch touch = Input.GetTouch(0);
                Touch touch2 = Input.GetTouch(1);
                Vector2 touchPrevPos = touch.position - touch.deltaPosition;
                Vector2 touch2PrevPos = touch2.position - touch2.deltaPosition;
                float prevTouchDistance = (touchPrevPos - touch2PrevPos).magnitude;
                float touchDistance = (touch.position - touch2.position).magnitude;
                // The delta is positive when the fingers close: a previous distance of 200 and a
                // current distance of 180 give 20, and with orthoZoomSpeed 0.5 the field of view
                // grows by 10. Orthographic cameras are not zoomed.
                float pinchDelta = prevTouchDistance - touchDistance;
                if (!goCamera.GetComponent<Camera>().orthographic)
                {
                    goCamera.GetComponent<Camera>().fieldOfView += pinchDelta * orthoZoomSpeed;
                    // At or above zoomMin the value is capped at zoomMax; below zoomMin it is
                    // raised to zoomMin when it is also under zoomMax.
                    if (goCamera.GetComponent<Camera>().fieldOfView >= zoomMin)
                    {
                        goCamera.GetComponent<Camera>().fieldOfView = Mathf.Min(goCamera.GetComponent<Camera>().fieldOfView, zoomMax);
                    }
                    else if (goCamera.GetComponent<Camera>().fieldOfView < zoomMax)
                    {
                        goCamera.GetComponent<Camera>().fieldOfView = Mathf.Max(goCamera.GetComponent<Camera>().fieldOfView, zoomMin);
                    }
                }
            }
        }
    }
}
