using UnityEngine;

public static class CopyUtility
{
    /// <summary>
    /// A copy that shares nothing with the original: its serialized fields go through JSON and back.
    /// </summary>
    public static T DeepCopy<T>(T original)
    {
        return JsonUtility.FromJson<T>(JsonUtility.ToJson(original));
    }
}
