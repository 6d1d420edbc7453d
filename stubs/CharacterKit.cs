// Replacements for the character kit's PlayerAnimationC, CharacterMotorC, StatusC and
// RotateObjectC, with only the members the scripts call.
using UnityEngine;

public class PlayerAnimationC : MonoBehaviour {
	// The player's input, set by the host.
	public float moveHorizontal;
	public float moveVertical;
	public AnimationClip idle;
	public AnimationClip run;
	public AnimationClip left;
	public AnimationClip right;
}

public class CharacterMotorC : MonoBehaviour {
	public CharacterMotorMovement movement = new CharacterMotorMovement();
}

public class CharacterMotorMovement {
	public float maxForwardSpeed;
	public float maxSidewaysSpeed;
}

public class StatusC : MonoBehaviour {
	public bool dead;

	public void Death () {
		dead = true;
	}
}

public class RotateObjectC : MonoBehaviour {
	// Degrees per second.
	public Vector3 rotate = new Vector3(0, 360, 0);

	void Update () {
		transform.Rotate(rotate * Time.deltaTime);
	}
}
