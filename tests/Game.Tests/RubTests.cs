/*
 * Tests rubbing with tagged, draggable tools. DestroyWhenTouchTag fades dirt as a WaterKill tool
 * rubs it, and makeWhenTouchTag spawns foam on Dust while its checker is active. DragSound and
 * SoundItem play clips during drags or over dust, and DragOnMenu and DragOnMenu2 return dragged
 * items to where they started. Tools are grabbed with Press at their own position and then moved,
 * so the pointer path is also the tool's path.
 */
using UnityEngine;
using Xunit;

public class RubTests : SceneTest
{
    /// <summary>
    /// A tool is a 1-unit draggable box at (x, 0) whose tag picks which component reacts to it.
    /// </summary>
    static GameObject Tool(string tag, float x)
    {
        GameObject tool = Obj("tool", x, 0, box: 1);
        tool.tag = tag;
        Add<Drag>(tool);
        return tool;
    }

    [Fact]
    public void RubbingTheDirtFadesItUntilItIsGone()
    {
        GameObject dirt = Obj("dirt", 0, 0, box: 2), shown = Obj("shown", 0, 3), hidden = Obj("hidden", 0, -3), colOff = Obj("off", 3, 3, box: 1);
        Add<AudioSource>(dirt, a => a.clip = EngineHost.Clip("scrub", 9));
        Add<DestroyWhenTouchTag>(dirt, d =>
        {
            d.killStep = 0.25f; d.wineffect = EngineHost.Prefab("win"); d.soundOnWin = EngineHost.Clip("tada", 1);
            d.thing2ActiveOnDone = new[] { shown }; d.thing2DisActiveOnDone = new[] { hidden };
            d.thing2ColliderOnDone = new GameObject[0]; d.thing2ColliderOffDone = new[] { colOff };
        });
        shown.SetActive(false);
        GameObject tool = Tool("WaterKill", 5);
        Play(dirt, hidden, colOff, tool);
        // Three back-and-forth moves over the dirt take one 0.25 killStep, alpha 1 to 0.75, and
        // start the scrub sound.
        Press(5, 0);
        Move(0.5f, 0);
        Move(-0.5f, 0);
        Move(0.5f, 0);
        Assert.Equal(0.75f, dirt.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.True(dirt.GetComponent<AudioSource>().isPlaying);
        // Two frames without moving lower alpha to 0.5, and one more rub then removes the dirt.
        Step();
        Step();
        Assert.Equal(0.5f, dirt.GetComponent<SpriteRenderer>().color.a, 3);
        Move(-0.5f, 0);
        Step();
        Assert.True(dirt == null);
        // On removal, shown is activated, hidden deactivated and colOff's collider disabled, tada
        // plays and the win prefab is spawned.
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);
        Assert.False(colOff.GetComponent<Collider2D>().enabled);
        Assert.Contains("tada", Shots());
        Assert.NotNull(GameObject.Find("win(Clone)"));
    }

