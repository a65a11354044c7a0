using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    partial class DAItemGroupArguments
    {
        /// <summary>
        /// Initializes an instance with the machine name and server class of the OPC server, the
        /// item Id and requested data type of the item, the group parameters and a state object.
        /// </summary>
        public DAItemGroupArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int requestedUpdateRate, float percentDeadband, [CanBeNull] object state)
            : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType),
                new DAGroupParameters(requestedUpdateRate, percentDeadband), state)
        {
        }
    }
}
