/*
 * Turns this object with a one-finger drag. Update adds the mouse axes to yaw and pitch and clamps
 * them to the public limits, and LateUpdate applies them as a local rotation with pitch negated,
 * so dragging up tilts the view upward.
 */
using UnityEngine;

public class OrbitCam : MonoBehaviour
{

    public Transform player;

    public Transform CamTransform;
    Camera cam;

    float currentX;
    float currentY;

    private float sensitivityX = 4.0f;
    private float sensitivityY = 1.0f;

    public float distance = 0;

    public float x_Minimum = -60.0f;
    public float x_Maximum = 60.0f;
    public float y_Minimum = -10.0f;
    public float y_Maximum = 20.0f;

    void Start()
    {
        CamTransform = transform;
        cam = Camera.main;
    }

    void Update()
    {

        if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Moved)
            {
                // Compares the touch's y position with a quarter of the screen width; drags below
                // that line leave the angles unchanged.
                if (touch.position.y > Screen.width / 4)
                {
                    currentX += Input.GetAxis("Mouse X");
                    currentY += Input.GetAxis("Mouse Y");

                    currentX = Mathf.Clamp(currentX, x_Minimum, x_Maximum);
                    currentY = Mathf.Clamp(currentY, y_Minimum, y_Maximum);
                }
            }
        }
    }

    void LateUpdate()
    {
        Quaternion rotation = Quaternion.Euler(-currentY, currentX, 0);
        CamTransform.localRotation = rotation;
    }
}
