using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    partial class DAItemArguments
    {
        /// <summary>
        /// Initializes an instance with the machine name and server class of the OPC server, the
        /// item Id and requested data type of the item, and a state object.
        /// </summary>
        public DAItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, [CanBeNull] object state)
            : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType), state)
        {
        }
    }
}
