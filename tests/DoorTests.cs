/*
 * Checks that E toggles the door the player faces within reach, for DoorLeft, DoorRight and both
 * DoubleDoor leaves, swinging each about its own pivot and playing the player's AudioSource.
 */
using UnityEngine;
using Xunit;
using static TestScene;

public class DoorTests
{
    public DoorTests()
    {
        PlayerLoop.NewScene();
    }

    [Fact]
    public void ETogglesEachDoorTypeAboutItsHinge()
    {
        DoorLeft doorLeft = Door<DoorLeft>(new Vector3(0f, 1f, 1.5f));
        DoorRight doorRight = Door<DoorRight>(new Vector3(4f, 1f, 1.5f));
        DoubleDoor leftLeaf = Door<DoubleDoor>(new Vector3(8f, 1f, 1.5f));
        leftLeaf.doorType = DoubleDoor.DoorType.Left;
        DoubleDoor rightLeaf = Door<DoubleDoor>(new Vector3(9f, 1f, 1.5f));
        Transform player = Player(new Vector3(0f, 1f, 0f)).transform;

        Press(KeyCode.E);
        Run(2f);
        Assert.Equal(-90f, Yaw(doorLeft), 0.01f);
        // Turning -90 degrees about (-1, 1.5) in x and z carries (0, 1.5) to (-1, 2.5), so the
        // pivot sits one unit to the door's left.
        Near(new Vector3(-1f, 1f, 2.5f), doorLeft.transform.position);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);

        // With the player placed beside the open door and facing it, the same key closes it.
        player.position = new Vector3(-0.5f, 1f, 2.5f);
        player.rotation = Quaternion.Euler(0f, 270f, 0f);
        Press(KeyCode.E);
        Run(2f);
        Assert.Equal(0f, Yaw(doorLeft), 0.01f);
        Near(new Vector3(0f, 1f, 1.5f), doorLeft.transform.position);

        player.rotation = Quaternion.identity;
        foreach (float x in new[] { 4f, 8f, 9f })
        {
            player.position = new Vector3(x, 1f, 0f);
            Press(KeyCode.E);
        }
        // There is one press per door and then a single run, so all three doors swing at once; the
        // DoubleDoor whose type is left unset swings like a right leaf.
        Run(2f);
        Assert.Equal(90f, Yaw(doorRight), 0.01f);
        Near(new Vector3(4f, 1f, 1.5f), doorRight.transform.position);
        Assert.Equal(-90f, Yaw(leftLeaf), 0.01f);
        Near(new Vector3(7f, 1f, 2.5f), leftLeaf.transform.position);
        Assert.Equal(90f, Yaw(rightLeaf), 0.01f);
        Near(new Vector3(10f, 1f, 2.5f), rightLeaf.transform.position);
    }

    [Fact]
    public void EMidSwingReversesFromTheAngleReached()
    {
        DoorLeft door = Door<DoorLeft>(new Vector3(0f, 1f, 1.5f));
        Player(new Vector3(0f, 1f, 0f));

        Press(KeyCode.E);
        Run(0.2f);
        Assert.Equal(-16.25f, Yaw(door), 0.01f);

        // The door returns to 0 in the same thirteen frames it took to reach -16.25, which shows
        // it reverses from the angle reached instead of finishing its swing first.
        Press(KeyCode.E);
        Run(0.2f);
        Assert.Equal(0f, Yaw(door), 0.01f);
        Near(new Vector3(0f, 1f, 1.5f), door.transform.position);
    }

    [Fact]
    public void EWithNoDoorWithinReachTogglesNothing()
    {
        DoorRight door = Door<DoorRight>(new Vector3(0f, 1f, 1.5f));
        Transform player = Player(new Vector3(0f, 1f, 0f), 180f).transform;

        Press(KeyCode.E);
        // At z -1 and facing the door, the player is 2.5 away, and that must count as out of
        // reach.
        player.position = new Vector3(0f, 1f, -1f);
        player.rotation = Quaternion.identity;
        Press(KeyCode.E);
        Run(1f);

        Assert.Equal(0f, Yaw(door), 0.01f);
        Assert.False(player.GetComponent<AudioSource>().isPlaying);
    }
}
