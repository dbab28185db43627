/*
 * Each enable randomly makes the pickup either bullet-proof or destroy-all and tints its child
 * particles to match.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pickup : MonoBehaviour {

	public bool bulletProof;
	public bool destroyAll;

	public Color bulletProofColor;
	public Color destroyAllColor;

	private List<ParticleSystem> particles;
	
	void OnEnable () {
		bulletProof = false;
		destroyAll = false;
		// Child particles are collected only when the list is missing or empty.
		if (particles == null || particles.Count == 0) {
			particles = new List<ParticleSystem> ();
			foreach(ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
			{
				particles.Add(p);
			}
		}

		// The integer Range excludes its upper bound, so rnd is 1 or 2, an even split.
		int rnd = Random.Range (1, 3);
		if (rnd == 1) {
			bulletProof = true; 
			UpdateColor (bulletProofColor);
		} else {
			destroyAll = true; 
			UpdateColor (destroyAllColor);
		}
	}

	void UpdateColor(Color color) {
		foreach (ParticleSystem p in particles) {
			p.startColor = color;
		}
	}

	public Color getActiveColor() {
		if (bulletProof)
			return bulletProofColor;

		return destroyAllColor;
	}
}