    [Fact]
    public void RubbingSoundStopsWhenTheToolLeaves()
    {
        GameObject dirt = Obj("dirt", 0, 0, box: 2);
        Add<AudioSource>(dirt, a => a.clip = EngineHost.Clip("scrub", 9));
        Add<DestroyWhenTouchTag>(dirt);
        Play(dirt, Tool("WaterKill", 5));
        Press(5, 0);
        Move(0.5f, 0);
        Move(-0.5f, 0);
        Move(0.5f, 0);
        Assert.True(dirt.GetComponent<AudioSource>().isPlaying);
        // Two frames with the tool back at (5, 0), away from the dirt, stop the sound.
        Move(5, 0);
        Move(5, 0);
        Assert.False(dirt.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SpongeMakesFoamOnDustUpToItsLimitWhileItsCheckerIsActive()
    {
        GameObject dust = Obj("dust", 0, 0, box: 4), checker = Obj("checker", 0, 5), sponge = Tool("Sponge", 5);
        dust.tag = "Dust";
        Add<makeWhenTouchTag>(sponge, m => { m.xaphongPrefab = EngineHost.Prefab("foam"); m.maxSpawn = 2; m.checker = checker; });
        Play(dust, sponge);
        Press(5, 0);
        // checker is not played, so these first rubs spawn no foam.
        Move(1, 0);
        Move(1, 0);
        Assert.Equal(0, dust.transform.childCount);
        checker.SetActive(true);
        Move(-1, 0);
        Move(1, 1);
        Move(-1, -1);
        // Once the checker is active, three moves give two foam clones as children of the dust.
        // Six more alternating moves bring the count to three.
        Assert.Equal(2, dust.transform.childCount);
        Assert.Equal("foam(Clone)", dust.transform.GetChild(0).name);
        for (int i = 0; i < 6; i++) Move(i % 2 == 0 ? 1 : -1, 0);
        Assert.Equal(3, dust.transform.childCount);
    }

    [Fact]
    public void DragSoundsPlayWhileAwayFromTheStartOrRubbing()
    {
        GameObject item = Obj("item", 0, 0, box: 1), rubber = Tool("Brush", -5), dust = Obj("dust", -5, 3, box: 1);
        dust.tag = "Dust";
        Add<AudioSource>(item, a => a.clip = EngineHost.Clip("whoosh", 9));
        Add<Drag>(item);
        Add<DragSound>(item, s => s.justPlayOnDrag = true);
        Add<SoundItem>(item, s => s.playOnMove = true);
        Add<AudioSource>(rubber, a => a.clip = EngineHost.Clip("brush", 9));
        Add<DragSound>(rubber, s => s.playoundOnTrigger = true);
        Play(item, rubber, dust);
        Step();
        Press(0, 0);
        // Moving the item 2 units from its start plays its clip, and 0.5 s after release the clip
        // has stopped.
        Move(2, 0);
        Move(2, 0);
        Assert.True(item.GetComponent<AudioSource>().isPlaying);
        Release(2, 0);
        Step(0.5f);
        Assert.False(item.GetComponent<AudioSource>().isPlaying);

        Press(-5, 0);
        // At (-5, 2.8) the brush overlaps the dust box at (-5, 3), so its trigger sound plays.
        // Moving back to (-5, 0) stops it.
        Move(-5, 2.8f);
        Move(-5, 2.8f);
        Step();
        Assert.True(rubber.GetComponent<AudioSource>().isPlaying);
        Move(-5, 0);
        Move(-5, 0);
        Assert.False(rubber.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MenuDragsGoBackToTheMenu()
    {
        GameObject holder = Obj("holder", 1, 1), item = Obj("item", -3, -4, holder.transform, 1), button = Obj("button", 3, -4, box: 1), thing = Obj("thing", 3, -4, box: 1);
        var menu = Add<DragOnMenu>(item);
        Add<DragOnMenu2>(button, d => { d.thing = thing; d.destroyWhenEndMove = true; });
        Play(holder, button, thing);
        // item is a child of the active holder, so it needs no Play. Dropped at the origin, it is
        // still there at 0.05 s, and by 0.5 s it is back at (-3, -4) with its collider on.
        DragTo(-3, -4, 0, 0, 3);
        Assert.Equal(Vector3.zero, menu.getDropPotision());
        Step(0.05f);
        Assert.Equal(Vector3.zero, item.transform.position);
        Step(0.5f);
        Assert.Equal(new Vector3(-3, -4, 0), item.transform.position);
        Assert.True(item.GetComponent<Collider2D>().enabled);

        thing.GetComponent<Collider2D>().enabled = false;
        // After thing's collider is turned off, onMouseDown is sent by hand while the pointer is
        // held over the button.
        EngineHost.Pointer(At(3, -4), true);
        button.SendMessage("onMouseDown");
        Move(0, 2);
        Assert.Equal(new Vector3(0, 2, 0), thing.transform.position);
        // Release turns thing's collider on, and it is off again after 0.12 s. By 0.5 s thing is
        // back at the button.
        Release(0, 2);
        Assert.True(thing.GetComponent<Collider2D>().enabled);
        Step(0.12f);
        Assert.False(thing.GetComponent<Collider2D>().enabled);
        Step(0.5f);
        Assert.Equal(new Vector3(3, -4, 0), thing.transform.position);
        Press(-3, -4);
        Move(0, 0);
        // SelfD sends the item straight back to its start while it is still held.
        menu.SelfD();
        Assert.Equal(new Vector3(-3, -4, 0), item.transform.position);
    }
}
