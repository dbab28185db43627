/*
 * Holds pool configuration lists and spawner objects, and resets every spawner's pool on request.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

public class SpawnManager : MonoBehaviour {

    public List<MMMultipleObjectPoolerObject> AllPoolableObjs;
    public List<MMMultipleObjectPoolerObject> AllBossObjs;

    public List<GameObject> spawnerObjs;

    public void ResetSpawnerObjs() {
        foreach (GameObject g in spawnerObjs) {
            // Each spawner needs an MMMultipleObjectPooler, otherwise this call throws.
            g.GetComponent<MMMultipleObjectPooler>().ResetObjectPool();
        }
    }
}
