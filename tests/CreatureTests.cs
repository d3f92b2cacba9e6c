/*
 * Switches the stage skin, running two frames after each switch, and checks the background
 * creatures each stage spawns, where they start and move, when they are replaced, and how the
 * penguin's water effect follows its height against the mask.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CreatureTests : SceneTest
{
    static _Main_BackgroundObject[] Creatures() => (_Main_BackgroundObject[])Object.FindObjectsOfType(typeof(_Main_BackgroundObject));

    static void Stage(int index)
    {
        _Data._Instance.SkinIndex_Stage = index;
        Engine.Frame();
        Engine.Frame();
    }

    [Fact]
    public void Each_stage_spawns_its_creatures_and_a_stage_change_clears_them()
    {
        Stage(0);
        var dock = Creatures().Single();
        // From near x -6 to about 0 in 3 s is about 2 units a second; by 6.1 s it is gone and a
        // new one has started near the left edge again.
        Assert.InRange(dock.transform.position.x, -6f, -5.9f);
        Frames(3f);
        Assert.Equal(0f, dock.transform.position.x, 1);
        Frames(3.1f);
        Assert.True(dock == null);
        var next = Creatures().Single();
        Assert.InRange(next.transform.position.x, -6f, -5.5f);

        Stage(1);
        Assert.Equal(new[] { "Fish_0(Clone)", "Fish_1(Clone)" }, Creatures().Select(c => c.name).OrderBy(n => n));
        Assert.Equal(new Vector3(3, -3.5f), Creatures().Single(c => c.name == "Fish_1(Clone)").transform.position);

        Stage(4);
        var lights = Creatures();
        Assert.Equal(3, lights.Length);
        // Each light sits at the origin of one of the Point_Light_ spawn points.
        Assert.All(lights, l => Assert.StartsWith("Point_Light_", l.transform.parent.name));
        Assert.All(lights, l => Assert.Equal(Vector3.zero, l.transform.localPosition));

        Stage(5);
        var meteors = Creatures();
        Assert.Equal(new[] { "Point_Meteor_0", "Point_Meteor_1" }, meteors.Select(m => m.transform.parent.name).OrderBy(n => n));
        Assert.All(meteors, m => Assert.Equal("Meteor(Clone)", m.name));
    }

    [Fact]
    public void Birds_come_five_at_a_time_every_interval_keeping_leftover_time()
    {
        Stage(2);
        var manager = _Main_Manager_6_BackgroundObject._Instance;
        var point = manager.Hierarchy_SpawnPosition_Bird.transform.position;
        // Passes only if the interval is over 1.5 s and time beyond it carries over: with an
        // interval of 2, 3 s spawns five and leaves 1, and 1 + 1.5 reaches 2 for the next five.
        Engine.Frame(1.5f);
        Assert.Empty(Creatures());
        Engine.Frame(1.5f);
        var birds = Creatures();
        Assert.Equal(5, birds.Length);
        Assert.All(birds, b => Assert.InRange((b.transform.position - point).magnitude, 0f, 2.9f));
        Engine.Frame(1.5f);
        Assert.Equal(10, Creatures().Length);
    }

    [Fact]
    public void Penguin_slides_with_the_water_effect_only_while_its_top_is_above_the_mask()
    {
        var manager = _Main_Manager_6_BackgroundObject._Instance;
        Stage(3);
        Assert.True(manager.Hierarchy_Penguin_Mask.activeSelf);
        var penguin = (_Main_bgObj_3_Penguin)Creatures().Single();
        Assert.Equal(new Vector3(-4, 0), penguin.Posi_Sliding);
        Assert.Equal(new Vector3(2, -3), penguin.Posi_Diving);
        penguin.Speed = 0f;
        var water = manager.Hierarchy_Penguin_Water;

        // The mask spans y -4 to -2 and the penguin's sprite is one unit tall.
        penguin.transform.position = new Vector3(0, -1.2f);
        // The sprite's top is 0.5 above its position: at -1.2 the top (-0.7) is above the mask, so
        // no water; at -2 the top (-1.5) is above while the bottom is inside, so water; at -3 the
        // top (-2.5) is inside, so no water.
        Engine.Frame();
        Assert.False(water.activeSelf);
        penguin.transform.position = new Vector3(0, -2f);
        Engine.Frame();
        Assert.True(water.activeSelf);
        penguin.transform.position = new Vector3(0, -3f);
        Engine.Frame();
        Assert.False(water.activeSelf);

        penguin.Speed = 1f;
        // Set beside the diving point (2, -3); within half a second it arrives, is destroyed and
        // one new penguin replaces it.
        penguin.transform.position = new Vector3(1.8f, -2.9f);
        Frames(0.5f);
        Assert.True(penguin == null);
        Assert.Single(Creatures());

        penguin = (_Main_bgObj_3_Penguin)Creatures().Single();
        penguin.transform.position = new Vector3(0, -2f);
        Engine.Frame();
        Assert.True(water.activeSelf);
        // Leaving stage 3 hides both the water and the mask.
        Stage(0);
        Assert.False(water.activeSelf);
        Assert.False(manager.Hierarchy_Penguin_Mask.activeSelf);
    }
}
