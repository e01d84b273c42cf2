/*
 * Tests ClearDust, which erases or paints a sprite's texture where a pen object passes, and tests
 * what it drives once it finishes. Each test builds inactive objects and wires them through Dust.
 * It then activates them with Play, moves the pen one frame at a time and reads pixel alphas back
 * from the renderer's sprite texture. A test that leaves the checker inactive shows that nothing
 * is erased. A ClearnDustAddIn on the checker holds the end until the set number of dusts is done.
 */
using UnityEngine;
using Xunit;

public class EraseTests : SceneTest
{
    /// <summary>
    /// Builds a 100 by 100 texture: columns 0 to 49 take left and columns 50 to 99 take right.
    /// </summary>
    static Texture2D Filled(Color left, Color right)
    {
        var tex = new Texture2D(100, 100);
        for (int x = 0; x < 100; x++)
            for (int y = 0; y < 100; y++) tex.SetPixel(x, y, x < 50 ? left : right);
        return tex;
    }

    /// <summary>
    /// Makes an inactive dust object at (x, 0). Its ClearDust fields, including the caller's, are
    /// set before Play, so they are in place when the component wakes.
    /// </summary>
    static GameObject Dust(string name, GameObject checker, GameObject pen, float x, System.Action<ClearDust> set)
    {
        GameObject dust = Obj(name, x, 0);
        Add<ClearDust>(dust, d => { d.checker = checker; d.pen = pen; set(d); });
        return dust;
    }

    /// <summary>
    /// Reads whichever sprite the renderer holds when called. In the paint test that is a sprite
    /// the component set up, since that test starts with none.
    /// </summary>
    static Color Pixel(GameObject dust, int x, int y) => dust.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(x, y);

    /// <summary>Moves the pen over the square of one world unit around (cx, 0), row by row.</summary>
    static void Sweep(GameObject pen, float cx)
    {
        // Rows run from -0.5 in steps of 0.2, and the 0.6 bound leaves room for float drift so the
        // 0.5 row is still reached. One Step per position lets the component see every pen
        // position.
        for (float y = -0.5f; y <= 0.6f; y += 0.2f)
            for (float x = -0.5f; x <= 0.7f; x += 0.2f)
            {
                pen.transform.position = new Vector3(cx + x, y, 0);
                Step();
            }
    }

    [Fact]
    public void ErasingTheDustRunsTheEndStepOnce()
    {
        // The checker is active after Play, while shown stays inactive until the end step turns it
        // on.
        GameObject pen = Obj("pen", 0, 0), checker = Obj("checker", 0, 4), shown = Obj("shown", 5, 5), place = Obj("place", 2, 2), reward = Obj("reward", 0, -4);
        Add<Drag>(shown);
        Add<checkClearnDoneNNext>(checker, c => { c.myO = shown; c.newPos = place.transform; });
        GameObject dust = Dust("dust", checker, pen, 0, d =>
        {
            d.canClear = true; d.winEffect = EngineHost.Prefab("win"); d.WinSound = EngineHost.Clip("tada", 1); d.DelCheckerWhenEnd = true;
        });
        dust.GetComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Create(Filled(Color.gray, Color.gray), new Rect(0, 0, 100, 100), Vector2.zero);
        Add<ActiveOther>(reward, a => { a.ActiveIfDustClearn = true; a.myDust = dust.GetComponent<ClearDust>(); a.thing2controls = new[] { reward }; a.action2controls = new[] { ActiveOther.ACTIVEMODE.ACTIVE }; });
        Play(pen, checker, place, dust, reward);
        shown.SetActive(false);
        // One frame before the pen moves lets the components start. The pen at (0.1, 0) then
        // clears pixel (35, 35) but not the far corner (95, 95), so the dust is not yet done.
        Step();
        pen.transform.position = new Vector3(0.1f, 0, 0);
        Step();
        Assert.True(Pixel(dust, 35, 35).a < 0.01f);
        Assert.Equal(1f, Pixel(dust, 95, 95).a);
        Assert.False(dust.GetComponent<ClearDust>().checkDone());

        // A full sweep clears the rest: the end spawns the win prefab, plays tada and activates
        // shown at once. After 1.1 s it moves shown to place and resets its Drag start, and after
        // another 1.1 s the checker is destroyed and the dust deactivated.
        Sweep(pen, 0);
        Assert.True(dust.GetComponent<ClearDust>().checkDone());
        Assert.True(Pixel(dust, 95, 95).a < 0.01f);
        Assert.NotNull(GameObject.Find("win(Clone)"));
        Assert.Contains("tada", Shots());
        Assert.True(shown.activeSelf);
        Step(1.1f);
        Assert.Equal(new Vector3(2, 2, 0), shown.transform.position);
        Assert.Equal(new Vector3(2, 2, 0), shown.GetComponent<Drag>().getStartPos());
        Assert.True(reward.activeSelf);
        Step(1.1f);
        Assert.True(checker == null);
        Assert.False(dust.activeSelf);
    }

