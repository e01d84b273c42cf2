/*
 * Checks dragging through the SceneTest pointer helpers. The plain Drag component is checked for
 * following the pointer, clamping, freezing and returning. DragItemToTarget is checked for
 * settling on a target, and DragNPlayObject for acting on a target and then coming back.
 * DragRotation is checked for turning toward the pointer. Dropper builds the shared target, item
 * and reward objects in the fields, which the two drop tests then use.
 */
using UnityEngine;
using Xunit;

public class DragTests : SceneTest
{
    /// <summary>
    /// Shortcut for the sprite renderer that the assertions read.
    /// </summary>
    static SpriteRenderer Sr(GameObject go) => go.GetComponent<SpriteRenderer>();

    [Fact]
    public void DraggedItemFollowsThePointerThenSlidesBackToItsStart()
    {
        GameObject holder = Obj("holder", 1, 1), item = Obj("item", 0, 0, holder.transform, 1), hint = Obj("hint", 0, 1);
        Add<Drag>(item, d => { d.myHint = hint; d.changeSpriteOnDrag = true; d.newSprite = Sprite("held"); });
        Play(holder, hint);
        Step();
        // Pressing and moving to (2,1) puts the item exactly there, on the Drag sorting layer with
        // the held sprite, and hides the hint.
        Press(0, 0);
        Move(2, 1);
        Assert.Equal(new Vector3(2, 1, 0), item.transform.position);
        Assert.Equal("Drag", Sr(item).sortingLayerName);
        Assert.Equal("held", Sr(item).sprite.name);
        Assert.False(hint.activeSelf);
        // While it slides back the collider is off. After one frame it is between 1.5 and 2.1 from
        // the origin, having started sqrt(5) ≈ 2.24 away.
        Release(2, 1);
        Step();
        Assert.False(item.GetComponent<Collider2D>().enabled);
        Assert.InRange(item.transform.position.magnitude, 1.5f, 2.1f);
        // After 0.3 s it is back at the origin, with collider, layer, sprite and hint all
        // restored.
        Step(0.3f);
        Assert.Equal(Vector3.zero, item.transform.position);
        Assert.True(item.GetComponent<Collider2D>().enabled);
        Assert.Equal("Default", Sr(item).sortingLayerName);
        Assert.Equal("item", Sr(item).sprite.name);
        Assert.True(hint.activeSelf);
        Press(0, 0);
        Move(2, 1);
        // SelfD sends the item back at once, in the middle of a drag, without waiting for a frame.
        item.GetComponent<Drag>().SelfD();
        Assert.Equal(Vector3.zero, item.transform.position);
    }

    [Fact]
    public void DragRulesRangeFrozenTimeAndColliderOnlyAtDrop()
    {
        GameObject item = Obj("item", 0, 0, box: 1), other = Obj("other", -5, 0, box: 1);
        Add<Drag>(item, d => { d.useRange = true; d.minX = -1; d.maxX = 1; d.minY = -1; d.maxY = 1; });
        Add<Drag>(other, d => d.colJustInDrop = true);
        Play(item, other);
        Press(0, 0);
        Move(3, -3);
        // With range -1..1 on both axes, the pointer at (3,-3) is clamped to (1,-1).
        Assert.Equal(new Vector3(1, -1, 0), item.transform.position);
        // While time scale is 0, pointer moves do not move the item.
        Time.timeScale = 0;
        Move(0, 0);
        Assert.Equal(new Vector3(1, -1, 0), item.transform.position);
        Release(0, 0);
        Time.timeScale = 1;

        Press(-5, 0);
        // With colJustInDrop, the collider is off while the item is held and on only briefly after
        // release: it is off again within 0.12 s.
        Assert.False(other.GetComponent<Collider2D>().enabled);
        Move(-4, 0);
        Release(-4, 0);
        Assert.True(other.GetComponent<Collider2D>().enabled);
        Step(0.12f);
        Assert.False(other.GetComponent<Collider2D>().enabled);
        Step(0.5f);
        // The item then slides back to its start (-5,0).
        Assert.Equal(new Vector3(-5, 0, 0), other.transform.position);
    }

    GameObject target, item, done, cry, normal;

    DragItemToTarget Dropper(bool moveEffect)
    {
        // Dropper: the target at (4,0) has a wider collider than the item, and cry and normal are
        // faces parented to the item.
        target = Obj("target", 4, 0, box: 2);
        item = Obj("item", 0, 0, box: 1);
        done = Obj("done", 0, 4);
        cry = Obj("cry", 0, 0, item.transform);
        normal = Obj("normal", 0, 0, item.transform);
        Add<Drag>(item);
        var d = Add<DragItemToTarget>(item, d =>
        {
            d.target = target.GetComponent<Collider2D>();
            d.useMoveEffect = moveEffect; d.useRange = false;
            d.useNewSprite = true; d.newSprite = Sprite("placed");
            // The sound waits DelayTimeSoundPlay = 0.5 s after the drop, which the shots taken at
            // 0.3 s and 0.6 s check.
            d.soundPlay = EngineHost.Clip("yay", 1); d.winffect = EngineHost.Prefab("stars"); d.DelayTimeSoundPlay = 0.5f;
            d.ActiveOtherOnTarget = true; d.thing2Active = done;
        });
        Add<CryWhenTouch>(item, c => { c.cry_object = cry; c.normal_object = normal; });
        Play(target, item);
        Step();
        return d;
    }

