/*
 * Three xUnit tests drive a networked match through its peers: Run executes game code on a peer,
 * Get reads a value back from it, and Until polls until a condition holds. Each test builds its
 * own Match in a using block, so the match is disposed when the test ends, and the "network"
 * collection keeps these tests from running in parallel with each other.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules that the jobs rest on, each where it can go wrong.</summary>
[Collection("network")]
public class RuleTests
{
    /// <summary>Lets the given game time pass on a peer.</summary>
    static void Wait(Match m, Peer p, float seconds)
    {
        // Waiting is measured on the given peer's own Time.time, so it follows game time rather
        // than wall-clock time.
        float start = p.Get(() => Time.time);
        m.Until(() => p.Get(() => Time.time) - start > seconds);
    }

    [Fact]
    public void LowHealthDoublesStepsAndRangedUnitsCannotHitCloseOrFarWell()
    {
        using var m = new Match();
        Peer h = m.Host;
        UnitBaseClass s = h.Get(() => Member(0));
        // Away from its base, where health would regenerate.
        h.Run(() => { s.Spawn(40, 20); s.Damaged(7); });
        Wait(m, h, 3.1f);
        h.Key(KeyCode.Alpha1);
        h.Run(() =>
        {
            var grid = GameObject.Find("MapGenerator").GetComponent<MapGeneration>().hexGridV2.Cast<GameObject>()
                .Where(t => t != null).Select(t => t.transform.GetChild(0).GetComponent<TileInfo>()).Where(t => t.movement);
            // Among the tiles flagged for movement, the farthest is 4 steps away, while the unit's
            // stamina also reads 4.
            Assert.Equal(4, grid.Max(t => t.movementAway));
            Assert.True(s.CanMove(2));
            Assert.Equal(4, s.GetCurrentStamina());
        });

        UnitBaseClass punk = h.Get(() => Make<LightRangerClass>("Punk", 6, 68));
        m.Both(3);
        h.Run(() =>
        {
            punk.DisplayAttackGrid();
            // Punk stands at (6,68), so the adjacent tile (5,69) must not be marked for attack.
            Assert.False(Info(5, 69).attack);
            Assert.True(Info(9, 65).attack);
            // The nearer target tile gives 80 percent and the farther one 50 percent.
            Assert.Equal((80f, 50f), (Info(9, 65).attackPercentage, Info(12, 62).attackPercentage));
        });
    }

    [Fact]
    public void UpgradesNeedTheBaseAndRecruitingStopsAtTen()
    {
        using var m = new Match();
        Peer h = m.Host;
        ScavengerClass away = h.Get(() => (ScavengerClass)Member(0));
        h.Run(() => { away.Spawn(40, 20); Stock().AddMachete(); });
        m.Both(3);
        h.Run(() =>
        {
            away.UpgradeLightMelee();
            // The unit was spawned away from its base, so the upgrade does not start and food,
            // scrap and the machete stay at 100, 5000 and 1.
            Assert.False(away.GetUpgrading());
            Assert.Equal((100, 5000, 1), (Stock().GetFoodCount(), Stock().GetScrapCount(), Stock().GetMacheteCount()));
        });

        UnitBaseClass beside = h.Get(() => Member(1));
        h.Run(() =>
        {
            // Seven extra scavengers raise the tribe to 10, so the recruit below only plays the
            // not-enough-population sound and leaves food at 100.
            for (int i = 0; i < 7; i++) Make<ScavengerClass>("Scavenger", 44, 14 + i);
            beside.Spawn(54, 5);
        });
        m.Both(3);
        h.Run(() =>
        {
            beside.Recruit();
            Assert.Equal(beside.audioNotEnoughPop, Playing(beside));
            Assert.Equal(10, Tribe().GetPopCount());
            Assert.Equal(100, Stock().GetFoodCount());
        });

        // With its side's units and the survivor at (53,5) on all its neighbours but (53,6), the
        // grid and the way to the tent still reach on through that one tile.
        h.Run(() => { foreach (var (k, c, i) in new[] { (55, 5, 3), (55, 4, 4), (54, 6, 5), (54, 4, 6) }) Member(i).Spawn(k, c); });
        m.Both(3);
        h.Key(KeyCode.Alpha2);
        h.Run(() => Assert.True(beside.GetSelected() && Info(53, 6).movement && Info(52, 7).movement && Info(53, 8).movement));
        h.Click(512, 600, 1);
        // After the click, the movement grid is cleared from the same three tiles.
        h.Run(() => Assert.False(Info(53, 6).movement || Info(52, 7).movement || Info(53, 8).movement));
        h.Run(() => ((ScavengerClass)beside).UpgradeLightMelee());
        Vector3 tent = h.TileAt(58, 5);
        // The distance check ignores height and allows up to 600 polls for the unit to walk to
        // within 0.2 of the tent tile.
        m.Until(() => h.Get(() => Vector3.Distance(new Vector3(beside.transform.position.x, 0, beside.transform.position.z), new Vector3(tent.x, 0, tent.z)) < 0.2f), 600);
    }

    [Fact]
    public void AnOwnUnitInTheBaseStopsItsFallAndAnEnemyNearABigBuildingStopsItsPay()
    {
        using var m = new Match();
        Peer h = m.Host, j = m.Join;
        h.Run(() => { foreach (var (g, i) in Units("PlayerOne").Select((g, i) => (g, i))) g.GetComponent<UnitBaseClass>().Spawn(40, 20 + i); });
        ScavengerClass store = j.Get(() => (ScavengerClass)Member(0));
        j.Run(() => store.Spawn(10, 66));
        m.Both(3);
        j.Run(() => Member(1).Spawn(56, 7));
        j.Run(() => store.Scavenge());
        HomeBaseScript hostBase = h.Get(() => GameObject.FindGameObjectWithTag("PlayerOneBase").GetComponent<HomeBaseScript>());
        // The joining side's unit at (56,7) makes the host base start dying.
        m.Until(() => h.Get(() => hostBase.isDying()));
        h.Run(() => Member(0).Spawn(55, 5));
        m.Both(3);
        // A host unit at (55,5) stops the fall, and the remaining time reads 15.
        Assert.Equal((false, 15f), h.Get(() => (hostBase.isDying(), hostBase.GetTimeRemaining())));

        Building building = j.Get(() => GameObject.FindGameObjectsWithTag("BigBuilding").Single(b => b.transform.position == Scenes.CellPosition(10, 41)).GetComponent<Building>());
        m.Until(() => j.Get(() => building.scavenged), 2000);
        h.Run(() => Member(2).Spawn(12, 62));
        // Waits until the host unit is seen at (12,62) on the joining peer before the food count
        // is sampled.
        m.Until(() => j.Get(() => Units("PlayerOne").Any(u => Where(u) == (12, 62))), 100);
        int food = j.Get(() => Stock().GetFoodCount());
        Wait(m, j, 6.5f);
        // Over 6.5 seconds of game time the food count does not rise.
        Assert.Equal(food, j.Get(() => Stock().GetFoodCount()));
        Assert.False(h.Get(() => hostBase.BaseDestroyed()));
    }
}
