/*
 * Exercises MonsterAI in fresh TestScene scenes, reading its animator state name, its
 * NavMeshAgent's speed, destination and stop flag, its sounds and the player's health after frames
 * at 60 fps; the tests cover attacks, the start delay, patrol, sight, chase memory, safe zones and
 * doors.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static TestScene;

public class MonsterAITests
{
    public MonsterAITests()
    {
        PlayerLoop.NewScene();
    }

    private static string State(MonsterAI monster) => monster.animator.stateName;

    private static NavMeshAgent Agent(MonsterAI monster) => monster.GetComponent<NavMeshAgent>();

    [Fact]
    public void AttackInReachKillsThePlayerOncePerCooldown()
    {
        PlayerHealth health = Player(new Vector3(0f, 1f, 2f)).GetComponent<PlayerHealth>();
        // This is set before any frame runs; the first hit leaves 150, so each hit takes 100 and
        // the third hit kills.
        health.maxHealth = 250;
        MonsterAI monster = Monster(Vector3.zero);

        Run(2f / 60f);
        Assert.Equal(150, health.currentHealth);
        Assert.Equal("KRIT ATTACK", State(monster));
        Assert.True(monster.attackSound.isPlaying);
        Assert.True(Agent(monster).isStopped);

        // Frames 2 to 80 bring no second hit but frame 98 does, so the cooldown lies between about
        // 1.3 and 1.6 seconds.
        Run(1.3f);
        Assert.Equal(150, health.currentHealth);
        Assert.Equal("KRIT ATTACK", State(monster));
        Run(0.3f);
        Assert.Equal(50, health.currentHealth);
        Assert.False(health.isDead);
        Run(1.5f);
        Assert.Equal(0, health.currentHealth);
        Assert.True(health.isDead);
    }

    [Fact]
    public void StaysStillUntilStartDelayThenPatrols()
    {
        Player(new Vector3(0f, 1f, -30f));
        MonsterAI monster = Monster(Vector3.zero);
        monster.startDelay = 10f;

        Run(9.9f);
        Assert.True(Agent(monster).isStopped);
        Near(Vector3.zero, monster.transform.position, 0f);

        Run(0.5f);
        Assert.False(Agent(monster).isStopped);
        Assert.Equal("WALKING", State(monster));
        Assert.NotEqual(Vector3.zero, monster.transform.position);
    }

    [Fact]
    public void PatrolPointsLieOnTheGroundAroundThePlayerAndWaitAtEachPoint()
    {
        Transform player = Player(Vector3.zero).transform;
        MonsterAI monster = Monster(new Vector3(30f, 0f, 0f));
        // Zero detection ranges stop the player at the origin from starting a chase, which leaves
        // only patrol.
        monster.detectionRange = 0f;
        monster.behindDetectionRange = 0f;
        NavMeshAgent agent = Agent(monster);

        Run(1f / 60f);
        Vector3 target = agent.destination;
        // Steps frame by frame, capped at 40 seconds, until the agent is within 1 unit of its
        // patrol point.
        for (int frame = 0; frame < 60 * 40 && agent.remainingDistance >= 1f; frame++)
        {
            Run(1f / 60f);
        }
        // The destination holds for just under waitTimeAtPoint and changes just after it.
        Run(monster.waitTimeAtPoint - 0.1f);
        Assert.Equal(target, agent.destination);
        Run(0.2f);
        Assert.NotEqual(target, agent.destination);

        foreach (Vector3 point in new[] { target, agent.destination })
        {
            Assert.Equal(0f, point.y);
            Assert.InRange(Vector3.Distance(point, player.position), 0f, monster.patrolRadius);
        }
    }

    [Fact]
    public void SeesInTheConeOrCloseBehindUnlessHiddenByHeightWallOrSafeZone()
    {
        // The player is seen ahead at 15, at 14.1 away at 45 degrees and at 3.5 behind; it is not
        // seen at 21 ahead, at 5 behind, at (15, 5), at a height of 6.5, behind a wall or with a
        // safe zone 1 unit away.
        Assert.True(Sees(new Vector3(0f, 1f, 15f)));
        Assert.True(Sees(new Vector3(10f, 1f, 10f)));
        Assert.True(Sees(new Vector3(0f, 1f, -3.5f)));
        Assert.False(Sees(new Vector3(0f, 1f, 21f)));
        Assert.False(Sees(new Vector3(15f, 1f, 5f)));
        Assert.False(Sees(new Vector3(0f, 1f, -5f)));
        Assert.False(Sees(new Vector3(0f, 6.5f, 3f)));
        Assert.False(Sees(new Vector3(0f, 1f, 15f), wall: new Vector3(0f, 1f, 8f)));
        Assert.False(Sees(new Vector3(0f, 1f, -3.5f), wall: new Vector3(0f, 1f, -2f)));
        Assert.False(Sees(new Vector3(0f, 1f, 15f), safeZone: new Vector3(0f, 1f, 16f)));
    }

    private static bool Sees(Vector3 playerPosition, Vector3? wall = null, Vector3? safeZone = null)
    {
        // Each call starts its own scene and reports whether two frames put the monster in RUN.
        PlayerLoop.NewScene();
        Player(playerPosition);
        MonsterAI monster = Monster(Vector3.zero);
        if (wall.HasValue)
        {
            Wall(wall.Value);
        }
        if (safeZone.HasValue)
        {
            monster.safeZone = Place("SafeZone", safeZone.Value);
        }
        Run(2f / 60f);
        return State(monster) == "RUN";
    }

    [Fact]
    public void ChaseEndsWhenItsMemoryRunsOutWithTheChaseLoopFadingInAndOut()
    {
        Transform player = Player(new Vector3(0f, 1f, 15f)).transform;
        MonsterAI monster = Monster(Vector3.zero);
        AudioSource loop = monster.chaseLoopSound;

        Run(1f);
        Assert.Equal("RUN", State(monster));
        Assert.True(loop.isPlaying);
        // The volume is only partway up after one second, so the loop fades in rather than
        // starting at full.
        Assert.InRange(loop.volume, 0.2f, 0.3f);

        // Lifting the player 20 units hides it; RUN lasts at least 9.5 more seconds and ends
        // within 10.5.
        player.position = new Vector3(0f, 20f, 15f);
        Run(9.5f);
        Assert.Equal("RUN", State(monster));
        Assert.Equal(1f, loop.volume);

        Run(1f);
        Assert.Equal("WALKING", State(monster));
        Assert.True(loop.isPlaying);
        Assert.InRange(loop.volume, 0.7f, 0.95f);

        Run(4f);
        Assert.False(loop.isPlaying);
        Assert.Equal(0f, loop.volume);
    }

    [Fact]
    public void SafeZoneEndsAChaseAtOnce()
    {
        Transform player = Player(new Vector3(0f, 1f, 15f)).transform;
        MonsterAI monster = Monster(Vector3.zero);
        monster.safeZone = Place("SafeZone", new Vector3(30f, 1f, 15f));
        Run(0.5f);
        Assert.Equal("RUN", State(monster));

        // Stepping into the safe zone drops the chase within two frames, restoring patrol speed
        // and a destination other than the zone's ground point.
        player.position = monster.safeZone.position;
        Run(2f / 60f);
        Assert.Equal("WALKING", State(monster));
        Assert.Equal(monster.patrolSpeed, Agent(monster).speed);
        Assert.NotEqual(new Vector3(30f, 0f, 15f), Agent(monster).destination);
    }

    [Fact]
    public void PlayerWithoutHealthIsFacedButNeverHit()
    {
        Player(new Vector3(0f, 1f, 2f), withHealth: false);
        // Yaw 180 puts the player 2 behind the monster, which turns to face it without moving, and
        // with no PlayerHealth it never attacks.
        MonsterAI monster = Monster(Vector3.zero, 180f);

        Run(2f);
        Assert.Equal(0f, Yaw(monster), 1f);
        Near(Vector3.zero, monster.transform.position, 0f);
        Assert.True(Agent(monster).isStopped);
        Assert.False(monster.attackSound.isPlaying);
        Assert.NotEqual("KRIT ATTACK", State(monster));
    }

    [Fact]
    public void RunsBackToAPlayerFartherThanMaxDistance()
    {
        // Though the player is 60 behind, past the 3.5 behind range, it is chased to its ground
        // point, and the monster covers 6.5 to 7.1 units in a second.
        Player(new Vector3(0f, 1f, -60f));
        MonsterAI monster = Monster(Vector3.zero);

        Run(1f);
        Assert.Equal("RUN", State(monster));
        Assert.Equal(monster.chaseSpeed, Agent(monster).speed);
        Assert.Equal(new Vector3(0f, 0f, -60f), Agent(monster).destination);
        Assert.InRange(monster.transform.position.z, -7.1f, -6.5f);
    }

    [Fact]
    public void TogglesADoorAhead()
    {
        Player(new Vector3(0f, 1f, -30f));
        MonsterAI monster = Monster(Vector3.zero);
        // Zero patrol speed keeps the monster still, so only its door check acts: the door 1.5
        // ahead is still shut at frame 15 and opening by frame 24.
        monster.patrolSpeed = 0f;
        DoorLeft door = Door<DoorLeft>(new Vector3(0f, 1f, 1.5f));

        Run(0.25f);
        Assert.Equal(0f, Yaw(door));
        Run(0.15f);
        Assert.InRange(Yaw(door), -10f, -1f);
    }
}
