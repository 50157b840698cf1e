/*
 * Moves an orthographic camera by touch: one finger pans it, and two fingers pan, rotate about the
 * view axis and zoom at once. Positions from the last frame are kept in a two-slot nullable array
 * whose filled slots record which gesture is being tracked. A change in finger count therefore
 * starts a fresh baseline instead of a jump.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour
{
    Vector2 oldTouchVector;
    float oldTouchDistance;
    /// <summary>
    /// A non-null slot 1 means a two-finger gesture is tracked; only slot 0 set means a one-finger
    /// drag.
    /// </summary>
    Vector2?[] oldTouchPositions = {
			null,
			null
		};

    void Update()
    {
        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
        }
        else if (Input.touchCount == 1)
        {
            // Coming from no touch, or from a pinch, resets the baseline so that lifting one
            // finger does not snap the view.
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;  
                oldTouchPositions[1] = null;
            }
            else
            {
                Vector2 newTouchPosition = Input.GetTouch(0).position;

                // The visible height is twice orthographicSize, so pixels times 2*size/pixelHeight
                // gives world units. At size 5 and 1000 px, a 100 px drag moves 1 unit, opposite
                // to the finger, so the scene follows it.
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight * 2f));

                oldTouchPositions[0] = newTouchPosition;
            }
        }
        else
        {
            // Third and later touches are ignored; only touches 0 and 1 are read.
            if (oldTouchPositions[1] == null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = Input.GetTouch(1).position;
                oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                oldTouchDistance = oldTouchVector.magnitude;
            }
            else
            {
                Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);

                Vector2[] newTouchPositions = {
					Input.GetTouch(0).position,
					Input.GetTouch(1).position
				};
                Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                float newTouchDistance = newTouchVector.magnitude;

                // Moves out by the old finger midpoint at the old size, and the line after the zoom
                // moves back by the new midpoint at the new size. This keeps the world point under the fingers
                // fixed.
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] + oldTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));

                // The 2D cross product divided by both lengths is the sine of the angle between
                // the old and new finger lines. Clamping keeps Asin valid under rounding, and
                // dividing by Deg2Rad gives degrees.
                transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1, 1)) / Mathf.Deg2Rad));

                // Spreading the fingers from 100 to 200 px halves the size, which zooms in by a
                // factor of two.
                GetComponent<Camera>().orthographicSize *= oldTouchDistance / newTouchDistance;

                transform.position -= transform.TransformDirection((Vector3)((newTouchPositions[0] + newTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));

                oldTouchPositions[0] = newTouchPositions[0];
                oldTouchPositions[1] = newTouchPositions[1];
                oldTouchVector = newTouchVector;
                oldTouchDistance = newTouchDistance;
            }
        }
    }
}
