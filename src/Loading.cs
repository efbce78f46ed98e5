/*
 * Exposes the scene's loading Canvas through a static Instance; showLoading enables it and must
 * run after Start has cached the Canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	private Canvas loadingCanvas;

	public static Loading Instance;

	//---------  Lifecycle Methods  -------

	void Awake() {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		loadingCanvas = GetComponent<Canvas>();
	}

	public void showLoading () {
		loadingCanvas.enabled = true;
	}
}
