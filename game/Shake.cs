using UnityEngine;

/// <summary>
/// Chase camera shake. Impacts, landings and boosts set shakeInt; each frame the camera is jolted
/// about its resting place by a random offset in proportion to it, and shakeInt eases back to 0.
/// </summary>
public class Shake : MonoBehaviour {

    public static float shakeInt;

    /// <summary>
    /// Offset per unit of shakeInt, so an impact's 100 moves the camera up to half a unit.
    /// </summary>
    public float amount = 0.005f;
    public float decay = 5.0f;

    private Vector3 lastOffset;

    void Update()
    {
        // The last jolt is taken back first, so the offset never builds up on the resting place.
        Vector3 rest = transform.localPosition - lastOffset;
        lastOffset = new Vector3(Random.Range(-100, 101), Random.Range(-100, 101), 0) * (0.01f * amount * shakeInt);
        transform.localPosition = rest + lastOffset;

        shakeInt = Mathf.Lerp(shakeInt, 0f, decay * Time.deltaTime);
    }
}
