/*
 * Sweeps the net between x -2.45 and 2.45 by speed units per frame once the first basket is
 * scored; speed is static so NetCode can raise it, and Start resets it to 0.025.
 */
using UnityEngine;

public class NetMovementScript : MonoBehaviour {

	bool leftMovement, rightMovement;
	public static float speed;
	void Start () {
		speed = 0.025f;
		leftMovement = true;
	}
	
	// Update is called once per frame
	void Update () {
		// At an edge the two flags swap, so the other block moves the net back.
		if (GameManagerScript.score > 0) {
						if (leftMovement) {
								if (this.transform.position.x > -2.45f) {
										this.transform.Translate (-speed, 0f, 0f);
								} else {
										leftMovement = false;
										rightMovement = true;
								}
						}

						if (rightMovement) {
								if (this.transform.position.x < 2.45f) {
										this.transform.Translate (speed, 0f, 0f);
								} else {
										rightMovement = false;
										leftMovement = true;
								}
						}

				}
	}
}
