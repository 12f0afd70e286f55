/*
 * Moves its object along a fixed three-leg path, one leg per stage, and then destroys it. The legs
 * go up 50 units, then to (-100, -70), then straight down to y -220. Each leg ends on the frame
 * MathUtils.Move reports no further movement.
 */
using UnityEngine;

public class LocketHintMoveAnim2 : MonoBehaviour {

	private int stage = 0;
	private Vector3 dest;

	
	void Start() {
		
	}

	public void CollectJar() {
		JarHint.CollectJar();
	}
	
	void Update () {
		
		// Stage 0 lasts one frame. It fixes the first target from the position at that moment.
		switch(stage) {

		case 0:
			stage = 1;
			dest = new Vector3(transform.position.x, transform.position.y + 50, transform.position.z);
			break;

		case 1:
			Vector3 tmp;
			bool moving = MathUtils.Move(transform.position, dest, 70 * Time.deltaTime, out tmp);
			transform.position = tmp;
			if(moving == false) {
				stage = 2;				
				dest = new Vector3(-100, -70, transform.position.z);
			}
			break;
		case 2:
			moving = MathUtils.Move(transform.position, dest, 70 * Time.deltaTime, out tmp);
			transform.position = tmp;
			if(moving == false) {
				stage = 3;
				dest = new Vector3(transform.position.x, -220, transform.position.z);
			}
			break;
		case 3:
			moving = MathUtils.Move(transform.position, dest, 150 * Time.deltaTime, out tmp);
			transform.position = tmp;
			if(moving == false) {
				DestroyImmediate(this.gameObject);
			}
			break;
		}
	}
}
