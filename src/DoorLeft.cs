/*
 * Swings a door about a vertical hinge between closed (0°) and open (-90° about world up) at 75
 * degrees per second. Awake fixes the hinge point once. ToggleDoor restarts the RotateDoor
 * coroutine, which tracks the swing in currentAngle.
 */
using UnityEngine;

public class DoorLeft : MonoBehaviour
{
    public const float openAngle = 90f;
    public const float speed = 75f;

    private bool isOpen = false;
    private float currentAngle = 0f;
    private Vector3 hingePosition;

    void Awake()
    {
        float objectWidth = 0f;
        Renderer rend = GetComponent<Renderer>();
        if (rend != null)
            objectWidth = rend.bounds.size.x;

        // The hinge sits one renderer width along local -x from the pivot. With no Renderer the
        // width is 0, and the door turns about its own pivot.
        Vector3 localHingeOffset = new Vector3(-objectWidth, 0f, 0f);
        hingePosition = transform.position + transform.TransformDirection(localHingeOffset);
    }

    public void ToggleDoor()
    {
        isOpen = !isOpen;
        // Stopping the running swing lets a toggle mid-swing reverse from the current angle rather
        // than run two swings at once.
        StopAllCoroutines();
        StartCoroutine(RotateDoor());
    }

    System.Collections.IEnumerator RotateDoor()
    {
        float targetAngle = isOpen ? -openAngle : 0f;

        while (!Mathf.Approximately(currentAngle, targetAngle))
        {
            float step = speed * Time.deltaTime;
            float newAngle = Mathf.MoveTowards(currentAngle, targetAngle, step);

            // RotateAround is relative, so only this frame's change is applied. At 60 fps a step
            // is 1.25°, so a full 90° swing takes 72 frames.
            transform.RotateAround(hingePosition, Vector3.up, newAngle - currentAngle);

            currentAngle = newAngle;
            yield return null;
        }
    }
}
