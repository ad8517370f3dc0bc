using UnityEngine;

/// <summary>
/// Spins the object by a fixed angle every frame, with no condition.
/// </summary>
public class WheelTurnMenu : MonoBehaviour {

    public Vector3 turn = new Vector3(50, 0, 0);
    
    void Update () {
        transform.Rotate(turn);
	}
}
