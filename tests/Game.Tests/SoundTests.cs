/*
 * Tests the audio components against a GameManager object that holds background music and good and
 * bad clip lists. Manager sets those lists before Play. One-shot sounds are read through Shots,
 * and Animator stage values show when talking animations start and stop. Timing checks rely on
 * clip lengths, which Clip sets to 1 s unless told otherwise.
 */
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
    static AudioClip Clip(string name, float length = 1) => EngineHost.Clip(name, length);

    /// <summary>
    /// The GameManager object carries its own AudioSource, which the music checks read.
    /// </summary>
    static GameObject Manager(params AudioClip[] music)
    {
        GameObject gm = Obj("GameManager");
        Add<AudioSource>(gm);
        Add<GameManager>(gm, g => { g.backMusic = music; g.Au_good = new[] { Clip("good") }; g.Au_bad = new[] { Clip("bad") }; });
        return gm;
    }

    [Fact]
    public void PopUpSaysItsLineThenShowsTheNextThingAndLeaves()
    {
        GameObject gm = Manager(), pop = Obj("pop"), next = Obj("next"), bubble = Obj("bubble", 2, 0);
        var ani = Add<Animator>(pop);
        Add<PopUpSay>(pop, p => { p.clip = Clip("hello"); p.delayTime = 0.5f; p.standTime = 1; p.nextThing = next; p.endMove = true; p.delOnDone = true; p.changeBackground = true; p.soundBackground = Clip("calm"); });
        Add<PopUpSound>(bubble, p => { p.au = Clip("blip"); p.nextThing = next; });
        Play(gm, pop, bubble);
        // The background switches to calm already on activation, before any frame.
        Assert.Equal("calm", gm.GetComponent<AudioSource>().clip.name);
        // Past the 0.5 s delay the pop-up is talking (stage 1) and playing, and the bubble's blip
        // plays too.
        Step(0.55f);
        Assert.Equal(1, ani.GetInteger("stage"));
        Assert.True(pop.GetComponent<AudioSource>().isPlaying);
        Assert.True(bubble.GetComponent<AudioSource>().isPlaying);
        // At 1.55 s the bubble is destroyed and next is shown. With next hidden again, the
        // pop-up's stage returns to 0 and it shows next again within 1 s, then destroys itself
        // after 2.2 s more.
        Step(1);
        Assert.True(bubble == null);
        Assert.True(next.activeSelf);
        next.SetActive(false);
        Step(0.2f);
        Assert.Equal(0, ani.GetInteger("stage"));
        Step(0.8f);
        Assert.True(next.activeSelf);
        Step(2.2f);
        Assert.True(pop == null);
    }

    [Fact]
    public void CharacterSaysOneLineAtATime()
    {
        GameObject kid = Obj("kid");
        Add<AudioSource>(kid);
        var ani = Add<Animator>(kid);
        var say = Add<SoundSay>(kid, s => { s.sayThings = new[] { Clip("a", 1), Clip("b", 1) }; s.SayStageValue = 3; });
        Play(kid);
        Step();
        say.Say();
        Assert.Equal(3, ani.GetInteger("stage"));
        Step(0.5f);
        // A second Say 0.5 s into the first 1 s line starts nothing new: 1.1 s after the first
        // call the stage is 0 and the source is silent.
        say.Say();
        Step(0.6f);
        Assert.Equal(0, ani.GetInteger("stage"));
        Assert.False(kid.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SoundAddOnsPlayTheirClipsAndAnimate()
    {
        GameObject gm = Manager(), own = Obj("own"), good = Obj("good"), once1 = Obj("once1"), once2 = Obj("once2"), tap = Obj("tap", 0, 0, box: 1), click = Obj("click", 3, 0, box: 1), face = Obj("face"), gone = Obj("gone");
        var ani = Add<Animator>(face);
        Add<SoundPlayAddon>(own, s => { s.delayTime = 0.5f; s.makeAnimation = true; s.ani2Control = ani; });
        own.GetComponent<AudioSource>().clip = Clip("own", 1);
        Add<SoundPlayAddon>(good, s => s.mode = SoundPlayAddon.PLAYMODE.GOOD);
        Add<SoundPlayAddon>(once1, s => { s.mode = SoundPlayAddon.PLAYMODE.BAD; s.play1Time = true; });
        Add<SoundPlayAddon>(once2, s => { s.mode = SoundPlayAddon.PLAYMODE.BAD; s.play1Time = true; });
        Add<SoundPlayAddon>(tap, s => { s.playOnStart = false; s.playOnTouch = true; s.mode = SoundPlayAddon.PLAYMODE.GOOD; });
        Add<PlaySoundOnClick>(click, p => p.sound = Clip("click"));
        Add<SoundPlayAddon>(gone, s => { s.playOnStart = false; s.playOnDel = true; s.mode = SoundPlayAddon.PLAYMODE.GOOD; });
        Add<AutoDestroy>(gone, a => a.timeToDestroy = 2);
        Play(gm, own, good, once1, once2, tap, click, gone);
        // After two frames, good has played one good shot and the two play1Time BAD addons
        // together give a single bad shot. own is still waiting out its 0.5 s delay.
        Step();
        Step();
        Assert.Equal(new[] { "good", "bad" }, Shots());
        Assert.False(own.GetComponent<AudioSource>().isPlaying);
        Step(0.5f);
        // own plays its 1 s clip with stage 1, and the stage drops back to 0 once the clip ends.
        Assert.True(own.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, ani.GetInteger("stage"));
        Step(1);
        Assert.Equal(0, ani.GetInteger("stage"));
        // By now the start shots have ended; two taps on tap leave one good shot, and click adds
        // its clip.
        Tap(0, 0);
        Tap(0, 0);
        Tap(3, 0);
        Assert.Equal(new[] { "good", "click" }, Shots());
        // At about 2.7 s AutoDestroy has removed gone and its deletion plays good, while the tap's
        // shot from about 1.6 s has ended.
        Step(1);
        Assert.True(gone == null);
        Assert.Equal(new[] { "good" }, Shots());
    }

    [Fact]
    public void MusicChangesPausesAndResumes()
    {
        GameObject gm = Manager(Clip("menu", 60), Clip("game", 60)), scene = Obj("scene");
        Add<BackSoundChange>(scene, b => { b.changeBackMusic = true; b.newBackMusic = Clip("park", 60); });
        Play(gm);
        Step();
        var music = gm.GetComponent<AudioSource>();
        // Index 1 picks the second background clip and starts it; the static PauseSound and
        // PlaySound pause and resume the same source.
        gm.GetComponent<GameManager>().changeBackGround(1);
        Assert.Equal("game", music.clip.name);
        Assert.True(music.isPlaying);
        GameManager.PauseSound();
        Assert.False(music.isPlaying);
        GameManager.PlaySound();
        Assert.True(music.isPlaying);
        // Activating a BackSoundChange swaps the music to its own clip and keeps it playing.
        Play(scene);
        Step();
        Assert.Equal("park", music.clip.name);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void SoundButtonSwitchesAndRemembersTheChoice()
    {
        // A stored Sound of 0 shows the first sprite, on, with volume 1 and the music playing.
        PlayerPrefs.SetInt("Sound", 0);
        GameObject gm = Manager(), button = Obj("button", 0, 0, box: 1);
        gm.GetComponent<AudioSource>().clip = Clip("menu", 60);
        Add<SoundButtonScript>(button, s => s.next = new[] { Sprite("on"), Sprite("off") });
        Play(gm, button);
        Step();
        Assert.Equal("on", button.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(gm.GetComponent<AudioSource>().isPlaying);
        // A tap switches to off and volume 0. A button made later reads that choice and starts on
        // off, and tapping it restores on and volume 1.
        Tap(0, 0);
        Assert.Equal("off", button.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0, AudioListener.volume);

        GameObject again = Obj("again", 3, 0, box: 1);
        Add<SoundButtonScript>(again, s => s.next = new[] { Sprite("on"), Sprite("off") });
        Play(again);
        Step();
        Assert.Equal("off", again.GetComponent<SpriteRenderer>().sprite.name);
        Tap(3, 0);
        Assert.Equal("on", again.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, AudioListener.volume);
    }
}
