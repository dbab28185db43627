/*
 * Each enable activates one random object from the list, deactivates the rest, and can optionally
 * turn the chosen one about the Y axis.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomObjectFromList : MonoBehaviour {

    public List<GameObject> allObjects;
	public bool randomizeRotation = false;

    void OnEnable () {
        if (allObjects.Count > 0) {
            int rnd = Random.Range(0, allObjects.Count);
            for (int i = 0; i < allObjects.Count; i++) {
                if (i == rnd)
                    allObjects[i].SetActive(true);
                else
                    allObjects[i].SetActive(false);         
            }
			if (randomizeRotation) {
				// Rotate adds to the current rotation, so turns accumulate across enables.
				int rot = Random.Range (0, 360);
				allObjects [rnd].transform.Rotate (new Vector3 (0, rot, 0));
			}
        }
    }
}
