using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    partial class DAReadItemArguments
    {
        /// <summary>
        /// Initializes an instance with the machine name and server class of the OPC server, the
        /// item Id and requested data type of the item, the value age to read by and a state object.
        /// </summary>
        public DAReadItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int valueAge, [CanBeNull] object state)
            : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType),
                new DAReadParameters(valueAge), state)
        {
        }
    }
}
