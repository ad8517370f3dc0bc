/*
 * One-shot hazard. The first object whose name contains "Vehicle" to enter the trigger gets an
 * impact() message and sets off this object's particles. It also sets Shake.shakeInt unless the
 * name contains "AI". The hazard then hides itself and is destroyed once its particles finish.
 */
using UnityEngine;

public class ObjectImpactHandler : MonoBehaviour {

    bool active = true;

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.ToString().Contains("Vehicle") && active)
        {
            transform.particleSystem.Play();
            if (!collision.gameObject.ToString().Contains("AI"))
            {
                Shake.shakeInt = 100;
            }
            collision.gameObject.SendMessage("impact");
            renderer.enabled = false;
            active = false;

        }
    }

	
	// Update is called once per frame
	void Update () {
	
        // Waits until the particle effect has ended, so destroying the object doesn't cut it off.
        if (!active && !transform.particleSystem.isPlaying)
        {
            Destroy(gameObject);
        }
	}
}
