/*
 * Builds one scene with a tagged player, four doors, a wall, a monster wired to its animator, safe
 * zone and sounds, and a contract panel. It then runs frames through PlayerLoop as standard input
 * asks. One frame runs before the first print so that Awake and Start of every script have already
 * happened. Each accepted command ends with PrintState, which reads the transforms and components
 * kept in the static fields; a rejected command prints an error and no state.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Does the host's part: builds one scene holding every script of src/, then runs frames on the
/// player loop from commands read on standard input, printing the state after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// One sixtieth of a second per frame, so wait turns seconds into a frame count: "wait 1" runs
    /// 60 frames.
    /// </summary>
    private const float FrameTime = 1f / 60f;

    private static Transform player;
    private static PlayerHealth playerHealth;
    private static Transform[] doors;
    private static RectTransform contract;
    private static Transform monster;
    private static Animator monsterAnimator;

    public static void Main()
    {
        BuildScene();
        PlayerLoop.Frame(FrameTime);
        PrintState();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank or all-space lines are skipped without any output.
            if (words.Length == 0)
            {
                continue;
            }

            // The length check comes before words[1] is read, so "wait" alone falls through to the
            // unknown-command branch.
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                // The count is rounded: "wait 0.5" runs 30 frames, "wait 0.005" runs none and just
                // reprints the state. A negative time also runs none.
                for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
                {
                    PlayerLoop.Frame(FrameTime);
                }
            }
            else if (words[0] == "player" && words.Length == 5 && TryParse(words, out float[] numbers))
            {
                player.position = new Vector3(numbers[0], numbers[1], numbers[2]);
                player.rotation = Quaternion.Euler(0f, numbers[3], 0f);
            }
            else if (words[0] == "gizmos" && words.Length == 1)
            {
                PlayerLoop.DrawGizmos();
            }
            else if (words.Length == 1 && Enum.TryParse(words[0], out KeyCode key) && key != KeyCode.None)
            {
                PlayerLoop.Frame(FrameTime, key);
            }
            else
            {
                Console.WriteLine($"unknown command: {line}");
                // Skips PrintState, so an unknown command leaves only the error line.
                continue;
            }

            PrintState();
        }
    }

    private static void BuildScene()
    {
        GameObject playerObject = Place("Player", new Vector3(0f, 1f, 0f));
        // GameObject.FindGameObjectWithTag finds the player by this tag.
        playerObject.tag = "Player";
        playerObject.AddComponent<PlayerInteract>();
        playerHealth = playerObject.AddComponent<PlayerHealth>();
        playerObject.AddComponent<AudioSource>();
        player = playerObject.transform;

        doors = new[]
        {
            Door("DoorLeft", 0f).AddComponent<DoorLeft>().transform,
            Door("DoorRight", 4f).AddComponent<DoorRight>().transform,
            DoubleDoorLeaf("DoubleDoor Left", 8f, DoubleDoor.DoorType.Left),
            DoubleDoorLeaf("DoubleDoor Right", 9f, DoubleDoor.DoorType.Right),
        };

        // The wall sits on layer 8, giving an obstacleMask of 1 << 8 = 256. Raycasts with that
        // mask skip the doors, which stay on layer 0.
        const int wallLayer = 8;
        GameObject wall = Place("Wall", new Vector3(0f, 1f, -10f));
        wall.transform.localScale = new Vector3(6f, 2f, 0.5f);
        wall.layer = wallLayer;
        wall.AddComponent<BoxCollider>();

        GameObject monsterObject = Place("Monster", new Vector3(0f, 0f, -20f));
        monsterObject.AddComponent<NavMeshAgent>();
        monsterAnimator = monsterObject.AddComponent<Animator>();
        MonsterAI ai = monsterObject.AddComponent<MonsterAI>();
        ai.animator = monsterAnimator;
        ai.obstacleMask = 1 << wallLayer;
        ai.safeZone = Place("SafeZone", new Vector3(-20f, 1f, 0f)).transform;
        ai.idleSounds = new[] { Sound("IdleSound1"), Sound("IdleSound2") };
        ai.detectionSounds = new[] { Sound("DetectionSound") };
        ai.chaseSounds = new[] { Sound("ChaseSound") };
        ai.walkingSound = Sound("WalkingSound");
        ai.runningSound = Sound("RunningSound");
        ai.chaseLoopSound = Sound("ChaseLoopSound");
        ai.attackSound = Sound("AttackSound");
        monster = monsterObject.transform;

        // RectTransform replaces the object's plain Transform. Keeping it lets PrintState read
        // sizeDelta and anchoredPosition.
        GameObject contractObject = new GameObject("Contract");
        contract = contractObject.AddComponent<RectTransform>();
        contractObject.AddComponent<ContractToggle>();
    }

    private static GameObject Place(string name, Vector3 position)
    {
        GameObject placed = new GameObject(name);
        placed.transform.position = position;
        return placed;
    }

    private static GameObject Door(string name, float x)
    {
        // Each door is a 1 by 2 by 0.1 box centred at height 1 and z 1.5, with a renderer for its
        // bounds and a collider for rays.
        GameObject door = Place(name, new Vector3(x, 1f, 1.5f));
        door.transform.localScale = new Vector3(1f, 2f, 0.1f);
        door.AddComponent<Renderer>();
        door.AddComponent<BoxCollider>();
        return door;
    }

    private static Transform DoubleDoorLeaf(string name, float x, DoubleDoor.DoorType type)
    {
        DoubleDoor leaf = Door(name, x).AddComponent<DoubleDoor>();
        leaf.doorType = type;
        return leaf.transform;
    }

    /// <summary>
    /// Each sound gets its own object, so its name shows in the audio lines it prints.
    /// </summary>
    private static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

    private static bool TryParse(string[] words, out float[] numbers)
    {
        // One number per word after the command. The first word that fails to parse returns false,
        // leaving the rest of the array zero.
        numbers = new float[words.Length - 1];
        for (int i = 1; i < words.Length; i++)
        {
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]))
            {
                return false;
            }
        }
        return true;
    }

    private static void PrintState()
    {
        Console.WriteLine(FormattableString.Invariant($"time {Time.time:F2}"));
        Console.WriteLine($"player {player.position} yaw {Yaw(player)} health {playerHealth.currentHealth}{(playerHealth.isDead ? " dead" : "")}");
        foreach (Transform door in doors)
        {
            Console.WriteLine($"{door.name} {door.position} yaw {Yaw(door)}");
        }
        Console.WriteLine($"contract size {contract.sizeDelta} position {contract.anchoredPosition}");
        Console.WriteLine($"monster {monster.position} yaw {Yaw(monster)} animator {monsterAnimator.stateName ?? "none"}");
    }

    private static string Yaw(Transform target)
    {
        Vector3 forward = target.forward;
        // The angle of forward from +z toward +x, in degrees within -180 to 180. A forward of (1,
        // 0, 0) prints 90.0, as "player 0 1 0 90" gives.
        return (Math.Atan2(forward.x, forward.z) * 180.0 / Math.PI).ToString("F1", CultureInfo.InvariantCulture);
    }
}
