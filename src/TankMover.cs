/*
 * Moves a player tank from input. Fire1 launches the child weapon. The horizontal axis turns the
 * tank at TurnSpeed degrees per second, and the vertical axis drives it forward at Speed units per
 * second.
 */
using UnityEngine;

public class TankMover : MonoBehaviour {

	public WeaponController weapon;


	public float Speed = 20.0f;
	public float TurnSpeed = 100.0f;

	// Use this for initialization
	void Start () {
		weapon = transform.GetComponentInChildren(typeof(WeaponController)).GetComponent<WeaponController>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetButton("Fire1"))		
			if(weapon)		
			weapon.LaunchWeapon();		

		transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * TurnSpeed * Time.deltaTime, 0));
		
		transform.position += transform.forward * Input.GetAxis("Vertical") * Speed * Time.deltaTime;
	}
}
