/*
 * Tests, on a host peer alone, how the camera rig pans from held keys and from the pointer at the
 * window's edges, how its child camera zooms with the scroll wheel, and how mouse look turns the
 * main camera. Each test changes input or positions through Run on the peer's thread, advances
 * frames with Step and reads the result back through Get.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
    /// <summary>
    /// Looked up by name on each call, so it has to run inside Run or Get on the peer's thread.
    /// </summary>
    static GameObject Rig() => GameObject.Find("CameraRig");

    [Fact]
    public void MiniMapRigPansWithKeysWithinItsBoundsAndZoomsItsCamera()
    {
        using Peer p = Peer.HostAlone();
        p.Run(() => Rig().transform.position = new Vector3(20, 21.9f, 50));
        p.Run(() => p.World.Input.HoldKey(KeyCode.D));
        // 37.5 * 1022 / 1024 units a second on a 1024-wide screen, wherever the pointer was at the
        // start.
        p.Step(50);
        Assert.InRange(p.Get(() => Rig().transform.position.x), 20 + 37.4f, 20 + 37.5f);

        // Placed 0.1 under 57; ten frames at about 0.75 a frame would carry it to about 64, so the
        // 57 to 57.7 range holds only if movement stops at the rig's x bound.
        p.Run(() => Rig().transform.position = new Vector3(56.9f, 21.9f, 50));
        p.Step(10);
        Assert.InRange(p.Get(() => Rig().transform.position.x), 57, 57.7f);
        // S moves along z toward its lower bound; starting at 14.5, the result has to settle
        // between 13.6 and 14.
        p.Run(() => { p.World.Input.ReleaseKey(KeyCode.D); p.World.Input.HoldKey(KeyCode.S); Rig().transform.position = new Vector3(30, 21.9f, 14.5f); });
        p.Step(10);
        Assert.InRange(p.Get(() => Rig().transform.position.z), 13.6f, 14);
        p.Run(() => { p.World.Input.ReleaseKey(KeyCode.S); p.World.Input.HoldKey(KeyCode.W); Rig().transform.position = new Vector3(30, 21.9f, 91.5f); });
        p.Step(10);
        Assert.InRange(p.Get(() => Rig().transform.position.z), 92, 92.4f);
        // Released so that the rig stays still while the zoom height is measured.
        p.Run(() => p.World.Input.ReleaseKey(KeyCode.W));

        // The rig's first child is the zoomed camera, so its world height shows the zoom.
        float Height() => p.Get(() => Rig().transform.GetChild(0).position.y);
        // Five frames of scrolling in must bring the camera down to between 1.8 and 10.
        for (int i = 0; i < 5; i++) { p.Run(() => p.World.Input.SetAxis("Mouse ScrollWheel", 0.5f)); p.Step(); }
        Assert.InRange(Height(), 1.8f, 10);
        for (int i = 0; i < 8; i++) { p.Run(() => p.World.Input.SetAxis("Mouse ScrollWheel", -0.5f)); p.Step(); }
        Assert.InRange(Height(), 50, 60);
        // A small scroll step of 0.05 leaves the height inside the same 50 to 60 band.
        p.Run(() => p.World.Input.SetAxis("Mouse ScrollWheel", 0.05f));
        p.Step();
        Assert.InRange(Height(), 50, 60);
    }

    /// <summary>The player's CameraMove argument puts CameraMove on the match's camera rig.</summary>
    [Fact]
    public void EdgePanningMovesInWorldSpaceOnlyWhileThePointerIsInTheWindow()
    {
        using Peer p = Peer.HostAlone("CameraMove");
        float X() => p.Get(() => Rig().transform.position.x);
        float start = X();
        // The pan speed comes from the screen's size, not from where the pointer was at the start.
        p.Run(() => p.World.Input.MoveMouse(1015, 384));
        p.Step(50);
        Assert.InRange(X() - start, 37.4f, 37.5f);
        // Right-edge panning must leave z at 14.
        Assert.Equal(14, p.Get(() => Rig().transform.position.z), 3);

        // Each edge pans along its own axis and stops at that axis's bound: x -10 to 150, z -10 to 100.
        foreach (var (x, y, from, bound) in new[] { (1015, 384, new Vector3(149.9f, 21.9f, 14), 150f), (5, 384, new Vector3(-9.9f, 21.9f, 14), -10f),
                                                     (512, 760, new Vector3(30, 21.9f, 99.9f), 100f), (512, 5, new Vector3(30, 21.9f, -9.9f), -10f) })
        {
            p.Run(() => { p.World.Input.MoveMouse(x, y); Rig().transform.position = from; });
            p.Step(10);
            Vector3 at = p.Get(() => Rig().transform.position);
            // Rows at y 384 test the left and right edges, which move x; the others test the top
            // and bottom edges, which move z.
            float moved = y == 384 ? at.x : at.z;
            Assert.InRange(moved, bound - 0.8f, bound + 0.8f);
            // The axis that its edge does not drive must stay exactly where it was placed.
            Assert.Equal(y == 384 ? from.z : from.x, y == 384 ? at.z : at.x);
        }

        // x 1030 is past the screen's 1024 width, so the pointer is outside the window and one
        // frame must not pan.
        p.Run(() => p.World.Input.MoveMouse(1030, 384));
        float outside = X();
        p.Step();
        Assert.Equal(outside, X());

        float Height() => p.Get(() => Rig().transform.GetChild(0).position.y);
        // Centred so that edge panning cannot move the rig while zoom is tested.
        p.Run(() => p.World.Input.MoveMouse(512, 384));
        for (int i = 0; i < 20; i++) { p.Run(() => p.World.Input.SetAxis("Mouse ScrollWheel", -1)); p.Step(); }
        Assert.InRange(Height(), 70, 75);
        for (int i = 0; i < 20; i++) { p.Run(() => p.World.Input.SetAxis("Mouse ScrollWheel", 1)); p.Step(); }
        Assert.InRange(Height(), 30, 35);
    }

    /// <summary>The player's MouseLook argument puts MouseLook on the match's main camera.</summary>
    [Fact]
    public void MouseLookTurnsYawPerFrameAndClampsPitch()
    {
        using Peer p = Peer.HostAlone("MouseLook");
        Vector3 Angles() => p.Get(() => GameObject.Find("Main Camera").transform.localEulerAngles);
        void Look(float dx, float dy) { p.Run(() => { p.World.Input.SetAxis("Mouse X", dx); p.World.Input.SetAxis("Mouse Y", dy); }); p.Step(); }
        // One unit of Mouse X in one frame gives 15 degrees of yaw, and a second unit makes it 30.
        Look(1, 0);
        Assert.Equal(15, Angles().y, 2);
        Look(1, 0);
        Assert.Equal(30, Angles().y, 2);
        for (int i = 0; i < 10; i++) Look(0, 1);
        // Ten frames of Mouse Y pitch the camera up until it clamps at -60, which Euler angles
        // report as 300.
        Assert.Equal(300, Angles().x, 2);
        for (int i = 0; i < 20; i++) Look(0, -1);
        // Twenty frames the other way cross to the opposite clamp at +60.
        Assert.Equal(60, Angles().x, 2);
    }
}
