/*
 * Tests moving between levels. It covers the nextScene button with its cleanup and unlock, the
 * loading screen that grows a bar before loading, and the level chooser that colours and locks
 * buttons from the stored Level value. It also covers a set of small helpers. Progress lives in
 * PlayerPrefs under Level, and loads are read back through EngineHost.LoadedLevel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void NextButtonCleansUpUnlocksAndLoadsTheLevel()
    {
        PlayerPrefs.SetInt("Level", 1);
        // label is a child, so it is active from the start and gets its sorting order raised along
        // with the button.
        GameObject next = Obj("next", 5, -4, box: 1), label = Obj("label", 0, 0, next.transform), par = Obj("par"), sparks = Obj("sparks"), junk = Obj("junk"), kept = Obj("kept");
        par.tag = "par";
        Add<ParticleSystem>(sparks);
        Add<DontDestroyObject>(kept);
        Add<nextScene>(next, n => { n.nameLever = "Park"; n.autoPlay = false; n.DelayTime = 0.5f; n.soundOnClick = EngineHost.Clip("go", 1); n.thing2Destroy = new[] { junk }; n.UpdateLevel = true; n.LevelToUnlock = 3; });
        Play(next, par, sparks, junk, kept);
        // The tap plays go and brings the button and its child to order 10. At 0.7 s the button is
        // pulsing and nothing has been removed yet.
        Tap(5, -4);
        Assert.Contains("go", Shots());
        Assert.Equal(10, next.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(10, label.GetComponent<SpriteRenderer>().sortingOrder);
        Step(0.7f);
        Assert.True(next.transform.localScale.x > 1.05f);
        Assert.True(par != null && junk != null);
        // By about 1.6 s the par-tagged object, the particle object, the listed junk and the
        // button are gone, and kept survives through DontDestroyObject. Park is loaded and Level
        // is 3.
        Step(0.9f);
        Assert.True(par == null && sparks == null && junk == null && next == null);
        Assert.True(kept != null);
        Assert.Equal("Park", EngineHost.LoadedLevel);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void LoadingScreenFillsItsBarThenLoadsTheNamedLevel()
    {
        GameObject start = Obj("start");
        // With useLoad, the Loading level comes first instead of Zoo.
        Add<nextScene>(start, n => { n.nameLever = "Zoo"; n.useLoad = true; n.thing2Destroy = new GameObject[0]; });
        Play(start);
        Step(1.1f);
        Assert.Equal("Loading", EngineHost.LoadedLevel);

        GameObject bar = Obj("bar");
        bar.GetComponent<SpriteRenderer>().sprite = Sprite("bar", 70, 70);
        Add<LoadingScript>(bar);
        Play(bar);
        // The 70-pixel bar is 10 high after about 1 s and 40 after about 4 s, and Zoo loads only
        // after 3.2 s more.
        Step(1.05f);
        Assert.Equal(10, bar.GetComponent<SpriteRenderer>().sprite.textureRect.height, 3);
        Step(3.1f);
        Assert.Equal(40, bar.GetComponent<SpriteRenderer>().sprite.textureRect.height, 3);
        Assert.Equal("Loading", EngineHost.LoadedLevel);
        Step(3.2f);
        Assert.Equal("Zoo", EngineHost.LoadedLevel);

        GameObject again = Obj("again");
        // NextScene works on a component that was never activated and loads Zoo again.
        Add<LoadingScript>(again).NextScene();
        Step();
        Assert.Equal("Zoo", EngineHost.LoadedLevel);
        // With the name cleared, a new loading screen falls back to level 0 after 7.3 s.
        GameManager.nextLevelname = null;
        GameObject last = Obj("last");
        last.GetComponent<SpriteRenderer>().sprite = Sprite("bar", 70, 70);
        Add<LoadingScript>(last);
        Play(last);
        Step(7.3f);
        Assert.Equal("0", EngineHost.LoadedLevel);
    }

    [Fact]
    public void ChooserShowsProgressThatTapsUnlocked()
    {
        PlayerPrefs.SetInt("Level", 1);
        GameObject unlock = Obj("unlock", 0, -4, box: 1), lower = Obj("lower", 3, -4, box: 1);
        // Tapping a lower LevelToUnlock after a higher one leaves Level at 2, so here the lower
        // value does not lower it.
        Add<UpdateLevel>(unlock, u => u.LevelToUnlock = 2);
        Add<UpdateLevel>(lower, u => u.LevelToUnlock = 1);
        Play(unlock, lower);
        Tap(0, -4);
        Tap(3, -4);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));

        GameObject[] levels = Enumerable.Range(1, 3).Select(i => Obj("level" + i, i * 2 - 4, 0, box: 1)).ToArray();
        GameObject star = Obj("star", 0, 0, levels[2].transform);
        // Add runs the setter at once, so each closure reads i while it still names its own level.
        for (int i = 0; i < 3; i++) Add<LoadLevelChoose>(levels[i], l => { l.myLevel = i + 1; l.myHint = EngineHost.Prefab("hint"); });
        Play(levels);
        // With Level 2, level 2 gets the hint child and stays white, and level 3 and its star turn
        // gray with the collider off. Level 1 stays tappable.
        Step();
        Assert.Equal("hint(Clone)", levels[1].transform.GetChild(0).name);
        Assert.Equal(0, levels[0].transform.childCount);
        Assert.Equal(Color.white, levels[1].GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.gray, levels[2].GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.gray, star.GetComponent<SpriteRenderer>().color);
        Assert.False(levels[2].GetComponent<Collider2D>().enabled);
        Assert.True(levels[0].GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void TermsOfUseAndSmallHelpers()
    {
        GameObject terms = Obj("terms"), fx = Obj("fx"), holder = Obj("holder"), item = Obj("item", 1, 1, holder.transform), label = Obj("label");
        var popup = Add<TermOfUse>(terms);
        Add<AutoDestroy>(fx, a => a.timeToDestroy = 0.5f);
        Add<Fix>(holder);
        Add<setLayer>(label, s => { s.LayerSort = 5; s.LayerName = "UI"; });
        Add<CamareAutoFull>(Camera.main.gameObject, c => c.myAspect = 2);
        Play(terms, fx, holder, label);
        Step();
        // Fix moves the child from (1, 1) to (1, 0.6). The camera aspect takes myAspect, and the
        // label takes the given sorting order and layer.
        Assert.Equal(new Vector3(1, 0.6f, 0), item.transform.position);
        Assert.Equal(2, Camera.main.aspect);
        Assert.Equal(5, label.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal("UI", label.GetComponent<SpriteRenderer>().sortingLayerName);
        Step(0.5f);
        Assert.True(fx == null);
        // OpenLinkHome opens exactly one URL and ClosePopup only deactivates the popup. After
        // PressOK and a frame, HomeLoading is loaded and the popup destroyed.
        popup.OpenLinkHome();
        Assert.Equal("http://www.studio.example/privacy/", EngineHost.OpenedUrls.Single());
        popup.ClosePopup();
        Assert.False(terms.activeSelf);
        popup.DestroyPopup();
        popup.PressOK();
        Step();
        Assert.Equal("HomeLoading", EngineHost.LoadedLevel);
        Assert.True(terms == null);
        // Six picks from 3 to 9 sort to 3 through 8, so the upper bound is exclusive and no value
        // repeats.
        var picks = Logicmanager.getRamdomList(3, 9, 6);
        Assert.Equal(new[] { 3, 4, 5, 6, 7, 8 }, picks.OrderBy(i => i));
    }
}
