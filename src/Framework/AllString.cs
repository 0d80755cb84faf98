using UnityEngine;

/// <summary>
/// 所有字符串
/// </summary>
public class AllString
{
    /// <summary>
    /// Const values are copied into each caller at compile time.
    /// </summary>
    public const string _s = "";
    public const string OcName = "垃圾计划";
}
