/*
 * Any 3D collision calls Destroy on this object's MMPoolableObject component.
 */
using UnityEngine;
using MoreMountains.Tools;

public class DestroyOnCollision : MonoBehaviour {
	
	void OnCollisionEnter (Collision collision)
	{
		GetComponent<MMPoolableObject>().Destroy();
	}
}
