/*
 * Drives dress-up, sound, save and touch components through simulated taps and timed steps, then
 * checks sprites, transforms, active flags and audio on the same objects. Each test places objects
 * with Obj at world coordinates, configures components in Add callbacks and starts them with Play.
 * Input calls and Step then alternate, so later assertions depend on the elapsed time passing
 * durations set on the components.
 */
using UnityEngine;
using Xunit;

public class TapTests : SceneTest
{
    /// <summary>
    /// Reads the sprite name of an object's SpriteRenderer, so the object must have a renderer with
    /// a sprite already assigned.
    /// </summary>
    static string SpriteOf(GameObject go) => go.GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void DressRulesNoFlyOneDressButtonAndSpriteButton()
    {
        GameObject character = Obj("character", -4, 0), b1 = Obj("b1", -2, 3, box: 1), b2 = Obj("b2", 2, 3, box: 1), b3 = Obj("b3", 6, 3, box: 1);
        Add<ButtonDressUp>(b1, b => { b.useFly = false; b.dressTarget = character.GetComponent<SpriteRenderer>(); b.dresses = new[] { Sprite("hat") }; b.effecttemp = EngineHost.Prefab("fx"); b.thing2Show = b.thing2Hide = new SpriteRenderer[0]; });
        Add<ButtonDressUp2>(b2, b => { b.useFly = false; b.dressTarget = character.GetComponent<SpriteRenderer>(); b.dress = Sprite("coat"); b.effecttemp = EngineHost.Prefab("fx"); b.thing2Show = b.thing2Hide = new SpriteRenderer[0]; });
        Add<ButtonChangeSprite>(b3, b => { b.thing2ChangeSprite = character.GetComponent<SpriteRenderer>(); b.winEffect = EngineHost.Prefab("win"); });
        Play(character, b1, b2, b3);
        Step();
        Press(-2, 3);
        Assert.Equal("hat", SpriteOf(character));
        Release(-2, 3);

        // A press at the button that moves to 2.45 before release must leave the hat on, while the
        // plain tap at 2.4 switches to the coat.
        Press(2, 3);
        Move(2.45f, 3);
        Release(2.45f, 3);
        Assert.Equal("hat", SpriteOf(character));
        Tap(2.4f, 3);
        Assert.Equal("coat", SpriteOf(character));

        // While b3 is held, the character takes the sprite named b3 and the button grows to 1.1 in
        // x, then returns to 1 on release.
        Press(6, 3);
        Assert.Equal("b3", SpriteOf(character));
        Assert.Equal(1.1f, b3.transform.localScale.x, 3);
        Release(6, 3);
        Assert.Equal(1f, b3.transform.localScale.x, 3);
        Tap(6, 3);
        // A tap must create exactly one win effect, and the effect must be gone after two more
        // seconds.
        Assert.Single(Object.FindObjectsOfType(typeof(Transform)), o => o.name == "win(Clone)");
        Step(2);
        Assert.Null(GameObject.Find("win(Clone)"));
    }

    [Fact]
    public void CharacterSpeaksOnAboutOneTapInThree()
    {
        GameObject character = Obj("character", -4, 0), button = Obj("button", 4, 3, box: 1);
        Add<AudioSource>(character);
        Add<SoundSay>(character, s => s.sayThings = new[] { EngineHost.Clip("hi", 1) });
        Add<ButtonDressUp>(button, b => { b.useFly = false; b.dressTarget = character.GetComponent<SpriteRenderer>(); b.dresses = new[] { Sprite("hat") }; b.effecttemp = EngineHost.Prefab("fx"); b.thing2Show = b.thing2Hide = new SpriteRenderer[0]; });
        Play(character, button);
        int said = 0;
        // The taps are 1.1 seconds apart, so the 1-second clip has ended before the next tap. Of
        // 45 taps, one in three gives 15, and the range 5 to 28 allows for random variation.
        for (int i = 0; i < 45; i++)
        {
            Tap(4, 3);
            if (character.GetComponent<AudioSource>().isPlaying) said++;
            Step(1.1f);
        }
        Assert.InRange(said, 5, 28);
    }

