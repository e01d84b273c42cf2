/*
 * Tests the hint components. ShowHint and ShowKillHints place a hint prefab clone over the targets
 * of a dragged item, and Hint1time hides itself by one of three triggers. ShowHintIfHaveCol reacts
 * to its collider's state, ColliderHint pulses until moved, and the eye scripts follow the pointer
 * and swap open and closed looks. Hints are found by their clone name, and state is read straight
 * after the frames that should change it.
 */
using UnityEngine;
using Xunit;

public class HintTests : SceneTest
{
    [Fact]
    public void HintShowsTheTargetWhileTheItemIsHeldAndGoesOnArrival()
    {
        // The target's 2-unit box spans 3 to 5 on x, so the drag ending at (3.2, 1) lands inside
        // it.
        GameObject target = Obj("target", 4, 1, box: 2), item = Obj("item", 0, 0, box: 1);
        Add<Drag>(item);
        Add<DragItemToTarget>(item, d => d.target = target.GetComponent<Collider2D>());
        Add<ShowHint>(item, h => { h.getFromDrag = true; h.HintSample = EngineHost.Prefab("hint"); });
        Play(target, item);
        Step();
        GameObject hint = GameObject.Find("hint(Clone)");
        Assert.Null(hint);
        // Before the press no hint clone exists; pressing puts one on the target, and releasing
        // only hides it.
        Press(0, 0);
        hint = GameObject.Find("hint(Clone)");
        Assert.Equal(new Vector3(4, 1, 0), hint.transform.position);
        Release(0, 0);
        Assert.False(hint.activeSelf);
        DragTo(0, 0, 3.2f, 1, 4);
        // After arrival the hint object is destroyed and ShowHint removes itself from the item.
        Step();
        Assert.True(hint == null);
        Assert.Null(item.GetComponent<ShowHint>());
    }

    [Fact]
    public void KillHintPointsAtTheNearestRemainingTargetAndGoesOnArrival()
    {
        GameObject near = Obj("near", 2, 0), far = Obj("far", -4, 3, box: 1), item = Obj("item", 0, 0, box: 1);
        Add<Drag>(item);
        Add<ShowKillHints>(item, h => { h.targets = new() { far, near }; h.HintSample = EngineHost.Prefab("hint"); });
        Play(near, far, item);
        Step();
        // Moving the item off its start and waiting 1.1 s in all brings the hint up, and at 0.5 s
        // there is none yet. From (0, -2), near lies about 2.8 units away and far about 6.4, so
        // the hint goes to near.
        item.transform.position = new Vector3(0, -2, 0);
        Step(0.5f);
        GameObject hint = GameObject.Find("hint(Clone)");
        Assert.Null(hint);
        Step(0.6f);
        hint = GameObject.Find("hint(Clone)");
        Assert.Equal(new Vector3(2, 0, 0), hint.transform.position);
        // A destroyed target counts as gone, so two frames later the hint moves to the only one
        // left, far.
        Object.Destroy(near);
        Step();
        Step();
        Assert.Equal(new Vector3(-4, 3, 0), hint.transform.position);
        // Back at its start the item hides the hint. Reaching far, the last target, removes the
        // component.
        item.transform.position = Vector3.zero;
        Step();
        Assert.False(hint.activeSelf);
        item.transform.position = new Vector3(-4, 3, 0);
        Step();
        Step();
        Assert.Null(item.GetComponent<ShowKillHints>());
    }

    [Fact]
    public void OneTimeHintsGoForGoodByTheirMode()
    {
        GameObject onObject = Obj("onObject", -3, 0, box: 1), onScreen = Obj("onScreen", 3, 0), onOther = Obj("onOther", 0, 3), other = Obj("other");
        // The default mode needs a tap on the object itself, so the screen tap at (0, -4) leaves
        // onObject shown.
        Add<Hint1time>(onObject);
        Add<Hint1time>(onScreen, h => h.myMode = Hint1time.DelMode.DelWhenTouchScreen);
        Add<Hint1time>(onOther, h => { h.myMode = Hint1time.DelMode.DelWhenOtherActive; h.checkThing = other; });
        Play(onObject, onScreen, onOther);
        Step();
        Assert.True(onObject.activeSelf && onScreen.activeSelf && onOther.activeSelf);
        // other was never played, so it turns active only here, which hides onOther.
        other.SetActive(true);
        Step();
        Assert.False(onOther.activeSelf);
        Tap(0, -4);
        Assert.False(onScreen.activeSelf);
        Assert.True(onObject.activeSelf);
        Tap(-3, 0);
        Assert.False(onObject.activeSelf);
    }

    [Fact]
    public void HintsFollowTheColliderAndThePulseStopsAwayFromTheStart()
    {
        GameObject button = Obj("button", 2, 2, box: 1), pulser = Obj("pulser", -2, -2, box: 1);
        Add<ShowHintIfHaveCol>(button, h => h.HintSample = EngineHost.Prefab("hint"));
        Add<ColliderHint>(pulser);
        Play(button, pulser);
        Step();
        GameObject hint = GameObject.Find("hint(Clone)");
        Assert.Equal(new Vector3(2, 2, 0), hint.transform.position);
        // Within 0.4 s the pulse pushes scale above 1.05. Moving the pulser off its start puts the
        // scale back to exactly one.
        Step(0.4f);
        Assert.True(pulser.transform.localScale.x > 1.05f);
        button.GetComponent<Collider2D>().enabled = false;
        pulser.transform.position = new Vector3(0, 0, 0);
        Step();
        Assert.False(hint.activeSelf);
        Assert.Equal(Vector3.one, pulser.transform.localScale);
        button.GetComponent<Collider2D>().enabled = true;
        Step();
        Assert.True(hint.activeSelf);
    }

    [Fact]
    public void EyesFollowThePointerAndCloseWhileAsked()
    {
        GameObject eye = Obj("eye"), open = Obj("open"), closed = Obj("closed"), face = Obj("face");
        open.tag = closed.tag = "EyeClose";
        Add<Animator>(open);
        closed.GetComponent<SpriteRenderer>().enabled = false;
        Add<EyeController>(eye);
        Play(eye, open, closed);
        EngineHost.Pointer(At(3, 4), false);
        Step();
        // A pointer at world (3, 4) moves the eye to (0.018, 0.024), the same direction scaled
        // down.
        Assert.Equal(new Vector3(0.018f, 0.024f, 0), eye.transform.position);

        var closer = Add<EyeClose>(face);
        Play(face);
        Step();
        Assert.False(open.activeSelf);
        Assert.True(closed.GetComponent<SpriteRenderer>().enabled);
        // Toggling enabled switches the looks at once, without a frame, while Destroy needs a Step
        // before open shows again.
        closer.enabled = false;
        Assert.True(open.activeSelf);
        Assert.False(closed.GetComponent<SpriteRenderer>().enabled);
        closer.enabled = true;
        Assert.False(open.activeSelf);
        Object.Destroy(closer);
        Step();
        Assert.True(open.activeSelf);
    }
}
