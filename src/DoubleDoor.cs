/*
 * Swings one leaf of a double door about a vertical hinge on one side of it. Right leaves turn to
 * +90 degrees and Left leaves to -90, so a pair opens in opposite directions. Awake places the
 * hinge by offsetting the position by the renderer's width along the local x axis. ToggleDoor
 * restarts a coroutine that steps the angle toward the target at a fixed rate.
 */
using System.Collections;
using UnityEngine;

public class DoubleDoor : MonoBehaviour
{
    public enum DoorType
    {
        Left,
        Right
    }

    [Header("Door Settings")]
    public DoorType doorType = DoorType.Right;
    public const float openAngle = 90f;
    public const float speed = 75f;

    private bool isOpen = false;
    private float currentAngle = 0f;
    private Vector3 hingePosition;

    private void Awake()
    {
        // Without a Renderer the width stays 0, the hinge sits at the pivot and the leaf turns in
        // place.
        float doorWidth = 0f;
        Renderer rend = GetComponent<Renderer>();
        if (rend != null)
        {
            doorWidth = rend.bounds.size.x;
        }

        Vector3 offset;

        if (doorType == DoorType.Left)
        {
            // For a width of 1.2 the hinge lies 1.2 units toward local -x from the pivot.
            offset = new Vector3(-doorWidth, 0f, 0f);
        }
        else // DoorType.Right
        {
            offset = new Vector3(doorWidth, 0f, 0f);
        }

        hingePosition = transform.position + transform.TransformDirection(offset);
    }

    public void ToggleDoor()
    {
        isOpen = !isOpen;
        // Stopping the old swing first keeps two coroutines from rotating at once and both
        // updating currentAngle.
        StopAllCoroutines();
        StartCoroutine(RotateDoor());
    }

    private IEnumerator RotateDoor()
    {
        float targetAngle = isOpen ? openAngle : 0f;
        if (doorType == DoorType.Left)
        {
            // Left leaves swing to -openAngle so a double door's leaves open opposite ways.
            targetAngle = isOpen ? -openAngle : 0f;
        }

        // MoveTowards lands exactly on the target, so this loop ends on the frame the swing
        // completes.
        while (!Mathf.Approximately(currentAngle, targetAngle))
        {
            float delta = speed * Time.deltaTime;
            float newAngle = Mathf.MoveTowards(currentAngle, targetAngle, delta);
            float rotateAmount = newAngle - currentAngle;

            transform.RotateAround(hingePosition, Vector3.up, rotateAmount);

            currentAngle = newAngle;
            yield return null;
        }
    }
}
