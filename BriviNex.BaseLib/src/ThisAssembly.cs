/// <summary>
/// Constants of this assembly.
/// </summary>
internal static class ThisAssembly
{
    /// <summary>
    /// The version of this assembly.
    /// </summary>
    public const string AssemblyVersion = AssemblyProperties.AssemblyVersion;

    /// <summary>
    /// The public key token of this assembly.
    /// </summary>
    public const string PublicKeyToken = BriviNex.BaseLib.PublicKeyTokens.BriviNex2004;
}
