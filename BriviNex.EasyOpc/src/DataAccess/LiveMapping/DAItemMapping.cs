using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// DA item mapping.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class does not override the <c>Equals</c> and <c>GetHashCode</c> methods at this time.
    /// As they are specified by the <see cref="AbstractMapping"/> base class,
    /// the decision not to override them is binding for all derived classes.
    /// </para>
    /// </remarks>

    [ComVisible(false)]
    public abstract class DAItemMapping : AbstractMapping
    {
#region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Mapping or mapping source which is the parent for this mapping.</param>
        /// <param name="itemType">Type of the OPC item which is the source of the value being mapped.</param>
        /// <param name="kind">How the OPC Data Access item will be mapped.</param>

        protected DAItemMapping([CanBeNull] AbstractMapping parent, [NotNull] Type itemType, DAItemMappingKind kind)
            : base(parent)
        {
            if (itemType == null)
                throw new ArgumentNullException(nameof(itemType));
            Contract.EndContractBlock();

            this.Kind = kind;
            this.ItemType = itemType;
        }

#endregion

#region Properties

        /// <summary>
        /// The <c>DefaultValue</c> of the <see cref="Kind" /> property.
        /// </summary>
        public const DAItemMappingKind DefaultKind = DAItemMappingKind.Value;

        /// <summary>
        /// The type of OPC item which is the source of the value being mapped.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("The type of OPC item.")]
        public Type ItemType { get; private set; }

        /// <summary>
        /// Specifies how the OPC item will be mapped.
        /// </summary>
        [DefaultValue(DAItemMappingKind.Value)]
        [Description("Specifies how the OPC Data Access item will be mapped.")]
        public DAItemMappingKind Kind { get; private set; }

#endregion

#region Methods

        /// <summary>
        /// Sets the target value from the specified VTQ result.
        /// </summary>
        /// <param name="vtqResult">VTQ result.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void SetResult([NotNull] DAVtqResult vtqResult)
        {
            if (vtqResult == null)
                throw new ArgumentNullException(nameof(vtqResult));
            // Every branch writes to the linking target, so a mapping that is not yet linked is
            // rejected before any switch branch runs.
            if (this.LinkingTarget == null)
                throw new InvalidOperationException(Resource1.DAItemMapping_SetResult_DAVtqResult_LinkingTarget_Null);
            Contract.EndContractBlock();

            switch (this.Kind)
            {
                case DAItemMappingKind.StatusInfo:
                    this.SetTargetValue(typeof(StatusInfo), vtqResult.StatusInfo);
                    break;

                case DAItemMappingKind.Vtq:
                    // Value-derived kinds write nothing when the result carries an exception, so
                    // the target keeps its previous value instead of receiving an invalid one.
                    if (vtqResult.Exception == null)
                    {
                        Type vtqType = this.GetVtqType();
                        // The non-public constructor taking a DAVtq is looked up so the untyped
                        // VTQ can be wrapped in the typed form matching ItemType.
                        object vtq = vtqType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                            new[] {typeof(DAVtq)}, null).Invoke(new object[] {vtqResult.Vtq});
                        this.SetTargetValue(vtqType, vtq);
                    }
                    break;

                case DAItemMappingKind.Value:
                    if (vtqResult.Exception == null)
                        this.SetTargetValue(this.ItemType, vtqResult.Vtq.Value);
                    break;

                case DAItemMappingKind.Timestamp:
                    if (vtqResult.Exception == null)
                        this.SetTargetValue(typeof(DateTime), vtqResult.Vtq.Timestamp);
                    break;

                case DAItemMappingKind.TimestampLocal:
                    if (vtqResult.Exception == null)
                        this.SetTargetValue(typeof(DateTime), vtqResult.Vtq.TimestampLocal);
                    break;

                case DAItemMappingKind.Quality:
                    if (vtqResult.Exception == null)
                        this.SetTargetValue(typeof(DAQuality), vtqResult.Vtq.Quality);
                    break;

                case DAItemMappingKind.Result:
                    // An object item type maps to the untyped result; any other type, for example
                    // int, maps to DAVtqResult of int, built from the untyped result.
                    Type daVtqResultType =
                        this.ItemType == typeof (object)
                            ? typeof (DAVtqResult)
                            : typeof (DAVtqResult<>).MakeGenericType(this.ItemType);
                    object value = daVtqResultType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                        new[] {typeof(DAVtqResult)}, null).Invoke(new object[] {vtqResult});
                    this.SetTargetValue(daVtqResultType, value);
                    break;

                default:
                    // Kinds not handled here, such as ErrorCode, Exception and ErrorMessage, are
                    // handled by the operation-result overload.
                    this.SetResult((OperationResult)vtqResult);
                    break;
            }
        }

        /// <summary>
        /// Sets the target value from the specified operation result.
        /// </summary>
        /// <param name="operationResult">Operation result.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void SetResult([NotNull] OperationResult operationResult)
        {
            if (operationResult == null)
                throw new ArgumentNullException(nameof(operationResult));
            if (this.LinkingTarget == null)
                throw new InvalidOperationException(Resource1.DAItemMapping_SetResult_OperationResult_LinkingTarget_Null);
            Contract.EndContractBlock();

            // Kinds not listed here, such as Value or Quality, are ignored, because a plain
            // operation result carries no VTQ.
            switch (this.Kind)
            {
                case DAItemMappingKind.Result:
                    this.SetTargetValue(typeof(OperationResult), operationResult);
                    break;

                case DAItemMappingKind.ErrorCode:
                    this.SetTargetValue(typeof(int), operationResult.ErrorCode);
                    break;

                case DAItemMappingKind.Exception:
                    this.SetTargetValue(typeof(Exception), operationResult.Exception);
                    break;

                case DAItemMappingKind.ErrorMessage:
                    this.SetTargetValue(typeof(string), operationResult.ErrorMessage);
                    break;
            }
        }

        /// <summary>
        /// Returns the associated VTQ type.
        /// </summary>
        /// <returns>
        /// The VTQ type.
        /// </returns>

        [NotNull]
        internal Type GetVtqType()
        {
            // For example, an ItemType of double gives DAVtq of double, while object gives the
            // untyped DAVtq.
            Type result =
                this.ItemType == typeof (object) ? typeof (DAVtq) : typeof (DAVtq<>).MakeGenericType(this.ItemType);
            return result;
        }

        /// <summary>
        /// Indicates whether the <see cref="ItemType" /> property should be persisted.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the property should be persisted, otherwise <b>false</b>.
        /// </returns>

        private bool ShouldSerializeItemType()
        {
            // The default object item type is not persisted; only a specific item type is written
            // out.
            bool result = this.ItemType != typeof(object);
            return result;
        }
#endregion
    }
}
