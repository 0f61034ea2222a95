// The scenes the game's scripts load, built in code as Unity's scene files would place them.
// Placeholder art: blank sprites named after what they show, silent clips of 0.5 s.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Stage
{
    public static void Register()
    {
        Host.Register("Branding", Branding);
        Host.Register("Gameplay", Gameplay);
        Host.Register("Player", Player);
    }

    static GameObject Make(string name, Transform parent, float x, float y, params System.Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject UI(string name, Transform parent, params System.Type[] types)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        foreach (System.Type t in types) go.AddComponent(t);
        return go;
    }

    static AudioClip Clip(string name) { return new AudioClip(name, 0.5f); }

    static Transform MakeCamera()
    {
        GameObject cam = Make("Camera", null, 0, 0, typeof(Camera), typeof(Cam), typeof(CameraResolution));
        cam.transform.position = new Vector3(0, 0, -10);
        return cam.transform;
    }

    static void Branding()
    {
        Transform cam = MakeCamera();
        Make("Route", null, 0, 0, typeof(ScenicRoute)).GetComponent<ScenicRoute>().vCam = cam;
        Make("Logo", null, 0, 0, typeof(global::Branding));
        Make("Animations", null, 0, 0, typeof(AnimHelper));
        UI("Loader", null, typeof(Canvas), typeof(CanvasGroup), typeof(GameSceneManager), typeof(DontDestroy));
    }

    static void Gameplay()
    {
        Transform cam = MakeCamera();
        Make("Animations", null, 0, 0, typeof(AnimHelper));
        WorldController world = Make("World", null, 0, 0, typeof(WorldController)).GetComponent<WorldController>();
        world.vCam = cam;
        world.bullet = BulletPrefab();

        Transform zones = Make("Zones", null, 0, 0, typeof(ZoneManager)).transform;
        for (int i = 0; i < 3; i++) Zone(zones, i);

        EnemySpawner spawner = Make("Spawner", null, 0, 0, typeof(EnemySpawner)).GetComponent<EnemySpawner>();
        spawner.prefabs = new List<Enemy> { EnemyPrefab("Walker", 2, 3, false), EnemyPrefab("Flyer", 3, 2, true) };
        spawner.alerts = new List<Alert>();
        for (int i = 1; i <= 3; i++) {
            Alert alert = Make("Alert" + i, null, 1000000, 3, typeof(Alert)).GetComponent<Alert>();
            alert.rotTransform = Make("Arrow", alert.transform, 0, 0).transform;
            spawner.alerts.Add(alert);
        }

        GiantCrystal giant = Make("GiantCrystal", null, 0, 2, typeof(SpriteRenderer), typeof(GiantCrystal)).GetComponent<GiantCrystal>();
        giant.sprites = new List<Sprite>();
        for (int i = 0; i < 8; i++) giant.sprites.Add(new Sprite("GiantCrystal" + i));
        GameObject planet = Make("Planet", null, 0, -2.5f, typeof(CameraSpinner));
        Make("Tree", planet.transform, 0, 0, typeof(FaceTheCam));
        Make("Moon", null, 0, 3, typeof(OtherSide));

        GameObject ui = UI("UI", null, typeof(Canvas), typeof(CanvasGroup), typeof(UIManager));
        ui.GetComponent<CanvasGroup>().alpha = 0;
        UIManager manager = ui.GetComponent<UIManager>();
        manager.c1 = Meter(ui.transform, 1);
        manager.c2 = Meter(ui.transform, 2);
        manager.c3 = Meter(ui.transform, 3);
        ManaMeter mana = UI("ManaMeter", ui.transform, typeof(ManaMeter)).GetComponent<ManaMeter>();
        mana.fill = (RectTransform)UI("Fill", mana.transform).transform;
        mana.fill.sizeDelta = new Vector2(20, 0);
        manager.manaMeter = mana;

        CustomCursor cursor = UI("Cursor", null, typeof(CustomCursor)).GetComponent<CustomCursor>();
        UI("Text", cursor.transform, typeof(TMP_Text));
        UI("Icon", cursor.transform, typeof(Image));
        cursor.highlightColor = new Color(1, 0.9f, 0.3f, 1);
        cursor.shootColor = new Color(1, 0.3f, 0.3f, 1);

        GameObject menu = UI("MainMenu", null, typeof(Canvas), typeof(CanvasGroup), typeof(MainMenu));
        menu.GetComponent<Canvas>().enabled = false;
        UI("Play", menu.transform, typeof(Button));
        Hidden(UI("Pause", null, typeof(Canvas), typeof(CanvasGroup), typeof(PauseScreen)));
        UI("Restart", Hidden(UI("GameOver", null, typeof(Canvas), typeof(CanvasGroup), typeof(GameOverScreen))).transform, typeof(Button));
        Make("JSManager", null, 0, 0, typeof(JSManager));
    }

    static GameObject Hidden(GameObject screen)
    {
        screen.GetComponent<Canvas>().enabled = false;
        screen.GetComponent<CanvasGroup>().alpha = 0;
        return screen;
    }

    static CrystalMeter Meter(Transform ui, int i)
    {
        CrystalMeter meter = UI("CrystalMeter" + i, ui, typeof(Image), typeof(CrystalMeter)).GetComponent<CrystalMeter>();
        meter.crystalBg = meter.GetComponent<Image>();
        meter.fill = (RectTransform)UI("Fill", meter.transform).transform;
        meter.fill.sizeDelta = new Vector2(148, 20);
        return meter;
    }

    static void Zone(Transform zones, int i)
    {
        LevelZone zone = Make("Zone" + (i + 1), zones, -30 + 30 * i, 0, typeof(LevelZone)).GetComponent<LevelZone>();
        zone.left = Make("Left", zone.transform, -15, 0).transform;
        zone.right = Make("Right", zone.transform, 15, 0).transform;
        Crystal crystal = Make("Crystal", zone.transform, 0, -2, typeof(SpriteRenderer), typeof(Crystal)).GetComponent<Crystal>();
        crystal.fillSR = crystal.GetComponent<SpriteRenderer>();
        crystal.fillSR.sprite = new Sprite("CrystalFill");
        Make("Glow", crystal.transform, 0, 0, typeof(Animator), typeof(RandomAnim));
        for (int s = 1; s <= 2; s++) {
            Portal portal = Make("Portal" + s, zone.transform, s == 1 ? -10 : 10, -2, typeof(Portal)).GetComponent<Portal>();
            portal.aClip = Clip("Portal");
            Make("Particles", portal.transform, 0, 0, typeof(ParticleSystem));
            Make("Sprite", portal.transform, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = new Sprite("Portal");

            Fairy fairy = Make("Fairy" + s, zone.transform, s == 1 ? -4 : 4, 2, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Fairy)).GetComponent<Fairy>();
            fairy.bodySr = fairy.GetComponent<SpriteRenderer>();
            fairy.bodySr.sprite = new Sprite("Fairy");
            fairy.glowMat = new Material("FairyGlow");
            fairy.baseMat = new Material("FairyBase");
            fairy.bodySr.sharedMaterial = fairy.glowMat;
            fairy.aClip = Clip("Pickup");
        }
        Make("Hills", zone.transform, 0, 1, typeof(Parallax)).GetComponent<Parallax>().offset = new Vector2(0.5f, 1);
        Make("Grass", zone.transform, 0, -3, typeof(SpriteRenderer), typeof(WindSway)).GetComponent<SpriteRenderer>().sprite =
            new Sprite("Grass", new Vector2(0.25f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.25f, 0.75f), new Vector2(0.5f, 0.75f));
        Make("SpawnMarker", zone.transform, 10, -2, typeof(EnemySpawnPoint), typeof(UIElement), typeof(SpriteRenderer));
    }

    static Enemy EnemyPrefab(string name, int points, float health, bool flying)
    {
        GameObject go = Make(name, null, 0, 0, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Enemy));
        go.tag = "Enemy";
        Enemy enemy = go.GetComponent<Enemy>();
        enemy.points = points;
        enemy.health = health;
        enemy.flying = flying;
        enemy.bodySr = Make("Body", go.transform, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        enemy.bodySr.sprite = new Sprite(name);
        enemy.bodySr.sharedMaterial = new Material("EnemyBody");
        enemy.bodySr.sharedMaterial.SetFloat("_Fade", 1);
        Make("Particles", go.transform, 0, 0, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startColor = new Color(0.6f, 0.2f, 0.8f, 1);
        enemy.aClip = Clip(name + "Death");
        enemy.aClips = new List<AudioClip> { Clip("Attack1"), Clip("Attack2") };
        Host.Prefab(go);
        return enemy;
    }

    static Bullet BulletPrefab()
    {
        GameObject go = Make("Bullet", null, 0, 0, typeof(BoxCollider2D), typeof(Bullet));
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        Bullet bullet = go.GetComponent<Bullet>();
        bullet.body = Make("Body", go.transform, 0, 0, typeof(SpriteRenderer)).transform;
        bullet.bodySr = bullet.body.GetComponent<SpriteRenderer>();
        bullet.bodySr.sprite = new Sprite("Bullet");
        bullet.aClips = new List<AudioClip> { Clip("Shot1"), Clip("Shot2") };
        bullet.aClip = Clip("Hit");
        Host.Prefab(go);
        return bullet;
    }

    static void Player()
    {
        Gameplay();
        GameObject player = Make("Player", null, 0, -2.5f, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(PlayerContoller));
        PlayerContoller controller = player.GetComponent<PlayerContoller>();
        controller.aimer = Make("Aimer", player.transform, 0, 0).transform;
        controller.bullet = GameObject.Find("World").GetComponent<WorldController>().bullet;
        Make("Ground", null, 0, -4.5f, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(200, 1);
    }
}