    [Fact]
    public void OutfitIsSavedOnLeavingAndPutBackInTheNextScene()
    {
        GameObject body = Obj("body", 0, 0), next = Obj("next", 5, -4, box: 1);
        Add<CharSpriteSave>(body, c => { c.myID = 7; c.mySpriteTargets = new() { body.GetComponent<SpriteRenderer>() }; });
        Add<nextScene>(next, n => { n.nameLever = "Park"; n.autoPlay = false; n.thing2Destroy = new GameObject[0]; });
        body.GetComponent<SpriteRenderer>().sprite = Sprite("party dress");
        Play(body, next);
        // The tap and a 1.2-second step must lead to the Park level loading, which saves the
        // outfit under ID 7.
        Tap(5, -4);
        Step(1.2f);
        Assert.Equal("Park", EngineHost.LoadedLevel);

        // A new object in LOAD mode with the same ID 7 must get back the saved sprite.
        GameObject again = Obj("body", 0, 0);
        Add<CharSpriteSave>(again, c => { c.myMode = CharSpriteSave.MODE.LOAD; c.myID = 7; c.mySpriteTargets = new() { again.GetComponent<SpriteRenderer>() }; });
        Play(again);
        Step();
        Assert.Equal("party dress", SpriteOf(again));
    }

    [Fact]
    public void TapsMoveTheObjectAndTheLastOneWins()
    {
        GameObject door = Obj("door", 0, 0, box: 1), hint = Obj("hint", 0, 1), prize = Obj("prize", 3, 3), old = Obj("old", 3, -3);
        Add<TouchAndAction>(door, t =>
        {
            t.myHint = hint; t.MoveOnTouch = true; t.targetVector = new Vector3(0, 2, 0); t.time = 0.5f; t.time2Stop = 1;
            t.touchSound = EngineHost.Clip("knock", 1); t.endAfterTouchTime = true; t.TouchTime = 2; t.delOnDone = true;
            t.winEffect = EngineHost.Prefab("win"); t.activeThingsOnWin = new[] { prize }; t.disactiveThingsOnWin = new[] { old };
        });
        Play(door, hint, old);
        Tap(0, 0);
        Assert.Contains("knock", Shots());
        // The collider is off while the door moves. After 0.6 seconds, which is past the
        // 0.5-second move, the door sits at the target. After a further 0.5 seconds, 1.1 in all
        // and past time2Stop of 1, the collider is back on.
        Assert.False(door.GetComponent<Collider2D>().enabled);
        Step(0.6f);
        Assert.Equal(new Vector3(0, 2, 0), door.transform.position);
        Assert.False(hint.activeSelf);
        Step(0.5f);
        Assert.True(door.GetComponent<Collider2D>().enabled);
        // The second tap reaches TouchTime 2 and ends the object. Destroyed objects compare equal
        // to null, which is why hint and door are checked that way.
        Tap(0, 2);
        Assert.True(prize.activeSelf);
        Assert.False(old.activeSelf);
        Assert.True(hint == null);
        Assert.NotNull(GameObject.Find("win(Clone)"));
        Assert.True(door == null);
    }

    [Fact]
    public void TouchItemChangesOnTheFirstTapOnly()
    {
        GameObject lamp = Obj("lamp", 0, 0, box: 1), spot = Obj("spot", 2, 2, box: 1);
        var item = Add<TouchItem>(lamp, t => { t.useNewPos = true; t.newPos = spot.transform; t.useNewScale = true; t.newScale = new Vector3(2, 2, 1); t.useNewRotation = true; t.newRotaion = new Vector3(0, 0, 90); t.useNewSprite = true; t.newSprite = Sprite("on"); });
        Add<TouchItem>(spot, t => { t.DelColWhenEnd = true; t.soundOnTouch = EngineHost.Clip("click", 1); });
        Play(lamp, spot);
        // Tapping spot removes its collider and plays click.
        Tap(2, 2);
        Assert.Null(spot.GetComponent<Collider2D>());
        Assert.Contains("click", Shots());
        // The lamp's tap applies the position, rotation and sprite changes. The lamp then sits at
        // 2,2, so the later tap there reaches it again, and "off" staying proves a second tap
        // changes nothing.
        Tap(0, 0);
        Assert.True(item.checkDone());
        Assert.Equal(new Vector3(2, 2, 0), lamp.transform.position);
        Assert.Equal(90, lamp.transform.localEulerAngles.z, 2);
        Assert.Equal("on", SpriteOf(lamp));
        lamp.GetComponent<SpriteRenderer>().sprite = Sprite("off");
        Tap(2, 2);
        Assert.Equal("off", SpriteOf(lamp));
    }
}
