/*
 * Scene tests for ActiveOther chains and the behaviours around them (CheckNPlay, NextButton,
 * FullScreen with TestConnect, and the animator helpers). Each test builds objects with Obj, adds
 * configured components with Add, starts the listed objects with Play, then drives input and time
 * with Tap, Press, Release and Step. Assertions read the resulting activity, positions, colliders,
 * removed components, spawned clones and the clip names from Shots. Chain is the shared builder
 * that turns a list of (object, mode) pairs into one ActiveOther.
 */
using System;
using UnityEngine;
using Xunit;
using Mode = ActiveOther.ACTIVEMODE;

public class ChainTests : SceneTest
{
    /// <summary>
    /// Builds one ActiveOther on go whose actions come from the (object, mode) pairs in the given
    /// order.
    /// </summary>
    static ActiveOther Chain(GameObject go, Action<ActiveOther> set, params (GameObject thing, Mode mode)[] actions)
    {
        return Add<ActiveOther>(go, a =>
        {
            // The pairs are split into thing2controls and action2controls at the same indexes, so
            // mode i applies to object i; canFly gets true for each, and set runs last so a test's
            // own settings win over these.
            a.thing2controls = Array.ConvertAll(actions, x => x.thing);
            a.action2controls = Array.ConvertAll(actions, x => x.mode);
            a.canFly = Array.ConvertAll(actions, x => true);
            set(a);
        });
    }

    [Fact]
    public void TapRunsEachActionAfterTheDelay()
    {
        GameObject button = Obj("button", 0, 0, box: 1), show = Obj("show", 1, 3), hide = Obj("hide", 2, 3), colOn = Obj("colOn", 3, 3, box: 1), colOff = Obj("colOff", 4, 3, box: 1), gone = Obj("gone", 5, 3), drag = Obj("drag", 6, 3, box: 1);
        // colOn's collider and drag's Drag start disabled, so that ACTIVECOLLIDER and ACTIVEDRAG
        // have a change to show.
        Add<Drag>(drag).enabled = false;
        colOn.GetComponent<Collider2D>().enabled = false;
        Chain(button, a => { a.ActiveOnClick = true; a.usedelay = true; a.delayTime = 0.5f; a.winEffect = EngineHost.Prefab("win"); a.soundOnAction = EngineHost.Clip("ding", 1); a.DelColOnAction = true; a.DelThisScriptOnDone = true; },
            (show, Mode.ACTIVE), (hide, Mode.DISACTIVE), (colOn, Mode.ACTIVECOLLIDER), (colOff, Mode.DISACTIVECOLLIDER), (gone, Mode.DESTROY), (drag, Mode.ACTIVEDRAG));
        // show is the one target left out of Play, and the assert after the tap finds it inactive,
        // so only the delayed ACTIVE can switch it on.
        Play(button, hide, colOn, colOff, gone, drag);
        Tap(0, 0);
        Assert.False(show.activeSelf);
        // Half a second matches delayTime 0.5, after which every action, the sound, the win clone
        // and both removals are expected together.
        Step(0.5f);
        Assert.True(show.activeSelf);
        Assert.False(hide.activeSelf);
        Assert.True(colOn.GetComponent<Collider2D>().enabled);
        Assert.False(colOff.GetComponent<Collider2D>().enabled);
        // gone == null relies on UnityEngine.Object's == treating a destroyed object as null,
        // since the variable still holds the reference.
        Assert.True(gone == null);
        Assert.True(drag.GetComponent<Drag>().enabled);
        Assert.Contains("ding", Shots());
        Assert.NotNull(GameObject.Find("win(Clone)"));
        // DelColOnAction removes the button's own collider and DelThisScriptOnDone removes the
        // ActiveOther itself.
        Assert.Null(button.GetComponent<Collider2D>());
        Assert.Null(button.GetComponent<ActiveOther>());
    }

