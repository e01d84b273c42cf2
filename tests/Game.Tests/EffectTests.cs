/*
 * Checks the tween-driven effect components, the press feedback on buttons and the menu choice
 * flow, stepping game time and asserting positions, rotations and scales at chosen moments.
 * Starting values are checked right after Play. The later checks are timed against each effect's
 * delay and duration.
 */
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
    [Fact]
    public void TweenEffectsMoveRotateScaleAndShake()
    {
        GameObject mover = Obj("mover"), turner = Obj("turner", 3, 3), grower = Obj("grower", -3, 3), shaker = Obj("shaker", 0, -3);
        Add<Drag>(mover);
        // With Drag on the same object, MoveEffect also moves the drag start position to where the
        // tween ends.
        Add<MoveEffect>(mover, m => { m.startOffsetPos = new Vector3(-2, 0, 0); m.endOffsetPos = new Vector3(3, 0, 0); m.time = 1; m.delay = 0.5f; m.easetype = iTween.EaseType.linear; });
        Add<RotationEffect>(turner, r => { r.targetRotation = new Vector3(0, 0, 90); r.time = 1; });
        Add<ScaleEffect>(grower, s => { s.useStartScale = true; s.startScale = new Vector3(0.5f, 0.5f, 1); s.targetScale = new Vector3(2, 2, 1); s.time = 1; });
        Add<ShakeEffect>(shaker, s => { s.amount = new Vector3(1, 0, 0); s.time = 0.5f; });
        var ui = new GameObject("ui", typeof(RectTransform));
        ui.SetActive(false);
        ui.transform.position = new Vector3(1, 1, 0);
        GameObject from = Obj("from", -4, 0);
        // USEDIRECTPOS starts the UI object at from's position (-4,0). It ends at its own position
        // (1,1) plus the offset (0,2), which is (1,3).
        Add<MMM>(ui, m => { m.StartMode = MMM.STARTPOSTIONMODE.USEDIRECTPOS; m.startPoint = from.transform; m.endOffsetPos = new Vector3(0, 2, 0); m.time = 1; m.easetype = iTween.EaseType.linear; });
        Play(mover, turner, grower, shaker, ui);
        Assert.Equal(new Vector3(-2, 0, 0), mover.transform.position);
        Assert.Equal(new Vector3(-4, 0, 0), ui.transform.position);
        Assert.Equal(0.5f, grower.transform.localScale.x);
        float shaken = 0;
        // Tracks the largest sideways shake; afterwards the shaker must come back to exactly
        // (0,-3).
        for (int i = 0; i < 20; i++) { Step(); shaken = Mathf.Max(shaken, Mathf.Abs(shaker.transform.position.x)); }
        Assert.True(shaken > 0.1f);
        Step(0.6f);
        // After the 0.5 s delay, the linear path from -2 to 3 covers 5 units in 1 s, so x in 0..1
        // means 40–60% of the way, about 0.9–1.1 s after start.
        Assert.InRange(mover.transform.position.x, 0, 1);
        Step(0.6f);
        Assert.Equal(new Vector3(3, 0, 0), mover.transform.position);
        Assert.Equal(new Vector3(3, 0, 0), mover.GetComponent<Drag>().getStartPos());
        Assert.Equal(new Vector3(1, 3, 0), ui.transform.position);
        Assert.Equal(90, turner.transform.eulerAngles.z, 2);
        Assert.Equal(new Vector3(2, 2, 1), grower.transform.localScale);
        Assert.Equal(new Vector3(0, -3, 0), shaker.transform.position);
    }

    [Fact]
    public void TappedButtonPulses()
    {
        GameObject button = Obj("button", 0, 0, box: 1);
        Add<ButtonInterface>(button, b => b.easetype = iTween.EaseType.linear);
        Play(button);
        Tap(0, 0);
        Step(0.98f);
        // The tap pulses the button up to about 1.5 at one second and back to 1 by two seconds.
        Assert.Equal(1.5f, button.transform.localScale.x, 1);
        Step(1);
        Assert.Equal(1f, button.transform.localScale.x, 1);
    }

    [Fact]
    public void PressShrinksAndRestoresThenCallsBackOnce()
    {
        GameObject button = Obj("button", 0, 0, box: 1), popup = Obj("popup", 0, 3);
        Add<Animator>(button);
        Add<TermOfUse>(popup);
        Add<TweenPress2>(button, t => { t.timeEff = 0.2f; t.DisableAnimator = true; t.EnableCallback = true; t.OJCallback = popup; t.MessageCallback = "ClosePopup"; });
        Play(button, popup);
        Tap(0, 0);
        // The press turns the animator off right away, then shrinks the button to 0.8 and restores
        // it within timeEff = 0.2 s.
        Assert.False(button.GetComponent<Animator>().enabled);
        Step(0.18f);
        Assert.Equal(0.8f, button.transform.localScale.x, 2);
        // A second tap while the tween is still running does not start another callback.
        Tap(0, 0);
        Step(0.2f);
        Assert.Equal(1f, button.transform.localScale.x, 2);
        Assert.False(popup.activeSelf);
        // The popup is reopened and must stay open, which shows ClosePopup was sent only once.
        popup.SetActive(true);
        Step(0.3f);
        Assert.True(popup.activeSelf);
    }

    [Fact]
    public void ChoosingFromTheMenuHidesTheThoughtAndMovesTheMenuAway()
    {
        GameObject menu = Obj("menu"), soup = Obj("soup", -1, 0, menu.transform, 1), cake = Obj("cake", 1, 0, menu.transform, 1), bubble = Obj("bubble", 0, 3);
        var ani = Add<Animator>(bubble);
        ani.SetInteger("stage", 2);
        Add<ThinkP1>(bubble);
        var next = Add<MoveNext>(soup, m => m.buttonSound = EngineHost.Clip("pop", 1));
        Add<MoveNext>(cake);
        Play(menu, bubble);
        // Choosing soup plays its sound, turns off cake's collider, resets the bubble's stage to 0
        // and hides the bubble.
        Tap(-1, 0);
        Assert.Contains("pop", Shots());
        Assert.False(cake.GetComponent<Collider2D>().enabled);
        Assert.Equal(0, ani.GetInteger("stage"));
        Assert.False(bubble.activeSelf);
        Step(1);
        // After a second the menu has moved down to (0,-2) with both colliders back on; Show
        // brings it back to the origin.
        Assert.Equal(new Vector3(0, -2, 0), menu.transform.position);
        Assert.True(cake.GetComponent<Collider2D>().enabled && soup.GetComponent<Collider2D>().enabled);
        next.Show();
        Step(1.1f);
        Assert.Equal(Vector3.zero, menu.transform.position);
    }
}
