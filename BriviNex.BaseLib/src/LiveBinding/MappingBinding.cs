using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Base class for components binding .NET components.
    /// </summary>
    /// <seealso cref="AbstractBinder"/>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [ToolboxItem(false)]
    public class MappingBinding : BindingBase
    {
        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private AbstractMapper _currentMapper;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private AbstractMapping _currentMapping;

        #endregion

        /// <summary>Protected constructor; avoids direct instantiation.</summary>
        protected MappingBinding()
        {
        }

        /// <summary>
        /// Protected constructor; avoids direct instantiation. Copy constructor.
        /// </summary>
        /// <param name="binding">Other binding to copy from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected MappingBinding([NotNull] MappingBinding binding)
            : base(binding)
        {
            // Parameter validation
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(binding, null), "binding");
        }

        /// <summary>
        /// Protected constructor; avoids direct instantiation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected MappingBinding([NotNull] IContainer container)
            : base(container)
        {
            // Parameter validation
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(container, null), "container");
        }

        /// <summary>
        /// Current mapper.
        /// </summary>
        /// <value>
        /// Current mapper.
        /// </value>
        /// <remarks>
        /// <para>
        /// <see cref="MappingReaderWriter"/> is never mapped directly. Therefore, this property will never
        /// return a value of this specific type.
        /// </para>
        /// </remarks>
        [CanBeNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AbstractMapper CurrentMapper
        {
            [DebuggerStepThrough]
            get { return _currentMapper; }
        }

        /// <summary>
        /// Current mapping.
        /// </summary>
        /// <value>
        /// Current mapping.
        /// </value>
        [CanBeNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AbstractMapping CurrentMapping
        {
            [DebuggerStepThrough]
            get { return _currentMapping; }
        }

        /// <summary>
        /// Performs additional custom actions after attaching the binding.
        /// </summary>
        /// <seealso cref="BindingBase.Attach"/>
        /// <seealso cref="BindingBase.AfterDetach"/>
        protected override void AfterAttach()
        {
            base.AfterAttach();

            // A direct cast: attaching to a binder that is not a MappingBinder throws
            // InvalidCastException after CurrentBinder is already set.
            MappingBinder mappingBinder = (MappingBinder) CurrentBinder;
            AbstractMapper mapper = mappingBinder.Mapper;

            var mappingSource = CreateMappingSource();
            var mapping = CreateMapping();
            // The source, mapping and linking target are all created before DefineMapping, so a
            // failure in any of them leaves the mapper untouched.
            var linkingTarget = CreateLinkingTarget();
            // Call the mapper
            mapper.DefineMapping(mappingSource, mapping, linkingTarget, new string[] {});
            // These are recorded only after DefineMapping returns; if it throws, AfterDetach will
            // later find CurrentMapper null.
            SetCurrentMapperAndMapping(mapper, mapping);
        }

        /// <summary>
        /// Performs additional custom actions after detaching the binding.
        /// </summary>
        /// <seealso cref="BindingBase.Detach"/>
        /// <seealso cref="BindingBase.AfterAttach"/>
        protected override void AfterDetach()
        {
            base.AfterDetach();

            // This needs the mapper and mapping set by AfterAttach; they are cleared only after
            // the mapping has been removed.
            CurrentMapper.UndefineMapping(CurrentMapping);
            SetCurrentMapperAndMapping(null, null);
        }

        /// <summary>
        /// Creates a new mapping which this mapper object will use to look up the information from the OPC server
        /// and bind it in the .NET client program.
        /// </summary>
        /// <returns>
        /// A new mapping.
        /// </returns>
        [NotNull]
        protected virtual AbstractMapping CreateMapping()
        {
            // Derived classes must override this; the base throws, so attaching a plain
            // MappingBinding fails.
            throw new NotImplementedException("abstract");
        }

        /// <summary>
        /// Creates a new source of mappings which the mapper is to work on.
        /// </summary>
        /// <returns>
        /// A new mapping source.
        /// </returns>
        [NotNull]
        protected virtual AbstractMappingSource CreateMappingSource()
        {
            throw new NotImplementedException("abstract");
        }

        /// <summary>
        /// The mapper and mapping are always set together, so both are either null or set from the
        /// same AfterAttach call.
        /// </summary>
        private void SetCurrentMapperAndMapping([CanBeNull] AbstractMapper mapper, [CanBeNull] AbstractMapping mapping)
        {
            _currentMapper = mapper;
            _currentMapping = mapping;
        }
    }
}
