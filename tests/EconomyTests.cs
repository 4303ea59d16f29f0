/*
 * Tests the economy in a two-peer Match: scavenging, recruiting, upgrading, crafting and lamps.
 * Each test acts on the host through keys and GUI clicks, then calls Match.Until to step both
 * peers until the host shows the result. It then waits again until the joiner mirrors it. The Game
 * helpers (Stock, Tribe, Member) are imported statically and read the scene of whichever peer
 * thread runs them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// xUnit runs the tests of one collection one at a time, so these network matches never run at the
/// same time as each other.
/// </summary>
[Collection("network")]
public class EconomyTests
{
    /// <summary>
    /// Matches a building's position exactly against the cell's position and searches both building
    /// tags; Single throws if no building, or more than one, stands on the cell.
    /// </summary>
    static Building BuildingAt(int k, int c) =>
        GameObject.FindGameObjectsWithTag("Building").Concat(GameObject.FindGameObjectsWithTag("BigBuilding"))
            .Single(b => b.transform.position == Scenes.CellPosition(k, c)).GetComponent<Building>();

    static (int food, int scrap) Amounts() => (Stock().GetFoodCount(), Stock().GetScrapCount());

    [Fact]
    public void ScavengingPaysOnceAndHeldBigBuildingsPayEachCycle()
    {
        using var m = new Match();
        Peer h = m.Host;
        // Member 2, selected with Alpha3, walks to tile 56,8. After that walk it is expected to
        // lack stamina when it tries to scavenge from 35,26.
        ScavengerClass tired = h.Get(() => (ScavengerClass)Member(2));
        h.Key(KeyCode.Alpha3);
        h.ClickAt(h.TileAt(56, 8));
        m.Until(() => h.Get(() => !tired.isMoving));
        h.Run(() => tired.Spawn(35, 26));
        m.Both(2);
        h.Key(KeyCode.Alpha3);
        h.ClickGui(c => c.style == "ScavengeBtn");
        // The refusal plays the not-enough-stamina clip and starts nothing on the unit or on the
        // building at 35,14.
        h.Run(() => Assert.True(Playing(tired) == tired.audioNotEnoughStamina && !tired.GetScavenging() && !BuildingAt(35, 14).isScavenging));

        ScavengerClass s = h.Get(() => (ScavengerClass)Member(0)), big = h.Get(() => (ScavengerClass)Member(1));
        // s stands beside the small building at 52,2 and big beside the store at 50,3.
        h.Run(() => { s.Spawn(52, 6); big.Spawn(50, 8); });
        m.Both(2);
        Building small = h.Get(() => BuildingAt(52, 2)), store = h.Get(() => BuildingAt(50, 3));
        h.Run(() =>
        {
            Transform roof = small.transform.FindChild("Walls").FindChild("Roof");
            Assert.True(!roof.renderer.enabled && !roof.collider.enabled);
        });
        var before = h.Get(Amounts);
        h.Key(KeyCode.Alpha1);
        h.ClickGui(c => c.style == "ScavengeBtn");
        h.Key(KeyCode.Alpha2);
        h.ClickGui(c => c.style == "ScavengeBtn");
        // Starting a scavenge spends all of the unit's stamina and marks the building as being
        // scavenged.
        h.Run(() => Assert.True(s.GetScavenging() && s.GetCurrentStamina() == 0 && small.isScavenging));
        // The test waits for the timer to reach 2, then draws one more frame so the progress box
        // can be checked with a nonzero width.
        m.Until(() => h.Get(() => small.scavengerTimer == 2));
        h.Step();
        Assert.True(h.Drawn(c => c.kind == "Box" && c.style == "Progress" && c.rect.width > 0));
        m.Until(() => h.Get(() => small.scavenged));
        var (food, scrap) = h.Get(Amounts);
        // The payout is exactly the building's own food and scrap, added once.
        Assert.Equal(h.Get(() => (before.food + small.food, before.scrap + small.scrap)), (food, scrap));
        m.Until(() => m.Join.Get(() => BuildingAt(52, 2).scavenged), 100);

        // Once stamina has regrown to 8, a second request on the already scavenged building is
        // refused and costs nothing.
        m.Until(() => h.Get(() => s.GetCurrentStamina() == 8));
        h.Key(KeyCode.Alpha1);
        h.ClickGui(c => c.style == "ScavengeBtn");
        h.Run(() => Assert.True(!s.GetScavenging() && s.GetCurrentStamina() == 8));

        m.Until(() => h.Get(() => store.scavenged), 3000);
        var paid = h.Get(Amounts);
        // The next change in food after the store is taken is one cycle's pay from the held big
        // building: 1 food and 10 scrap.
        m.Until(() => h.Get(() => Stock().GetFoodCount() != paid.food));
        Assert.Equal((paid.food + 1, paid.scrap + 10), h.Get(Amounts));
    }

    [Fact]
    public void RecruitingTurnsASurvivorBesideTheUnitIntoAScavenger()
    {
        using var m = new Match();
        Peer h = m.Host;
        UnitBaseClass s = h.Get(() => Member(0));
        // Leaves too little food to recruit, so the request is refused with the not-enough-food
        // clip and the population stays at 3.
        h.Run(() => Stock().UseFood(99));
        h.Key(KeyCode.Alpha1);
        h.ClickGui(c => c.style == "RecruitBtn");
        h.Run(() => Assert.True(Playing(s) == s.audioNotEnoughFood && Tribe().GetPopCount() == 3));

        h.Run(() => Stock().AddFood(99));
        // Survivors are recorded with their cells before the recruit, so the one that is destroyed
        // can be identified afterwards.
        var survivors = h.Get(() => GameObject.FindGameObjectsWithTag("Survivor").Select(g => (g, g.GetComponent<SurvivorScript>().locationX, g.GetComponent<SurvivorScript>().locationY)).ToArray());
        h.ClickGui(c => c.style == "RecruitBtn");
        // Unity objects compare equal to null once destroyed, which picks out the recruited
        // survivor.
        m.Until(() => h.Get(() => survivors.Any(v => v.g == null)), 100);
        var (gone, k, c) = h.Get(() => survivors.Single(v => v.g == null));
        h.Run(() =>
        {
            // Food went 100 to 1 after UseFood(99), back to 100 after AddFood(99), then to 98
            // after the recruit.
            Assert.Equal(98, Stock().GetFoodCount());
            Assert.Equal(4, Tribe().GetPopCount());
            Assert.Equal(4, GameObject.Find("Main Camera").GetComponent<SkinScript>().memberList.Count);
            // The new Scavenger takes the removed survivor's cell.
            Assert.Equal("Scavenger(Clone)", At("PlayerOne", k, c).name);
        });
        // The joiner must see the new unit on that cell and no survivor left there.
        m.Until(() => m.Join.Get(() => Units("PlayerOne").Any(u => Where(u) == (k, c)) &&
            !GameObject.FindGameObjectsWithTag("Survivor").Any(g => g.GetComponent<SurvivorScript>().locationX == k && g.GetComponent<SurvivorScript>().locationY == c)), 100);
    }

    [Fact]
    public void UpgradingNeedsTheWeaponThenReplacesTheScavengerInItsSlot()
    {
        using var m = new Match();
        Peer h = m.Host;
        GameObject scavenger = h.Get(() => Member(0).gameObject);
        h.Key(KeyCode.Alpha1);
        h.ClickGui(c => c.style == "UpgradeBtn");
        h.ClickGui(c => c.style == "MarauderBtn");
        // With no machete the upgrade never starts, and stock stays at 100 food and 5000 scrap.
        h.Run(() => Assert.True(!((ScavengerClass)Member(0)).GetUpgrading() && Amounts() == (100, 5000)));

        h.Run(() => Stock().AddMachete());
        h.Step(220);
        h.ClickGui(c => c.style == "MarauderBtn");
        h.Run(() =>
        {
            Assert.True(((ScavengerClass)Member(0)).GetUpgrading());
            // The upgrade costs 5 food, 500 scrap and the one machete.
            Assert.Equal((95, 4500, 0), (Stock().GetFoodCount(), Stock().GetScrapCount(), Stock().GetMacheteCount()));
        });
        float start = h.Get(() => Time.time);
        m.Until(() => h.Get(() => Member(0).name == "Marauder(Clone)"), 1200);
        // The switch to the Marauder takes between 12 and 18 seconds of game time.
        Assert.InRange(h.Get(() => Time.time) - start, 12, 18);
        m.Until(() => m.Join.Get(() => Units("PlayerOne").Select(u => u.name).OrderBy(n => n).SequenceEqual(new[] { "Marauder(Clone)", "Scavenger(Clone)", "Scavenger(Clone)" })), 100);
        // The old Scavenger is destroyed, the Marauder takes slot 0 with this side's tag, and the
        // population stays at 3.
        h.Run(() => Assert.True(scavenger == null && Member(0).tag == "PlayerOne" && Tribe().GetPopCount() == 3));
    }

    [Fact]
    public void TinkererCraftsEachItemWithFullStaminaAndScrap()
    {
        using var m = new Match();
        Peer h = m.Host;
        // Added as a fourth tribe member, which Alpha4 selects.
        EngineerClass t = h.Get(() => Make<EngineerClass>("Tinkerer", 48, 12));
        h.Key(KeyCode.Alpha4);
        h.ClickGui(c => c.style == "CraftBtn");
        h.ClickGui(c => c.style == "MacheteBtn");
        // Calling ability 3 directly also has to be refused while stamina is below full.
        h.Run(() => t.abilities[3].execute());
        h.Run(() => Assert.True(Playing(t) == t.audioNotEnoughStamina && !t.GetCrafting() && Stock().GetScrapCount() == 5000));

        // With less scrap than the ToolBox's 2000, its button is shown disabled.
        h.Run(() => Stock().UseScrap(3500));
        m.Until(() => h.Get(() => t.GetCurrentStamina() == 12), 2000);
        if (!h.Drawn(c => c.style == "ToolBoxBtn")) h.ClickGui(c => c.style == "CraftBtn");
        Rect toolBox = h.Get(() => h.World.GuiControls.First(c => c.style == "ToolBoxBtn").rect);
        Assert.True(h.Drawn(c => c.style == "Progress" && c.rect.Equals(toolBox)));
        // Brings scrap to 6000, enough for all five items in turn: 500 + 600 + 1200 + 1000 + 2000
        // = 5300.
        h.Run(() => Stock().AddScrap(4500));

        var items = new (string button, int cost, int cycles, Func<int> count)[]
        {
            ("MacheteBtn", 500, 3, () => Stock().GetMacheteCount()), ("NailGunBtn", 600, 4, () => Stock().GetNailGunCount()),
            ("StompSignBtn", 1200, 5, () => Stock().GetBattleAxeCount()), ("CrossBowBtn", 1000, 7, () => Stock().GetCrossbowCount()),
            ("ToolBoxBtn", 2000, 10, () => Stock().GetWrenchCount()),
        };
        foreach (var item in items)
        {
            m.Until(() => h.Get(() => t.GetCurrentStamina() == 12), 2000);
            // The craft menu may already be open from the previous item, so it is opened only when
            // the item's button is missing.
            if (!h.Drawn(c => c.style == item.button)) h.ClickGui(c => c.style == "CraftBtn");
            int scrap = h.Get(() => Stock().GetScrapCount()), had = h.Get(item.count);
            h.ClickGui(c => c.style == item.button);
            Assert.Equal(scrap - item.cost, h.Get(() => Stock().GetScrapCount()));
            float start = h.Get(() => Time.time);
            m.Until(() => h.Get(() => !t.GetCrafting()), 2000);
            Assert.Equal(had + 1, h.Get(item.count));
            // Crafting takes about three seconds a cycle, so for the machete's 3 cycles the time
            // must fall between 6 and 9.3 seconds.
            Assert.InRange(h.Get(() => Time.time) - start, (item.cycles - 1) * 3, item.cycles * 3.1f);
        }
    }

    [Fact]
    public void LampsAreFixedLitByEnemiesGoOutAndCanBeDestroyed()
    {
        using var m = new Match();
        Peer h = m.Host, j = m.Join;
        EngineerClass t = h.Get(() => Make<EngineerClass>("Tinkerer", 52, 8));
        // The lamp at cell 51,9, which the Tinkerer at 52,8 stands beside.
        LightClass Lamp() => GameObject.FindGameObjectsWithTag("Light").Select(g => g.GetComponent<LightClass>()).Single(l => l != null && l.locationX == 51 && l.locationY == 9);
        void Repair(bool walkAway)
        {
            m.Until(() => h.Get(() => t.GetCurrentStamina() == 12), 2000);
            h.Key(KeyCode.Alpha4);
            h.ClickGui(c => c.style == "LightBtn");
            h.ClickGui(c => c.style == "OnBtn");
            // A repair costs 3 stamina, taking it from 12 to 9.
            Assert.True(h.Get(() => t.GetRepairing() && t.GetCurrentStamina() == 9));
            // The repair is finished on its lamp even if the Tinkerer walks out of its reach.
            if (walkAway)
            {
                h.ClickAt(h.TileAt(52, 5));
                m.Until(() => h.Get(() => (t.locationX, t.locationY, t.isMoving) == (52, 5, false)), 300);
            }
            m.Until(() => h.Get(() => Lamp().setup), 600);
            // The host sees the repair first, then the joiner has 100 frames to mirror it.
            m.Until(() => j.Get(() => Lamp().setup), 100);
        }
        Repair(false);
        // The Tinkerer and a Scavenger of its side stand within the lamp; they do not light it.
        foreach (Peer p in new[] { h, j })
            p.Run(() => Assert.True(Lamp().player == "PlayerOne" && !Lamp().broken && Lamp().GetComponent<CapsuleCollider>().radius == 6 && !Lamp().lit));

        UnitBaseClass intruder = j.Get(() => Member(0));
        // An enemy unit placed at 50,9, within the lamp's radius of 6, lights it.
        j.Run(() => intruder.Spawn(50, 9));
        m.Until(() => h.Get(() => Lamp().lit) && j.Get(() => Lamp().lit), 100);
        foreach (Peer p in new[] { h, j })
            p.Run(() => Assert.True(Lamp().lit && Lamp().GetComponentInChildren<Light>().enabled && GameObject.Find("Ping(Clone)") != null && Info(51, 12).visible));
        float lit = h.Get(() => Time.time);
        m.Until(() => h.Get(() => !Lamp().lit), 1000);
        // The lamp goes out 14 to 15.5 seconds after it was lit.
        Assert.InRange(h.Get(() => Time.time) - lit, 14, 15.5f);
        // Going out also clears setup, so the lamp needs repairing again.
        m.Until(() => j.Get(() => !Lamp().lit && !Lamp().setup), 100);

        // The intruder is moved away first so that it cannot light the lamp during the second
        // repair.
        j.Run(() => intruder.Spawn(40, 20));
        Repair(true);
        j.Run(() => intruder.Spawn(50, 9));
        m.Until(() => j.Get(() => Lamp().lit), 100);
        j.Key(KeyCode.Alpha1);
        GameObject post = j.Get(() => Lamp().transform.FindChild("Post").gameObject);
        j.HoverAt(j.Get(() => post.transform.position + Vector3.up * 2));
        j.Run(() =>
        {
            Assert.True(intruder.GetAttackGrid() && Info(51, 9).attack);
            // Hovering the post with the joiner's unit selected shows the attack grid and a 90%
            // hit chance on the post.
            Assert.Equal("90%", post.transform.FindChild("HitChance").GetComponent<TextMesh>().text);
        });
        j.ClickAt(j.Get(() => post.transform.position + Vector3.up * 2));
        // Clicking the post destroys the lamp, and it stays unlit on both peers.
        m.Until(() => h.Get(() => Lamp().destroyed && !Lamp().lit) && j.Get(() => Lamp().destroyed && !Lamp().lit), 100);
    }
}
