using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Delegate description

    /// <summary>
    /// Represents the method to handle a <see cref="IEasyDAClient.ItemChanged"/> event.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    public delegate void EasyDAItemChangedEventHandler(
        [NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs e);

    #endregion
}
