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

    /// <summary>CameraMove is in no scene; it is composed as a camera rig would use it.</summary>
    [Fact]
    public void EdgePanningMovesInWorldSpaceOnlyWhileThePointerIsInTheWindow()
    {
        var w = new World();
        w.Bind();
        var rig = new GameObject("Rig");
        rig.transform.rotation = Quaternion.Euler(0, 90, 0);
        var cam = new GameObject("Camera");
        cam.transform.parent = rig.transform;
        cam.transform.localPosition = new Vector3(0, 50, 0);
        cam.transform.localRotation = Quaternion.Euler(90, 0, 0);
        w.Input.MoveMouse(511, 384);
        rig.AddComponent<CameraMove>();
        w.Step();
        w.Input.MoveMouse(1015, 384);
        for (int i = 0; i < 50; i++) w.Step();
        Assert.InRange(rig.transform.position.x, 18.7f, 18.8f);
        Assert.Equal(0, rig.transform.position.z, 3);

        w.Input.MoveMouse(1030, 384);
        w.Step();
        Assert.InRange(rig.transform.position.x, 18.7f, 18.8f);

        w.Input.MoveMouse(511, 384);
        for (int i = 0; i < 10; i++) { w.Input.SetAxis("Mouse ScrollWheel", 1); w.Step(); }
        Assert.InRange(cam.transform.position.y, 30, 35);
        for (int i = 0; i < 20; i++) { w.Input.SetAxis("Mouse ScrollWheel", -1); w.Step(); }
        Assert.InRange(cam.transform.position.y, 70, 75);
    }

    /// <summary>MouseLook is in no scene; it is composed on a camera as Unity's asset is used.</summary>
    [Fact]
    public void MouseLookTurnsYawPerFrameAndClampsPitch()
    {
        var w = new World();
        w.Bind();
        var look = new GameObject("Look");
        look.AddComponent<MouseLook>();
        w.Step();
        w.Input.SetAxis("Mouse X", 1);
        w.Step();
        Assert.Equal(15, look.transform.localEulerAngles.y, 2);
        w.Input.SetAxis("Mouse X", 1);
        w.Step();
        Assert.Equal(30, look.transform.localEulerAngles.y, 2);
        for (int i = 0; i < 10; i++) { w.Input.SetAxis("Mouse Y", 1); w.Step(); }
        Assert.Equal(300, look.transform.localEulerAngles.x, 2);
        for (int i = 0; i < 20; i++) { w.Input.SetAxis("Mouse Y", -1); w.Step(); }
        Assert.Equal(60, look.transform.localEulerAngles.x, 2);
    }
}
