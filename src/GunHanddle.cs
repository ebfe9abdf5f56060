using UnityEngine;

public class GunHanddle : MonoBehaviour {

	public WeaponController weapon;

	// Use this for initialization
	void Start () {
		// A WeaponController must exist on this object or a child, or Start throws.
		weapon = transform.GetComponentInChildren(typeof(WeaponController)).GetComponent<WeaponController>();
	}
	
	// Update is called once per frame
	void Update () {

		// GetButton is true every frame the button is held, so firing and switching repeat while
		// held.
		if(Input.GetButton("Fire1"))		
			if(weapon)		
			weapon.LaunchWeapon();		

		if(Input.GetButton("Fire2"))		
			if(weapon)		
			weapon.SwitchWeapon();		
	}
}
