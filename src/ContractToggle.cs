/*
 * Eases a UI RectTransform between a small and a large preset of size and anchored position. Start
 * snaps it to the small preset. Update flips the target on the R key and moves the rect toward the
 * target each frame. ToggleContract and SetLarge only change the target, so every switch plays as
 * a smooth transition.
 */
using UnityEngine;

public class ContractToggle : MonoBehaviour
{
    [Header("Contract Image")]
    [SerializeField] private RectTransform contractImage;
    
    [Header("Small Size Settings")]
    [SerializeField] private Vector2 smallSize = new Vector2(200, 150);
    [SerializeField] private Vector2 smallPosition = new Vector2(-20, 20);
    
    [Header("Large Size Settings")]
    [SerializeField] private Vector2 largeSize = new Vector2(800, 600);
    [SerializeField] private Vector2 largePosition = new Vector2(0, 0);
    
    [Header("Animation")]
    [SerializeField] private float transitionSpeed = 5f;
    
    private bool isLarge = false;
    private Vector2 targetSize;
    private Vector2 targetPosition;

    private void Start()
    {
        // Without an assigned image, this object's own RectTransform is used. Update writes to it
        // every frame.
        if (contractImage == null)
        {
            contractImage = GetComponent<RectTransform>();
        }
        
        targetSize = smallSize;
        targetPosition = smallPosition;
        
        contractImage.sizeDelta = smallSize;
        contractImage.anchoredPosition = smallPosition;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            ToggleContract();
        }
        
        // A Lerp factor of deltaTime * transitionSpeed closes a fixed share of the remaining gap
        // each frame, so the motion slows near the target. At speed 5 and 60 fps, about 8% of the
        // gap closes per frame.
        contractImage.sizeDelta = Vector2.Lerp(
            contractImage.sizeDelta, 
            targetSize, 
            Time.deltaTime * transitionSpeed
        );
        
        contractImage.anchoredPosition = Vector2.Lerp(
            contractImage.anchoredPosition, 
            targetPosition, 
            Time.deltaTime * transitionSpeed
        );
    }

    private void ToggleContract()
    {
        isLarge = !isLarge;

        if (isLarge)
        {
            targetSize = largeSize;
            targetPosition = largePosition;
        }
        else
        {
            targetSize = smallSize;
            targetPosition = smallPosition;
        }
    }
    
    /// <summary>
    /// Sets the state directly instead of flipping it, so calling it twice with the same value
    /// changes nothing.
    /// </summary>
    public void SetLarge(bool large)
    {
        isLarge = large;
        if (isLarge)
        {
            targetSize = largeSize;
            targetPosition = largePosition;
        }
        else
        {
            targetSize = smallSize;
            targetPosition = smallPosition;
        }
    }
}
