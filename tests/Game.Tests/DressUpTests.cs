/*
 * Checks ButtonDressUp. Each tap spawns a flying copy of the next dress as a child of the button,
 * along with an effect. The character's sprite changes only when the copy arrives about a second
 * later, and then the extra item is shown and the sound plays. The dress index wraps, so the third
 * tap gives the first dress again.
 */
using UnityEngine;
using Xunit;

public class DressUpTests : SceneTest
{
    [Fact]
    public void EachTapFliesTheNextDressOntoTheCharacterAndWrapsAround()
    {
        GameObject character = Obj("character", -4, 0);
        GameObject shoes = Obj("shoes", -4, -2);
        GameObject button = Obj("button", 4, 3, box: 1);
        var dressUp = Add<ButtonDressUp>(button, b =>
        {
            b.dressTarget = character.GetComponent<SpriteRenderer>();
            b.dresses = new[] { Sprite("red"), Sprite("blue") };
            b.effecttemp = EngineHost.Prefab("sparkle");
            b.sound = EngineHost.Clip("swish", 1);
            b.thing2Show = new[] { shoes.GetComponent<SpriteRenderer>() };
            b.thing2Hide = new SpriteRenderer[0];
        });
        // The shoes start hidden; thing2Show must turn them on when the first dress lands.
        shoes.GetComponent<SpriteRenderer>().enabled = false;
        Play(character, shoes, button);
        Step();

        Tap(4, 3);
        GameObject flying = button.transform.GetChild(0).gameObject;
        Assert.True(flying.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("red", flying.GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(GameObject.Find("sparkle(Clone)"));
        // The character keeps its own sprite until the flying copy arrives.
        Assert.Equal("character", character.GetComponent<SpriteRenderer>().sprite.name);
        Step(0.5f);
        // Halfway through, the copy is somewhere between the button at x 4 and the character at x
        // -4.
        Assert.InRange(flying.transform.position.x, -3.9f, 3.9f);
        Step(0.6f);
        Assert.Equal("red", character.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(flying.GetComponent<SpriteRenderer>().enabled);
        Assert.True(shoes.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("swish", Shots());

        Tap(4, 3);
        Step(1.1f);
        Assert.Equal("blue", character.GetComponent<SpriteRenderer>().sprite.name);
        // Two dresses, so the third tap wraps back to red.
        Tap(4, 3);
        Step(1.1f);
        Assert.Equal("red", character.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Empty(EngineHost.Errors);
    }
}
