// Stand-in for the game's Unity prefabs: the assets that the scripts load, composed with the game's
// own components and blank placeholder art (renderers with plain materials, empty audio clips,
// animations without curves).
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds every prefab once per world, inside the callback given to world.Assets, and registers
/// each under its name. The scenes later fetch some of them by those names through Resources.Load,
/// such as HexTile and AttackCursor.
/// </summary>
static class Prefabs
{
    /// <summary>The cursor shown over attack targets; one per world, as the prefabs are.</summary>
    [System.ThreadStatic] static Texture2D AttackCursor;

    public static void Register(World world)
    {
        world.Assets(() =>
        {
            // The cursor is made and stored before any other prefab because MakeSurvivor and
            // MakeUnit copy AttackCursor into cursorTexture; built later, those fields would not
            // get this world's texture.
            AttackCursor = new Texture2D(32, 32) { name = "AttackCursor" };
            world.AddResource("AttackCursor", AttackCursor);
            world.AddResource("HexTile", MakeHexTile());
            world.AddResource("Base", MakeBase());
            world.AddResource("Survivor", MakeSurvivor());
            // The six unit prefabs share one builder and differ only in the UnitBaseClass subtype
            // attached and the object's name.
            world.AddResource("Scavenger", MakeUnit<ScavengerClass>("Scavenger"));
            world.AddResource("Marauder", MakeUnit<LightMeleeClass>("Marauder"));
            world.AddResource("Bouncer", MakeUnit<HeavyMeleeClass>("Bouncer"));
            world.AddResource("Punk", MakeUnit<LightRangerClass>("Punk"));
            world.AddResource("HotShot", MakeUnit<HeavyRangerClass>("HotShot"));
            world.AddResource("Tinkerer", MakeUnit<EngineerClass>("Tinkerer"));
            // Each building is keyed by group and type, e.g. Building/Apartment; the type becomes
            // the object name, which MakeBuilding checks, and the group becomes the tag.
            foreach (string type in new[] { "Apartment", "WarHome", "FlatRoof" })
                world.AddResource("Building/" + type, MakeBuilding<Building>(type, "Building"));
            foreach (string type in new[] { "Grocery", "JunkYard", "QMart" })
                world.AddResource("BigBuilding/" + type, MakeBuilding<BigBuilding>(type, "BigBuilding"));
            foreach (string marker in new[] { "Ping", "Hit", "Miss" })
            {
                var go = new GameObject(marker);
                go.AddComponent<MeshRenderer>();
                world.AddResource(marker, go);
            }
        });
    }

    /// <summary>
    /// Creates a named object under parent; localPosition is set after parenting so it is measured
    /// from the parent, and the default puts the child at the parent's origin.
    /// </summary>
    internal static GameObject Child(string name, GameObject parent, Vector3 localPosition = default)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject MakeHexTile()
    {
        // Only the root carries layer 8; the tile's components sit on a child of the same name,
        // one level below the registered object.
        var root = new GameObject("HexTile") { layer = 8 };
        var tile = Child("HexTile", root);
        tile.AddComponent<TileInfo>();
        tile.AddComponent<NetworkView>();
        tile.AddComponent<MeshRenderer>().enabled = false;
        // Rows sit 1.125 apart and columns 2.25 apart, odd rows offset by half a column, so these
        // boxes tile the ground without gaps or overlaps.
        tile.AddComponent<BoxCollider>().size = new Vector3(1.125f, 0.1f, 2.25f);
        return root;
    }

    static GameObject MakeBase()
    {
        var go = new GameObject("Base");
        go.AddComponent<HomeBaseScript>();
        go.AddComponent<NetworkView>();
        return go;
    }

    /// <summary>The Bip001 bone chain down to the right hand's weapon that TileInfo walks.</summary>
    static void Skeleton(GameObject root)
    {
        // Each name is parented to the previous bone, giving a nine-deep chain from the root to
        // Bip001 R Hand, with Weapon a tenth level below carrying its renderer.
        GameObject bone = root;
        foreach (string name in new[] { "Bip001", "Bip001 Pelvis", "Bip001 Spine", "Bip001 Spine1", "Bip001 Spine2",
                                         "Bip001 R Clavicle", "Bip001 R UpperArm", "Bip001 R Forearm", "Bip001 R Hand" })
            bone = Child(name, bone);
        Child("Weapon", bone).AddComponent<MeshRenderer>();
    }

    static void Model(GameObject root, int materials)
    {
        // Every unit and the survivor get a body child named 0Scavenger whatever their type; the
        // count sets how many fresh materials it holds, two for the survivor and three for units.
        var body = Child("0Scavenger", root).AddComponent<SkinnedMeshRenderer>();
        var mats = new Material[materials];
        for (int i = 0; i < materials; i++) mats[i] = new Material();
        body.materials = mats;
    }

    static GameObject HitChance(GameObject parent, Vector3 at)
    {
        var go = Child("HitChance", parent, at);
        go.AddComponent<TextMesh>();
        go.AddComponent<MeshRenderer>().enabled = false;
        return go;
    }

