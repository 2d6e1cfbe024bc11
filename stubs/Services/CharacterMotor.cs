// Stand-in for the engine's standard character motor asset: no physics, it moves its object each
// frame along the direction the walking scripts set. Written for this project from those callers.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection;
	private float speed = 6;

	public void Update()
	{
		transform.position = transform.position + inputMoveDirection * speed * Time.deltaTime;
	}
}
