/*
 * Runs enemy waves. Once the game has started, the between-wave delay has run out and no wave is
 * in progress, Update picks a random zone and asks it to spawn a points budget. SpawnEnemies turns
 * that budget into a random list of prefabs and opens the portal. After 2 s it instantiates the
 * enemies 0.2 s apart under the zone's container. It then closes the portal, draws a new delay and
 * clears spawning so the next wave can start.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public static EnemySpawner shared;

    public List<Enemy> prefabs;
    /// <summary>
    /// Indexed in step with GD.crystals; ZoneManager links each alert to its crystal.
    /// </summary>
    public List<Alert> alerts;

    public LevelZone levelZone;

    public float currentDelay = 5.0f;
    private Vector2 delayBetweenWaves = new Vector2(2.0f, 7.0f);

    private bool spawning = false;

    private float timePlaying = 0;

    private void Awake()
    {
        shared = this;
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (GD.isStarted == false) {
            return;
        }
        timePlaying += Time.deltaTime;
        if (spawning == false && currentDelay <= 0.0f) {
            LevelZone lz = ZoneManager.shared.zones.RandomItem();
            // A dead crystal's zone is skipped without touching the delay, so another random zone
            // is tried next frame.
            if (lz.crystal.alive == false) {
                return;
            }
            // For example, at 60 s played the budget is 10–19 plus floor(60/5)=12, giving 22–31.
            lz.SpawnEnemies(Random.Range(10, 20) + (int)Mathf.Floor(timePlaying / 5));
            spawning = true;
        } else {
            currentDelay -= Time.deltaTime;
        }
    }

    public void SpawnEnemies(Portal portal, LevelZone lz, int points, Transform parent)
    {
        List<Enemy> enemiesToSpawn = new List<Enemy>();
        // Draws random prefabs that still fit the remaining points. For example, a budget of 5
        // with costs 2 and 3 may give 3 then 2, or 2, 2 and then stop with 1 left.
        while (points > 0) {
            List<Enemy> fits = prefabs.FindAll(p => p.points <= points);
            if (fits.Count <= 0) {
                break;
            }
            Enemy e = fits.RandomItem();
            enemiesToSpawn.Add(e);
            points -= e.points;
        }
        if (enemiesToSpawn.Count > 0) {
            portal.StartPortal();
            AnimHelper.Delay(2.0f, ()=>{
                for (int i = 0; i < enemiesToSpawn.Count; i++) {
                    Enemy enemy = enemiesToSpawn[i];
                    // Each enemy appears i*0.2 s after the portal delay; the per-iteration local
                    // keeps each closure on its own prefab.
                    AnimHelper.Delay(i * 0.2f, ()=>{
                        Enemy ne = GameObject.Instantiate(enemy, portal.transform.position, Quaternion.identity);
                        ne.transform.parent = parent;
                        ne.zone = lz;
                    }
                    );
                }
                // Fires 1 s after the last enemy appears.
                AnimHelper.Delay(enemiesToSpawn.Count * 0.2f + 1.0f, ()=>{
                    portal.StopPortal();
                    currentDelay = Random.Range(delayBetweenWaves.x, delayBetweenWaves.y);
                    spawning = false;                    
                }
                );
            });
        }
    }
}
