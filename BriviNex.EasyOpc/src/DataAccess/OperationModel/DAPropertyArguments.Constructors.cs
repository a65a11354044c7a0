using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    partial class DAPropertyArguments
    {
        /// <summary>
        /// Initializes an instance with the machine name and server class of the OPC server, the
        /// item Id of the node, the property Id and a state object.
        /// </summary>
        public DAPropertyArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId, [CanBeNull] object state)
            : this(new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId),
                new DAPropertyDescriptor(propertyId), state)
        {
        }
    }
}
