// Stand-in for the game's two Unity scenes: scene 0 (the 3D main menu) and scene 1 (the match),
// composed in code with the game's own components and blank placeholder art. The scripts that
// neither scene holds (Menu, NetworkFixDemo, CameraMove, MouseLook) are composed when named.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Register hands each scene builder to the world as a callback, so nothing is built until that
/// level loads. The set of hosted script names chooses which variants get composed.
/// </summary>
public static class Scenes
{
    /// <summary>The scripts of no scene that the player hosts when given their names.</summary>
    public static readonly string[] Hostable = { "Menu", "NetworkFixDemo", "CameraMove", "MouseLook" };

    /// <summary>Registers the prefabs and both levels with a world, hosting the named scripts.</summary>
    public static void Register(World world, params string[] hosted)
    {
        // Prefabs go in first, on the same world, since the game scene loads HexTile and the lamps
        // load AttackCursor through Resources.Load.
        Prefabs.Register(world);
        // Names collect into a set, so repeats do no harm; Register itself does not check them
        // against Hostable.
        var scripts = new HashSet<string>(hosted);
        // Naming Menu replaces the whole 3D menu scene with the GUI one; the other names only
        // change the match scene.
        world.RegisterLevel(0, scripts.Contains("Menu") ? GuiMenuScene : MainMenuScene);
        world.RegisterLevel(1, () => GameScene(scripts));
    }

    /// <summary>Scene 0 with the GUI menu in place of the 3D menu.</summary>
    static void GuiMenuScene()
    {
        var ipPort = new GameObject("IPPort");
        ipPort.AddComponent<IPPort>();
        new GameObject("Menu").AddComponent<Menu>().ipPort = ipPort;
    }

    // The camera poses that MainMenu.Start gives each page.
    static readonly (Vector3 pos, Quaternion rot) MainPose = (new Vector3(3.078852f, 2.610454f, -15.572f), new Quaternion(0.0f, -0.2f, 0.0f, 1.0f));
    static readonly (Vector3 pos, Quaternion rot) CreatePose = (new Vector3(-0.6994479f, 2.187416f, -1.363245f), new Quaternion(-0.04913019f, -0.2351318f, 0.0119014f, 0.9706481f));
    static readonly (Vector3 pos, Quaternion rot) JoinPose = (new Vector3(0.2261526f, 1.954621f, -1.330561f), new Quaternion(-0.08305164f, 0.2583662f, 0.04210231f, 0.9615492f));
    static readonly (Vector3 pos, Quaternion rot) InfoPose = (new Vector3(-9.377508f, 0.20539f, -9.379052f), new Quaternion(-0.2155129f, -0.06046843f, -0.007480596f, 0.9745983f));
    static readonly (Vector3 pos, Quaternion rot) OptionsPose = (new Vector3(-2.55438f, 0.191555f, -14.8944f), new Quaternion(-0.06008895f, -0.4507715f, -0.03043091f, 0.8900946f));
    static readonly (Vector3 pos, Quaternion rot) CreditsPose = (new Vector3(3.078852f, 2.610454f, -15.572f), new Quaternion(0.319761f, 0.2542907f, 0.08621626f, -0.9086562f));

    /// <summary>Where each menu text sits on a 1024x768 screen (pixels from the bottom left) when
    /// the camera is at its page's pose.</summary>
    public static readonly (string name, string tag, float x, float y)[] MenuTexts =
    {
        ("Create", "Main", 200, 600), ("Join", "Main", 200, 520), ("Options", "Main", 200, 440),
        ("Instructions", "Main", 200, 360), ("Credits", "Main", 200, 280), ("Exit", "Main", 200, 200),
        ("CreateGame", "Create", 780, 120), ("Back", "Create", 240, 120),
        ("JoinGame", "Join", 780, 120), ("Back", "Join", 240, 120),
        ("Reverse", "Info", 240, 60), ("Back", "Info", 620, 60), ("Forward", "Info", 860, 60),
        ("FullScreen", "Options", 240, 300), ("Back", "Options", 240, 120),
        ("Back", "Credits", 512, 120),
    };

