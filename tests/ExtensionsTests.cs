/*
 * Checks the GameObject extension helpers that find, spawn and remove children against a small
 * hand-built hierarchy, and checks the sprite set's lookup of car-part sprites and upgrade costs.
 */
using UnityEngine;
using Xunit;

public class ExtensionsTests : GameTest
{
    [Fact]
    public void ChildLookupsSpawningAndRemoval()
    {
        GameObject root = new GameObject("root"), a = new GameObject("a"), b = new GameObject("b");
        a.transform.SetParent(root.transform);
        b.transform.SetParent(a.transform);
        // The non-recursive lookup sees only direct children, so it misses the grandchild b, which
        // the recursive lookup finds.
        Assert.Null(root.GetNamedChildren("b"));
        Assert.Same(b, root.GetNamedChildrenRecursively("b"));
        Assert.Same(b.transform, root.GetComponentInNamedChildrenRecursively<Transform>("b"));
        Assert.Equal(new[] { a }, root.GetAllChildren());
        GameObject c = root.SpawnChildFromTemplate(b, "c");
        Assert.Same(root.transform, c.transform.parent);
        Assert.Equal(new[] { c }, root.GetAllChildren("c"));
        root.RemoveAllChildrenImmediate("c");
        Assert.Equal(new[] { a }, root.GetAllChildren());
        a.RemoveAllChildren(0.5f);
        Assert.True(b != null);
        // Removal was scheduled 0.5 s ahead, and 31 frames at the stub's 1/60 s step pass about
        // 0.517 s, just past it.
        Host.Do("frames 31");
        Assert.True(b == null);
        root.RemoveAllChildrenImmediate();
        Assert.Equal(0, root.transform.childCount);
    }

    [Fact]
    public void SpriteSetPicksEachCarsPartAndCost()
    {
        SprItemsSet set = new SprItemsSet();
        Sprite tank = new Sprite(), body = new Sprite();
        set.jeep_Tank.Add(tank);
        set.semitruck_Body.Add(null);
        set.semitruck_Body.Add(body);
        set.TruckPartUpgradeCost.AddRange(new[] { 5, 6 });
        Assert.Same(tank, set.GetCarPart(1, (int)CARPARTSENUM.TANK, 0));
        Assert.Same(body, set.GetCarPart(3, (int)CARPARTSENUM.BODY, 1));
        // An unknown car id gives a null sprite, and an out-of-range one falls back to a cost of
        // 1000.
        Assert.Null(set.GetCarPart(4, 0, 0));
        Assert.Equal(6, set.GetCarPartUpgradeCost(2, 1));
        Assert.Equal(1000, set.GetCarPartUpgradeCost(9, 0));
    }
}
