/*
 * Lets the player drag puzzle pieces with the mouse, or with the first touch on Android, by
 * pulling them with a spring joint. Update waits for a new press and raycasts layer 12, then layer
 * 11. On the first hit tagged Piece, it hooks a shared kinematic dragger's SpringJoint2D to that
 * piece and starts DragTarget. The coroutine moves the dragger to the pointer each frame and
 * raises the piece's drag. Pieces not marked oneByOne are also scaled by whether the pointer is
 * over a Board collider. On release it restores the piece's drag, fits the piece to any EmptySlot
 * under the pointer, and clears touchHappening so Update accepts the next press.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DragPiece : MonoBehaviour
{
    /// <summary>
    /// Spring settings applied on each grab; jDrag and jAngularDrag replace the piece's own drag
    /// values while it is held, and jAngularDrag is also used as every raycast's length.
    /// </summary>
    const float jDistance = 0;
    const float jDampingRatio = 1;
    const float jFrequency = 0;
    const float jDrag = 5;
    const float jAngularDrag = 10;
    const bool jAutoConfigure = false;

    private SpringJoint2D springJoint;
    private Camera mainCamera;

    /// <summary>
    /// Set once in Start and chooses touch input over mouse input for both grabbing and dragging.
    /// </summary>
    private bool isAndroid = false;
    /// <summary>
    /// True from a successful grab until DragTarget finishes, which keeps Update from starting a
    /// second drag.
    /// </summary>
    private bool touchHappening = false;
    private bool foundTouch;

    private Vector3 inputPosition;
    private Touch currentTouch;

    #region Methods

    private void Start()
    {
        mainCamera = Camera.main;
        if (Application.platform == RuntimePlatform.Android)
        {
            isAndroid = true;
        }
    }

    private void Update()
    {
        // While a drag runs the coroutine owns input, so new presses are ignored.
        if (touchHappening)
        {
            return;
        }


        if (isAndroid)
        {
            // Only the first touch counts, and only in the frame it begins.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    inputPosition = Input.GetTouch(0).position;
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                inputPosition = Input.mousePosition;
            }
            else
            {
                return;
            }
        }


        // Layer 12 is searched first; layer 11 is searched only when nothing on layer 12 is under
        // the pointer.
        LayerMask lay = 1 << 12;
        // A ray with zero direction from the pointer's world origin returns colliders overlapping
        // that point.
        RaycastHit2D[] hits =
            Physics2D.RaycastAll(mainCamera.ScreenPointToRay(inputPosition).origin, Vector2.zero, jAngularDrag, lay);

        //if hits empty
        if (hits.Length <= 0)
        {
            LayerMask lay2 = 1 << 11;
            RaycastHit2D[] hitsTwo =
                Physics2D.RaycastAll(mainCamera.ScreenPointToRay(inputPosition).origin, Vector2.zero, jAngularDrag,
                    lay2);
            if (hitsTwo.Length <= 0)
            {
                return;
            }
            else
            {
                hits = hitsTwo;
            }
        }

        foreach (RaycastHit2D h in hits)
        {
            // A hit without a rigidbody ends the whole search, even if a later hit is a piece.
            if (!h.rigidbody)
            {
                return;
            }

            if (h.collider.tag == "Piece")
            {
                //Create single rigidboy for dragging.
                if (!springJoint)
                {
                    GameObject go = new GameObject("Rigidbody_Dragger");
                    Rigidbody2D body = go.AddComponent<Rigidbody2D>();
                    springJoint = go.AddComponent<SpringJoint2D>();
                    // Kinematic, so the dragger goes exactly where it is placed and only the
                    // spring moves the piece.
                    body.isKinematic = true;
                }

                // With zero anchors, auto-configure off and distance 0, the spring pulls the
                // piece's origin onto the dragger's position.
                springJoint.transform.position = h.point;
                springJoint.anchor = Vector2.zero;
                springJoint.connectedAnchor = Vector2.zero;
                springJoint.autoConfigureConnectedAnchor = jAutoConfigure;
                springJoint.autoConfigureDistance = false;
                springJoint.distance = jDistance;
                springJoint.dampingRatio = jDampingRatio;
                springJoint.frequency = jFrequency;
                springJoint.connectedBody = h.rigidbody;

                // Set before the coroutine starts so the next Update returns early.
                touchHappening = true;

                StartCoroutine("DragTarget");

                break;
            }
        }

        return;
    }

    IEnumerator DragTarget()
    {
        // Update assigned connectedBody just before starting this coroutine.
        Rigidbody2D body = springJoint.connectedBody;

        //Target(Single piece)
        Piece targetPiece = body.GetComponent<Piece>();
        targetPiece.StartDrag();

        // Read once, so changing oneByOne mid-drag takes effect only on the next grab.
        bool checkOneByOne = targetPiece.oneByOne;
        // Saved so they can be restored after release.
        float oldDrag = body.drag;
        float oldAngularDrag = body.angularDrag;

        body.drag = jDrag;
        body.angularDrag = jAngularDrag;

        Ray ray;

        // Ends on touch Ended, on no touches, or on mouse button up; inputPosition then holds the
        // last pointer position.
        while (touchHappening)
        {
            if (isAndroid)
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase != TouchPhase.Ended)
                    {
                        inputPosition = Input.GetTouch(0).position;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
            else
            {
                if (Input.GetMouseButton(0))
                {
                    inputPosition = Input.mousePosition;
                }
                else
                {
                    break;
                }
            }

            ray = mainCamera.ScreenPointToRay(inputPosition);
            //Current Mouse position.
            springJoint.transform.position = (Vector2)ray.GetPoint(5f);

            //Single dragging.
            if (checkOneByOne == false)
            {
                bool onBoard = false;

                RaycastHit2D[] checkBoard =
                    Physics2D.RaycastAll(mainCamera.ScreenPointToRay(inputPosition).origin, Vector2.zero,
                        jAngularDrag);
                foreach (RaycastHit2D h in checkBoard)
                {
                    if (h.collider.tag == "Board")
                    {
                        onBoard = true;
                        break;
                    }

                    yield return null;
                }

                if (onBoard) //Above board area.
                {
                    targetPiece.transform.localScale = Vector3.one;
                }
                else
                {
                    targetPiece.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                }
            }


            yield return null;
        }

        // Checked because the held body may have been destroyed during the drag.
        if (springJoint.connectedBody)
        {
            springJoint.connectedBody.drag = oldDrag;
            springJoint.connectedBody.angularDrag = oldAngularDrag;
            springJoint.connectedBody = null;
        }


        // The final pointer position decides placement; FitTo is called for every EmptySlot hit
        // there.
        RaycastHit2D[] hits =
            Physics2D.RaycastAll(mainCamera.ScreenPointToRay(inputPosition).origin, Vector2.zero, jAngularDrag);
        foreach (RaycastHit2D h in hits)
        {
            if (h.collider.tag == "EmptySlot")
            {
                //Has empty slot, so put it down.
                Slot slot = h.collider.GetComponent<Slot>();
                targetPiece.FitTo(slot);
            }


            yield return null;
        }

        // Runs whether or not a slot was found.
        targetPiece.StopDrag();

        // Cleared last, so a new press is accepted only after placement finishes.
        touchHappening = false;
    }

    #endregion
}
