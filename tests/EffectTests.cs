/*
 * Tests visual effects on a single peer by spawning prefabs from Resources, stepping frames and
 * sampling state: label and aura rotations, light flicker, blinking signs, health and stamina
 * bars, and the ranged arrow. Switches records when a set of lights changes state over 2000
 * frames, and AssertBurst checks that record for one wait followed by one blink burst.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests
{
    /// <summary>
    /// Resources.Load returns an untyped object, so the clone is cast; the call has to run on the
    /// peer's thread inside Get.
    /// </summary>
    static GameObject Spawn(string prefab) => (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab));

    [Fact]
    public void LabelsGetFixedRotationsAndTheAuraTurnsOneDegreeAFrame()
    {
        using var p = new Peer();
        GameObject unit = p.Get(() => Spawn("Scavenger"));
        GameObject aura = p.Get(() =>
        {
            var go = new GameObject("Aura");
            go.AddComponent<FaceCameraScript>();
            // The unit is turned to 70 degrees of yaw so that the labels' expected angles show
            // they ignore their parent's rotation.
            unit.transform.rotation = Quaternion.Euler(0, 70, 0);
            return go;
        });
        p.Step(10);
        p.Run(() =>
        {
            Assert.Equal(new Vector3(270, 0, 0), unit.transform.FindChild("Health").eulerAngles);
            Assert.Equal(new Vector3(270, 0, 0), unit.transform.FindChild("Stamina").eulerAngles);
            Assert.Equal(new Vector3(0, 180, 0), aura.transform.eulerAngles);
            Assert.Equal(Vector3.zero, unit.transform.FindChild("HitChance").eulerAngles);
            // After ten frames the aura's local yaw is 10, which is one degree a frame.
            Assert.Equal(10, unit.transform.FindChild("Aura").localEulerAngles.y, 3);
        });
    }

    [Fact]
    public void FlickerSwingsBetweenLowsOfTwoOrThreeAndPeaksOfFourOrFive()
    {
        using var p = new Peer();
        Light lamp = p.Get(() => Spawn("BigBuilding/Grocery").transform.FindChild("Lamp").light);
        var values = new List<float>();
        for (int i = 0; i < 1000; i++) { p.Step(); values.Add(p.Get(() => lamp.intensity)); }
        // Between clamps the light moves by 0.2 or 0.3 a frame; it is clamped at whole values.
        Assert.All(values.Skip(1), v => Assert.InRange(v, 2, 5));
        // A sample within 1e-4 of a whole number counts as a clamp; the set of those whole values
        // must be exactly 2, 3, 4 and 5.
        var clamps = values.Where(v => Math.Abs(v - Math.Round(v)) < 1e-4).Select(v => (float)Math.Round(v)).Distinct().OrderBy(v => v);
        Assert.Equal(new[] { 2f, 3f, 4f, 5f }, clamps);
    }

    /// <summary>The times the lights switched, with the state they switched to; all switch together.</summary>
    static List<(float time, bool on)> Switches(Peer p, Func<Light[]> lights)
    {
        var switches = new List<(float, bool)>();
        // Starts as on, so the first recorded switch is the first time the lights go off.
        bool was = true;
        for (int i = 0; i < 2000; i++)
        {
            p.Step();
            bool[] on = p.Get(() => lights().Select(l => l.enabled).ToArray());
            // Every light in the set must match the first one in every frame.
            Assert.All(on, v => Assert.Equal(on[0], v));
            if (was != on[0]) switches.Add((p.Get(() => Time.time), on[0]));
            was = on[0];
        }
        return switches;
    }

    static void AssertBurst(Peer p, Func<Light[]> lights)
    {
        float start = p.Get(() => Time.time);
        var s = Switches(p, lights);
        Assert.False(s[0].on);
        Assert.InRange(s[0].time - start, 3, 15.1f);
        // A burst is the run of switches each less than 0.5 s after the one before. For example,
        // with off at 5.0, on at 5.2, off at 5.4 and on at 9.0, the burst has three switches, two
        // of them offs, and ends off with a 3.6 s gap before the next switch.
        int burst = s.TakeWhile((x, i) => i == 0 || x.time - s[i - 1].time < 0.5f).Count();
        Assert.InRange(s.Take(burst).Count(x => !x.on), 2, 6);
        Assert.False(s[burst - 1].on);
        Assert.True(s.Count == burst || s[burst].time - s[burst - 1].time >= 3);
    }

    [Fact]
    public void SignsWaitThenBlinkTwoToSixTimesAndEndOff()
    {
        using var p = new Peer();
        Transform sign = p.Get(() => Spawn("BigBuilding/QMart").transform.FindChild("Sign"));
        AssertBurst(p, () => new[] { sign.light, sign.GetChild(0).light });
        Transform lights = p.Get(() => Spawn("BigBuilding/JunkYard").transform.FindChild("Lights"));
        // Checked after the sign's 2000 frames, on the JunkYard's two lights.
        AssertBurst(p, () => new[] { lights.GetChild(0).light, lights.GetChild(1).light });
    }

    [Fact]
    public void HealthBarsFollowHealthAndStaminaAndTheArrowReachesItsTarget()
    {
        using Peer p = Peer.HostAlone();
        UnitBaseClass unit = p.Get(() =>
        {
            // Network.Instantiate is used because HostAlone has started a hosted game.
            var go = (GameObject)Network.Instantiate(Resources.Load("HotShot"), Vector3.zero, Quaternion.identity, 0);
            go.GetComponent<UnitBaseClass>().SetTeam();
            return go.GetComponent<UnitBaseClass>();
        });
        p.Step(60);
        Transform health = unit.transform.FindChild("Health"), stamina = unit.transform.FindChild("Stamina");
        // After 60 frames the stamina bar is empty and the health bar is full.
        Assert.Equal(0, p.Get(() => stamina.localScale.x), 3);
        Assert.Equal(1, p.Get(() => health.localScale.x), 3);
        p.Run(() => unit.Damaged(3));
        p.Step();
        // Damage of 3 leaves the bar at 9/12, so full health here is 12.
        Assert.Equal(9 / 12f, p.Get(() => health.localScale.x), 3);

        var target = new Vector3(10, 0, 5);
        p.Run(() => unit.activateRangedEffect(target));
        GameObject arrow = p.Get(() => GameObject.Find("ArrowEffect(Clone)"));
        Assert.True(p.Get(() => arrow.activeSelf && arrow.GetComponent<TrailRenderer>().enabled));
        p.Step();
        // The target is raised by 1.6, and after one frame the arrow must be on its way without
        // having arrived.
        float d1 = p.Get(() => Vector3.Distance(arrow.transform.position, target + new Vector3(0, 1.6f, 0)));
        Assert.InRange(d1, 0.01f, 11.7f);
        p.Step(30);
        // Within 30 more frames the arrow has reached its target and been destroyed.
        Assert.True(p.Get(() => arrow == null));
    }
}