    [Fact]
    public void EachConditionStartsItsChain()
    {
        // flags[i] is switched on by the i-th chain below, so the message of a failing assert
        // names the condition.
        GameObject[] flags = new GameObject[10];
        for (int i = 0; i < flags.Length; i++) flags[i] = Obj("flag" + i, i, 4);
        GameObject onStart = Obj("start"), noChild = Obj("noChild"), child = Obj("child", 0, 0, noChild.transform), numChild = Obj("numChild"),
            ani = Obj("ani"), onTarget = Obj("onTarget", -5, 0, box: 1), target = Obj("target", 5, 0, box: 1), checkers = Obj("checkers"),
            checker = Obj("checker", 0, 0, checkers.transform, 1), onDestroy = Obj("onDestroy"), held = Obj("held"), gate = Obj("gate"),
            allGone = Obj("allGone"), gone = Obj("gone"), emptied = Obj("emptied"), box = Obj("box"), toy = Obj("toy", 0, 0, box.transform);
        Obj("a", 0, 0, numChild.transform); Obj("b", 0, 0, numChild.transform);
        var animator = Add<Animator>(ani);
        Chain(onStart, a => a.ActiveOnStart = true, (flags[0], Mode.ACTIVE));
        Chain(noChild, a => a.ActiveIfNoChild = true, (flags[1], Mode.ACTIVE));
        Chain(numChild, a => { a.ActiveIfHaveNumChild = true; a.numChild = 1; a.usedelay = true; a.delayTime = 0.5f; a.soundOnAction = EngineHost.Clip("num", 2); }, (flags[2], Mode.ACTIVE));
        Chain(ani, a => a.ActiveIfAnimationZero = true, (flags[3], Mode.ACTIVE));
        Chain(onTarget, a => { a.ActiveIfOnTarget = true; a.target = target.GetComponent<Collider2D>(); }, (flags[4], Mode.ACTIVE));
        Chain(checkers, a => { a.useChecker = true; a.ActiveIfcheckerNoCollider = true; a.checkers = new[] { checker }; a.usedelay = true; a.delayTime = 0.5f; a.soundOnAction = EngineHost.Clip("col", 2); }, (flags[5], Mode.ACTIVE));
        Chain(onDestroy, a => a.ActiveOnDestroy = true, (flags[6], Mode.ACTIVE));
        // held starts on start like onStart but has gate, which is left out of Play, as its
        // checker; flag 7 stays off to the end, so the checker holds ActiveOnStart back.
        Chain(held, a => { a.ActiveOnStart = true; a.checker = gate; }, (flags[7], Mode.ACTIVE));
        Chain(allGone, a => { a.useChecker = true; a.ActiveIfcheckerDellAll = true; a.checkers = new[] { gone }; }, (flags[8], Mode.ACTIVE));
        Chain(emptied, a => { a.useChecker = true; a.ActiveIfcheckerNoChild = true; a.checkers = new[] { box }; }, (flags[9], Mode.ACTIVE));
        Play(onStart, noChild, numChild, ani, onTarget, target, checkers, onDestroy, held, allGone, gone, emptied, box);
        // After one step only the ActiveOnStart chain has fired; every other flag is still off.
        Step();
        Assert.True(flags[0].activeSelf);
        for (int i = 1; i < flags.Length; i++) Assert.False(flags[i].activeSelf, "flag " + i);
        // Each following line makes one condition true: noChild loses its only child, numChild
        // goes from two children to one, the animator's speed drops to zero, target moves onto
        // onTarget at (-5, 0.5), the checker's collider is switched off, and onDestroy, gone and
        // box's only child toy are destroyed.
        UnityEngine.Object.Destroy(child);
        UnityEngine.Object.Destroy(numChild.transform.GetChild(0).gameObject);
        animator.speed = 0;
        target.transform.position = new Vector3(-5, 0.5f, 0);
        checker.GetComponent<Collider2D>().enabled = false;
        UnityEngine.Object.Destroy(onDestroy);
        UnityEngine.Object.Destroy(gone);
        UnityEngine.Object.Destroy(toy);
        // After two steps the undelayed chains 1, 3, 4, 6, 8 and 9 are expected on; 2 and 5 are
        // checked only after Step(1), which covers their 0.5 s delay.
        Step();
        Step();
        foreach (int i in new[] { 1, 3, 4, 6, 8, 9 }) Assert.True(flags[i].activeSelf, "flag " + i);
        Assert.False(flags[7].activeSelf);
        Step(1);
        Assert.True(flags[2].activeSelf && flags[5].activeSelf);
        // Only the two delayed chains had sounds, and Shots is expected to list col before num,
        // not in the order the chains were added.
        Assert.Equal(new[] { "col", "num" }, Shots());
    }

