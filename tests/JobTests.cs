/*
 * Drives whole scenes through the Game helper and checks the jobs the game must do. Each test
 * first loads a scene or calls Game.Started, then advances simulated time with Game.Run, Game.Hold
 * and Game.Click. After each step it reads scene objects, UI components and the shared static GD
 * state. Timings are given in seconds, and most checks bracket an event between two run lengths.
 * Tests that capture console output redirect System.Console, then restore it to an auto-flushing
 * standard-output writer before asserting.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/jobs.md, through the scenes as play/ builds them.</summary>
public class JobTests
{
    [Fact]
    public void SplashDriftsThenFadesIntoGameplay()
    {
        // After one second in Branding the camera has drifted past x=1, while the loader overlay
        // is still fully transparent.
        Game.Load("Branding");
        Game.Run(1);
        Assert.True(GameObject.Find("Camera").transform.position.x > 1);
        Assert.Equal(0, Game.Get<CanvasGroup>("Loader").alpha);
        // At 3.2 s the scene is still Branding with the loader partly faded in. At 3.5 s Gameplay
        // is active and the logo is gone, so the scene switch falls between those two times.
        Game.Run(2.2f);
        Assert.Equal("Branding", SceneManager.GetActiveScene().name);
        Assert.InRange(Game.Get<CanvasGroup>("Loader").alpha, 0.1f, 0.99f);
        Game.Run(0.3f);
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Logo"));
        // Half a second later the loader has faded out again, and its canvas is switched off
        // rather than just left transparent.
        Game.Run(0.5f);
        Assert.Equal(0, Game.Get<CanvasGroup>("Loader").alpha);
        Assert.False(Game.Get<Canvas>("Loader").enabled);
    }

    [Fact]
    public void PlayButtonFadesTheMenuAndStartsTheGame()
    {
        Game.Load("Gameplay");
        // One frame brings the menu canvas up before Play is pressed.
        Game.Run(Game.Frame);
        Assert.True(Game.Get<Canvas>("MainMenu").enabled);
        Game.Get<Button>("Play").onClick.Invoke();
        // Two tenths of a second after the click the menu is mid-fade and GD.isStarted is still
        // false. The start flag flips only by 0.5 s, when the menu object is destroyed and the
        // system cursor is hidden.
        Game.Run(0.2f);
        Assert.InRange(Game.Get<CanvasGroup>("MainMenu").alpha, 0.01f, 0.99f);
        Assert.False(GD.isStarted);
        Game.Run(0.3f);
        Assert.True(GD.isStarted);
        Assert.Null(GameObject.Find("MainMenu"));
        Assert.False(Cursor.visible);
        // The in-game UI group reaches full alpha within a further half second.
        Game.Run(0.5f);
        Assert.Equal(1, Game.Get<CanvasGroup>("UI").alpha);
    }

    [Fact]
    public void SkipMainMenuStartsUnseenAfterATenth()
    {
        Game.Load("Gameplay");
        // The flag is set before any frame runs. At 0.05 s nothing has started but the menu canvas
        // is already off, and by 0.15 s the game has started and the menu is destroyed.
        Game.Get<MainMenu>("MainMenu").skipMainMenu = true;
        Game.Run(0.05f);
        Assert.False(GD.isStarted);
        Assert.False(Game.Get<Canvas>("MainMenu").enabled);
        Game.Run(0.1f);
        Assert.True(GD.isStarted);
        Assert.Null(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void HoldingDOrAPansTheCameraOnceStarted()
    {
        Game.Load("Gameplay");
        // Holding D before Play leaves the camera at x=0, so panning waits for the started state.
        Game.Hold(KeyCode.D, 1);
        Transform cam = GameObject.Find("Camera").transform;
        Assert.Equal(0, cam.position.x);
        Game.Get<Button>("Play").onClick.Invoke();
        Game.Run(0.5f);
        // Once started, one second of D moves the camera more than a unit right. Two seconds of A
        // then take it more than a unit left of that point, while z stays at -10.
        Game.Hold(KeyCode.D, 1);
        float right = cam.position.x;
        Assert.True(right > 1);
        Game.Hold(KeyCode.A, 2);
        Assert.True(cam.position.x < right - 1);
        Assert.Equal(-10, cam.position.z);
    }

    [Fact]
    public void TheWorldLoopsAndFollowsTheCamera()
    {
        Game.Started();
        Game.Hold(KeyCode.D, 3);
        Game.Run(3);
        float x = Cam.main.transform.position.x;
        Assert.True(x > 15);
        // After moving past x=15 the zone list has rotated Zone1 from first to last, and Zone1 now
        // sits at x=60.
        Assert.Equal(new[] { "Zone2", "Zone3", "Zone1" }, ZoneManager.shared.zones.Select(z => z.name));
        Assert.Equal(60, GameObject.Find("Zone1").transform.position.x, 3);
        // The hills move at half rate: their offset from the zone is half the camera's offset. For
        // example, a camera at x=20 puts the hills at 60 + (20-60)*0.5 = 40.
        Assert.Equal(60 + (x - 60) * 0.5f, GameObject.Find("Zone1/Hills").transform.position.x, 1);
        float degree = ZoneManager.shared.currentDegree;
        // The degree is camera x divided by 0.25, so four degrees per unit; x=20 gives 80. The
        // planet's yaw is that degree modulo 360, and the moon's x is its negative.
        Assert.Equal(x / (90f / 360), degree, 2);
        Assert.Equal(degree % 360, GameObject.Find("Planet").transform.eulerAngles.y, 1);
        Assert.Equal(-degree, GameObject.Find("Moon").transform.position.x, 2);
        GiantCrystal giant = GiantCrystal.shared;
        // The sprite index is floor(x / 1.875) plus 29000, modulo 8. Since 29000 is a multiple of
        // 8, for x=20 this gives floor(10.67)=10, so index 2.
        Assert.Same(giant.sprites[((int)Mathf.Floor(x / (90f / 48)) + 29000) % 8], giant.sr.sprite);
        Transform tree = GameObject.Find("Tree").transform;
        Vector3 look = Cam.main.transform.position - tree.position;
        // The tree's yaw must match the heading from tree to camera: Atan2 of the x and z offsets,
        // in degrees, shifted into 0..360.
        Assert.Equal((System.Math.Atan2(look.x, look.z) * 180 / System.Math.PI + 360) % 360, tree.eulerAngles.y, 1);
    }

    [Fact]
    public void HoveringAFairyGivesManaAndItRecharges()
    {
        Game.Started();
        // The point (1392, 756) is 432 and 216 pixels off the 960x540 centre. Hovering there gives
        // 3 mana within 0.1 s, empties Fairy2 and tints the cursor icon.
        Input.mousePosition = new Vector3(1392, 756, 0);
        Game.Run(0.1f);
        Assert.Equal(3, GD.mana);
        Assert.False(Game.Get<Fairy>("Zone2/Fairy2").hasEnergy);
        Assert.NotEqual(Color.white, Game.Get<Image>("Cursor/Icon").color);
        Game.Run(0.3f);
        // By 0.4 s the cursor icon has turned to 270 degrees and its label shows the mana count.
        Assert.Equal(270, Game.Get<Image>("Cursor/Icon").rectTransform.eulerAngles.z, 1);
        Assert.Equal("3", Game.Get<TMP_Text>("Cursor/Text").text);
        // Mana is still 3 at 4.9 s and becomes 6 by 5.2 s, so the fairy recharges in that window
        // and pays out again while still hovered. The cursor object follows the mouse in screen
        // pixels.
        Game.Run(4.5f);
        Assert.Equal(3, GD.mana);
        Game.Run(0.3f);
        Assert.Equal(6, GD.mana);
        Assert.Equal(new Vector3(1392, 756, 0), GameObject.Find("Cursor").transform.position);
    }

    [Fact]
    public void AClickWithManaFiresABulletThatHurtsAnEnemyOnce()
    {
        Game.Started();
        // Two walkers stand half a unit apart in Zone2, so a single bullet could reach both.
        Enemy enemy = Game.Spawn("Walker", "Zone2", 0, 0), other = Game.Spawn("Walker", "Zone2", 0.5f, 0);
        GD.mana = 2;
        // A click at screen centre spends one of the two mana and spawns a bullet at once.
        Game.Click(960, 540);
        Assert.Equal(1, GD.mana);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Game.Run(0.1f);
        // The combined health is 5 after 0.1 s and the same 0.3 s later, with the bullet gone. The
        // sum not dropping again shows the bullet strikes no second time and no second walker.
        Assert.Equal(5, enemy.health + other.health);
        Game.Run(0.3f);
        Assert.Equal(5, enemy.health + other.health);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void AfterTheCountdownAPortalReleasesAWave()
    {
        Game.Started();
        // No portal plays at 4.3 s and exactly one plays at 4.5 s, so the first countdown ends
        // between them.
        Game.Run(4.3f);
        Assert.DoesNotContain(Game.Portals(), p => p.isPlaying);
        Game.Run(0.2f);
        ParticleSystem open = Assert.Single(Game.Portals(), p => p.isPlaying);
        // The portal's grandparent carries the LevelZone it spawns into.
        LevelZone zone = open.transform.parent.parent.GetComponent<LevelZone>();
        // Enemies appear between 6.3 s and 6.6 s, roughly two seconds after the portal opens.
        Game.Run(1.8f);
        Assert.False(zone.hasEnemies());
        Game.Run(0.3f);
        Assert.True(zone.hasEnemies());
        // Three and a half seconds later the wave totals 10 to 20 points, the portal has stopped
        // and the next delay lies in 0..7.
        Game.Run(3.5f);
        int points = zone.GetComponentsInChildren<Enemy>().Sum(e => e.points);
        Assert.InRange(points, 10, 20);
        Assert.False(open.isPlaying);
        Assert.InRange(EnemySpawner.shared.currentDelay, 0, 7);
    }

    [Fact]
    public void EnemiesWalkToTheirCrystalAndDamageIt()
    {
        Game.Started();
        // A walker placed at (5, -2) has moved left within 0.5 s, and by 6.5 s the Zone2 crystal
        // is below 100.
        Enemy enemy = Game.Spawn("Walker", "Zone2", 5, -2);
        Game.Run(0.5f);
        Assert.True(enemy.transform.position.x < 5);
        Game.Run(6);
        Assert.True(Game.Get<Crystal>("Zone2/Crystal").health < 100);
    }

    [Fact]
    public void CrystalsLoseHealthAndTheMetersShowIt()
    {
        Game.Started();
        Crystal crystal = Game.Get<Crystal>("Zone1/Crystal");
        // Sixty damage leaves 40 of 100, a fraction of 0.4. That fraction shows as _MultiColor
        // 0.4, a meter fill 148*0.4 = 59.2 wide and meter alpha 0.4, with glow speed 0.8. The
        // Zone2 meter stays full at 148.
        crystal.TakeDamage(60);
        Input.mousePosition = new Vector3(1392, 756, 0);
        Game.Run(0.5f);
        Assert.Equal(0.8f, Game.Get<Animator>("Zone1/Crystal/Glow").speed, 3);
        Assert.Equal(0.4f, crystal.fillSR.material.GetFloat("_MultiColor"), 3);
        Assert.Equal(148 * 0.4f, Game.Get<RectTransform>("CrystalMeter1/Fill").sizeDelta.x, 3);
        Assert.Equal(0.4f, Game.Get<Image>("CrystalMeter1").color.a, 3);
        Assert.Equal(148, Game.Get<RectTransform>("CrystalMeter2/Fill").sizeDelta.x);
        // The mana from hovering the fairy puts the mana meter's fill height between 6 and 12.
        Assert.InRange(Game.Get<RectTransform>("ManaMeter/Fill").sizeDelta.y, 6, 12);
        // The remaining 40 kills the crystal, and its glow stops at once without another frame.
        crystal.TakeDamage(40);
        Assert.False(crystal.alive);
        Assert.Equal(0, Game.Get<Animator>("Zone1/Crystal/Glow").speed);
    }

    [Fact]
    public void AnAlertPointsToAZoneWithEnemies()
    {
        Game.Started();
        Transform alert = GameObject.Find("Alert1").transform;
        // With no enemies the alert is parked at x=1000000, off any view.
        Assert.Equal(1000000, alert.position.x);
        // Two points of enemies in Zone1 move the alert, after 2.2 s, to two units inside the left
        // view edge, with its arrow at 180 degrees.
        Game.Get<LevelZone>("Zone1").SpawnEnemies(2);
        Game.Run(2.2f);
        Assert.Equal(Cam.OrthographicBounds().min.x + 2, alert.position.x, 3);
        Assert.Equal(180, GameObject.Find("Alert1/Arrow").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void PTogglesThePauseScreenAndTime()
    {
        Game.Started();
        // The pause flag is set on the press frame. Time scale drops to 0 only after the
        // half-second fade, once the pause screen is fully shown.
        Game.Hold(KeyCode.P, Game.Frame);
        Assert.True(GD.isPaused);
        Assert.Equal(1, Time.timeScale);
        Game.Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Game.Get<CanvasGroup>("Pause").alpha);
        // Unpausing restores time scale on the same frame, and the pause canvas is off after the
        // fade.
        Game.Hold(KeyCode.P, Game.Frame);
        Assert.False(GD.isPaused);
        Assert.Equal(1, Time.timeScale);
        Game.Run(0.5f);
        Assert.False(Game.Get<Canvas>("Pause").enabled);
        // P twice within the fade leaves time running.
        Game.Hold(KeyCode.P, Game.Frame);
        Game.Hold(KeyCode.P, Game.Frame);
        Game.Run(0.5f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheLastCrystalEndsTheGameAndRestartReloads()
    {
        // This runs the full path from Branding: four seconds covers the splash and the switch to
        // Gameplay before Play is pressed.
        Game.Load("Branding");
        Game.Run(4);
        Game.Get<Button>("Play").onClick.Invoke();
        Game.Run(1);
        GD.mana = 5;
        // Every crystal is killed while iterating a ToList copy of GD.crystals. Game over then
        // follows immediately, showing the system cursor and disabling the custom one.
        foreach (Crystal c in GD.crystals.ToList()) c.TakeDamage(100);
        Assert.True(GD.isGameOver);
        Assert.True(Cursor.visible);
        Assert.False(CustomCursor.shared.enabled);
        // By 0.6 s the game-over panel is fully shown and the in-game UI is hidden.
        Game.Run(0.6f);
        Assert.Equal(1, Game.Get<CanvasGroup>("GameOver").alpha);
        Assert.Equal(0, Game.Get<CanvasGroup>("UI").alpha);
        // The old Zones object is kept so the test can tell the restart rebuilt the scene.
        GameObject old = GameObject.Find("Zones");
        Game.Get<Button>("Restart").onClick.Invoke();
        // Restart clears the flags and mana synchronously. Half a second later there is a new
        // Zones object with three full crystals, and the menu is showing.
        Assert.False(GD.isStarted || GD.isPaused || GD.isGameOver);
        Assert.Equal(0, GD.mana);
        Game.Run(0.5f);
        Assert.NotSame(old, GameObject.Find("Zones"));
        Assert.Equal(3, GD.crystals.Count);
        Assert.All(GD.crystals, c => Assert.Equal(100, c.health));
        Assert.Equal(1, Game.Get<CanvasGroup>("MainMenu").alpha);
    }

    [Fact]
    public void TheWebPageSetsQualityWindAndGameOver()
    {
        StringWriter log = new StringWriter();
        // Output is captured only across load and the first frame, then stdout is restored so
        // later writes do not land in the StringWriter.
        System.Console.SetOut(log);
        Game.Load("Gameplay");
        Game.Run(Game.Frame);
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        // The log must begin with the six quality names, then two level reads returning 5 and then
        // 0.
        Assert.StartsWith("Very Low\nLow\nMedium\nHigh\nVery High\nUltra\nQualitySettings GetQualityLevel\n5\nQualitySettings GetQualityLevel\n0\n", log.ToString());
        // These are messages sent by name, as a web page would: SetQuality 2 sets level 2,
        // ChangeWind sets global _WindSpeed, and TriggerGameOver with a null argument ends the
        // game.
        GameObject.Find("JSManager").SendMessage("SetQuality", 2f);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        GameObject.Find("Cursor").SendMessage("ChangeWind", 0.8f);
        Assert.Equal(0.8f, Shader.GetGlobalFloat("_WindSpeed"));
        GameObject.Find("GameOver").SendMessage("TriggerGameOver", null);
        Assert.True(GD.isGameOver);
    }

    [Fact]
    public void TheViewportKeepsSixteenByNine()
    {
        Game.Load("Gameplay");
        // At 1280x1024 the aspect ratio is 1.25, narrower than 16/9. The height becomes 1.25/1.778
        // = 0.703 and y becomes (1-0.703)/2 = 0.148.
        Screen.width = 1280;
        Screen.height = 1024;
        Game.Run(Game.Frame);
        Assert.Equal("(x:0, y:0.148, width:1, height:0.703)", Cam.main.rect.ToString());
        // At 2560x1080 the aspect ratio is 2.37, wider than 16/9. The width becomes 1.778/2.37 =
        // 0.75 and x becomes 0.125.
        Screen.width = 2560;
        Screen.height = 1080;
        Game.Run(Game.Frame);
        Assert.Equal("(x:0.125, y:0, width:0.75, height:1)", Cam.main.rect.ToString());
    }

    [Fact]
    public void ThePlayerMovesJumpsAimsAndShoots()
    {
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Game.Load("Player");
        // Half a second of D brings the player to 7..8 units per second. The log must contain 1/60
        // printed as a float.
        Game.Hold(KeyCode.D, 0.5f);
        Rigidbody2D rb = Game.Get<Rigidbody2D>("Player");
        Assert.InRange(rb.velocity.x, 7, 8);
        Assert.Contains("0.016666668", log.ToString());
        // A single frame of Space sets an upward velocity of exactly 8.
        Game.Hold(KeyCode.Space, Game.Frame);
        Assert.Equal(8, rb.velocity.y, 3);
        Game.Run(2);
        // Log length is recorded at two seconds and must not grow over the next half second.
        int lines = log.ToString().Length;
        Game.Run(0.5f);
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Equal(lines, log.ToString().Length);
        Vector3 p = GameObject.Find("Player").transform.position;
        // The mouse is placed at 108 pixels per unit from screen centre, one unit right and 1 +
        // 8/60 up from the player. The aimer must then point at 45 degrees and the click must
        // spawn a bullet.
        Input.mousePosition = new Vector3(960 + (p.x + 1) * 108, 540 + (p.y + 1 + 8f / 60) * 108, 0);
        Game.Click(Input.mousePosition.x, Input.mousePosition.y);
        Assert.Equal(45, GameObject.Find("Player/Aimer").transform.eulerAngles.z, 1);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void SpriteEffectsSetUpAtStart()
    {
        Game.Load("Gameplay");
        Game.Run(Game.Frame);
        string grass = Game.Get<SpriteRenderer>("Zone1/Grass").material.ToString();
        // The grass material's text must list these bend and UV settings.
        Assert.Contains("_Strength=0.5 _YOffset=0.4 _BendResist=1 _UvStart=(0.25, 0.5, 0) _UvSize=(0.25, 0.25, 0)", grass);
        // The three crystal glows must not all start at the same animation time.
        float[] starts = new[] { 1, 2, 3 }.Select(i => Game.Get<Animator>("Zone" + i + "/Crystal/Glow").normalizedTime).ToArray();
        Assert.True(starts.Distinct().Count() > 1);
        Assert.False(Game.Get<SpriteRenderer>("Zone1/SpawnMarker").enabled);
    }

    [Fact]
    public void OneShotSoundsGoAfterTheirClip()
    {
        Game.Started();
        Input.mousePosition = new Vector3(1392, 756, 0);
        Game.Run(Game.Frame);
        // Hovering the fairy plays the Pickup clip in 2D at volume 0.7 on a TempAudio object.
        AudioSource pickup = Game.Get<AudioSource>("TempAudio");
        Assert.Equal(("Pickup", 0.7f, 0f, true), (pickup.clip.name, pickup.volume, pickup.spatialBlend, pickup.isPlaying));
        Game.Get<LevelZone>("Zone1").SpawnEnemies(2);
        // Spawning a wave plays the Portal clip via "One shot audio". Both sound objects are gone
        // within half a second.
        Assert.Equal("Portal", Game.Get<AudioSource>("One shot audio").clip.name);
        Game.Run(0.5f);
        Assert.Null(GameObject.Find("TempAudio"));
        Assert.Null(GameObject.Find("One shot audio"));
    }
}
