/*
 * Extension methods that read one world coordinate of a transform, or replace one world or local
 * coordinate while keeping the other two.
 */
using UnityEngine;

/// <summary>
/// Reads or replaces one coordinate of a transform's position (or local position).
/// </summary>
public static class TransformExtensions
{
    public static float GetX(this Transform t) { return t.position.x; }
    public static float GetY(this Transform t) { return t.position.y; }
    public static float GetZ(this Transform t) { return t.position.z; }

    /// <summary>
    /// Position is a Vector3 struct returned by value, so the coordinate is changed on a copy that
    /// is then written back whole.
    /// </summary>
    public static void SetX(this Transform t, float x) { Vector3 p = t.position; p.x = x; t.position = p; }
    public static void SetY(this Transform t, float y) { Vector3 p = t.position; p.y = y; t.position = p; }
    public static void SetZ(this Transform t, float z) { Vector3 p = t.position; p.z = z; t.position = p; }

    public static void SetLocalY(this Transform t, float y) { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }
    public static void SetLocalZ(this Transform t, float z) { Vector3 p = t.localPosition; p.z = z; t.localPosition = p; }
}
