using System;
using UnityEngine;

/// <summary>
/// Range mapping shared by the camera, HUD, obstacle and speed line scripts.
/// </summary>
public class MathS
{
    /// <summary>
    /// Maps value from fromMin..fromMax onto from..to: fromMin gives from, fromMax gives to, and
    /// values outside the range are clamped to its ends, as Mathf.Lerp clamps.
    /// </summary>
    public static float SuperLerp(float from, float to, float fromMin, float fromMax, float value)
    {
        return Mathf.Lerp(from, to, (value - fromMin) / (fromMax - fromMin));
    }
}
