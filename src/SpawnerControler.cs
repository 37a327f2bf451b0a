using System.Collections.Generic;
using UnityEngine;

public class SpawnerControler : MonoBehaviour
{
    [SerializeField] Transform startingPoint;
    [SerializeField] List<GameObject> platform;
    float time;
    [SerializeField] private float spawnTime = 10f;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    void Awake()
    {
        // The first spawn waits a full spawnTime.
        time = spawnTime;
    }
    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;

        if (time <= 0)
        {

            SpawnPlaform();
        }
        // Shrinks per frame, not per second, so the rate depends on frame rate; once spawnTime is
        // zero or below, a platform spawns every frame.
        spawnTime -= Levelmanager.Instance.SpawnDuration;
    }

    void SpawnPlaform()
    {
        time = spawnTime;
        // The platform list must be non-empty.
        GameObject platformSpawned = Instantiate(platform[Random.Range(0, platform.Count)], transform.position, transform.rotation);
        PlatformControler pc = platformSpawned.GetComponent<PlatformControler>();
        pc.TranformTarget = startingPoint;
    }
}
