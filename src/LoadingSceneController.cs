/*
 * Loads levelName asynchronously when the scene starts and copies the operation's progress into
 * loadingBar every frame once loading has begun.
 */
using UnityEngine;
using System.Collections;

public class LoadingSceneController : MonoBehaviour {
	
	public string levelName = "MainGame";
	public UISlider loadingBar;
	
	private AsyncOperation async;
	private bool isLoading = false;
	
	// Use this for initialization
	void Start () {
		loadingBar.value = 0.0f;		
		StartLoading ();
	}
	
	// Update is called once per frame
	void Update () {
		if(isLoading == true){
		Debug.Log (async.progress);		
			loadingBar.value = async.progress;
		}
	}
	public void StartLoading(){
		StartCoroutine("load");
	}
	IEnumerator load() {
		isLoading = true;
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}
}
