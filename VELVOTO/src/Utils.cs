using UnityEngine;

public static class Utils
{
    public static float AngleToRadians(float angle)
    {
        return angle * Mathf.Deg2Rad;
    }

    public static Vector2 ToVector2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static Vector2 Clone(this Vector2 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static void ResetTransform(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    /// <summary>
    /// Lerps along evenly spaced colours: t = 0 gives the first, t = 1 the last.
    /// </summary>
    public static Color MultiLerp(Color[] colors, float t)
    {
        if (colors.Length == 1)
            return colors[0];

        float scaled = Mathf.Clamp01(t) * (colors.Length - 1);
        int i = (int)Mathf.Min(scaled, colors.Length - 2);
        return Color.Lerp(colors[i], colors[i + 1], scaled - i);
    }

    /// <summary>
    /// Left [0] and right [1] outlines of a line of the given width, mitred at the joints. A closed
    /// line repeats its first point as its last, so both ends join across that seam.
    /// </summary>
    public static Vector2[][] GenerateTwoOffsets(Vector2[] points, float width, bool closed)
    {
        int n = points.Length;
        var left = new Vector2[n];
        var right = new Vector2[n];

        for (int i = 0; i < n; i++)
        {
            Vector2 prev = i > 0 ? points[i - 1] : (closed ? points[n - 2] : points[i]);
            Vector2 next = i < n - 1 ? points[i + 1] : (closed ? points[1] : points[i]);

            Vector2 inNormal = Normal(points[i] - prev);
            Vector2 outNormal = Normal(next - points[i]);
            if (i == 0 && !closed) inNormal = outNormal;
            if (i == n - 1 && !closed) outNormal = inNormal;

            Vector2 miter = (inNormal + outNormal).normalized;
            float length = 0.5f * width / Mathf.Max(Vector2.Dot(miter, inNormal), 0.1f);

            left[i] = points[i] + miter * length;
            right[i] = points[i] - miter * length;
        }

        return new Vector2[][] { left, right };
    }

    private static Vector2 Normal(Vector2 direction)
    {
        direction = direction.normalized;
        return new Vector2(-direction.y, direction.x);
    }
}
