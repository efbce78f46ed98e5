/*
 * Bobs the object vertically: each frame sets its Rigidbody2D velocity to (0, speedY), and every
 * levitateSpeed seconds speedY flips sign.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Levitate : MonoBehaviour {
	public float speedY;
	public float levitateSpeed;
	
	private Vector2 movement;

	void Start () {

		InvokeRepeating ("changeDirection", 0f, levitateSpeed);
	}

	// Update is called once per frame
	void Update () {
		levitate();
	}

	public void levitate(){

		movement = new Vector2(0, speedY);
		GetComponent<Rigidbody2D>().velocity = movement;
	}
	
	public void changeDirection(){
		speedY = speedY*-1f;
	}
}
