/*
 * On each press of interactKey, casts a ray forward up to distance units. It toggles the first
 * door script found on the hit collider or its parents, then plays a sound. DoorLeft, DoorRight
 * and DoubleDoor are checked in that order, and only the first match is toggled. Awake makes sure
 * an AudioSource exists before Update can use it.
 */
using UnityEngine;

public class PlayerInteract : MonoBehaviour
{
    public float distance = 2f;
    public KeyCode interactKey = KeyCode.E;
    public AudioSource audioSource;

    /// <summary>
    /// Uses the Inspector reference first, then one on this GameObject, and otherwise adds a new
    /// source.
    /// </summary>
    private void Awake()
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(interactKey))
        {
            Ray ray = new Ray(transform.position, transform.forward);
            // Only the nearest hit within distance counts, so a collider in front of a door blocks
            // it.
            if (Physics.Raycast(ray, out RaycastHit hit, distance))
            {
                // The search covers the collider's own object and its ancestors, so a door built
                // from child meshes still responds.
                DoorLeft doorLeft = hit.collider.GetComponentInParent<DoorLeft>();
                if (doorLeft != null)
                {
                    doorLeft.ToggleDoor();
                    PlayDoorSound();
                    return;
                }

                DoorRight doorRight = hit.collider.GetComponentInParent<DoorRight>();
                if (doorRight != null)
                {
                    doorRight.ToggleDoor();
                    PlayDoorSound();
                    return;
                }

                DoubleDoor doubleDoor = hit.collider.GetComponentInParent<DoubleDoor>();
                if (doubleDoor != null)
                {
                    doubleDoor.ToggleDoor();
                    PlayDoorSound();
                    return;
                }
            }
        }
    }

    void PlayDoorSound()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
