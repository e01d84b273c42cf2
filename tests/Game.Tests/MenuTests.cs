/*
 * Tests menu scrolling and swipes. SwipeMenu drags a strip along one axis and settles it within L
 * and R, SwipeGroupMenu pages between children with dot markers, and SwipeScript subclasses get
 * direction callbacks from raw touches. Button presses are checked by scale, by where the shared
 * effect object is parented and by the one-shot sound.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void ScrollingMenuMovesAlongItsAxisAndPressesButtons()
    {
        // a and b are children, so they move with the strip; they start 1 unit either side of its
        // centre.
        GameObject strip = Obj("strip", 0, -4, box: 3), effect = Obj("effect"), a = Obj("a", -1, -4, strip.transform, 1), b = Obj("b", 1, -4, strip.transform, 1), thing = Obj("thing", 1, -4);
        var menu = Add<DragOnMenu2>(b, d => d.thing = thing);
        Add<SwipeMenu>(strip, s => { s.Ngang = true; s.L = -1; s.R = 1; s.ButtonEffect = effect; s.onButtonCickSound = EngineHost.Clip("click", 1); });
        Play(strip, effect, thing);
        // Dragging 2 units right takes the strip to x 2 on the same y. After release it settles
        // back to R, x 1, which puts b at 2 and a at 0.
        Press(0.5f, -4);
        Move(2.5f, -4);
        Assert.Equal(new Vector3(2, -4, 0), strip.transform.position);
        Release(2.5f, -4);
        Step(1);
        Assert.Equal(new Vector3(1, -4, 0), strip.transform.position);

        // A plain tap on b scales it to 1.2, moves the effect under it and clicks, but does not
        // select its DragOnMenu2.
        Tap(2, -4);
        Assert.Equal(1.2f, b.transform.localScale.x);
        Assert.Same(b.transform, effect.transform.parent);
        Assert.Contains("click", Shots());
        Assert.False(menu.isSelect());
        Press(0, -4);
        Step(0.4f);
        Assert.Equal(1.2f, a.transform.localScale.x);
        Assert.Equal(1f, b.transform.localScale.x);
        Release(0, -4);
        Press(2, -4);
        // Pulling up 0.3 units from b selects it.
        Move(2, -3.7f);
        Assert.True(menu.isSelect());
    }

    [Fact]
    public void PagedMenuSwipesBetweenPagesAndShowsTheDots()
    {
        GameObject menu = Obj("menu", 0, 0, box: 8), dots = Obj("dots", 0, -4), effect = Obj("effect");
        var pages = new List<GameObject>();
        for (int p = 0; p < 2; p++)
        {
            // Pages sit 5 units apart; on page p, button bp0 is at p*5+2 and bp1 at p*5.
            pages.Add(Obj("page" + p, p * 5, 0, menu.transform));
            Obj("dot" + p, p, -4, dots.transform);
            for (int i = 0; i < 2; i++) Obj("b" + p + i, p * 5 + 2 - i * 2, 0, pages[p].transform, 1);
        }
        Add<SwipeGroupMenu>(menu, s => { s.DotGroup = dots; s.ButtonEffect = effect; });
        Play(menu, dots, effect);
        Step();
        // At the start the centred button b01 holds the effect and the second dot is gray.
        Assert.Equal("b01", effect.transform.parent.name);
        Assert.Equal(Color.gray, dots.transform.GetChild(1).GetComponent<SpriteRenderer>().color);
        // A 0.2-unit pull left is enough to turn the page. Page 1 lands at 0, its dot turns white,
        // the first dot shrinks to 0.7 and the effect goes to b11.
        Press(0, 0);
        Move(-0.2f, 0);
        Release(-0.2f, 0);
        Step(0.6f);
        Assert.Equal(-5, pages[0].transform.position.x, 2);
        Assert.Equal(0, pages[1].transform.position.x, 2);
        Assert.Equal(Color.white, dots.transform.GetChild(1).GetComponent<SpriteRenderer>().color);
        Assert.Equal(0.7f, dots.transform.GetChild(0).localScale.x);
        Assert.Equal("b11", effect.transform.parent.name);
        Press(0, 0);
        Move(-0.2f, 0);
        Release(-0.2f, 0);
        Step(0.6f);
        // Swiping left on the last page keeps it in place.
        Assert.Equal(0, pages[1].transform.position.x, 2);
        Tap(2, 0);
        Assert.Equal("b10", effect.transform.parent.name);
    }

    /// <summary>
    /// Records each callback in order, so the test can compare the directions that were detected.
    /// </summary>
    class Swipes : SwipeScript
    {
        public List<string> seen = new List<string>();
        public override void OnSwipeLeft() => seen.Add("left");
        public override void OnSwipeRight() => seen.Add("right");
        public override void OnSwipeUp() => seen.Add("up");
        public override void OnSwipeDown() => seen.Add("down");
    }

    /// <summary>
    /// Touches use screen pixels, not world units: the touch starts at (500, 500), is held for the
    /// given time and ends at the offset.
    /// </summary>
    static void Swipe(float x, float y, float seconds)
    {
        EngineHost.Touches(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 500) });
        Step(seconds);
        EngineHost.Touches(new Touch { phase = TouchPhase.Ended, position = new Vector2(500 + x, 500 + y) });
        Step();
    }

    [Fact]
    public void QuickLongTouchesSwipeByTheirMainDirection()
    {
        GameObject screen = Obj("screen");
        var swipes = Add<Swipes>(screen);
        Play(screen);
        // The larger component picks the direction, so (60, -40) is right. A 0.3 s touch still
        // counts, while (200, 0) held 0.6 s and the short (30, 30) give nothing.
        Swipe(-80, 20, 0.1f);
        Swipe(60, -40, 0.1f);
        Swipe(10, 90, 0.1f);
        Swipe(0, -200, 0.3f);
        Swipe(30, 30, 0.1f);
        Swipe(200, 0, 0.6f);
        Assert.Equal(new[] { "left", "right", "up", "down" }, swipes.seen);
    }
}
