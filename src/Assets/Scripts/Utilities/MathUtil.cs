using UnityEngine;

/// <summary>
/// Trigonometry on angles in degrees.
/// </summary>
public static class MathUtil
{
    public static float Cos(float degrees)
    {
        return Mathf.Cos(degrees * Mathf.Deg2Rad);
    }

    public static float Sin(float degrees)
    {
        return Mathf.Sin(degrees * Mathf.Deg2Rad);
    }
}
