using UnityEngine;

[System.Serializable]
public class RangeDeformer {
    public float forwardMultiplier = 0.9f;
    public float baseMultiplier = 0.5f;
    /// <summary>
    /// The result is at least min; when dot is 1 and the default multipliers apply, the upper limit
    /// is 1.4 times range.
    /// </summary>
    public float DeformDistance(float dis, float min, float range, float dot)
    {
        return Mathf.Clamp(dis, min, forwardMultiplier * range + baseMultiplier * range * dot);
    }
}
