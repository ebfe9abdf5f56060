/*
 * Turns this object toward the nearest object with one of the listed tags and fires a random
 * weapon slot while roughly facing it. With no target, Update searches the tags for the closest
 * object. A held target is dropped three seconds after it was picked, which forces a new search.
 */
using UnityEngine;

public class AILook : MonoBehaviour {

	public string[] TargetTag = new string[1]{"Enemy"};
	int indexWeapon;

	GameObject target;

	WeaponController weapon;

	float timeAIattack;

	void Start() {


		weapon = GetComponent<WeaponController>();

	}

	// Update is called once per frame
	void Update() {
	

		if(target)
		{
			Quaternion lookRotation = Quaternion.LookRotation(target.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * 3);
		
			Vector3 direction = (target.transform.position - transform.position).normalized;		

			float dotTest = Vector3.Dot(direction, transform.forward);

			// A dot product above 0.9 means the target is within about 26 degrees of forward, so
			// firing waits until the turn is nearly done.
			if(dotTest > 0.9f)
			if(weapon)			
			weapon.LaunchWeapon(indexWeapon);

			if(Time.time > (timeAIattack + 3.0f))
			target = null;

		}
		else
		{
			for (int i = 0; i < TargetTag.Length; ++i ) 
			{
				if(GameObject.FindGameObjectsWithTag(TargetTag[i]).Length>0)
				{					
						var gameObjectsWithTag = GameObject.FindGameObjectsWithTag(TargetTag[i]);
				
					// The distance resets for each tag, so the closest object of a later tag with
					// matches replaces any pick from an earlier tag.
					float closestDistance = int.MaxValue;

					for (int j = 0; j < gameObjectsWithTag.Length; j++) 
					{
						float dist = Vector3.Distance(gameObjectsWithTag[j].transform.position, transform.position);
			
						if(closestDistance > dist)
						{								
							closestDistance = dist;
						
							target = gameObjectsWithTag[j];

							if(weapon)
							indexWeapon = Random.Range(0, weapon.WeaponLists.Length);

							timeAIattack = Time.time;
						}						
					}					
				}		
			}
		}
	}
}
