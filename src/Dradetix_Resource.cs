using UnityEngine;

public static class Dradetix_Resource
{
    /// <summary>
    /// name is the path under Resources that tbl_Resource gives.
    /// </summary>
    public static Sprite GetSprite(string name)
    {
        return Resources.Load<Sprite>(name);
    }
}
