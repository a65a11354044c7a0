namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Kinds of COM interfaces, as named by <see cref="InterfaceKindAttribute"/>.
    /// </summary>
    public enum ComInterfaceKind
    {
        /// <summary>
        /// The ActiveXDual kind.
        /// </summary>
        ActiveXDual,

        /// <summary>
        /// The AutoDual kind.
        /// </summary>
        AutoDual,

        /// <summary>
        /// The AutomationDual kind.
        /// </summary>
        AutomationDual,

        /// <summary>
        /// The AutomationOnlyInterface kind.
        /// </summary>
        AutomationOnlyInterface,

        /// <summary>
        /// The AutomationVisibleInterface kind.
        /// </summary>
        AutomationVisibleInterface,

        /// <summary>
        /// The CollaborationObject kind.
        /// </summary>
        CollaborationObject,

        /// <summary>
        /// The Collection kind.
        /// </summary>
        Collection,

        /// <summary>
        /// The ComOnly kind.
        /// </summary>
        ComOnly,

        /// <summary>
        /// The ConcreteClassInterface kind.
        /// </summary>
        ConcreteClassInterface,

        /// <summary>
        /// The Default kind.
        /// </summary>
        Default,

        /// <summary>
        /// The Dictionary kind.
        /// </summary>
        Dictionary,

        /// <summary>
        /// The Dispatch kind.
        /// </summary>
        Dispatch,

        /// <summary>
        /// The DispatchOrVTable kind.
        /// </summary>
        DispatchOrVTable,

        /// <summary>
        /// The Dual kind.
        /// </summary>
        Dual,

        /// <summary>
        /// The DualInterface kind.
        /// </summary>
        DualInterface,

        /// <summary>
        /// The DualPlusEnumeratorBased kind.
        /// </summary>
        DualPlusEnumeratorBased,

        /// <summary>
        /// The DualWithDefaultMemberAttributeOnClass kind.
        /// </summary>
        DualWithDefaultMemberAttributeOnClass,

        /// <summary>
        /// The IDispatch kind.
        /// </summary>
        IDispatch,

        /// <summary>
        /// The IDispatch3 kind.
        /// </summary>
        IDispatch3,

        /// <summary>
        /// The Mapped kind.
        /// </summary>
        Mapped,

        /// <summary>
        /// The Predefined kind.
        /// </summary>
        Predefined,

        /// <summary>
        /// The PureClassicCom kind.
        /// </summary>
        PureClassicCom,
    }
}