    /// <summary>
    /// Any tag not listed, Main included, falls back to the main page's pose.
    /// </summary>
    static (Vector3 pos, Quaternion rot) PoseOf(string tag) => tag switch
    {
        "Create" => CreatePose, "Join" => JoinPose, "Info" => InfoPose,
        "Options" => OptionsPose, "Credits" => CreditsPose, _ => MainPose,
    };

    static void MainMenuScene()
    {
        // The camera doubles as a measuring tool: PointOnScreen moves it to each page's pose to
        // place that page's texts, and its real starting pose is set only at the end.
        var cameraObject = new GameObject("Camera") { tag = "MainCamera" };
        var camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<Animation>();
        var ipPort = new GameObject("IPPort");
        ipPort.AddComponent<IPPort>();
        cameraObject.AddComponent<MainMenu>().ipPort = ipPort;

        var marker = new GameObject("Marker");
        marker.AddComponent<MeshRenderer>().enabled = false;
        // Marker stands where screen point (170, 300) falls on the options page, 70 pixels left of
        // the FullScreen text, with its renderer off.
        marker.transform.position = PointOnScreen(camera, OptionsPose, 170, 300);

        foreach (var text in MenuTexts)
        {
            var go = new GameObject(text.name) { tag = text.tag };
            var pose = PoseOf(text.tag);
            // Each text goes 4 units out through its screen spot, seen from its page's pose, and
            // takes that pose's rotation; e.g. the credits Back at x 512, half a 1024-pixel
            // screen, lands on the camera's vertical centre line.
            go.transform.position = PointOnScreen(camera, pose, text.x, text.y);
            go.transform.rotation = pose.rot;
            go.AddComponent<TextMesh>().text = text.name;
            // Only Main texts start visible, yet every text keeps a 0.25-radius sphere collider
            // and a TextClickMessenger whether shown or not.
            go.AddComponent<MeshRenderer>().enabled = text.tag == "Main";
            go.AddComponent<SphereCollider>().radius = 0.25f;
            go.AddComponent<TextClickMessenger>();
        }
        // Reset last, because PointOnScreen left the camera at the pose of the final text it
        // placed.
        cameraObject.transform.position = MainPose.pos;
        cameraObject.transform.rotation = MainPose.rot;
    }

    /// <summary>The world point 4 units out along the ray through a screen point from a pose.</summary>
    static Vector3 PointOnScreen(Camera camera, (Vector3 pos, Quaternion rot) pose, float x, float y)
    {
        // Moving the camera is a side effect the caller must undo; the ray uses the camera's pixel
        // rectangle, so results follow the current screen size.
        camera.transform.position = pose.pos;
        camera.transform.rotation = pose.rot;
        return camera.ScreenPointToRay(new Vector3(x, y, 0)).GetPoint(4);
    }

    /// <summary>World position of map cell (row k, column c), as MapGeneration places it.</summary>
    public static Vector3 CellPosition(int k, int c) => new Vector3(1.125f * k, 0, (k % 2 == 0 ? 1.125f : 0) + 2.25f * c);

    /// <summary>The tile coordinate MapGeneration names cell (row k, column c) with.</summary>
    public static int CellH(int k, int c) => c + 30 - (k + 1) / 2;

