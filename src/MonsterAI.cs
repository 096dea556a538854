/*
 * Drives a NavMeshAgent enemy that stays inert for startDelay seconds. After that, each frame it
 * either chases and attacks the player or patrols around them. Update runs a fixed order of steps:
 * door check, safe-zone and sight tests, chase memory, then one movement routine that writes
 * currentState. Rotation, animation and the looping sounds then read that state. isChasing and
 * chaseTimer keep a chase going for a while after sight is lost, while the safe zone ends a chase
 * at once.
 */
using UnityEngine;
using UnityEngine.AI;

public class MonsterAI : MonoBehaviour
{
    [Header("Références")]
    public Transform player;
    public Animator animator;
    /// <summary>
    /// Only colliders on these layers block line of sight in CanSeePlayer.
    /// </summary>
    public LayerMask obstacleMask;

    [Header("Zone de sécurité")]
    public Transform safeZone;

    [Header("Paramètres de détection")]
    public float detectionRange = 20f;
    public float fieldOfViewAngle = 120f;
    public float behindDetectionRange = 4f;
    public float detectionRangeY = 5f;
    /// <summary>
    /// Full edge lengths of the safe-zone box in safeZone's local units. IsPlayerInSafeZone
    /// compares against half of each, so the default accepts local offsets up to ±5, ±2.5 and ±5.
    /// </summary>
    public Vector3 safeZoneSize = new Vector3(10f, 5f, 10f);

    [Header("Paramètres de poursuite")]
    public float chaseSpeed = 7f;
    public float patrolSpeed = 2.5f;

    [Header("Paramètres d'attaque")]
    public float attackRange = 2.5f;
    public int attackDamage = 100;
    public float attackCooldown = 1.5f;

    [Header("Paramètres de patrouille")]
    public float patrolRadius = 35f;
    /// <summary>
    /// Past maxDistanceFromPlayer, a monster that isn't chasing runs back to the player.
    /// SetNewPatrolPoint also uses the min and max to bound patrol points.
    /// </summary>
    public float maxDistanceFromPlayer = 50f;
    public float minDistanceFromPlayer = 10f;
    public float waitTimeAtPoint = 2f;
    public float minDistanceFromSafeZone = 15f;

    [Header("Paramètres de chasse")]
    public float chaseMemoryTime = 10f;
    public float aggroRange = 15f;
    
    [Header("Sons")]
    public AudioSource[] idleSounds;      // Sons quand il ne trouve pas le player
    public AudioSource[] detectionSounds;  // Sons quand il repère le player
    public AudioSource[] chaseSounds;      // Sons pendant la chasse
    public AudioSource walkingSound;       // Son en marchant
    public AudioSource runningSound;       // Son en courant
    public AudioSource chaseLoopSound;     // Son en boucle pendant la chasse
    public AudioSource attackSound;
    
    [Header("Paramètres d'interaction")]
    public float doorDetectionDistance = 2f;
    
    [Header("Délai de démarrage")]
    public float startDelay = 10f;
    
    /// <summary>
    /// Used as the fade duration in seconds, not as a rate. At 4, a full fade in or out takes 4
    /// seconds.
    /// </summary>
    public float chaseLoopFadeSpeed = 4f;
    
    private NavMeshAgent agent;
    private Vector3 patrolTarget;
    private float waitTimer;
    private float doorCheckTimer;
    private Vector3 lastKnownPlayerPosition;
    private float chaseTimer;
    private bool isChasing;
    private float attackTimer;
    private PlayerHealth playerHealth;
    /// <summary>
    /// currentState is compared as a literal in UpdateMovementSounds and UpdateAnimation, so any
    /// new value must be spelled the same everywhere.
    /// </summary>
    private string currentState = "idle"; // idle, patrol, chase, return, attack, attackCooldown
    /// <summary>
    /// Starting empty makes the first UpdateAnimation call always apply a cross-fade.
    /// </summary>
    private string lastState = "";
    private float idleSoundTimer;
    private float chaseSoundTimer;
    private bool hasPlayedDetectionSound;
    
    /// <summary>
    /// Counts seconds into the current fade. After each UpdateChaseLoopSound call, at most one of
    /// isFadingIn and isFadingOut is true.
    /// </summary>
    private float chaseLoopFadeTimer;
    private bool isFadingOut;
    private bool isFadingIn;
    private bool isAttackingAnim;