    [Fact]
    public void FlyEffectMovesThingsInAndOut()
    {
        GameObject button = Obj("button", 0, 0, box: 1), comer = Obj("comer", 2, 0), leaver = Obj("leaver", 4, 0), goner = Obj("goner", 6, 0);
        Add<Drag>(comer);
        Chain(button, a => { a.ActiveOnClick = true; a.useFlyEffect = true; a.invisionOffset = new Vector3(0, 5, 0); a.DestroyMeAfterActive = true; },
            (comer, Mode.ACTIVE), (leaver, Mode.DISACTIVE), (goner, Mode.DESTROY));
        Play(button, leaver, goner);
        // A press alone is enough: comer is switched on at once and placed at its own position
        // plus invisionOffset, (2, 0) + (0, 5) = (2, 5).
        Press(0, 0);
        Assert.True(comer.activeSelf);
        Assert.Equal(new Vector3(2, 5, 0), comer.transform.position);
        Release(0, 0);
        // After 1.1 s comer has flown back to (2, 0) and its Drag start position follows, while
        // leaver has flown out to (4, 0) + (0, 5) = (4, 5) and been switched off.
        Step(1.1f);
        Assert.Equal(new Vector3(2, 0, 0), comer.transform.position);
        Assert.Equal(new Vector3(2, 0, 0), comer.GetComponent<Drag>().getStartPos());
        Assert.False(leaver.activeSelf);
        Assert.Equal(new Vector3(4, 5, 0), leaver.transform.position);
        Assert.True(goner == null);
        // The button is gone only after a further 0.5 s, through DestroyMeAfterActive.
        Step(0.5f);
        Assert.True(button == null);
    }

    [Fact]
    public void EndOfGameHidesTheBannerAndShowsTheMenusWhenConnected()
    {
        GameObject ads = Obj("LoadAdsApp"), cam = Obj("CamLanscape"), end = Obj("end", 0, 0, box: 1), menu1 = Obj("menu1"), menu2 = Obj("menu2"), prize = Obj("prize");
        // TestConnect is set to Connected and disabled; the menus are expected to show, which the
        // test's name ties to being connected.
        Add<TestConnect>(ads, t => { t.Connected = true; t.enabled = false; });
        var full = Add<FullScreen>(cam, f => f.EnableBanner = true);
        Chain(end, a => { a.ActiveOnClick = true; a.isEnd = true; a.menu1 = menu1; a.menu2 = menu2; }, (prize, Mode.ACTIVE));
        Play(ads, cam, end);
        Step();
        // The first step lets FullScreen show the banner, read through the stub's BannerShown.
        Assert.True(MyAdsManager.BannerShown);
        Tap(0, 0);
        // With isEnd the tap hides the banner, clears EnableBanner and shows both menus alongside
        // the chain's own prize.
        Assert.False(MyAdsManager.BannerShown);
        Assert.False(full.EnableBanner);
        Assert.True(menu1.activeSelf && menu2.activeSelf && prize.activeSelf);
    }

