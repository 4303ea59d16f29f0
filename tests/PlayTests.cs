/*
 * Plays through two-peer matches and checks what each side sees. Tests act as the player on a peer
 * with keys, hover and clicks, or change state directly inside `Run`. They then wait with
 * `m.Until` or step both peers with `m.Both` until the other peer reflects the change. `SeedRolls`
 * fixes the random outcome of an attack before its click. `GameOverCount` and `AssertEnded` check
 * that a finished game is announced once and shown on both sides. The HUD test checks resource
 * labels, the clock, portraits, the in-game options and the mini map.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Sharing the "network" collection runs these matches one after another with the other network
/// tests.
/// </summary>
[Collection("network")]
public class PlayTests
{
    /// <summary>
    /// This is the colour a hovered tile takes: Unity's yellow at half alpha.
    /// </summary>
    static readonly Color Yellow = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, 0.5f);

    [Fact]
    public void SelectMoveAndDeselect()
    {
        using var m = new Match();
        Peer h = m.Host;
        // The unit is fetched inside `Get` because the scene can only be queried within the peer's
        // world. It is then clicked at its body's position.
        UnitBaseClass unit = h.Get(() => At("PlayerOne", 55, 5));
        h.ClickAt(h.Get(() => Body(unit)));
        h.Run(() =>
        {
            Assert.True(unit.GetSelected());
            Assert.Equal(0.0005f, unit.transform.FindChild("0Scavenger").renderer.materials[1].GetFloat("_Outline"));
            // Every tile flagged as reachable must be active and empty, and lie at most 8 steps
            // away. The tile two rows up from the unit is 2 away.
            var grid = GameObject.Find("MapGenerator").GetComponent<MapGeneration>().hexGridV2.Cast<GameObject>()
                .Where(t => t != null).Select(t => t.transform.GetChild(0).GetComponent<TileInfo>()).Where(t => t.movement).ToList();
            Assert.Equal(8, grid.Max(t => t.movementAway));
            Assert.All(grid, t => Assert.True(t.activeTile && t.occupied == null));
            Assert.Equal(2, Info(55, 7).movementAway);
        });
        Assert.True(h.Drawn(c => c.style == "ScavengeBtn"));

        // Moving to a tile 2 away leaves 6 stamina. The stamina is taken at the click, before the
        // unit has finished walking.
        h.ClickAt(h.TileAt(55, 7));
        Assert.Equal(6, h.Get(() => unit.GetCurrentStamina()));
        m.Until(() => h.Get(() => !unit.isMoving));
        h.Run(() =>
        {
            Assert.InRange(Vector3.Distance(unit.transform.position, GameObject.Find("55 7").transform.GetChild(0).position), 0, 0.1f);
            // After the move, a tile four rows past the new cell becomes visible.
            Assert.True(Info(55, 11).visible);
        });
        // The joiner is waited on separately, because the host settles first and the move reaches
        // the join peer later.
        m.Until(() => m.Join.Get(() => Info(55, 5).occupied == null && Info(55, 7).occupied != null), 100);
        foreach (Peer p in new[] { m.Host, m.Join })
            p.Run(() =>
            {
                Assert.Null(Info(55, 5).occupied);
                Assert.Same(At("PlayerOne", 55, 7).gameObject, Info(55, 7).occupied);
            });

        // A click on a tile beyond reach leaves the unit where it is and not moving.
        h.ClickAt(h.TileAt(55, 16));
        Assert.Equal((55, 7, false), h.Get(() => (unit.locationX, unit.locationY, unit.isMoving)));
        // A click with button 1 clears the selection and removes the Scavenge button.
        h.ClickAt(h.TileAt(55, 9), 1);
        Assert.False(h.Get(() => unit.GetSelected()));
        Assert.False(h.Drawn(c => c.style == "ScavengeBtn"));

        // Alpha1 selects the first tribe member and puts the camera rig over it, at height 21.9
        // and one unit further along z.
        h.Key(KeyCode.Alpha1);
        UnitBaseClass first = h.Get(() => Tribe().tribeMembers[0].GetComponent<UnitBaseClass>());
        h.Run(() =>
        {
            Assert.True(first.GetSelected());
            Assert.Equal(new Vector3(first.transform.position.x, 21.9f, first.transform.position.z + 1), GameObject.Find("CameraRig").transform.position);
        });
        // Clicking a portrait to the right of x = 300 moves the selection off the first member and
        // onto another one.
        h.ClickGui(c => c.kind == "Button" && c.style == "Scavenger(Clone)" && c.rect.x > 300);
        h.Run(() => Assert.True(!first.GetSelected() && Tribe().tribeMembers.Skip(1).Any(u => u.GetComponent<UnitBaseClass>().GetSelected())));
    }

    [Fact]
    public void HoverLightsTilesAndHidesWalls()
    {
        using var m = new Match();
        Peer h = m.Host;
        h.HoverAt(h.TileAt(55, 9));
        Assert.Equal(Yellow, h.Get(() => Info(55, 9).renderer.material.color));
        h.HoverAt(h.TileAt(55, 11));
        h.Run(() =>
        {
            Assert.NotEqual(Yellow, Info(55, 9).renderer.material.color);
            Assert.Equal(Yellow, Info(55, 11).renderer.material.color);
        });
        // The walls of the building on cell (52, 2) hide while the pointer is above them and show
        // again when it moves away.
        GameObject walls = h.Get(() => GameObject.FindGameObjectsWithTag("Building").Single(b => b.transform.position == Scenes.CellPosition(52, 2)).transform.FindChild("Walls").gameObject);
        h.HoverAt(h.Get(() => walls.transform.position + Vector3.up * 2));
        Assert.False(h.Get(() => walls.renderer.enabled));
        h.HoverAt(h.TileAt(55, 11));
        Assert.True(h.Get(() => walls.renderer.enabled));
    }


    /// <summary>Seeds the host's generator so that its next rolls of 0 to 99 all meet the condition:
    /// the attack's own, and those that a cycle tick of its units could draw in the same frame.</summary>
    static void SeedRolls(Peer host, Func<int, bool> ok) => host.Run(() =>
    {
        // One roll is for the attack itself, and one for each PlayerOne unit that could roll in
        // the same frame.
        int rolls = Units("PlayerOne").Length + 1;
        // Seeds are tried from 0 upward with no upper bound, so a condition that no seed meets
        // would loop forever.
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.seed = seed;
            // Checking a seed uses up draws from the generator, so the seed is set again. The
            // game's next draws then repeat exactly the rolls that were checked.
            if (Enumerable.Range(0, rolls).All(_ => ok(UnityEngine.Random.Range(0, 100)))) { UnityEngine.Random.seed = seed; return; }
        }
    });

    [Fact]
    public void AttackHitsMissesAndKills()
    {
        using var m = new Match();
        Peer h = m.Host, j = m.Join;
        // The survivor on cell (53, 5) is attacked with the first member until the host destroys
        // it and the joiner no longer lists one there.
        GameObject survivor = h.Get(() => GameObject.FindGameObjectsWithTag("Survivor").Single(s => s.GetComponent<SurvivorScript>().locationX == 53 && s.GetComponent<SurvivorScript>().locationY == 5));
        h.Key(KeyCode.Alpha1);
        h.HoverAt(h.Get(() => survivor.transform.position + Vector3.up));
        Assert.True(h.Get(() => Info(53, 5).attack));
        h.ClickAt(h.Get(() => survivor.transform.position + Vector3.up));
        m.Until(() => h.Get(() => survivor == null) && !j.Get(() => GameObject.FindGameObjectsWithTag("Survivor").Any(s => s.GetComponent<SurvivorScript>().locationX == 53 && s.GetComponent<SurvivorScript>().locationY == 5)), 100);

        // The second member is placed next to the enemy on (5, 69). Three frames on both peers let
        // the move settle before Alpha2 selects it.
        UnitBaseClass a = h.Get(() => Member(1));
        h.Run(() => a.Spawn(5, 68));
        m.Both(3);
        h.Key(KeyCode.Alpha2);
        UnitBaseClass enemy = h.Get(() => At("PlayerTwo", 5, 69));
        h.HoverAt(h.Get(() => Body(enemy)));
        h.Run(() =>
        {
            // While the enemy is hovered, its tile is marked for attack, no move is offered, and
            // its "HitChance" label reads 90%. Hovering an empty tile reverses all three.
            Assert.True(a.GetAttackGrid() && Info(5, 69).attack && !Info(5, 67).movement);
            Transform chance = enemy.transform.FindChild("HitChance");
            Assert.Equal("90%", chance.GetComponent<TextMesh>().text);
            Assert.True(chance.renderer.enabled);
        });
        h.HoverAt(h.TileAt(5, 66));
        h.Run(() => Assert.True(!Info(5, 69).attack && Info(5, 67).movement && !enemy.transform.FindChild("HitChance").renderer.enabled));

        // Rolls of 91 or more miss the 90% tile; each attack rolls afresh.
        SeedRolls(h, roll => roll >= 91);
        h.ClickAt(h.Get(() => Body(enemy)));
        m.Until(() => j.Get(() => GameObject.Find("Miss(Clone)") != null), 100);
        // A missed attack still costs stamina, leaving 3, and plays the miss sound. The target
        // keeps 8 health on both peers.
        h.Run(() => Assert.True(a.GetCurrentStamina() == 3 && Playing(a) == a.audioMiss));
        foreach (Peer p in new[] { h, j })
            p.Run(() =>
            {
                Assert.Equal(8, At("PlayerTwo", 5, 69).GetCurrentHealth());
                Assert.NotNull(GameObject.Find("Miss(Clone)"));
            });
        // A second attack with 3 stamina is refused with the not-enough-stamina sound, and health
        // does not change.
        h.ClickAt(h.Get(() => Body(enemy)));
        h.Run(() => Assert.Equal(a.audioNotEnoughStamina, Playing(a)));
        Assert.Equal(8, j.Get(() => At("PlayerTwo", 5, 69).GetCurrentHealth()));

        // 8 damage on the host kills the enemy. The owner's tribe list, its portrait list and
        // `Units` each drop to 2, and the tile is freed.
        h.Run(() => enemy.Damaged(8));
        m.Until(() => j.Get(() => Tribe().tribeMembers.Count == 2), 100);
        j.Run(() =>
        {
            Assert.Equal(2, Tribe().tribeMembers.Count);
            Assert.Equal(2, GameObject.Find("Main Camera").GetComponent<SkinScript>().memberList.Count);
            Assert.Null(Info(5, 69).occupied);
            Assert.Equal(2, Units("PlayerTwo").Length);
        });
        m.Until(() => h.Get(() => enemy.tag == "Untagged"), 10);
        h.Run(() => Assert.True(!enemy.collider.enabled && Info(5, 69).occupied == null));
        // The dead unit stays, untagged, and runs no base lookup.
        m.Both(5);
        // No console line may name `UnitBaseClass.FixedUpdate` while the dead unit is left in the
        // scene.
        foreach (Peer p in new[] { h, j }) Assert.DoesNotContain(p.World.Console, l => l.Contains("UnitBaseClass.FixedUpdate"));

        // A heavy ranger is made on (14, 65) and the test waits up to 2000 frames for 7 stamina.
        // Alpha4 then selects it, as the fourth member.
        UnitBaseClass hotShot = h.Get(() => Make<HeavyRangerClass>("HotShot", 14, 65));
        m.Until(() => h.Get(() => hotShot.GetCurrentStamina() >= 7), 2000);
        h.Key(KeyCode.Alpha4);
        UnitBaseClass far = h.Get(() => At("PlayerTwo", 6, 69));
        h.HoverAt(h.Get(() => Body(far)));
        Assert.Equal("30%", h.Get(() => far.transform.FindChild("HitChance").GetComponent<TextMesh>().text));
        // All checked rolls fall below 30, so the 30% shot hits. Health goes from 8 to 3 on both
        // peers, and the host shows the arrow effect.
        SeedRolls(h, roll => roll < 30);
        h.ClickAt(h.Get(() => Body(far)));
        m.Until(() => j.Get(() => At("PlayerTwo", 6, 69).GetCurrentHealth() == 3 && GameObject.Find("Hit(Clone)") != null), 100);
        h.Run(() => Assert.NotNull(GameObject.Find("ArrowEffect(Clone)")));
        foreach (Peer p in new[] { h, j })
            p.Run(() =>
            {
                Assert.Equal(3, At("PlayerTwo", 6, 69).GetCurrentHealth());
                Assert.NotNull(GameObject.Find("Hit(Clone)"));
            });
    }

    static WinningConditions Result() => GameObject.Find("MapGenerator").GetComponent<WinningConditions>();

    /// <summary>Counts the GameOver messages that reach its peer.</summary>
    sealed class GameOverCount : MonoBehaviour
    {
        public int count;
        /// <summary>
        /// Unity delivers an RPC to each component on the object that defines a method of that
        /// name. The counter therefore sees every `GameOver` the `MapGenerator` receives, alongside
        /// the component that acts on it.
        /// </summary>
        [RPC] void GameOver(bool winner) => count++;
    }

    static GameOverCount CountGameOvers(Peer p) => p.Get(() => GameObject.Find("MapGenerator").AddComponent<GameOverCount>());

    /// <summary>
    /// An ended game must be over on both peers with the right outcome and time stopped, and each
    /// peer draws its own banner style.
    /// </summary>
    static void AssertEnded(Peer winner, Peer loser)
    {
        foreach (var (p, won) in new[] { (winner, true), (loser, false) })
        {
            p.Run(() => Assert.True(Result().isGameOver() && Result().DidWin() == won && Time.timeScale == 0));
            Assert.True(p.Drawn(c => c.style == (won ? "Winner" : "Looser")));
        }
    }

    [Fact]
    public void LosingAllUnitsEndsTheGameAndContinueReturnsToTheMenu()
    {
        using var m = new Match();
        GameOverCount told = CountGameOvers(m.Join);
        // The damage message that a hit sends to the unit's owner.
        m.Host.Run(() => { foreach (GameObject u in Units("PlayerTwo")) u.networkView.RPC("NetworkDamaged", RPCMode.OthersBuffered, 8); });
        // The message goes to the joiner's units, and both peers must end the game. Ten more
        // frames give any repeated `GameOver` time to arrive before the count is checked against
        // exactly 1.
        m.Until(() => m.Host.Get(() => Result().isGameOver()) && m.Join.Get(() => Result().isGameOver()), 100);
        m.Both(10);
        AssertEnded(m.Host, m.Join);
        Assert.Equal(1, m.Join.Get(() => told.count));
        foreach (Peer p in new[] { m.Host, m.Join })
        {
            // Continue has to load scene 0, disconnect and restore the time scale to 1 on each
            // peer.
            p.ClickGui(c => c.text == "Continue");
            p.Run(() => Assert.True(Application.loadedLevel == 0 && Network.peerType == NetworkPeerType.Disconnected && Time.timeScale == 1));
        }
    }

    [Fact]
    public void AnEnemyHoldingTheBaseForFiveCyclesMakesItFall()
    {
        using var m = new Match();
        m.Host.Run(() =>
        {
            // All host units are moved to (40, 20) and the cells after it. The joiner's first
            // member is placed on (56, 7), leaving the host's base held by the enemy.
            foreach (var (u, i) in Units("PlayerOne").Select((g, i) => (g.GetComponent<UnitBaseClass>(), i))) u.Spawn(40, 20 + i);
        });
        m.Join.Run(() => Member(0).Spawn(56, 7));
        m.Until(() => m.Host.Get(() => GameObject.FindGameObjectWithTag("PlayerOneBase").GetComponent<HomeBaseScript>().isDying()));
        // 200 frames after the base starts dying, the "Base" bar has to be at least 1 pixel wide
        // and narrower than 1024 × 0.20876826 by at least 1 pixel.
        m.Both(200);
        Rect bar = m.Host.Get(() => m.Host.World.GuiControls.Single(c => c.style == "Base").rect);
        Assert.InRange(bar.width, 1, 1024 * 0.20876826f - 1);
        m.Until(() => m.Host.Get(() => Result().isGameOver()), 1200);
        m.Until(() => m.Join.Get(() => Result().isGameOver()), 100);
        AssertEnded(m.Join, m.Host);
        // The host ends with the joiner as winner, between 15 and 19 seconds of game time.
        Assert.InRange(m.Host.Get(() => Time.time), 15, 19);
    }

    [Fact]
    public void ForfeitingLosesAndLeavingLetsTheOtherWin()
    {
        // Joiner forfeiting is run first, host forfeiting second, each in a fresh match. Escape
        // opens the menu, and the other side must be told once.
        foreach (bool hostForfeits in new[] { false, true })
            using (var m = new Match())
            {
                Peer quitter = hostForfeits ? m.Host : m.Join, other = hostForfeits ? m.Join : m.Host;
                GameOverCount told = CountGameOvers(other);
                quitter.Key(KeyCode.Escape);
                quitter.ClickGui(c => c.text == "Forfeit");
                m.Until(() => other.Get(() => Result().isGameOver()), 100);
                m.Both(10);
                AssertEnded(other, quitter);
                Assert.Equal(1, other.Get(() => told.count));
            }
        using (var m = new Match())
        {
            // Shutting down the joiner's world with no forfeit must still give the host the win,
            // within 200 frames.
            m.Join.Run(() => m.Join.World.Shutdown());
            m.Until(() => m.Host.Get(() => Result().isGameOver()), 200);
            m.Host.Run(() => Assert.True(Result().DidWin()));
        }
    }

    static string Shown(Peer p, string style) => p.Get(() => p.World.GuiControls.First(c => c.style == style).text);

    [Fact]
    public void HudShowsResourcesClockPortraitsOptionsAndFollowsTheMiniMap()
    {
        using var m = new Match();
        Peer h = m.Host;
        Assert.Equal(("100", "5000", "3 / 10", "1"), (Shown(h, "Food"), Shown(h, "Scrap"), Shown(h, "Population"), Shown(h, "ToolBox")));
        // Adding 5 food shows a "+5" that rises more than 20 pixels over 100 frames and is gone
        // 120 frames later, with the total at 105.
        h.Run(() => Stock().AddFood(5));
        h.Step(2);
        float y1 = h.Get(() => h.World.GuiControls.Single(c => c.text == "+5").rect.y);
        h.Step(100);
        Assert.True(h.Get(() => h.World.GuiControls.Single(c => c.text == "+5").rect.y) < y1 - 20);
        h.Step(120);
        Assert.False(h.Drawn(c => c.text == "+5"));
        Assert.Equal("105", Shown(h, "Food"));
        string clock = Shown(h, "Time");
        h.Step(50);
        // The clock's text from its fourth character on is read as a number, which rises by one
        // over 50 frames. For example, "00:07" becomes "00:08".
        Assert.Equal(int.Parse(clock.Substring(3)) + 1, int.Parse(Shown(h, "Time").Substring(3)));

        Assert.Equal(3, h.Get(() => h.World.GuiControls.Count(c => c.kind == "Button" && c.style == "Scavenger(Clone)")));
        Assert.Equal(3, h.Get(() => h.World.GuiControls.Count(c => c.style == "HealthText" && c.text == "8 / 8")));
        // Three filled portraits with "8 / 8" health and 17 blank ones make up the panel.
        Assert.Equal(17, h.Get(() => h.World.GuiControls.Count(c => c.style == "BlankPortriat")));
        h.Key(KeyCode.Escape);
        Assert.True(h.Drawn(c => c.kind == "Group" && c.style == "Options"));
        Assert.Equal(3, h.Get(() => h.World.GuiControls.Count(c => c.kind == "Slider")));
        Assert.True(h.Drawn(c => c.text == "Forfeit") && h.Drawn(c => c.text == "Full Screen"));
        Rect slider = h.Get(() => h.World.GuiControls.First(c => c.kind == "Slider").rect);
        // A click at the middle of the first slider sets it to "50". The narrow "SmallButtons1"
        // button turns on full screen.
        h.Click(slider.x + slider.width / 2, 768 - slider.y - slider.height / 2);
        Assert.Equal("50", h.Get(() => h.World.GuiControls.First(c => c.kind == "Slider").text));
        h.ClickGui(c => c.kind == "Button" && c.style == "SmallButtons1" && c.rect.width < 30);
        Assert.True(h.Get(() => Screen.fullScreen));
        h.ClickGui(c => c.text == "1024 x 768");
        h.Step(60);
        h.ClickGui(c => c.text == "1280 x 800");
        Assert.Equal((1280, 800), h.Get(() => (Screen.width, Screen.height)));
        h.Key(KeyCode.Escape);
        Assert.False(h.Drawn(c => c.text == "Forfeit"));

        // Eight more scavengers make 11 members, and their portrait buttons wrap onto a second
        // row.
        h.Run(() => { for (int i = 0; i < 8; i++) Make<ScavengerClass>("Scavenger", 48, 10 + i); });
        h.Step();
        var rows = h.Get(() => h.World.GuiControls.Where(c => c.kind == "Button" && c.style == "Scavenger(Clone)").Select(c => c.rect.y).Distinct().Count());
        Assert.Equal(2, rows);

        float Panel() => h.Get(() => h.World.GuiControls.First(c => c.style == "Portriats").rect.y);
        float up = Panel();
        h.ClickGui(c => c.style == "PortriatsEnabled");
        h.Step(30);
        int height = h.Get(() => Screen.height);
        // Closing the panel moves it to 0.9039855 of the screen height. Reopening it puts it at
        // height - 0.28442028 × height, above where it started. For a height of 800, that is 723.2
        // and then 572.5.
        Assert.Equal(height * 0.9039855f, Panel(), 1);
        h.ClickGui(c => c.style == "PortriatsDisabled");
        h.Step(30);
        Assert.Equal(height - height * 0.28442028f, Panel(), 1);
        Assert.True(Panel() < up);

        Rect mini = h.Get(() => GameObject.Find("MiniMapCamera").camera.pixelRect);
        // `pixelRect` counts y from the bottom like input does, so the mini map's centre is
        // clicked with no flip. The rig then moves to (33.75, 21.9, 50).
        h.Click(mini.x + mini.width / 2, mini.y + mini.height / 2);
        h.Run(() =>
        {
            Vector3 rig = GameObject.Find("CameraRig").transform.position;
            Assert.Equal(33.75f, rig.x, 1);
            Assert.Equal(21.9f, rig.y, 3);
            Assert.Equal(50, rig.z, 1);
        });
    }
}