    /// <summary>
    /// Stays false until ActivateAI runs. Until then Update returns at once.
    /// </summary>
    private bool isActive = false;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // Rotation is left off the agent because Update turns the transform toward the agent's
        // velocity itself.
        agent.updateRotation = false;
        agent.acceleration = 12f;
        agent.angularSpeed = 200f;
        
        // The agent is held still during the start delay, and ActivateAI releases it.
        agent.isStopped = true;
        
        if (animator != null)
        {
            // Root motion is off so animation clips don't move the transform; only the agent
            // positions it.
            animator.applyRootMotion = false;
        }
        
        // The tagged lookup runs only when no player is assigned. If none is found, Update returns
        // every frame.
        if (player == null)
        {
            GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
            if (playerObj != null)
            {
                player = playerObj.transform;
            }
        }
        
        if (player != null)
        {
            // PlayerHealth is searched on the player root, then its children. If neither has one,
            // AttackPlayer deals no damage.
            playerHealth = player.GetComponent<PlayerHealth>();
            if (playerHealth == null)
            {
                playerHealth = player.GetComponentInChildren<PlayerHealth>();
            }
        }
        
        Debug.Log($"Player: {player?.name}, PlayerHealth found: {playerHealth != null}");
        
        // Movement loops start stopped and fully 3D. UpdateMovementSounds starts and stops them by
        // state.
        if (walkingSound != null)
        {
            walkingSound.loop = true;
            walkingSound.spatialBlend = 1f;
            walkingSound.Stop();
        }
        
        if (runningSound != null)
        {
            runningSound.loop = true;
            runningSound.spatialBlend = 1f;
            runningSound.Stop();
        }
        
        if (chaseLoopSound != null)
        {
            chaseLoopSound.loop = true;
            chaseLoopSound.spatialBlend = 1f;
            // The chase loop starts silent so that its first Play fades in from 0.
            chaseLoopSound.volume = 0f;
            chaseLoopSound.Stop();
        }
        
        // The first idle sound comes after 20 seconds of active, non-chasing time, because the
        // timer only runs in that branch of Update.
        idleSoundTimer = 20f;
        
