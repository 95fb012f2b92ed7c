/*
 * Checks object pooling and the trash cycle in scene 2. Objects come from a PoolingManager and are
 * moved, disturbed or released. Frames then advance through Play.Until or Engine.Run, and the
 * tests check transforms, Rigidbody state, the incinerator's count and the Burn clip.
 */
using UnityEngine;
using Xunit;

public class PhysicsTests {

    [Fact]
    public void PoolHandsOutInactiveObjectsAndGrowsOnlyWhenAllowed() {
        Play.Load(2);
        var pool = Play.Find<PoolingManager>("Crate Pool");
        GameObject first = pool.getPooledObj();
        Assert.False(first.activeSelf);
        first.SetActive(true);
        // Only inactive entries are handed out, so activating the first object makes the next call
        // return another one.
        Assert.NotSame(first, pool.getPooledObj());

        pool.pooledList.ForEach(o => o.SetActive(true));
        // With every entry active and growth allowed, the call still returns an object, already
        // active, and the list ends with four entries.
        Assert.True(pool.getPooledObj().activeSelf);
        Assert.Equal(4, pool.pooledList.Count);
        pool.willGrow = false;
        // With growth turned off and nothing inactive, the pool returns null.
        Assert.Null(pool.getPooledObj());
    }

    [Fact]
    public void TrashSetupPutsItsPiecesBackWhenDisabled() {
        Play.Load(2);
        GameObject stack = Play.Find<PoolingManager>("Crate Stack Pool").getPooledObj();
        stack.SetActive(true);
        GameObject piece = stack.GetComponent<TrashSetup>().gameObjectList[1];
        Vector3 start = piece.transform.localPosition;
        piece.transform.position += new Vector3(1, 1, 0);
        piece.GetComponent<Rigidbody>().isKinematic = false;
        piece.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);

        // Disabling the stack must restore each piece's local position, make it kinematic again,
        // clear its velocity and stop MoveForward.
        stack.SetActive(false);
        Assert.Equal(start, piece.transform.localPosition);
        Assert.True(piece.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(Vector3.zero, piece.GetComponent<Rigidbody>().velocity);
        Assert.False(stack.GetComponent<MoveForward>().enabled);
    }

    [Fact]
    public void ReleasedTrashFallsIntoTheIncineratorAndIsCountedOnce() {
        Play.Load(2);
        var incinerator = Play.Find<Disabler>("Incinerator");
        GameObject stack = Play.Find<PoolingManager>("Crate Stack Pool").getPooledObj();
        stack.transform.position = new Vector3(-8, 0, 0);
        stack.SetActive(true);
        Rigidbody piece = stack.GetComponent<TrashSetup>().gameObjectList[0].GetComponent<Rigidbody>();

        // Starting at x = -8, the pieces are expected to be released within one second.
        Assert.True(Play.Until(() => !piece.isKinematic, 1));
        Assert.False(stack.GetComponent<MoveForward>().enabled);
        Assert.True(Play.Until(() => !stack.activeSelf, 3));
        // A disabled stack is parked at y = -20.
        Assert.Equal(new Vector3(0, -20, 0), stack.transform.position);
        Engine.Run(0.5f);
        // After half a second more, the incinerator has counted it and played Burn exactly once.
        Assert.Equal(1, incinerator.trashCount);
        Assert.Equal(1, Play.Played("Burn"));
    }
}
