/*
 * Swings this object about a vertical axis through a hinge point that Awake fixes. Each ToggleDoor
 * call flips between closed (0 degrees) and open (90 degrees). It restarts a coroutine that steps
 * currentAngle toward the target, so a toggle mid-swing reverses from wherever the door is.
 */
using System.Collections;
using UnityEngine;

public class DoorRight : MonoBehaviour
{
    public readonly Vector3 hingeOffset = new Vector3(0, 0, 0); 
    public const float openAngle = 90f;
    public const float speed = 75f;

    private bool isOpen = false;
    /// <summary>
    /// Rotation applied so far; RotateAround only receives per-frame differences, so this must
    /// track the real pose.
    /// </summary>
    private float currentAngle = 0f;
    private Vector3 hingePosition;

    private void Awake()
    {
        // Вычисляем мировую позицию оси петли
        hingePosition = transform.position + transform.TransformDirection(hingeOffset);
    }

    public void ToggleDoor()
    {
        isOpen = !isOpen;
        StopAllCoroutines();
        StartCoroutine(RotateDoor());
    }

    private IEnumerator RotateDoor()
    {
        float targetAngle = isOpen ? openAngle : 0f;

        while (!Mathf.Approximately(currentAngle, targetAngle))
        {
            float delta = speed * Time.deltaTime;
            // At 60 fps a step is 75/60 = 1.25 degrees; MoveTowards clamps the last step onto the
            // target, so a full swing takes about 1.2 seconds.
            float newAngle = Mathf.MoveTowards(currentAngle, targetAngle, delta);
            float rotateAmount = newAngle - currentAngle;

            // Вращаем объект вокруг оси Y на петле
            transform.RotateAround(hingePosition, Vector3.up, rotateAmount);

            currentAngle = newAngle;
            yield return null;
        }
    }
}
