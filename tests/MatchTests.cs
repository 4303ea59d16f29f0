/*
 * Checks whole matches from the menu's hand-off onward. Each test builds a `Match` with a host and
 * a joining `Peer`, or a lone `Peer`, and steps their frames. It then runs assertions inside a
 * peer through `Run` or `Get`, so that Unity's static lookups such as `GameObject.Find` and
 * `Network.peerType` answer for that peer's world. The tests cover the starting map and units on
 * both sides, failed hosting and joining, building the map from its text file, the loading
 * screen's fade, and fog of war.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// xUnit runs test classes that share a collection one after another, so these peers never open
/// ports or change network state while another "network" class is running.
/// </summary>
[Collection("network")]
public class MatchTests
{

    [Fact]
    public void HostAndJoinReachTheSameMapWithTheirUnitsInPlace()
    {
        // Disposing the match at the end of the test tears down both peers.
        using var m = new Match();
        // Both peers run the same assertions. A failure on either side means the two worlds
        // disagree on the map or the starting units.
        foreach (Peer p in new[] { m.Host, m.Join })
            p.Run(() =>
            {
                MapGeneration map = GameObject.Find("MapGenerator").GetComponent<MapGeneration>();
                Assert.Equal(1, Application.loadedLevel);
                Assert.True(map.IsFinished());
                // Empty cells of `hexGridV2` hold null and are dropped before counting, so only
                // placed tiles count toward 2745.
                var tiles = map.hexGridV2.Cast<GameObject>().Where(t => t != null).ToList();
                Assert.Equal(2745, tiles.Count);
                // Each tile is named after its first child's `TileInfo` as "w h", with one space
                // between them.
                Assert.All(tiles, t => Assert.Equal(t.transform.GetChild(0).GetComponent<TileInfo>().w + " " + t.transform.GetChild(0).GetComponent<TileInfo>().h, t.name));
                HomeBaseScript one = GameObject.FindGameObjectWithTag("PlayerOneBase").GetComponent<HomeBaseScript>();
                HomeBaseScript two = GameObject.FindGameObjectWithTag("PlayerTwoBase").GetComponent<HomeBaseScript>();
                Assert.Equal((57, 4, 7, 68), (one.locationX, one.locationY, two.locationX, two.locationY));
                // `Assert.Equal` on sequences compares in order, so the units must come back in
                // this cell order and not just on these cells.
                Assert.Equal(new[] { (54, 5), (55, 5), (56, 5) }, Units("PlayerOne").Select(Where));
                Assert.Equal(new[] { (4, 69), (5, 69), (6, 69) }, Units("PlayerTwo").Select(Where));
                Assert.All(Units("PlayerOne").Concat(Units("PlayerTwo")), u =>
                {
                    Assert.Equal("Scavenger(Clone)", u.name);
                    // Each unit must be recorded as the occupant of the tile at its own
                    // coordinates, the same object and not a copy.
                    Assert.Same(u, Info(Where(u).Item1, Where(u).Item2).occupied);
                });
                // The server plays PlayerOne and the client plays PlayerTwo. Only the peer's own
                // units fill its tribe list and its portrait list, in the same order as `Units`.
                string own = Network.peerType == NetworkPeerType.Server ? "PlayerOne" : "PlayerTwo";
                Assert.Equal(Units(own), GameObject.Find("MapGenerator").GetComponent<UnitList>().tribeMembers);
                Assert.Equal(Units(own), GameObject.Find("Main Camera").GetComponent<SkinScript>().memberList);
                Assert.Null(GameObject.Find("LoadingScreen"));
                // The camera rig starts at a fixed point for each side, exactly as written, with
                // no tolerance.
                Vector3 border = Network.peerType == NetworkPeerType.Server ? new Vector3(60.1f, 21.9f, 14) : new Vector3(-6.5f, 21.9f, 84.5f);
                Assert.Equal(border, GameObject.Find("CameraRig").transform.position);
            });
    }

    [Fact]
    public void HostingOnABusyPortOrJoiningWhereNoGameIsHostedOrWithAnotherPasswordWaitsInLevelOneAndLogsTheFailure()
    {
        // Port 0 lets the OS pick a free port. The listener keeps it bound, so the host's attempt
        // to serve on it must fail.
        var busy = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        busy.Start();
        using (var host = new Peer())
        {
            host.EnterGame(true, ((System.Net.IPEndPoint)busy.LocalEndpoint).Port);
            // Three frames give the failed start time to log its message.
            host.Step(3);
            host.Run(() =>
            {
                Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
                Assert.Contains(host.World.Console, l => l.Contains("Failed to initialize network interface"));
            });
        }
        // The listener is stopped only after the host is disposed, so the port stays busy for the
        // whole attempt.
        busy.Stop();

        using var p = new Peer();
        // Nobody is listening on a fresh free port, so this join has nothing to reach.
        p.EnterGame(false, Peer.FreePort());
        p.Step();
        // The test polls at most 200 times with a 10 ms sleep each, about two seconds plus steps.
        // It stops as soon as the peer reports Disconnected. If the loop runs out, the assertions
        // below fail.
        for (int i = 0; i < 200 && p.Get(() => Network.peerType) != NetworkPeerType.Disconnected; i++)
        {
            System.Threading.Thread.Sleep(10);
            p.Step();
        }
        p.Run(() =>
        {
            // After a failed join the peer stays in level 1 behind the loading screen and does not
            // return to the menu.
            Assert.Equal(1, Application.loadedLevel);
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
            Assert.NotNull(GameObject.Find("LoadingScreen"));
            Assert.Contains(p.World.Console, l => l.Contains("connection request") && l.Contains("failed"));
        });

        // The host's password, typed on its Create page, keeps out a joiner that typed another.
        using var host2 = new Peer();
        using var wrong = new Peer();
        using var right = new Peer();
        int port = Peer.FreePort();
        // Only the host's first frame is stepped before the wrong joiner starts, so the server is
        // already up when the join request arrives.
        host2.EnterGame(true, port, "secret");
        host2.Step();
        wrong.EnterGame(false, port, "guess");
        // Both peers are stepped until the joiner logs the refusal. The host has to be stepped as
        // well, or the refusal never gets sent.
        for (int i = 0; i < 200 && !wrong.Get(() => wrong.World.Console.Any(l => l.Contains("refused the password"))); i++)
        {
            System.Threading.Thread.Sleep(10);
            host2.Step();
            wrong.Step();
        }
        wrong.Run(() => Assert.True(Network.peerType == NetworkPeerType.Disconnected && GameObject.Find("LoadingScreen") != null));
        right.EnterGame(false, port, "secret");
        // The test steps up to 3000 frames with no sleep, until the host sees three PlayerTwo
        // units. Those units arrive from the joiner that typed the matching password.
        for (int i = 0; i < 3000 && !host2.Get(() => Units("PlayerTwo").Length == 3); i++)
        {
            host2.Step();
            right.Step();
        }
        // This repeats the loop's condition as an assertion, so that running out of frames shows
        // up as a failure.
        host2.Run(() => Assert.Equal(3, Units("PlayerTwo").Length));
    }

    [Fact]
    public void NetworkFixDemoPlacesTheUnitsAtItsOwnCells()
    {
        // The name passed to `Match` selects another setup, whose units start on the cells
        // asserted below and not on the default ones.
        using var m = new Match("NetworkFixDemo");
        foreach (Peer p in new[] { m.Host, m.Join })
            p.Run(() =>
            {
                Assert.Equal(new[] { (1, 40), (2, 40), (3, 40) }, Units("PlayerOne").Select(Where));
                Assert.Equal(new[] { (57, 5), (58, 5), (59, 5) }, Units("PlayerTwo").Select(Where));
            });
    }

    [Fact]
    public void EachMapCharacterBecomesWhatMapGenerationMakesOfIt()
    {
        using Peer p = Peer.HostAlone();
        // `SpawnMap` is called again on a lone host, and two frames let it finish before the
        // checks.
        p.Run(() => GameObject.Find("MapGenerator").GetComponent<MapGeneration>().SpawnMap());
        p.Step(2);
        // The file is read from the working directory. The loops below use 61 lines of at least 45
        // characters each.
        string[] lines = File.ReadAllLines("SmallMapV3.txt");
        p.Run(() =>
        {
            var buildings = GameObject.FindGameObjectsWithTag("Building").Concat(GameObject.FindGameObjectsWithTag("BigBuilding")).ToList();
            var survivors = GameObject.FindGameObjectsWithTag("Survivor");
            float r = Mathf.Sqrt(.5f);
            for (int k = 0; k < 61; k++)
                for (int c = 0; c < 45; c++)
                {
                    char ch = lines[k][c];
                    // `Scenes.CellH` turns a text row and column into the grid's second index.
                    // Tiles, lamps and survivors are all looked up by (k, h).
                    int h = Scenes.CellH(k, c);
                    TileInfo tile = Info(k, h);
                    Vector3 at = Scenes.CellPosition(k, c);
                    // 'x' and 'l' cells are inactive. An 'l' cell holds a lamp that records its
                    // own cell.
                    Assert.Equal(ch != 'x' && ch != 'l', tile.activeTile);
                    Assert.Equal(ch == '1' || ch == 'b', tile.playerOneBaseTile);
                    Assert.Equal(ch == '2' || ch == 'o', tile.playerTwoBaseTile);
                    // Every tile sits at its cell's x and z, raised to a height of 0.5.
                    Assert.Equal(new Vector3(at.x, 0.5f, at.z), tile.transform.position);
                    if (ch == 'l')
                    {
                        LightClass lamp = tile.occupied.GetComponent<LightClass>();
                        Assert.Equal((k, h), (lamp.locationX, lamp.locationY));
                    }
                    if (ch == '1' || ch == '2')
                        Assert.Equal(at, GameObject.FindGameObjectWithTag(ch == '1' ? "PlayerOneBase" : "PlayerTwoBase").transform.position);
                    if (ch == 'r')
                        Assert.Contains(survivors, s => s.GetComponent<SurvivorScript>().locationX == k && s.GetComponent<SurvivorScript>().locationY == h);
                    // Only the letters n, s, e and w name buildings. An upper-case letter makes a
                    // BigBuilding, and exactly one building must stand on the cell's position.
                    if ("nsewNSEW".IndexOf(ch) < 0) continue;
                    GameObject b = buildings.Single(g => g.transform.position == at);
                    Assert.Equal(char.IsUpper(ch) ? "BigBuilding" : "Building", b.tag);
                    Quaternion q = b.transform.rotation;
                    Quaternion want = char.ToLower(ch) switch
                    {
                        'n' => new Quaternion(0, 1, 0, 0), 's' => new Quaternion(0, 0, 0, 1),
                        'e' => new Quaternion(0, r, 0, r), _ => new Quaternion(0, -r, 0, -r),
                    };
                    // The absolute dot product of two unit quaternions is 1 only for the same
                    // rotation. Taking the absolute value accepts q and -q, which are the same
                    // rotation. For example, q = want = (0, r, 0, r) gives r² + r² = 0.5 + 0.5 =
                    // 1.
                    Assert.Equal(1, Math.Abs(q.x * want.x + q.y * want.y + q.z * want.z + q.w * want.w), 3);
                }
        });

        // Another map draws its random buildings and survivors afresh.
        GameObject[] Items() => p.Get(() => GameObject.FindGameObjectsWithTag("Building").Concat(GameObject.FindGameObjectsWithTag("BigBuilding"))
            .Concat(GameObject.FindGameObjectsWithTag("Survivor")).ToArray());
        // Names with positions are sorted before joining, so two layouts compare equal whatever
        // order the objects were found in.
        string Layout(GameObject[] items) => p.Get(() => string.Join(";", items.Select(g => g.name + g.transform.position).OrderBy(i => i)));
        GameObject[] first = Items();
        p.Run(() => GameObject.Find("MapGenerator").GetComponent<MapGeneration>().SpawnMap());
        p.Step(2);
        // `Except(first)` keeps only the objects the second spawn made. Their layout must differ
        // from the first spawn's layout.
        Assert.NotEqual(Layout(first), Layout(Items().Except(first).ToArray()));
    }

    [Fact]
    public void LoadingScreenHoldsFadesOutPicksAndFadesIn()
    {
        using Peer p = Peer.HostAlone();
        // The test records, once per frame for 800 frames, the alpha of the first GUI control
        // drawn in one of the three picture styles.
        var alpha = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 800; i++)
        {
            p.Step();
            alpha.Add(p.Get(() => p.World.GuiControls.First(c => c.style == "Truck" || c.style == "Town" || c.style == "House").color.a));
        }
        // `fadeOut` is the first frame below full alpha and `gone` is the first fully clear frame.
        // `back` is the first frame at full alpha again, searched from `gone` onward. `FindIndex`
        // and `IndexOf` return -1 when nothing matches, which fails the range checks.
        int fadeOut = alpha.FindIndex(a => a < 1);
        int gone = alpha.IndexOf(0);
        int back = alpha.FindIndex(gone, a => a == 1);
        Assert.InRange(fadeOut, 245, 252);
        Assert.True(gone > fadeOut && back > gone);
        // The fade must fall strictly every frame down to zero, then rise strictly every frame
        // back to one, with no held frames in between.
        for (int i = fadeOut + 1; i <= gone; i++) Assert.True(alpha[i] < alpha[i - 1]);
        for (int i = gone + 1; i < back; i++) Assert.True(alpha[i] > alpha[i - 1]);
        // Setting `doneLoading` must remove the loading screen object within one frame.
        p.Run(() => GameObject.Find("LoadingScreen").GetComponent<LoadingScreen>().doneLoading = true);
        p.Step();
        Assert.True(p.Get(() => GameObject.Find("LoadingScreen") == null));
    }

    [Fact]
    public void EachSideSeesAroundItsUnitsAndBaseButNotTheOtherBase()
    {
        using var m = new Match();
        foreach (Peer p in new[] { m.Host, m.Join })
            p.Run(() =>
            {
                bool host = Network.peerType == NetworkPeerType.Server;
                string own = host ? "PlayerOne" : "PlayerTwo", enemy = host ? "PlayerTwo" : "PlayerOne";
                HomeBaseScript ownBase = GameObject.FindGameObjectWithTag(own + "Base").GetComponent<HomeBaseScript>();
                HomeBaseScript enemyBase = GameObject.FindGameObjectWithTag(enemy + "Base").GetComponent<HomeBaseScript>();
                var fog = (Texture2D)GameObject.FindGameObjectWithTag("Fog").renderer.material.mainTexture;
                foreach (GameObject u in Units(own))
                {
                    var (x, y) = Where(u);
                    Assert.True(Info(x, y).visible && Info(x + 1, y).visible && Info(x, y - 1).visible);
                    TileInfo t = Info(x, y);
                    // The fog texel is found from the tile's position. x / 1.125 gives the column.
                    // y, lowered by 1.125 for tiles with an even w, divided by 2.25 gives the row.
                    // For example, x = 9 and y = 5.625 with an even w gives texel (8, 2). An alpha
                    // of 0 means the fog is clear there.
                    Assert.Equal(0, fog.GetPixel((int)(t.x / 1.125f), (int)((t.y - (t.w % 2 == 0 ? 1.125f : 0)) / 2.25f)).a);
                }
                Assert.True(Info(ownBase.locationX, ownBase.locationY).visible);
                Assert.False(Info(enemyBase.locationX, enemyBase.locationY).visible);
                // The enemy base's texel row is `locationY` - 30 + (`locationX` + 1) / 2, using
                // integer division. A base at (57, 4) gives 4 - 30 + 29 = 3, so texel (57, 3) must
                // be opaque black.
                Assert.Equal(Color.black, fog.GetPixel(enemyBase.locationX, enemyBase.locationY - 30 + (enemyBase.locationX + 1) / 2));
                foreach (GameObject u in Units(enemy))
                {
                    // Enemy units stay in the scene, but their mesh renderer and collider are
                    // switched off.
                    Assert.False(u.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
                    Assert.False(u.collider.enabled);
                }
            });
    }
}
