/// <summary>
/// Constants of this assembly.
/// </summary>
internal static class AssemblyInformation
{
    /// <summary>
    /// The version of this assembly.
    /// </summary>
    public const string AssemblyVersion = AssemblyProperties.AssemblyVersion;

    /// <summary>
    /// The public key token of the main assemblies.
    /// </summary>
    public const string MainAssemblyPublicKeyTokenString = BriviNex.BaseLib.PublicKeyTokens.BriviNex2004;
}
