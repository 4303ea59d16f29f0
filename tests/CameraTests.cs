using UnityEngine;
using Xunit;

public class CameraTests
{
    static GameObject Rig() => GameObject.Find("CameraRig");

    [Fact]
    public void MiniMapRigPansWithKeysWithinItsBoundsAndZoomsItsCamera()
    {
        using Peer p = Peer.HostAlone();
        p.Run(() => Rig().transform.position = new Vector3(20, 21.9f, 50));
        p.Run(() => p.World.Input.HoldKey(KeyCode.D));
        p.Step(50);
        Assert.InRange(p.Get(() => Rig().transform.position.x), 20 + 18.7f, 20 + 18.9f);

        p.Run(() => Rig().transform.position = new Vector3(56.9f, 21.9f, 50));
        p.Step(10);
        Assert.InRange(p.Get(() => Rig().transform.position.x), 57, 57.5f);
        p.Run(() => { p.World.Input.ReleaseKey(KeyCode.D); p.World.Input.HoldKey(KeyCode.S); Rig().transform.position = new Vector3(30, 21.9f, 14.5f); });
        p.Step(10);
        Assert.InRange(p.Get(() => Rig().transform.position.z), 13.6f, 14);
        p.Run(() => { p.World.Input.ReleaseKey(KeyCode.S); p.World.Input.HoldKey(KeyCode.W); Rig().transform.position = new Vector3(30, 21.9f, 91.5f); });
        p.Step(10);
        Assert.InRange(p.Get(() => Rig().transform.position.z), 92, 92.4f);
        p.Run(() => p.World.Input.ReleaseKey(KeyCode.W));

        float Height() => p.Get(() => Rig().transform.GetChild(0).position.y);
        for (int i = 0; i < 5; i++) { p.Run(() => p.World.Input.SetAxis("Mouse ScrollWheel", 0.5f)); p.Step(); }
        Assert.InRange(Height(), 1.8f, 10);
        for (int i = 0; i < 8; i++) { p.Run(() => p.World.Input.SetAxis("Mouse ScrollWheel", -0.5f)); p.Step(); }
        Assert.InRange(Height(), 50, 60);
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
        // The pan speed comes from the pointer at the start: (512, 384) on a 1024-wide screen.
        p.Run(() => p.World.Input.MoveMouse(1015, 384));
        p.Step(50);
        Assert.InRange(X() - start, 18.7f, 18.9f);
        Assert.Equal(14, p.Get(() => Rig().transform.position.z), 3);

        p.Run(() => p.World.Input.MoveMouse(1030, 384));
        float outside = X();
        p.Step();
        Assert.Equal(outside, X());

        float Height() => p.Get(() => Rig().transform.GetChild(0).position.y);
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
        Look(1, 0);
        Assert.Equal(15, Angles().y, 2);
        Look(1, 0);
        Assert.Equal(30, Angles().y, 2);
        for (int i = 0; i < 10; i++) Look(0, 1);
        Assert.Equal(300, Angles().x, 2);
        for (int i = 0; i < 20; i++) Look(0, -1);
        Assert.Equal(60, Angles().x, 2);
    }
}