    [Fact]
    public void ItemDroppedOnItsTargetSettlesThereWithItsRewards()
    {
        Dropper(false).DelTarget = true;
        DragTo(0, 0, 3, 0, 4);
        // A successful drop removes Drag and makes the item a child of the target.
        Assert.Null(item.GetComponent<Drag>());
        Assert.Same(target.transform, item.transform.parent);
        Step(0.3f);
        Assert.Empty(Shots());
        Step(0.3f);
        Assert.Contains("yay", Shots());
        // The win effect is spawned at the target's position.
        Assert.Equal(new Vector3(4, 0, 0), GameObject.Find("stars(Clone)").transform.position);
        // DelTarget removes the target's collider.
        Assert.Null(target.GetComponent<Collider2D>());
        Step(0.6f);
        Assert.Equal(new Vector3(4, 0, 0), item.transform.position);
        Assert.Equal("placed", Sr(item).sprite.name);
        Assert.True(done.activeSelf);
    }

    [Fact]
    public void DropRulesMoveEffectSecondTargetAndCryingFace()
    {
        Dropper(true);
        Press(0, 0);
        // Each position is moved to twice before the faces are checked. Hovering over the target
        // shows the cry face, and moving away brings back the normal one.
        Move(2.6f, 0);
        Move(2.6f, 0);
        Assert.True(cry.activeSelf);
        Assert.False(normal.activeSelf);
        Move(0, 0);
        Move(0, 0);
        Assert.False(cry.activeSelf);
        Assert.True(normal.activeSelf);
        Move(2.6f, 0);
        Move(2.6f, 0);
        Release(2.6f, 0);
        Assert.True(normal.activeSelf);
        // With the move effect, the item passes near (4,2) about 0.9 s after the drop and comes to
        // rest at (4,0) by 2.2 s.
        Step(0.9f);
        Assert.Equal(4, item.transform.position.x, 1);
        Assert.Equal(2, item.transform.position.y, 1);
        Step(1.3f);
        Assert.Equal(new Vector3(4, 0, 0), item.transform.position);

        // A second overlapping target added later does not take the settled item.
        GameObject second = Obj("second", 4, 0, box: 3);
        Play(second);
        Step(1);
        Assert.Same(target.transform, item.transform.parent);
    }

    [Fact]
    public void ToolUsedOnItsTargetActsThenComesBack()
    {
        GameObject target = Obj("target", 4, 0, box: 2), action = Obj("action", 4, 0, target.transform), button = Obj("button", -4, 3, box: 1), tool = Obj("tool", 0, 0, box: 1);
        // Objects tagged ButtonItem have their colliders turned off while the action runs, because
        // disableButtonsOnAction is set.
        button.tag = "ButtonItem";
        Add<Drag>(tool);
        Add<DragNPlayObject>(tool, d => { d.target = target.GetComponent<Collider2D>(); d.ActionIsChildOfTarget = true; d.disableButtonsOnAction = true; d.time2enableBack = 2; });
        Play(target, action, button, tool);
        Step();
        Assert.False(action.activeSelf);
        DragTo(0, 0, 3.2f, 0, 4);
        // On the drop the tool hides and the target's child action shows; after time2enableBack =
        // 2 s, everything is restored and the tool is back at the origin.
        Assert.False(Sr(tool).enabled);
        Assert.True(action.activeSelf);
        Assert.False(button.GetComponent<Collider2D>().enabled);
        Step(2.1f);
        Assert.False(action.activeSelf);
        Assert.Equal(Vector3.zero, tool.transform.position);
        Assert.True(Sr(tool).enabled);
        Assert.True(tool.GetComponent<Collider2D>().enabled);
        Assert.True(button.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void ToolByTagSetsTheAnimatorStageAndDestroysAsAsked()
    {
        GameObject target = Obj("target", 4, 0, box: 2), tool = Obj("tool", 0, 0, box: 1);
        target.tag = "Bowl";
        var ani = Add<Animator>(target);
        Add<Drag>(tool);
        Add<DragNPlayObject>(tool, d =>
        {
            // The target is found by its Bowl tag, and the drop sets the animator's stage integer
            // to 3.
            d.targetmode = DragNPlayObject.TargetMode.BYTAG; d.targetTag = "Bowl"; d.target = target.GetComponent<Collider2D>();
            d.actionMode = DragNPlayObject.ActionMode.ChangeAnimaionStage; d.onTargetAnimator = ani; d.onTargetAnimatorStage = 3;
            d.DisableTargetCollider = true; d.destroyOnTarget = true; d.delOnTarget = true;
        });
        Play(target, tool);
        DragTo(0, 0, 3.2f, 0, 4);
        Assert.Equal(3, ani.GetInteger("stage"));
        Assert.False(target.GetComponent<Collider2D>().enabled);
        // With the destroy flags set, the tool object is gone right after the drop.
        Assert.True(tool == null);
    }

    [Fact]
    public void DraggingTurnsTheObjectToFaceThePointer()
    {
        GameObject wheel = Obj("wheel", 0, 0, box: 2);
        Add<DragRotation>(wheel, r => r.mGone = 90);
        Play(wheel);
        // The asserted angles equal the pointer's angle around the centre plus mGone = 90: the
        // pointer at (0,3) is at 90°, giving 180, and at (3,0) it is at 0°, giving 90.
        Press(0.5f, 0);
        Move(0, 3);
        Assert.Equal(180, wheel.transform.rotation.eulerAngles.z, 2);
        // With time scale 0, the move is ignored and the angle stays at 180.
        Time.timeScale = 0;
        Move(3, 0);
        Assert.Equal(180, wheel.transform.rotation.eulerAngles.z, 2);
        Time.timeScale = 1;
        Move(3, 0);
        Assert.Equal(90, wheel.transform.rotation.eulerAngles.z, 2);
    }
}
