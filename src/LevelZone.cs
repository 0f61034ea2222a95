/*
 * One repeating level segment, bounded by left and right marker transforms, that ZoneManager
 * slides along x to keep the world looping. Awake gathers the child parallax layers, portals and
 * crystal, links the crystal back to this zone, and creates empty containers for enemies and
 * fairies. SetLeft and SetRight shift the whole zone, then offset each parallax layer by the total
 * distance moved from the start.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class LevelZone : MonoBehaviour
{
    public Transform left;
    public Transform right;
    List<Parallax> parallaxes;
    List<Portal> portals;
    public Crystal crystal;
    private Vector3 startingPos;

    private Transform fairyContainer;
    private Transform enemies;

    private void Awake()
    {
        startingPos = transform.position;
        parallaxes = GetComponentsInChildren<Parallax>().ToList();
        portals = GetComponentsInChildren<Portal>().ToList();
        crystal = GetComponentInChildren<Crystal>();

        // Container for spawned enemies; hasEnemies counts its children.
        enemies = (new GameObject()).transform;
        enemies.parent = transform;

        crystal.lz = this;

        fairyContainer = (new GameObject()).transform;
        fairyContainer.parent = transform;
    }

    public void UpdateParallaxes()
    {
        if (parallaxes == null) {
            return;
        }
        parallaxes.ForEach(p=>{
            p.SetXOffset(transform.position.x - startingPos.x);
        });
    }

    public bool IsPrimary()
    {
        // The comparisons are strict, so a camera exactly on a marker's x is not inside this zone.
        return Cam.main.transform.position.x < right.position.x && Cam.main.transform.position.x > left.position.x;
    }

    public float LeftX()
    {
        return left.position.x;
    }

    public float RightX()
    {
        return right.position.x;
    }

    public void SetLeft(float l)
    {
        // For example, with left at 30, SetLeft(50) moves the zone 20 right so left lands at 50.
        transform.Translate(new Vector3(l - LeftX(), 0, 0));
        UpdateParallaxes();
    }

    public void SetRight(float r)
    {
        transform.Translate(new Vector3(r - RightX(), 0, 0));
        UpdateParallaxes();
    }

    public void SpawnEnemies(int points)
    {
        // Picks a random portal and parents the wave under this zone's enemy container.
        EnemySpawner.shared.SpawnEnemies(portals.RandomItem(), this, points, enemies);
    }

    public void SpawnFaries(int count)
    {

    }

    public bool hasEnemies()
    {
        return enemies.childCount > 0;
    }
}
