/*
 * Spawns enemies on a timetable read from a tab-separated resource. Start loads three enemy
 * prefabs, keeps the rows for this spawnId and starts SpawnLoop. Each step, SpawnLoop spawns the
 * rows that have come due, and HasWaves tells whether rows remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour {
    public string spawnerFile = "SpawnData/level1-1";

    public int spawnId = 0;

    private GameObject[] enemyPrefab;

    private class SpawnItem {
        public float time;
        public int enemyId;
        public int count = 1;
    }
    private List<SpawnItem> list = new List<SpawnItem>();

    private float startTime;
    private float step = 1f;
    private float lastSpawned;

    void Start () {
        startTime = Time.time;
        enemyPrefab = new GameObject[3];
        enemyPrefab[0] = Resources.Load("Enemies/monster_01") as GameObject;
        enemyPrefab[1] = Resources.Load("Enemies/monster_02") as GameObject;
        enemyPrefab[2] = Resources.Load("Enemies/monster_03") as GameObject;
        TextAsset file = Resources.Load<TextAsset>(spawnerFile);
        if (file != null) {            
            string[] lines = file.text.Split('\n');
            float time = 0;
            for (int i = 0; i < lines.Length; ++i) {
                string[] line = lines[i].Trim().Split('\t');
                // Rows need four columns: spawner id, time, enemy id and count. Rows whose time
                // isn't numeric, such as a header, are skipped.
                if (line.Length > 3 && float.TryParse(line[1].Trim(), out time)) {
                    if (spawnId == int.Parse(line[0].Trim())) {
                        SpawnItem item = new SpawnItem();
                        item.time = float.Parse(line[1].Trim());
                        item.enemyId = int.Parse(line[2].Trim());
                        item.count = int.Parse(line[3].Trim());
                        list.Add(item);
                    }
                }
            }                
            StartCoroutine(SpawnLoop());
        }
    }

    public IEnumerator SpawnLoop() {
        while (true) {
            lastSpawned = Time.time - startTime;
            yield return new WaitForSeconds(step);
            float ctime = Time.time - startTime;
            foreach (SpawnItem si in list) {
                // A row fires once, in the tick whose window holds its time. With lastSpawned 4
                // and ctime 5, a row at 5 spawns, while a row at 4 fired in the tick before.
                if (ctime >= si.time && si.time > lastSpawned) {
                    for (int i = 0; i < si.count; ++i)
                        Spawn(si.enemyId);
                }
            }
        }            
    }

    private void Spawn(int id) {
        // Ids outside the three loaded prefabs are ignored. The enemy appears within half a unit
        // of the spawner, raised by its BotController offsetY.
        if (id >= 0 && id < enemyPrefab.Length) {
            GameObject ob = Instantiate(enemyPrefab[id]);
            float py = ob.GetComponent<BotController>().offsetY;
            ob.transform.position = transform.position + new Vector3(Random.Range(-0.5f, 0.5f), py, Random.Range(-0.5f, 0.5f));
        }
    }

    public bool HasWaves() {
        float ctime = Time.time - startTime;
        foreach (SpawnItem si in list) {
            // Rows up to one second past due still count, so at ctime 10 a row at 9.5 keeps this
            // true.
            if (si.time > ctime-1)
                return true;
        }
        return false;
    }
}
