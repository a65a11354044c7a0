/// <summary>
/// Assembly-specific constants.
/// </summary>
internal static class AssemblyProperties
{
    /// <summary>
    /// Every full name in both AssemblyNames classes embeds this version string.
    /// </summary>
    public const string AssemblyVersion = "5.35.442.1";
    public const string AssemblyFileVersion = "5.35.442.1";
}
