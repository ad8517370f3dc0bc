using UnityEngine;

/// <summary>
/// Unlike ObjectImpactHandler, it never deactivates: every entry by a "Vehicle" object sends
/// impact.
/// </summary>
public class ObjectImpactHandler_Persistent : MonoBehaviour {

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.ToString().Contains("Vehicle"))
        {
            if (!collision.gameObject.ToString().Contains("AI"))
            {
                Shake.shakeInt = 100;
            }
            collision.gameObject.SendMessage("impact");
        }
    }
}