        // ActivateAI runs once, startDelay seconds from now.
        Invoke(nameof(ActivateAI), startDelay);
    }
    
    void ActivateAI()
    {
        isActive = true;
        agent.isStopped = false;
        // A first destination is set right away so Patrol has a path to follow.
        SetNewPatrolPoint();
        Debug.Log("Monster AI activated!");
    }

    void Update()
    {
        if (!isActive)
            return;
        
        if (player == null) return;

        // The cooldown runs down whether or not the player is in reach, so a hit can land on the
        // first in-range frame after it expires.
        if (attackTimer > 0)
        {
            attackTimer -= Time.deltaTime;
            if (attackTimer <= 0)
            {
                isAttackingAnim = false;
            }
        }

        CheckAndOpenDoors();

        float distance = Vector3.Distance(transform.position, player.position);
        bool playerInSafeZone = IsPlayerInSafeZone();
        bool canSeePlayer = CanSeePlayer();

        // Holds the previous frame's flag so the detection sound fires only on the frame a chase
        // begins.
        bool wasChasing = isChasing;

        if (canSeePlayer && !playerInSafeZone)
        {
            lastKnownPlayerPosition = player.position;
            chaseTimer = chaseMemoryTime;
            
            if (!wasChasing)
            {
                hasPlayedDetectionSound = false;
            }
            
            isChasing = true;
        }
        else if (isChasing)
        {
            // Entering the safe zone ends a chase at once and sends the monster to a new patrol
            // point instead of waiting out the memory.
            if (playerInSafeZone)
            {
                isChasing = false;
                chaseTimer = 0f;
                hasPlayedDetectionSound = false;
                SetNewPatrolPoint();
            }
            else
            {
                // Unseen, the chase runs out after chaseMemoryTime. At 10 seconds and 60 fps, that
                // is about 600 frames.
                chaseTimer -= Time.deltaTime;
                if (chaseTimer <= 0)
                {
                    isChasing = false;
                    hasPlayedDetectionSound = false;
                }
            }
        }

        if (isChasing)
        {
            // hasPlayedDetectionSound is reset whenever a chase starts or ends, giving one
            // detection sound per chase. Priming the timer to 7.5 seconds puts the first chase
            // sound 7.5 seconds later.
            if (!wasChasing && !hasPlayedDetectionSound)
            {
                PlayDetectionSound();
                hasPlayedDetectionSound = true;
                chaseSoundTimer = 7.5f;
            }
            
            chaseSoundTimer -= Time.deltaTime;
            if (chaseSoundTimer <= 0f)
            {
                PlayChaseSound();
                chaseSoundTimer = 7.5f;
            }
            
            // distance is measured in 3D between pivots, so height differences count toward
            // attackRange.
            if (distance <= attackRange)
            {
                AttackPlayer();
            }
            else
            {
                ChasePlayer();
            }
        }
        else
        {
            idleSoundTimer -= Time.deltaTime;
            if (idleSoundTimer <= 0f)
            {
                PlayIdleSound();
                idleSoundTimer = 20f;
            }
            
            // With the default of 50, the monster runs back at chase speed whenever it is more
            // than 50 units from the player.
            if (distance > maxDistanceFromPlayer)
            {
                ReturnToPlayer();
            }
            else
            {
                Patrol();
            }
        }

        UpdateChaseLoopSound();

        // Skipped in the attack state, where AttackPlayer turns the monster toward the player. The
        // 0.1 threshold also keeps LookRotation away from near-zero velocities.
        if (agent.velocity.magnitude > 0.1f && currentState != "attack")
        {
            Quaternion targetRotation = Quaternion.LookRotation(agent.velocity.normalized);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 12f);
        }

        UpdateAnimation();
        UpdateMovementSounds();
    }

    void UpdateChaseLoopSound()
    {
        if (chaseLoopSound == null) return;

        // While chasing, the loop is started at volume 0 and faded in over chaseLoopFadeSpeed
        // seconds. Otherwise it is faded out over the same time and then stopped.
        if (isChasing)
        {
            // A chase that resumes during a fade-out turns it into a fade-in from the volume
            // reached so far.
            if (isFadingOut)
            {
                isFadingIn = true;
                chaseLoopFadeTimer = chaseLoopSound.volume * chaseLoopFadeSpeed;
            }
            isFadingOut = false;
            
            if (!chaseLoopSound.isPlaying)
            {
                chaseLoopSound.volume = 0f;
                chaseLoopSound.Play();
                isFadingIn = true;
                chaseLoopFadeTimer = 0f;
            }
            
            if (isFadingIn)
            {
                chaseLoopFadeTimer += Time.deltaTime;
                // With a duration of 4 and 1 second elapsed, the volume is 0.25.
                chaseLoopSound.volume = Mathf.Lerp(0f, 1f, chaseLoopFadeTimer / chaseLoopFadeSpeed);
                
                if (chaseLoopFadeTimer >= chaseLoopFadeSpeed)
                {
                    chaseLoopSound.volume = 1f;
                    isFadingIn = false;
                }
            }
        }
        else
        {
            // Checking !isFadingOut keeps the fade-out timer from restarting every frame.
            if (chaseLoopSound.isPlaying && !isFadingOut)
            {
                isFadingOut = true;
                isFadingIn = false;
                chaseLoopFadeTimer = 0f;
            }
            
            if (isFadingOut)
            {
                chaseLoopFadeTimer += Time.deltaTime;
                chaseLoopSound.volume = Mathf.Lerp(1f, 0f, chaseLoopFadeTimer / chaseLoopFadeSpeed);
                
                if (chaseLoopFadeTimer >= chaseLoopFadeSpeed)
                {
                    chaseLoopSound.Stop();
                    chaseLoopSound.volume = 0f;
                    isFadingOut = false;
                }
            }
        }
    }

    void UpdateMovementSounds()
    {
        // Patrol plays the walking loop; chase and return play the running loop. Every other state
        // silences both. Play and Stop run only on a change, so the loops aren't restarted each
        // frame.
        bool shouldPlayWalking = false;
        bool shouldPlayRunning = false;

        if (currentState == "patrol")
        {
            shouldPlayWalking = true;
        }
        else if (currentState == "chase" || currentState == "return")
        {
            shouldPlayRunning = true;
        }

        if (walkingSound != null)
        {
            if (shouldPlayWalking && !walkingSound.isPlaying)
            {
                walkingSound.Play();
            }
            else if (!shouldPlayWalking && walkingSound.isPlaying)
            {
                walkingSound.Stop();
            }
        }

        if (runningSound != null)
        {
            if (shouldPlayRunning && !runningSound.isPlaying)
            {
                runningSound.Play();
            }
            else if (!shouldPlayRunning && runningSound.isPlaying)
            {
                runningSound.Stop();
            }
        }
    }

    void PlayIdleSound()
    {
        if (idleSounds != null && idleSounds.Length > 0)
        {
            // The int overload of Random.Range excludes the upper bound, so the index is always in
            // [0, Length). A null entry just skips that play. The detection and chase pickers
            // below follow the same pattern.
            int randomIndex = Random.Range(0, idleSounds.Length);
            if (idleSounds[randomIndex] != null)
            {
                idleSounds[randomIndex].Play();
            }
        }
    }

    void PlayDetectionSound()
    {
        if (detectionSounds != null && detectionSounds.Length > 0)
        {
            int randomIndex = Random.Range(0, detectionSounds.Length);
            if (detectionSounds[randomIndex] != null)
            {
                detectionSounds[randomIndex].Play();
            }
        }
    }

    void PlayChaseSound()
    {
        if (chaseSounds != null && chaseSounds.Length > 0)
        {
            int randomIndex = Random.Range(0, chaseSounds.Length);
            if (chaseSounds[randomIndex] != null)
            {
                chaseSounds[randomIndex].Play();
            }
        }
    }

    void CheckAndOpenDoors()
    {
        doorCheckTimer += Time.deltaTime;
        
        // The ray is cast at most about once every 0.3 seconds, not every frame.
        if (doorCheckTimer < 0.3f) return;
        
        doorCheckTimer = 0f;
        
        RaycastHit hit;
        
        // The ray has no layer mask and stops at the first collider, so a door hidden behind any
        // other collider is not found.
        if (Physics.Raycast(transform.position + Vector3.up, transform.forward, out hit, doorDetectionDistance))
        {
            // GetComponentInParent lets the hit collider belong to a child of the door object.
            // Only the first matching door type is toggled.
            DoorLeft doorLeft = hit.collider.GetComponentInParent<DoorLeft>();
            if (doorLeft != null)
            {
                doorLeft.ToggleDoor();
                return;
            }

            DoorRight doorRight = hit.collider.GetComponentInParent<DoorRight>();
            if (doorRight != null)
            {
                doorRight.ToggleDoor();
                return;
            }

            DoubleDoor doubleDoor = hit.collider.GetComponentInParent<DoubleDoor>();
            if (doubleDoor != null)
            {
                doubleDoor.ToggleDoor();
                return;
            }
        }
    }

    bool IsPlayerInSafeZone()
    {
        if (safeZone == null || player == null) return false;
        
        // InverseTransformPoint applies the zone's rotation and scale, so the box turns with it.
        // For example, a local offset of (4, 1, -6) fails on z with the default size, since 6 > 5.
        Vector3 relativePos = safeZone.InverseTransformPoint(player.position);
        
        bool inX = Mathf.Abs(relativePos.x) <= safeZoneSize.x / 2f;
        bool inY = Mathf.Abs(relativePos.y) <= safeZoneSize.y / 2f;
        bool inZ = Mathf.Abs(relativePos.z) <= safeZoneSize.z / 2f;
        
        return inX && inY && inZ;
    }

    bool CanSeePlayer()
    {
        if (IsPlayerInSafeZone())
        {
            return false;
        }
        
        float distance = Vector3.Distance(transform.position, player.position);
        
        // A vertical gap above detectionRangeY (default 5) hides the player at any distance.
        if (Mathf.Abs(player.position.y - transform.position.y) > detectionRangeY)
        {
            return false;
        }
        
        // Within behindDetectionRange the field of view is ignored, so a clear line detects the
        // player even from behind.
        if (distance <= behindDetectionRange)
        {
            Vector3 toPlayer = (player.position - transform.position).normalized;
            // Rays start one unit above the monster's pivot and aim at the player's pivot.
            if (!Physics.Raycast(transform.position + Vector3.up, toPlayer, distance, obstacleMask))
            {
                return true;
            }
        }
        
        if (distance > detectionRange) 
        {
            return false;
        }

        Vector3 directionToPlayer = (player.position - transform.position).normalized;
        // The angle is measured in 3D from forward. At 120, the player must be within 60° on
        // either side.
        float angle = Vector3.Angle(transform.forward, directionToPlayer);

        if (angle > fieldOfViewAngle / 2f) 
        {
            return false;
        }

        // The ray length equals the distance, so colliders past the player don't block sight.
        if (Physics.Raycast(transform.position + Vector3.up, directionToPlayer, distance, obstacleMask))
        {
            return false;
        }

        return true;
    }

    void AttackPlayer()
    {
        // The agent stops every frame the player is in reach. ChasePlayer and Patrol restart it.
        agent.isStopped = true;

        Vector3 directionToPlayer = (player.position - transform.position).normalized;
        // Zeroing y keeps the turn about the vertical axis even when the player is above or below.
        Quaternion targetRotation = Quaternion.LookRotation(new Vector3(directionToPlayer.x, 0, directionToPlayer.z));
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 15f);

        // A hit requires an elapsed cooldown and resets it. With the defaults, that is
        // TakeDamage(100) at most once per 1.5 seconds while in reach.
        if (attackTimer <= 0 && playerHealth != null)
        {
            currentState = "attack";
            isAttackingAnim = true;
            playerHealth.TakeDamage(attackDamage);
            attackTimer = attackCooldown;
            
            if (attackSound != null)
            {
                attackSound.Play();
            }
            
            Debug.Log($"Monster attacked player for {attackDamage} damage!");
        }
        else if (attackTimer > 0 && currentState != "attack")
        {
            // The attack state set by a hit lasts through its cooldown, so the attack animation is
            // not cross-faded to idle on the next frame; a player who comes back into reach during
            // the cooldown gets the cooldown state.
            currentState = "attackCooldown";
        }
    }

    void ChasePlayer()
    {
        currentState = "chase";
        agent.isStopped = false;
        agent.speed = chaseSpeed;
        // The destination is reissued every frame to the player's live position, not
        // lastKnownPlayerPosition, so the monster keeps tracking the player during chase memory.
        // Clearing waitTimer makes a later patrol wait the full time.
        agent.SetDestination(player.position);
        waitTimer = 0f;
    }

    void Patrol()
    {
        currentState = "patrol";
        agent.isStopped = false;
        agent.speed = patrolSpeed;

        // Patrol never sets a destination itself. After a chase that ran out of memory, the agent
        // first finishes the path ChasePlayer last set. The wait starts only once a path exists
        // and the agent is within 1 unit of its end.
        if (!agent.pathPending && agent.remainingDistance < 1f)
        {
            waitTimer += Time.deltaTime;

            if (waitTimer >= waitTimeAtPoint)
            {
                SetNewPatrolPoint();
                waitTimer = 0f;
            }
        }
    }

    void ReturnToPlayer()
    {
        currentState = "return";
        agent.isStopped = false;
        agent.speed = chaseSpeed;
        agent.SetDestination(player.position);
    }

    void SetNewPatrolPoint()
    {
        int attempts = 0;
        Vector3 randomPoint;
        NavMeshHit hit;
        bool validPoint;
        
        do
        {
            // The candidate is a random point within patrolRadius of the player, not of the
            // monster, and it includes height. NavMesh sampling below drops it onto walkable
            // ground.
            randomPoint = Random.insideUnitSphere * patrolRadius;
            randomPoint += player.position;
            
            float distanceToPlayer = Vector3.Distance(randomPoint, player.position);
            // A point too close is pushed out along its own direction. For example, a point 4
            // units away ends up at 10 with the default.
            if (distanceToPlayer < minDistanceFromPlayer)
            {
                Vector3 dirAway = (randomPoint - player.position).normalized;
                randomPoint = player.position + dirAway * minDistanceFromPlayer;
            }
            else if (distanceToPlayer > maxDistanceFromPlayer)
            {
                // A point too far is moved to 0.7 × maxDistanceFromPlayer on the far side of the
                // player. With the default radius of 35 and max of 50, this branch cannot trigger.
                Vector3 dirTowards = (player.position - randomPoint).normalized;
                randomPoint = player.position + dirTowards * (maxDistanceFromPlayer * 0.7f);
            }
            
            attempts++;
            
            validPoint = true;
            
            if (safeZone != null)
            {
                float distanceToSafeZone = Vector3.Distance(randomPoint, safeZone.position);
                if (distanceToSafeZone < minDistanceFromSafeZone)
                {
                    validPoint = false;
                }
            }
            
            // Rechecked because a point landing exactly on the player normalizes to zero and stays
            // on the player.
            distanceToPlayer = Vector3.Distance(randomPoint, player.position);
            if (distanceToPlayer < minDistanceFromPlayer)
            {
                validPoint = false;
            }
        }
        while (!validPoint && attempts < 15);
        
        // Searches within patrolRadius for the nearest NavMesh point. If there is none, the
        // previous destination is kept.
        if (NavMesh.SamplePosition(randomPoint, out hit, patrolRadius, NavMesh.AllAreas))
        {
            patrolTarget = hit.position;
            agent.SetDestination(patrolTarget);
        }
    }

    void UpdateAnimation()
    {
        if (animator == null) return;

        // Acting only on a state change keeps CrossFade from restarting the clip every frame. All
        // bools are cleared before one is set, and both attackCooldown and idle fade to the same
        // idle clip with no bool set.
        if (currentState != lastState)
        {
            animator.SetBool("isRunning", false);
            animator.SetBool("isWalking", false);
            animator.SetBool("isAttacking", false);

            if (currentState == "chase" || currentState == "return")
            {
                animator.CrossFade("RUN", 0.1f, 0);
                animator.SetBool("isRunning", true);
            }
            else if (currentState == "patrol")
            {
                animator.CrossFade("WALKING", 0.1f, 0);
                animator.SetBool("isWalking", true);
            }
            else if (currentState == "attack")
            {
                animator.CrossFade("KRIT ATTACK", 0.1f, 0);
                animator.SetBool("isAttacking", true);
            }
            else if (currentState == "attackCooldown")
            {
                animator.CrossFade("IDOL", 0.1f, 0);
            }
            else
            {
                animator.CrossFade("IDOL", 0.1f, 0);
            }
            
            lastState = currentState;
        }
    }

    void OnDrawGizmosSelected()
    {
        // Editor-only drawing for the selected monster, skipped when there is no player.
        if (player == null) return;

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, detectionRange);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);

        Gizmos.color = new Color(1f, 0.5f, 0f);
        Gizmos.DrawWireSphere(transform.position, behindDetectionRange);

        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(player.position, maxDistanceFromPlayer);

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, patrolRadius);

        // Forward is turned by ± half the field of view about world up, scaled to detectionRange.
        Vector3 fovLine1 = Quaternion.Euler(0, -fieldOfViewAngle / 2, 0) * transform.forward * detectionRange;
        Vector3 fovLine2 = Quaternion.Euler(0, fieldOfViewAngle / 2, 0) * transform.forward * detectionRange;

        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + fovLine1);
        Gizmos.DrawLine(transform.position, transform.position + fovLine2);

        Gizmos.color = Color.white;
        Gizmos.DrawRay(transform.position + Vector3.up, transform.forward * doorDetectionDistance);

        if (isChasing && chaseTimer > 0f)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(lastKnownPlayerPosition, 0.5f);
            Gizmos.DrawLine(transform.position, lastKnownPlayerPosition);
        }

        if (safeZone != null)
        {
            Gizmos.color = Color.green;
            // The gizmo matrix takes the zone's transform so the cube matches the box
            // IsPlayerInSafeZone tests. It is then reset so later gizmos aren't transformed.
            Gizmos.matrix = safeZone.localToWorldMatrix;
            Gizmos.DrawWireCube(Vector3.zero, safeZoneSize);
            Gizmos.matrix = Matrix4x4.identity;

            Gizmos.color = new Color(0f, 1f, 0f, 0.3f);
            // Shows the radius around the zone's center that SetNewPatrolPoint keeps patrol points
            // out of.
            Gizmos.DrawWireSphere(safeZone.position, minDistanceFromSafeZone);
        }
    }
}
