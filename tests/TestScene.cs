using System;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The scene is shared state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Places the objects a test needs in the open scene, as the example's scene does, and runs
/// frames of the player loop at 60 fps.
/// </summary>
public static class TestScene
{
    public const int WallLayer = 8;

    public static Transform Place(string name, Vector3 position, float yaw = 0f)
    {
        Transform placed = new GameObject(name).transform;
        placed.position = position;
        placed.rotation = Quaternion.Euler(0f, yaw, 0f);
        return placed;
    }

    public static GameObject Player(Vector3 position, float yaw = 0f, bool withHealth = true)
    {
        GameObject player = Place("Player", position, yaw).gameObject;
        player.tag = "Player";
        player.AddComponent<PlayerInteract>();
        player.AddComponent<AudioSource>();
        if (withHealth)
        {
            player.AddComponent<PlayerHealth>();
        }
        return player;
    }

    public static T Door<T>(Vector3 position) where T : MonoBehaviour, new()
    {
        GameObject door = Place(typeof(T).Name, position).gameObject;
        door.transform.localScale = new Vector3(1f, 2f, 0.1f);
        door.AddComponent<Renderer>();
        door.AddComponent<BoxCollider>();
        return door.AddComponent<T>();
    }

    public static void Wall(Vector3 position)
    {
        GameObject wall = Place("Wall", position).gameObject;
        wall.transform.localScale = new Vector3(6f, 2f, 0.5f);
        wall.layer = WallLayer;
        wall.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// A monster with an agent, an animator, a chase loop and an attack sound; it starts at once.
    /// </summary>
    public static MonsterAI Monster(Vector3 position, float yaw = 0f)
    {
        GameObject monster = Place("Monster", position, yaw).gameObject;
        monster.AddComponent<NavMeshAgent>();
        MonsterAI ai = monster.AddComponent<MonsterAI>();
        ai.animator = monster.AddComponent<Animator>();
        ai.obstacleMask = 1 << WallLayer;
        ai.chaseLoopSound = new GameObject("ChaseLoopSound").AddComponent<AudioSource>();
        ai.attackSound = new GameObject("AttackSound").AddComponent<AudioSource>();
        ai.startDelay = 0f;
        return ai;
    }

    public static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 60f); frame++)
        {
            PlayerLoop.Frame(1f / 60f);
        }
    }

    public static void Press(KeyCode key)
    {
        PlayerLoop.Frame(1f / 60f, key);
    }

    public static float Yaw(Component target)
    {
        Vector3 forward = target.transform.forward;
        return (float)(Math.Atan2(forward.x, forward.z) * 180.0 / Math.PI);
    }

    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");
    }
}