    static GameObject MakeSurvivor()
    {
        // The root is tagged Survivor and kept on the Ignore Raycast layer, while a child tagged
        // SurvivorHit holds the solid sphere; both carry their own SurvivorScript with the attack
        // cursor.
        var root = new GameObject("Survivor") { tag = "Survivor", layer = Physics.IgnoreRaycastLayer };
        root.AddComponent<SurvivorScript>().cursorTexture = AttackCursor;
        root.AddComponent<NetworkView>();
        // A unit on any of the six neighbouring cells overlaps this volume; one two cells away does not.
        var volume = root.AddComponent<BoxCollider>();
        volume.isTrigger = true;
        volume.size = new Vector3(2, 2, 4);
        volume.center = new Vector3(0, 1, 0);
        Model(root, 2);
        Skeleton(root);
        HitChance(root, new Vector3(0, 3, 0));
        var hit = Child("SurvivorHit", root);
        hit.tag = "SurvivorHit";
        // The sphere keeps the radius it is created with and is raised one unit so it sits around
        // the body rather than centred on the ground.
        var body = hit.AddComponent<SphereCollider>();
        body.center = new Vector3(0, 1, 0);
        hit.AddComponent<SurvivorScript>().cursorTexture = AttackCursor;
        return root;
    }

    static GameObject MakeUnit<T>(string name) where T : UnitBaseClass
    {
        var root = new GameObject(name);
        root.AddComponent<NetworkView>();
        T unit = root.AddComponent<T>();
        root.AddComponent<AudioSource>();
        root.AddComponent<Animation>();
        var body = root.AddComponent<CapsuleCollider>();
        body.center = new Vector3(0, 1, 0);
        root.AddComponent<Rigidbody>();
        root.AddComponent<HealthBars>();

        Model(root, 3);
        var aura = Child("Aura", root);
        aura.AddComponent<MeshRenderer>();
        aura.AddComponent<auraRotate>();
        Child("CharacterLight", root, new Vector3(0, 3, 0)).AddComponent<Light>();
        foreach (string bar in new[] { "Health", "Stamina" })
        {
            // Health is placed at 2.6 and Stamina just below at 2.4; both are flattened to 1 by
            // 0.1 by 0.1 and get a FaceCameraScript.
            var go = Child(bar, root, new Vector3(0, bar == "Health" ? 2.6f : 2.4f, 0));
            go.transform.localScale = new Vector3(1, 0.1f, 0.1f);
            go.AddComponent<MeshRenderer>();
            go.AddComponent<FaceCameraScript>();
        }
        HitChance(root, new Vector3(0, 3, 0)).AddComponent<FaceCameraScript>();
        Skeleton(root);
        var dust = Child("DustParticle", root);
        dust.AddComponent<ParticleSystem>();
        var hitEffect = Child("HitEffect", root, new Vector3(0, 1, 0));
        Child("Sparks", hitEffect).AddComponent<ParticleEmitter>();
        Child("Blood", hitEffect).AddComponent<ParticleEmitter>();
        var arrow = Child("ArrowEffect", root);
        arrow.AddComponent<TrailRenderer>().enabled = false;
        arrow.AddComponent<TweenTo>();
        // The arrow starts inactive with its trail disabled; TweenTo moves it toward a target and
        // destroys its object on arrival.
        arrow.SetActive(false);

        unit.particleDustWalking = dust;
        unit.particleHitEffect = hitEffect;
        unit.particleArrowEffect = arrow;
        unit.cursorTexture = AttackCursor;
        // Each public field of UnitBaseClass whose type is exactly AudioClip gets an empty clip
        // named after the field, so a new sound field is filled without editing this builder.
        foreach (FieldInfo f in typeof(UnitBaseClass).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(unit, new AudioClip(f.Name));
        return root;
    }

    static GameObject MakeBuilding<T>(string name, string tag) where T : Building
    {
        // T is Building or BigBuilding; the object takes the type name and the group tag, and sits
        // on the Ignore Raycast layer like the survivor.
        var root = new GameObject(name) { tag = tag, layer = Physics.IgnoreRaycastLayer };
        root.AddComponent<NetworkView>();
        root.AddComponent<T>();
        // Only a unit standing on the building's own cell is inside it.
        var volume = root.AddComponent<SphereCollider>();
        volume.isTrigger = true;
        volume.center = new Vector3(0, 1, 0);
        // The walls' 1.1 by 2.1 by 2.2 box, centred 1.05 up, spans y 0 to 2.1; the child Roof's
        // 0.2-high box centred at 1.9 spans 1.8 to 2.0, just under the wall top.
        var walls = Child("Walls", root);
        walls.AddComponent<WallsScript>();
        var wallBox = walls.AddComponent<BoxCollider>();
        wallBox.size = new Vector3(1.1f, 2.1f, 2.2f);
        wallBox.center = new Vector3(0, 1.05f, 0);
        walls.AddComponent<MeshRenderer>();
        var roof = Child("Roof", walls);
        var roofBox = roof.AddComponent<BoxCollider>();
        roofBox.size = new Vector3(1, 0.2f, 2);
        roofBox.center = new Vector3(0, 1.9f, 0);
        roof.AddComponent<MeshRenderer>();
        Child("UIRing", root).AddComponent<MeshRenderer>().enabled = false;
        // The object name picks the lit extras: JunkYard gets two flickering lights, QMart a sign
        // with a second light, Grocery one lamp; Apartment, WarHome and FlatRoof get none.
        if (name == "JunkYard")
        {
            var lights = Child("Lights", root, new Vector3(0, 3, 0));
            lights.AddComponent<JunkYardLightFlicker>();
            Child("Light1", lights).AddComponent<Light>();
            Child("Light2", lights).AddComponent<Light>();
        }
        else if (name == "QMart")
        {
            var sign = Child("Sign", root, new Vector3(0, 3, 0));
            sign.AddComponent<Light>();
            sign.AddComponent<QmartLightFlicker>();
            Child("SignLight", sign).AddComponent<Light>();
        }
        else if (name == "Grocery")
        {
            var lamp = Child("Lamp", root, new Vector3(0, 3, 0));
            lamp.AddComponent<Light>();
            lamp.AddComponent<Flicker>();
        }
        return root;
    }
}
