/*
 * Each time the object is enabled, copies the inspector values into the first Animator found on it
 * or its children.
 */
using UnityEngine;

public class DefaultAnimation : MonoBehaviour {

	public int animation_int;
	public int WeaponType_int;
	public float speed;
	public bool FullAuto_b;
	public bool Crouch_b;
	
	private Animator anim; 

	void  OnEnable ()
	{
		// The Animator is looked up once and reused on later enables.
		if (!anim)
			anim = GetComponentInChildren<Animator>();
		
		anim.SetInteger("Animation_int",animation_int);
		anim.SetInteger("WeaponType_int",WeaponType_int);
		anim.SetFloat("Speed_f",speed);
		anim.SetBool("FullAuto_b",FullAuto_b);
		anim.SetBool("Crouch_b",Crouch_b);
	}

}
