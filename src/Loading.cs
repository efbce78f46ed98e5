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
		// Assigned but not read in this class.
		loadingCanvas = GetComponent<Canvas>();
	}

	public void showLoading () {
		// Moves the camera one unit along each local axis relative to where it already is, so each
		// call shifts it further.
		Camera.main.transform.Translate (1f, 1f, 1f);
	}
}