    static void GameScene(HashSet<string> hosted)
    {
        // MapGenerator hosts the match's scripts; NetworkFixDemo, when named, takes NetworkFix's
        // place rather than joining it.
        var map = new GameObject("MapGenerator");
        map.AddComponent<NetworkView>();
        map.AddComponent<MapGeneration>().tile = (GameObject)Resources.Load("HexTile");
        map.AddComponent<SightClass>();
        map.AddComponent<WinningConditions>();
        map.AddComponent<ResourcesScript>();
        var unitList = map.AddComponent<UnitList>();
        if (hosted.Contains("NetworkFixDemo")) map.AddComponent<NetworkFixDemo>();
        else map.AddComponent<NetworkFix>();
        map.AddComponent<CycleScript>();
        map.AddComponent<ClickScript>();

        var rig = new GameObject("CameraRig");
        rig.transform.position = new Vector3(60.1f, 21.9f, 14);
        // CameraMove likewise replaces CameraMoveWithMiniMap, while MouseLook is added on top of
        // the main camera's usual scripts.
        if (hosted.Contains("CameraMove")) rig.AddComponent<CameraMove>();
        else rig.AddComponent<CameraMoveWithMiniMap>();
        var mainCamera = Prefabs.Child("Main Camera", rig);
        mainCamera.tag = "MainCamera";
        // Euler 90 about x turns the child camera to look straight down from the rig's height of
        // 21.9.
        mainCamera.transform.localRotation = Quaternion.Euler(90, 0, 0);
        unitList.mainCamera = mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<SkinScript>().camera = rig;
        if (hosted.Contains("MouseLook")) mainCamera.AddComponent<MouseLook>();

        var miniMap = new GameObject("MiniMapCamera");
        // The minimap camera hangs 90 up over x 33.75, z 50, the same centre as Ground, also
        // looking straight down.
        miniMap.transform.position = new Vector3(33.75f, 90, 50);
        miniMap.transform.rotation = Quaternion.Euler(90, 0, 0);
        var miniCamera = miniMap.AddComponent<Camera>();
        // The bottom-left corner that SkinScript frames as the minimap.
        miniCamera.rect = new Rect(0, 0, 0.20876826f, 0.3629764f);
        var miniMove = miniMap.AddComponent<MiniMapCameraMove>();
        miniMove.minimapCamera = miniCamera;
        miniMove.miniMapBorder = rig;

        var fog = new GameObject("FogOfWar") { tag = "Fog" };
        fog.AddComponent<MeshRenderer>();
        fog.AddComponent<FogOfWarClass>();
        new GameObject("MiniFogOfWar").AddComponent<MeshRenderer>();

        var loading = new GameObject("LoadingScreen");
        loading.AddComponent<Camera>();
        loading.AddComponent<LoadingScreen>();

        var ground = new GameObject("Ground") { layer = 10 };
        ground.transform.position = new Vector3(33.75f, -0.05f, 50);
        // Ground's 0.1-high box centred at y -0.05 has its top face at y 0, the height
        // CellPosition gives every cell, and spans 200 by 200 on layer 10.
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 0.1f, 200);

        foreach (var (k, c) in LampCells()) Lamp(k, c);
    }

    /// <summary>The cells marked 'l' in the map file that MapGeneration reads.</summary>
    public static List<(int k, int c)> LampCells()
    {
        var cells = new List<(int, int)>();
        // The map file is read from the working directory on each call, and File.ReadAllLines
        // throws if it is missing; line index is the row k, character index the column c.
        string[] lines = File.ReadAllLines("SmallMapV3.txt");
        for (int k = 0; k < lines.Length; k++)
            for (int c = 0; c < lines[k].Length; c++)
                if (lines[k][c] == 'l') cells.Add((k, c));
        return cells;
    }

    static void Lamp(int k, int c)
    {
        var lamp = new GameObject("Lamp") { tag = "Light", layer = Physics.IgnoreRaycastLayer };
        lamp.transform.position = CellPosition(k, c);
        var lightClass = lamp.AddComponent<LightClass>();
        // For cell (3, 4): CellPosition gives x 3.375 and z 9 (odd rows get no half-column shift),
        // and CellH gives 4 + 30 - 2 = 32, so locationX is 3 and locationY 32.
        lightClass.locationX = k;
        lightClass.locationY = CellH(k, c);
        lamp.AddComponent<NetworkView>();
        var reach = lamp.AddComponent<CapsuleCollider>();
        // The lamp's reach is a trigger capsule of radius 1.5 raised one unit; the solid part is
        // the 0.8 by 3 by 0.8 post box spanning y 0 to 3.
        reach.isTrigger = true;
        reach.radius = 1.5f;
        reach.center = new Vector3(0, 1, 0);
        Prefabs.Child("Light", lamp, new Vector3(0, 3, 0)).AddComponent<Light>().enabled = false;
        var post = Prefabs.Child("Post", lamp);
        post.tag = "Light";
        var postBox = post.AddComponent<BoxCollider>();
        postBox.size = new Vector3(0.8f, 3, 0.8f);
        postBox.center = new Vector3(0, 1.5f, 0);
        post.AddComponent<MeshRenderer>();
        post.AddComponent<LightCollide>().cursorTexture = (Texture2D)Resources.Load("AttackCursor");
        var chance = Prefabs.Child("HitChance", post, new Vector3(0, 3.5f, 0));
        chance.AddComponent<TextMesh>();
        chance.AddComponent<MeshRenderer>().enabled = false;
    }
}
