/*
 * Keeps the level looping by treating the child zones as an ordered ring sorted by left x. Start
 * lays them edge to edge, registers each crystal with GD and its matching alert, and derives
 * distance per sprite frame and per degree from the total length. Each Update, once the camera is
 * inside exactly one zone, moves the far zone around whenever the camera enters the first or last
 * slot. It then sets the giant crystal frame and currentDegree from camera x.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ZoneManager : MonoBehaviour
{
    public List<LevelZone> zones;
    private LevelZone primary;

    public float disPerFrame;
    public float disPerDegree;

    public float currentDegree;

    public static ZoneManager shared;

    private void Awake()
    {
        shared = this;
    }

    void Start()
    {
        zones = GetComponentsInChildren<LevelZone>().ToList();
        zones.Sort((a, b) => { return a.LeftX().CompareTo(b.LeftX()); });
        // With three zones, this places the first and last zones flush against the middle one.
        zones.First().SetRight(zones[1].LeftX());
        zones.Last().SetLeft(zones[1].RightX());

        zones.ForEach(z=>{
            GD.crystals.Add(z.crystal);
        });

        for (int i = 0; i < GD.crystals.Count; i++) {
            EnemySpawner.shared.alerts[i].crystal = GD.crystals[i];
        }

        float length = zones.Last().RightX() - zones.First().LeftX();
        // For example, length 360 with 20 sprites gives 3 units per frame, so the sprites cycle
        // six times over the full length.
        disPerFrame = length / (GiantCrystal.shared.sprites.Count * 6.0f);
        disPerDegree = length / 360.0f;

    }

    void Update()
    {
        List<LevelZone> search = zones.FindAll(z => z.IsPrimary());
        // Skipped when the camera is inside no zone, such as exactly on a marker.
        if (search.Count == 1) {
            primary = search.First();
            int current = zones.IndexOf(primary);
            // Entering the first slot moves the last zone to the left end, so a zone always lies
            // beyond the camera on both sides.
            if (current == 0) {
                LevelZone oldLast = zones.Last();
                zones.Remove(oldLast);
                oldLast.SetRight(zones.First().LeftX());
                zones.Insert(0, oldLast);
            }
            else if (current == 2) {
                LevelZone oldFirst = zones.First();
                zones.Remove(oldFirst);
                oldFirst.SetLeft(zones.Last().RightX());
                zones.Add(oldFirst);
            }
            
        }
        GiantCrystal.shared.SetIndex((int)Mathf.Floor(Cam.main.transform.position.x / disPerFrame));
        currentDegree = Cam.main.transform.position.x / disPerDegree;
        
    }
}
