using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    partial class EasyDAItemSubscriptionArguments
    {
        /// <summary>
        /// Copy constructor. The descriptors and group parameters are copied too; the callback and
        /// the state object are shared.
        /// </summary>
        public EasyDAItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments)
            : this(itemSubscriptionArguments, itemSubscriptionArguments.Callback)
        {
        }

        /// <summary>
        /// Initializes an instance with copies of the descriptors and group parameters, and the
        /// state object, of a <see cref="DAItemGroupArguments"/> object.
        /// </summary>
        public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args)
            : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor),
                new DAGroupParameters(args.GroupParameters), args.State)
        {
        }

        /// <summary>
        /// Initializes an instance with the machine name and server class of the OPC server, the
        /// item Id and requested data type of the item, the group parameters, a callback and a
        /// state object.
        /// </summary>
        public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int requestedUpdateRate, float percentDeadband,
            [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
            : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType),
                new DAGroupParameters(requestedUpdateRate, percentDeadband), callback, state)
        {
        }
    }
}
