using BriviNex.BaseLib.ComponentModel.Linking;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// Represents the method that will handle an event that has copied data as its event data and an
    /// additional custom object.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(true)]
    public delegate void DataEventHandler(
        [JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] DataEventArgs e);

    /// <summary>
    /// Represents the method that will handle an event that has copied data as its event data and an
    /// additional custom object of a specified type.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    [System.CLSCompliant(false)]
    public delegate void DataEventHandler<TData>(
        [JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] DataEventArgs<TData> e);

    /// <summary>
    /// Represents a method that will handle an event that has copied data as its event data and an
    /// additional custom object of a specified type.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public delegate void DataEventHandler<TData, TTarget>(
        [JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] DataEventArgs<TData, TTarget> e)
        where TTarget : class;
}
