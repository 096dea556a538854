using UnityEngine;

/// <summary>
/// The player's health, full at start; TakeDamage lowers it, not below 0, and at 0 the player is dead.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
    public int maxHealth = 100;

    public int currentHealth { get; private set; }
    public bool isDead { get; private set; }

    private void Awake()
    {
        currentHealth = maxHealth;
    }

    public void TakeDamage(int damage)
    {
        currentHealth -= damage;
        if (currentHealth < 0)
        {
            currentHealth = 0;
        }

        Debug.Log($"Player took {damage} damage, health: {currentHealth}");

        if (currentHealth == 0 && !isDead)
        {
            isDead = true;
            Debug.Log("Player is dead!");
        }
    }
}
