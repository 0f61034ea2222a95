/*
 * Checks the branches and limits the job tests rely on: leftward looping, alert placement, crystal
 * death, enemy reach and death effects, wave point budgets, the mana cap and when pause applies.
 * Each test sets up a scene with Game.Load or Game.Started, steps time, then asserts on components
 * and the static GD state. Some tests bypass timing by calling methods directly, such as
 * SetVisible, TakeDamage and SpawnEnemies.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void TheZonesLoopLeftwardToo()
    {
        Game.Started();
        // Three seconds of A rotate the zone list the other way, putting Zone3 first at x=-60.
        Game.Hold(KeyCode.A, 3);
        Assert.Equal(new[] { "Zone3", "Zone1", "Zone2" }, ZoneManager.shared.zones.Select(z => z.name));
        Assert.Equal(-60, GameObject.Find("Zone3").transform.position.x, 3);
    }

    [Fact]
    public void AlertsSitAtTheEdgeTowardTheirZoneOrHide()
    {
        Game.Load("Gameplay");
        Game.Run(Game.Frame);
        List<Alert> alerts = EnemySpawner.shared.alerts;
        (double, double) Place(int i, float camX, bool visible = true)
        {
            Cam.main.transform.position = new Vector3(camX, 0, -10);
            alerts[i].SetVisible(visible);
            return (System.Math.Round(alerts[i].transform.position.x - camX, 2), System.Math.Round(alerts[i].rotTransform.eulerAngles.z));
        }
        // With the camera at 0, alert 0 sits 6.89 left with its arrow at 180, and alert 2 sits
        // 6.89 right at 0. Alert 1 depends on the camera: left at x=12, parked at 1000000 at x=0,
        // right at x=-12. Hiding an alert parks it too.
        Assert.Equal((-6.89, 180), Place(0, 0));
        Assert.Equal((6.89, 0), Place(2, 0));
        Assert.Equal((-6.89, 180), Place(1, 12));
        Assert.Equal((1000000, 180), Place(1, 0));
        Assert.Equal((6.89, 0), Place(1, -12));
        Assert.Equal((1000000, 180), Place(0, 0, false));
    }

    [Fact]
    public void ADeadCrystalIgnoresDamageAndOnlyTheLastEndsTheGame()
    {
        Game.Started();
        Crystal[] crystals = GD.crystals.ToArray();
        // Damage of 150 clamps health at 0. Two dead crystals do not end the game; only the third
        // does.
        crystals[0].TakeDamage(150);
        crystals[1].TakeDamage(100);
        Assert.Equal(0, crystals[0].health);
        Assert.False(GD.isGameOver);
        crystals[2].TakeDamage(100);
        Assert.True(GD.isGameOver);
        Game.Run(0.6f);
        // Damage to an already dead crystal after game over leaves the game-over panel at full
        // alpha.
        crystals[0].TakeDamage(10);
        Assert.Equal(1, Game.Get<CanvasGroup>("GameOver").alpha);
    }

    [Fact]
    public void AnEnemyAttacksInReachAndDiesWithItsCrystal()
    {
        Game.Started();
        Crystal crystal = Game.Get<Crystal>("Zone2/Crystal");
        // Walkers placed 1.5 units either side are already in reach. After one second they have
        // not moved, yet the crystal has lost health.
        Enemy enemy = Game.Spawn("Walker", "Zone2", 1.5f, -2), other = Game.Spawn("Walker", "Zone2", -1.5f, -2);
        Game.Run(1);
        Assert.True(crystal.health < 100);
        Assert.Equal((1.5f, -1.5f), (enemy.transform.position.x, other.transform.position.x));
        // Killing the crystal drops the enemy's health to 0 within 0.6 s, and 1.5 s later no
        // walker remains.
        crystal.TakeDamage(100);
        Game.Run(0.6f);
        Assert.Equal(0, enemy.health);
        Game.Run(1.5f);
        Assert.Null(GameObject.Find("Walker(Clone)"));
    }

    [Fact]
    public void AHitEnemyFlashesAndAKilledOneBurstsFadesAndVanishes()
    {
        Game.Started();
        Enemy enemy = Game.Spawn("Flyer", "Zone2", 1, 0);
        Game.Run(Game.Frame);
        ParticleSystem ps = enemy.GetComponentInChildren<ParticleSystem>();
        // A non-lethal hit turns the particle color white, and half a second later it is back to
        // purple.
        enemy.TakeDamage(1);
        Assert.Equal(Color.white, ps.startColor);
        Game.Run(0.5f);
        Assert.Equal(new Color(0.6f, 0.2f, 0.8f, 1), ps.startColor);
        // The second hit kills: a burst at rate 300 and speed 15 with size-by-speed off, stopped
        // within 0.7 s while the body fades.
        enemy.TakeDamage(1);
        Assert.Equal((300f, 15f, false), (ps.rateOverTime, ps.startSpeed, ps.sizeBySpeedEnabled));
        Game.Run(0.7f);
        Assert.False(ps.isPlaying);
        Assert.InRange(enemy.bodySr.material.GetFloat("_Fade"), 0.01f, 0.99f);
        // The prefab's shared material still reads _Fade 1, so the fade changes only the
        // instance's own material.
        Assert.Equal(1, EnemySpawner.shared.prefabs[1].bodySr.sharedMaterial.GetFloat("_Fade"));
        Game.Run(0.6f);
        Assert.Null(GameObject.Find("Flyer(Clone)"));
    }

    [Fact]
    public void AWaveNeverOverspendsItsPoints()
    {
        Game.Started();
        // The spawner is disabled so only these manual waves run. Ten 4-point waves under separate
        // parents each end with 3 or 4 points, and a 40-point spawn totals 39 to 40.
        EnemySpawner.shared.enabled = false;
        LevelZone zone = Game.Get<LevelZone>("Zone2");
        Transform[] waves = Enumerable.Range(0, 10).Select(i => new GameObject("Wave" + i).transform).ToArray();
        foreach (Transform wave in waves) EnemySpawner.shared.SpawnEnemies(Game.Get<Portal>("Zone2/Portal1"), zone, 4, wave);
        Game.Run(2.5f);
        Assert.All(waves, w => Assert.InRange(w.GetComponentsInChildren<Enemy>().Sum(e => e.points), 3, 4));
        zone.SpawnEnemies(40);
        Game.Run(6.5f);
        Assert.InRange(zone.GetComponentsInChildren<Enemy>().Sum(e => e.points), 39, 40);
    }

    [Fact]
    public void AZoneWithADeadCrystalGetsNoWave()
    {
        Game.Started();
        Game.Get<Crystal>("Zone1/Crystal").TakeDamage(100);
        Game.Get<Crystal>("Zone3/Crystal").TakeDamage(100);
        ParticleSystem[] portals = Game.Portals();
        bool zone2 = false;
        // Over 1500 frames no portal outside Zone2 plays, and Zone2's plays at least once.
        for (int i = 0; i < 60 * 25; i++) {
            Game.Run(Game.Frame);
            Assert.DoesNotContain(portals.Where(p => !p.transform.parent.parent.name.Equals("Zone2")), p => p.isPlaying);
            zone2 |= portals.Any(p => p.isPlaying);
        }
        Assert.True(zone2);
    }

    [Fact]
    public void FairyManaNeedsAStartedGameAndCapsAtFifty()
    {
        // Before Play, hovering gives no mana and the fairy keeps its energy. After the start,
        // mana at 49 plus a payout is capped at 50.
        Game.Load("Gameplay");
        Input.mousePosition = new Vector3(1392, 756, 0);
        Game.Run(0.1f);
        Assert.Equal(0, GD.mana);
        Assert.True(Game.Get<Fairy>("Zone2/Fairy2").hasEnergy);
        Game.Get<Button>("Play").onClick.Invoke();
        Game.Run(0.2f);
        GD.mana = 49;
        Game.Run(0.4f);
        Assert.Equal(50, GD.mana);
    }

    [Fact]
    public void AClickWithoutManaFiresNothing()
    {
        Game.Started();
        // With zero mana a click leaves mana at 0 and spawns no bullet.
        Game.Click(960, 540);
        Assert.Equal(0, GD.mana);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void PauseIsIgnoredBeforeTheStartAndAfterGameOver()
    {
        Game.Load("Gameplay");
        // P before Play does not pause. After game over, P still sets isPaused, but the pause
        // canvas stays off.
        Game.Hold(KeyCode.P, Game.Frame);
        Assert.False(GD.isPaused);
        Game.Get<Button>("Play").onClick.Invoke();
        Game.Run(1);
        GameObject.Find("GameOver").SendMessage("TriggerGameOver", null);
        Game.Hold(KeyCode.P, Game.Frame);
        Assert.True(GD.isPaused);
        Assert.False(Game.Get<Canvas>("Pause").enabled);
    }
}
