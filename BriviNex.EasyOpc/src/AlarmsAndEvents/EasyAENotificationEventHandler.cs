namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

    using JetBrains.Annotations;

    /// <summary>
    /// Represents the method that handles the <c>Notification</c> event of an OPC-AE client.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An instance of <c>EasyAENotificationEventArgs</c> class containing the event data.</param>
    /// <threadsafety static="true" instance="true"/>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    public delegate void EasyAENotificationEventHandler([NotNull] object sender, [NotNull] EasyAENotificationEventArgs e);
}
