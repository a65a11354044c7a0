namespace BriviNex.BaseLib.ComponentModel
{
    #region Using Directives

    using System.ComponentModel;
    using JetBrains.Annotations;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// Abstract class representing a license to use the component, which has an option giving access to parametrized information.
    /// </summary>
    [ComVisible(false)]
    public abstract class ParameterizedLicense : License
    {
        /// <summary>
        /// Determines whether the specified option is allowed.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        public abstract bool IsOptionAllowed([NotNull] string optionName);
    }
}
