using UnityEngine;

/// <summary>
/// Spins the object by a fixed angle each frame once HUD_Main.go is set.
/// </summary>
public class WheelTurn : MonoBehaviour {

    public Vector3 turn = new Vector3(30, 0, 0);
    
    void Update () {

        if(HUD_Main.go)
        transform.Rotate(turn);
	}
}
