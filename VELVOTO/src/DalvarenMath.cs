/// <summary>
/// Two math helpers: linear range remapping, and an angle signed by the cross product's Y axis.
/// </summary>
public static class DalvarenMath
{
    public static float MapRange(float Value, float InRangeA, float InRangeB, float OutRangeA, float OutRangeB)
    {
        if (InRangeB == InRangeA)
        {
            return OutRangeA;
        }

        // MapRange(5, 0, 10, 100, 200) gives 5*100/10+100 = 150; inputs outside the input range
        // extrapolate.
        return ((Value - InRangeA) * (OutRangeB - OutRangeA) / (InRangeB - InRangeA)) + OutRangeA;
    }


    public static float SignedAngle(UnityEngine.Vector3 a, UnityEngine.Vector3 b)
    {
        float angle = UnityEngine.Vector3.Angle(a, b);
        return angle * UnityEngine.Mathf.Sign(UnityEngine.Vector3.Cross(a, b).y);
    }
}
