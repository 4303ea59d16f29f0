/*
 * Checks the main menu and what it hands to level 1. One test starts the player as its own process
 * and drives it through standard input. The other tests drive an in-process `Peer` by hovering, by
 * clicking menu texts with `ClickText`, and by clicking immediate-mode GUI controls with
 * `ClickGui`. Each page is opened before its own controls are clicked, and values typed or
 * selected end up in the `IPPort` object read after level 1 loads. The last test repeats the same
 * flow on the GUI variant of the menu, chosen by the "Menu" argument.
 */
using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static Process StartPlayer()
    {
        // The player's assembly path is quoted for `dotnet` so that spaces in it survive. Both
        // standard streams are redirected so the test can send commands and read the log.
        var info = new ProcessStartInfo("dotnet", "\"" + typeof(Player).Assembly.Location + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        return Process.Start(info);
    }

    [Fact]
    public void PlayerStartsInSceneZeroRunsAClickedTextsHandlerAndEndsWithItsInput()
    {
        using Process exit = StartPlayer();
        // `Scenes.MenuTexts` supplies the screen point of each menu text, so the click lands on
        // Exit without hard-coded coordinates.
        var t = Scenes.MenuTexts.First(m => m.name == "Exit");
        // The player reads one command per line: a short wait, then a click at the text's point.
        // `Flush` makes sure both lines reach it.
        exit.StandardInput.WriteLine("wait 0.2");
        exit.StandardInput.WriteLine($"click {t.x} {t.y}");
        exit.StandardInput.Flush();
        // The player gets up to 20 seconds to exit. Only after it has exited is the first output
        // line checked, which must report scene 0.
        Assert.True(exit.WaitForExit(20000), "Exit did not end the player");
        Assert.Equal("Loaded level 0", exit.StandardOutput.ReadLine());

        using Process ended = StartPlayer();
        ended.StandardInput.WriteLine("wait 0.2");
        // Closing standard input with no further command must also end the player.
        ended.StandardInput.Close();
        Assert.True(ended.WaitForExit(20000), "the end of input did not end the player");
    }

    /// <summary>
    /// `All` is true for an empty set, so when no object carries the tag, `Shown` and `Hidden` are
    /// both true.
    /// </summary>
    static bool Shown(string tag) => GameObject.FindGameObjectsWithTag(tag).All(g => g.renderer.enabled);
    static bool Hidden(string tag) => GameObject.FindGameObjectsWithTag(tag).All(g => !g.renderer.enabled);

    [Fact]
    public void HoverTurnsATextRedAndCreatePageHostsOnThisMachine()
    {
        using var p = new Peer();
        // Hovering the Create text turns it red, and moving the pointer away turns it white again.
        // The colours compare the material's stored components exactly.
        p.Hover(200, 600);
        Assert.Equal(new Color(255, 0, 0), p.Get(() => GameObject.Find("Create").renderer.material.color));
        p.Hover(600, 600);
        Assert.Equal(new Color(255, 255, 255), p.Get(() => GameObject.Find("Create").renderer.material.color));

        // Opening Create moves the camera to a fixed pose, hides every Main text and shows every
        // Create text.
        p.OpenPage("Create");
        p.Run(() =>
        {
            Assert.Equal(new Vector3(-0.6994479f, 2.187416f, -1.363245f), Camera.main.transform.position);
            Assert.True(Hidden("Main") && Shown("Create"));
        });
        Assert.True(p.Drawn(c => c.kind == "Label" && c.text == "127.0.0.1"));
        // The second argument names the page whose text is clicked.
        p.ClickText("CreateGame", "Create");
        p.Run(() =>
        {
            Assert.Equal(1, Application.loadedLevel);
            IPPort ip = GameObject.Find("IPPort").GetComponent<IPPort>();
            // The Create page hands level 1 the local address, port "25005", the server flag, 3
            // starting units and "None" resources.
            Assert.Equal(("127.0.0.1", "25005", true, 3, "None"), (ip.GetIp(), ip.GetPort(), ip.GetServer(), ip.GetStartingUnits(), ip.GetResources()));
        });
    }

    [Fact]
    public void JoinPageSendsTheTypedAddressAsAClient()
    {
        using var p = new Peer();
        p.OpenPage("Join");
        // The text field has to be focused by a click before typing. The extra step lets the field
        // take the typed text before Join is clicked.
        p.ClickGui(c => c.kind == "TextField");
        p.Run(() => p.World.Input.Type("127.0.0.1"));
        p.Step();
        p.ClickText("JoinGame", "Join");
        p.Run(() =>
        {
            Assert.Equal(1, Application.loadedLevel);
            IPPort ip = GameObject.Find("IPPort").GetComponent<IPPort>();
            // The Join page hands on the typed address with the server flag cleared.
            Assert.Equal(("127.0.0.1", "25005", false), (ip.GetIp(), ip.GetPort(), ip.GetServer()));
        });
    }

    [Fact]
    public void InstructionPagesShowTurnableModelsAndWrapAround()
    {
        using var p = new Peer();
        p.OpenPage("Instructions");
        // Two Forward clicks and one more frame bring up the page whose model is a
        // `Scavenger(Clone)`.
        p.ClickText("Forward", "Info");
        p.ClickText("Forward", "Info");
        p.Step();
        GameObject model = p.Get(() => GameObject.Find("Scavenger(Clone)"));
        Assert.NotNull(model);
        float before = p.Get(() => model.transform.eulerAngles.y);
        Rect arrow = p.Get(() => p.World.GuiControls.First(c => c.style == "LeftArrow").rect);
        // GUI rects count y from the top and input counts it from the bottom, hence `Screen.height
        // - y`. The left arrow is held for 10 frames, then released.
        p.Run(() => { p.World.Input.MoveMouse(arrow.x + 5, Screen.height - arrow.y - 5); p.World.Input.Press(0); });
        p.Step(10);
        p.Run(() => p.World.Input.Release(0));
        // Adding 360 and taking the remainder keeps the turn within 0 to 360 across the wrap. For
        // example, 350 → 10 gives (10 - 350 + 360) % 360 = 20.
        float turned = (p.Get(() => model.transform.eulerAngles.y) - before + 360) % 360;
        Assert.Equal(20, turned, 1);

        p.ClickText("Back", "Info");
        // 60 frames let the page change finish. By then the model has been destroyed and the main
        // texts are back.
        p.Step(60);
        p.Run(() => Assert.True(model == null && Shown("Main") && Hidden("Info")));
        p.OpenPage("Instructions");
        // Reverse from the first instruction page wraps around to the page that shows the Tinkerer
        // model.
        p.ClickText("Reverse", "Info");
        p.Step();
        Assert.True(p.Get(() => GameObject.Find("Tinkerer(Clone)") != null));
    }

    [Fact]
    public void OptionsCreditsAndExit()
    {
        using var p = new Peer();
        p.OpenPage("Options");
        Rect slider = p.Get(() => p.World.GuiControls.First(c => c.kind == "Slider").rect);
        // Clicking three quarters of the way along the slider sets it to "25". 768 is the screen
        // height this flow assumes when flipping y.
        p.Click(slider.x + slider.width * 0.75f, 768 - slider.y - slider.height / 2);
        Assert.Equal("25", p.Get(() => p.World.GuiControls.First(c => c.kind == "Slider").text));
        p.ClickText("FullScreen", "Options");
        Assert.True(p.Get(() => GameObject.Find("Marker").renderer.enabled));
        // The "1024 x 768" button opens the resolution list.
        p.ClickGui(c => c.kind == "Button" && c.text == "1024 x 768");
        // The list shows five rows; its rows overlap, the upper one taking the click.
        Rect list = p.Get(() => p.World.GuiControls.First(c => c.text == "1920 x 1080").rect);
        // The pointer is placed over the list before scrolling, so that the wheel moves this list.
        p.Run(() => { p.World.Input.MoveMouse(list.x + 5, 768 - list.y - 5); p.World.Input.SetAxis("Mouse ScrollWheel", -0.3f); });
        p.Step();
        Rect above = p.Get(() => p.World.GuiControls.First(c => c.text == "1440 x 900").rect);
        Rect row = p.Get(() => p.World.GuiControls.First(c => c.text == "1366 x 768").rect);
        // The click's y is halfway between the bottom of the row above and the bottom of the
        // wanted row. That point lies in the part of the row the upper row does not cover. For
        // example, yMax values of 300 and 320 click at 768 - 310 = 458.
        p.Click(row.x + 5, 768 - (above.yMax + row.yMax) / 2);
        Assert.Equal((1366, 768), p.Get(() => (Screen.width, Screen.height)));
        // The texts' screen points are those of a 1024 x 768 screen.
        p.Run(() => Screen.SetResolution(1024, 768, false));
        p.ClickText("Back", "Options");
        p.Step(60);
        p.Run(() => Assert.True(Shown("Main") && !GameObject.Find("Marker").renderer.enabled));

        p.OpenPage("Credits");
        p.Run(() => Assert.True(Hidden("Main") && Shown("Credits")));
        p.ClickText("Back", "Credits");
        p.Step(60);
        p.Run(() => Assert.True(Shown("Main") && Hidden("Credits")));
        // Exit in the in-process peer only raises `QuitRequested`, so the test host keeps running.
        p.ClickText("Exit");
        Assert.True(p.Get(() => p.World.QuitRequested));
    }

    /// <summary>The player's Menu argument puts the GUI menu in scene 0.</summary>
    [Fact]
    public void GuiMenuCreateJoinAndOptionsPages()
    {
        using var p = new Peer("Menu");
        // Presses a button that loads level 1, reads what it handed on, and moves the game to a
        // free port before level 1 starts.
        (string, string, bool, int, string, int) Enter(string button)
        {
            // Only buttons drawn in the "SmallButtons1" style are matched, so another control with
            // the same text is not pressed.
            Rect r = p.Get(() => p.World.GuiControls.First(c => c.text == button && c.style == "SmallButtons1").rect);
            return p.Get(() =>
            {
                // The press, the frame that loads level 1, the reads, the port change and the next
                // frame all run inside one `Get`. No other frame can start level 1 on port 25005
                // first.
                p.World.Input.MoveMouse(r.x + r.width / 2, 768 - (r.y + r.height / 2));
                p.World.Input.Press(0);
                p.World.Step();
                p.World.Input.Release(0);
                IPPort ip = GameObject.Find("IPPort").GetComponent<IPPort>();
                var handed = (ip.GetIp(), ip.GetPort(), ip.GetServer(), ip.GetStartingUnits(), ip.GetResources(), Application.loadedLevel);
                ip.SetPort(Peer.FreePort().ToString());
                p.World.Step();
                return handed;
            });
        }
        // As the end screen's Continue leaves a match.
        void Continue() { p.Run(() => { Network.Disconnect(); p.World.LoadLevelNow(0); }); p.Step(); }

        // The "Buttons1" control opens the create page of this menu.
        p.ClickGui(c => c.style == "Buttons1");
        // The leftmost "SmallButtons3" and the rightmost "SmallButtons4" are picked and clicked
        // one pixel inside their top-left corners. Each is then drawn as "btnSelected".
        Rect ten = p.Get(() => p.World.GuiControls.Where(c => c.style == "SmallButtons3").OrderBy(c => c.rect.x).First().rect);
        Rect some = p.Get(() => p.World.GuiControls.Where(c => c.style == "SmallButtons4").OrderBy(c => c.rect.x).Last().rect);
        p.Click(ten.x + 1, 768 - ten.y - 1);
        p.Click(some.x + 1, 768 - some.y - 1);
        Assert.True(p.Drawn(c => c.style == "btnSelected" && c.rect.Equals(ten)));
        Assert.True(p.Drawn(c => c.style == "btnSelected" && c.rect.Equals(some)));
        p.ClickGui(c => c.kind == "TextField");
        p.Run(() => p.World.Input.Type("abcdefghijkl"));
        p.Step();
        // The field keeps only 10 characters, so typing "abcdefghijkl" leaves "abcdefghij".
        Assert.True(p.Drawn(c => c.kind == "TextField" && c.text == "abcdefghij"));
        // The two selections show up in the hand-off as 10 starting units and "Some" resources,
        // and the peer is now serving.
        Assert.Equal(("127.0.0.1", "25005", true, 10, "Some", 1), Enter("Create"));
        p.Run(() => Assert.Equal(NetworkPeerType.Server, Network.peerType));

        Continue();
        // Create is opened and closed with Back before "Buttons2" opens the join page. This checks
        // that Back returns to the page list.
        p.ClickGui(c => c.style == "Buttons1");
        p.ClickGui(c => c.text == "Back");
        p.ClickGui(c => c.style == "Buttons2");
        p.ClickGui(c => c.kind == "TextField");
        p.Run(() => p.World.Input.Type("127.0.0.1"));
        p.Step();
        var joined = Enter("Join");
        // Only the address, port, server flag and level are checked for a join. The unit and
        // resource fields are not checked.
        Assert.Equal(("127.0.0.1", "25005", false, 1), (joined.Item1, joined.Item2, joined.Item3, joined.Item6));

        Continue();
        p.ClickGui(c => c.style == "Buttons2");
        p.ClickGui(c => c.text == "Back");
        p.ClickGui(c => c.style == "Buttons3");
        p.ClickGui(c => c.text == "1024 x 768");
        // 60 frames let the resolution list open before a row is clicked.
        p.Step(60);
        p.ClickGui(c => c.text == "1280 x 800");
        p.Step();
        Assert.Equal((1280, 800), p.Get(() => (Screen.width, Screen.height)));
        // Picking a resolution closes the list, so its other rows are no longer drawn.
        Assert.False(p.Drawn(c => c.text == "1920 x 1080"));
        p.ClickGui(c => c.text == "Back");
        Assert.True(p.Drawn(c => c.style == "Buttons4"));
    }
}
