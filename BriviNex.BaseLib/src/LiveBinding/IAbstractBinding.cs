namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A live binding between some data and a target property.
    /// </summary>
    /// <remarks>
    /// <p>There may be multiple binding providers, each providing one or more types of live bindings.</p>
    /// <p>The <see cref="IAbstractBinding"/> interface can be used to operate on a particular binding independently of the specific provider.</p>
    /// <p>The binding provider must implement the <see cref="IBindingProvider"/> interface, in order to participate
    /// in the <see cref="IBindingProvider.IsBound"/> method.</p>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(true)]
    public interface IAbstractBinding
    {
        /// <summary>
        /// Identifies the value to be set.
        /// </summary>
        [Testing.InvalidValue((string)null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        BaseLib.ComponentModel.ValueTarget ValueTarget {get;}

        /// <summary>
        /// Gets a textual description of the mapping, describing the required behavior of the provider.
        /// For example, this property could return "item1=item1value".
        /// This could can be used in a user interface to describe to a user what will happen during the update,
        /// and/or for documentation purposes.
        /// </summary>
        /// <returns>Textual description of the mapping.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [JetBrains.Annotations.NotNull]
        string GetMappingDescription();

        /// <summary>
        /// Gets a textual description of the source, describing the data update source.
        /// For example, this could return "Simulation (Sinusoid)".
        /// This could can be used in a user interface to describe to a user what will happen during the update,
        /// and/or for documentation purposes.
        /// </summary>
        /// <returns>Textual description of the source.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [JetBrains.Annotations.NotNull]
        string GetSourceDescription();

        /// <summary>
        /// Gets a textual description of the target, describing the required behavior of the provider.
        /// For example, this could return "ExecutiveFrame.SetText(element1, value1)".
        /// This could can be used in a user interface to describe  to a user what will happen during the update,
        /// and/or for documentation purposes.
        /// </summary>
        /// <returns>Textual description of the target.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [JetBrains.Annotations.NotNull]
        string GetTargetDescription();
    }
}