    [Fact]
    public void EmptiedHolderPlaysItsAnimationOrBringsItsObject()
    {
        GameObject holder = Obj("holder"), item = Obj("item", 0, 0, holder.transform), actor = Obj("actor", 3, 0);
        // prize starts away at (-5, 0) and is left out of Play; spot marks where it is expected to
        // end up.
        GameObject holder2 = Obj("holder2"), item2 = Obj("item2", 0, 0, holder2.transform), prize = Obj("prize", -5, 0), spot = Obj("spot", -2, -2);
        var ani = Add<Animator>(actor);
        Add<CheckNPlay>(holder, c => { c.myAni = ani; c.effect = EngineHost.Prefab("fx"); });
        Add<CheckNPlay>(holder2, c => { c.myO = prize; c.newPos = spot.transform; });
        Add<Drag>(prize);
        Play(holder, actor, holder2, spot);
        // Emptying holder and holder2 is what triggers both CheckNPlay components.
        UnityEngine.Object.Destroy(item);
        UnityEngine.Object.Destroy(item2);
        Step();
        Step();
        // The fx clone appears at the actor's position (3, 0), not at holder.
        Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("fx(Clone)").transform.position);
        // Only 3.1 s later is the animator's stage 1 and prize active; 1.1 s after that prize sits
        // at spot (-2, -2) and its Drag start position matches.
        Step(3.1f);
        Assert.Equal(1, ani.GetInteger("stage"));
        Assert.True(prize.activeSelf);
        Step(1.1f);
        Assert.Equal(new Vector3(-2, -2, 0), prize.transform.position);
        Assert.Equal(new Vector3(-2, -2, 0), prize.GetComponent<Drag>().getStartPos());
    }

    [Fact]
    public void NextButtonBouncesOnceItsFirstChildShows()
    {
        GameObject button = Obj("next", 5, 0), child = Obj("child", 0, 0, button.transform);
        Add<NextButton>(button, n => n.winEffect = EngineHost.Prefab("win"));
        Play(button);
        // After the first step the button's child is off; switching it on is what starts the
        // bounce.
        Step();
        Assert.False(child.activeSelf);
        child.SetActive(true);
        Step();
        Assert.NotNull(GameObject.Find("win(Clone)"));
        // On the next step the win clone appears and the button has moved from x 5 to 4.8.
        Assert.Equal(4.8f, button.transform.position.x, 2);
        Step(0.5f);
        // Half a second on it is on its way back, between 4.81 and 5; 0.6 s later it is again
        // between 4.8 and 4.9.
        Assert.InRange(button.transform.position.x, 4.81f, 5f);
        Step(0.6f);
        Assert.InRange(button.transform.position.x, 4.8f, 4.9f);
    }

    [Fact]
    public void AnimatorHelpersSetStagesAndSpeeds()
    {
        GameObject actor = Obj("actor", 0, 0, box: 1), other = Obj("other"), waver = Obj("waver");
        var ani = Add<Animator>(other);
        Add<ActiveOtherAnimtaor>(actor, a => { a.ani = ani; a.ActiveOnClick = true; a.targetAnimatorStage = 4; });
        Add<Animator>(actor);
        Add<AudioSource>(actor, a => a.clip = EngineHost.Clip("hum", 9));
        var set = Add<AnimationSetValue>(actor, a => { a.nextStepID = 6; a.speed = 2; });
        var wave = Add<Animator>(waver);
        Add<AnimationWare>(waver);
        Play(actor, other, waver);
        // After one step AnimationSetValue has given actor's animator speed 2, while AnimationWare
        // has started waver's animator at speed 0.
        Step();
        Assert.Equal(2, actor.GetComponent<Animator>().speed);
        Assert.Equal(0, wave.speed);
        // Tapping actor makes ActiveOtherAnimtaor set stage 4 on the other object's animator, not
        // on actor's own.
        Tap(0, 0);
        Assert.Equal(4, ani.GetInteger("stage"));
        // The messages below reach the components on actor by name: setManuelStageValue applies
        // nextStepID 6, setStageValue takes its argument, PlaySound and StopSound drive the
        // AudioSource, and Disable turns the animator off.
        actor.SendMessage("setManuelStageValue");
        Assert.Equal(6, actor.GetComponent<Animator>().GetInteger("stage"));
        actor.SendMessage("setStageValue", 2);
        Assert.Equal(2, actor.GetComponent<Animator>().GetInteger("stage"));
        actor.SendMessage("PlaySound");
        Assert.True(actor.GetComponent<AudioSource>().isPlaying);
        actor.SendMessage("StopSound");
        Assert.False(actor.GetComponent<AudioSource>().isPlaying);
        actor.SendMessage("Disable");
        Assert.False(actor.GetComponent<Animator>().enabled);
        actor.SendMessage("DestroyItself");
        // By the end of the two-second step actor is gone and waver's animator speed has risen to
        // between 0.5 and 1.
        Step(2);
        Assert.True(actor == null);
        Assert.InRange(wave.speed, 0.5f, 1f);
    }
}
