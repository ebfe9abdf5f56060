using UnityEngine;

public class CameraFollower : MonoBehaviour {

	public GameObject Target;
	public Vector3 Offset;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Target)
		{			
			// At 100 fps the factor is 0.1, closing a tenth of the gap each frame.
			transform.position = Vector3.Lerp(transform.position, Target.transform.position + Offset, Time.deltaTime*10);
		}
	}
}
