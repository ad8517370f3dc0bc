/*
 * Tints this object's material with a fixed colour whose alpha follows the negated Trigger axis;
 * Mathf.Lerp clamps, so positive axis values give zero alpha.
 */
using System;
using UnityEngine;

[Serializable]
public class LightFlareOpacity : MonoBehaviour
{
    float gas = 1f;
    public float red = 1f;
    public float green = 0.25f;
    public float blue = 0.25f;
    
    public virtual void Update()
    {
        float input = (-Input.GetAxis("Trigger")) * this.gas;
        Color lightFlareColor = new Color(this.red, this.green, this.blue, Mathf.Lerp(0, 1f, input));
        this.renderer.material.SetColor("_TintColor", lightFlareColor);
    }

    public virtual void Main()
    {
    }
}
