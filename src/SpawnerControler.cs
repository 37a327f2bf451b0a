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
        // Shrinks by SpawnDuration a second, whatever the frame rate.
        spawnTime -= Levelmanager.Instance.SpawnDuration * Time.deltaTime;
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