    [Fact]
    public void NothingIsErasedWhileTheCheckerIsInactive()
    {
        GameObject pen = Obj("pen", 0, 0), checker = Obj("checker", 0, 4);
        // The checker is never passed to Play, so it stays inactive through the sweep.
        GameObject dust = Dust("dust", checker, pen, 0, d => d.canClear = true);
        dust.GetComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Create(Filled(Color.gray, Color.gray), new Rect(0, 0, 100, 100), Vector2.zero);
        Play(pen, dust);
        Sweep(pen, 0);
        Assert.Equal(1f, Pixel(dust, 35, 35).a);
        Assert.False(dust.GetComponent<ClearDust>().checkDone());
    }

    [Fact]
    public void AddInHoldsTheEndUntilAllItsDustsAreDone()
    {
        GameObject pen = Obj("pen", 0, 0), checker = Obj("checker", 0, 4);
        // Two dusts are expected. Finishing the first alone reports not done and keeps it alive,
        // and the second is removed one frame after its own sweep.
        Add<ClearnDustAddIn>(checker, a => a.numOfDust = 2);
        GameObject first = Dust("first", checker, pen, -3, d => { d.canClear = true; d.DelMeWhenEnd = true; });
        GameObject second = Dust("second", checker, pen, 3, d => { d.canClear = true; d.DelMeWhenEnd = true; });
        foreach (GameObject d in new[] { first, second })
            d.GetComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Create(Filled(Color.gray, Color.gray), new Rect(0, 0, 100, 100), Vector2.zero);
        Play(pen, checker, first, second);
        Sweep(pen, -3);
        Assert.False(first.GetComponent<ClearDust>().checkDone());
        Assert.True(first != null);
        Sweep(pen, 3);
        Step();
        Assert.True(second == null);
    }

    [Fact]
    public void PaintingCopiesTheCoverInFromAnAlmostClearStart()
    {
        GameObject pen = Obj("pen", 0, 0), checker = Obj("checker", 0, 4);
        var red = new Color(1, 0, 0, 1);
        // The cover is red on its left half and fully transparent on its right. The sprite is
        // cleared, so the component has to make its own 100-pixel texture.
        GameObject picture = Dust("picture", checker, pen, 0, d => { d.canFill = true; d.coverTex = Filled(red, new Color(0, 0, 0, 0)); d.DelMeWhenEnd = true; });
        picture.GetComponent<SpriteRenderer>().sprite = null;
        Play(pen, checker, picture);
        Step();
        Assert.Equal(100, picture.GetComponent<ClearDust>().currentTex.width);
        // Untouched pixels start at alpha 0.002, compared to four decimals, while the pixel under
        // the pen at the origin already holds the cover's red.
        Assert.Equal(0.002f, Pixel(picture, 90, 90).a, 4);
        Assert.Equal(red, Pixel(picture, 35, 35));
        Step();
        Assert.Equal(0.002f, Pixel(picture, 8, 62).a, 4);
        // The texture is kept before the sweep destroys the picture, so the last asserts can check
        // that it took red at (0, 0) and the transparent right half at (99, 99).
        Texture2D painted = picture.GetComponent<SpriteRenderer>().sprite.texture;
        Sweep(pen, 0);
        Assert.True(picture == null);
        Assert.Equal(red, painted.GetPixel(0, 0));
        Assert.Equal(0f, painted.GetPixel(99, 99).a);
    }
}
