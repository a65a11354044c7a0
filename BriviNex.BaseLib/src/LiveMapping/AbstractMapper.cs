namespace BriviNex.BaseLib.LiveMapping
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Threading;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.ComponentModel.Linking;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Threading;

    #endregion

    /// <summary>
    /// Implements a mapper - an object responsible for maintaining a particular mapping on a target object,
    /// that is, setting properties to its <see cref="AbstractMapping.MappingSource">mapping source</see>.
    /// </summary>
    /// <remarks>
    ///	<para>
    ///     Under normal circumstances, using this class is preferred over using <see cref="AbstractMapping"/> directly.
    /// </para>
    /// </remarks>
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [ToolboxItem(false)]
    [Designable]
    [DesignerCategory("Component")]
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public abstract class AbstractMapper : Component
    {
        #region Construction

        /// <summary>
        /// Constructor: Initializes a new instance of the <see cref="AbstractMapper"/> class.
        /// </summary>
        /// <param name="mappingProvider">
        /// Provider of type-specific logic.
        /// </param>
        /// <param name="mappingContextTemplate">
        /// Template that will be cloned for each instance—optional.
        /// </param>
        /// <remarks>
        /// <para>
        /// Instance created by this constructor must be explicitly <see cref="IDisposable.Dispose">disposed</see> when
        /// it is no longer needed. Otherwise, there will be a memory leak.
        /// It is only the <see cref="Dispose()">disposal of the container</see> that this instance inherits from
        /// <see cref="Component"/> that is necessary in this case.
        /// </para>
        /// <para>
        /// Calling this protected constructor makes sense only from constructors of derived classes.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentException">
        /// <paramref name="mappingProvider">mappingProvider</paramref> is the wrong kind (type) of provider.
        /// </exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractMapper(
            [NotNull] AbstractMappingProvider mappingProvider,
            [CanBeNull] AbstractMappingContext mappingContextTemplate)
        {
            Contract.Requires<ArgumentNullException>(mappingProvider != null);

            this.MappingProvider = mappingProvider;
            // The template always goes through the provider, even when null.
            // MappingContextTemplate is therefore a provider-made context, which satisfies its
            // non-null setter.
            this.MappingContextTemplate = this.MappingProvider.CreateMappingContext(mappingContextTemplate);
            this.InitializeComponent();
        }

        /// <summary>
        /// Constructor: Initializes a new instance of the <see cref="AbstractMapper"/> class.
        /// </summary>
        /// <param name="container">
        /// Container to add the new instance into.
        /// </param>
        /// <param name="mappingProvider">
        /// Provider of type-specific logic.
        /// </param>
        /// <param name="mappingContextTemplate">
        /// Template that will be cloned for each instance—optional.
        /// </param>
        /// <remarks>
        /// <para>
        /// Instance created by this constructor does not need to be explicitly <see cref="IDisposable.Dispose">disposed</see>;
        /// the explicit <see cref="Dispose()">disposal of the container</see> will take care of it.
        /// </para>
        /// <para>
        /// Calling this protected constructor makes sense only from constructors of derived classes.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentException">
        /// <paramref name="mappingProvider">mappingProvider</paramref> is the wrong kind (type) of provider.
        /// </exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected AbstractMapper(
            [NotNull] IContainer container,
            [NotNull] AbstractMappingProvider mappingProvider,
            [CanBeNull] AbstractMappingContext mappingContextTemplate)
            : this(mappingProvider, mappingContextTemplate)
        {
            Contract.Requires<ArgumentNullException>(mappingProvider != null);
            Contract.Requires<ArgumentNullException>(container != null);

            this.InitializeComponent();
            // Once added, disposing the container also disposes this mapper.
            container.Add(this);
        }

        #endregion

        // ----------------------------------------------------------

        #region Public properties

        private AbstractMappingContext _mappingContextTemplate;

        /// <summary>
        /// A mapping context that will be cloned for each target object.
        /// </summary>
        /// <value>
        /// The value of mapping context.
        /// If <c>null</c>, a new clone of the mapping context instance will be used for each instance.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [NotNull]
        [Browsable(false)]
        public AbstractMappingContext MappingContextTemplate
        {
            get { return this._mappingContextTemplate; }
            set
            {
                Contract.Requires(value != null);
                this._mappingContextTemplate = value;
            }
        }

        /// <summary>
        /// Provider of type-specific logic.
        /// </summary>
        /// <value>
        /// The value of mapping provider.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [NotNull]
        [Browsable(false)]
        public AbstractMappingProvider MappingProvider { get; private set; }

        /// <summary>
        /// Gets list of mappings.
        /// </summary>
        /// <value>
        /// The list of mappings.
        /// </value>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Browsable(false)]
        public IEnumerable<AbstractMapping> Mappings
        {
            get { return this._mappingSet; }
        }

        /// <summary>
        /// Determines whether the operations will be executed outside the calling thread, in the order of arrival.
        /// </summary>
        /// <value>
        /// True to execute operations outside the calling thread; false to execute them within the calling thread.
        /// </value>
        [Description("Determines whether the operations will be executed outside the calling thread, in the order of arrival.")]
        [DefaultValue(false)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool QueuedExecution { get; set; }

        /// <summary>
        /// Raised whenever a linking target cannot be updated with a new value.
        /// </summary>
        /// <seealso cref="RaiseUpdateFailure"/>
        [Description("Raised whenever a linking target cannot be updated with a new value.")]
        [field: NonSerialized]
        public virtual event EventHandler<MappingUpdateFailureEventArgs> UpdateFailure;

        #endregion

        // ----------------------------------------------------------

        #region Public methods

        /// <overloads>
        /// Defines a particular mapping.
        /// </overloads>
        /// <summary>
        /// Defines a particular mapping on a target object handled by this mapper.
        /// </summary>
        /// <param name="mappingSource">
        /// A kind of mapping, for example <c>Caption</c>.
        /// </param>
        /// <param name="mapping">
        /// Mapping instance. By calling this method, it is added to the list of mappings to be maintained by this mapper.
        /// </param>
        /// <param name="linkingTarget">
        /// A linking target that the mapping will be linked to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void DefineMapping(
            [NotNull] AbstractMappingSource mappingSource,
            [NotNull] AbstractMapping mapping,
            [NotNull] AbstractLinkingTarget linkingTarget)
        {
            Contract.Requires<ArgumentNullException>(mappingSource != null);
            Contract.Requires<ArgumentNullException>(mapping != null);
            Contract.Requires<ArgumentNullException>(linkingTarget != null);

            // without the mapping tags
            this.DefineMapping(mappingSource, mapping, linkingTarget, Enumerable.Empty<string>());
        }

        /// <summary>
        /// Defines a particular mapping on a target object handled by this mapper.
        /// </summary>
        /// <param name="mappingSource">
        /// A kind of mapping, for example <c>Caption</c>.
        /// </param>
        /// <param name="mapping">
        /// Mapping instance. By calling this method, it is added to the list of mappings to be maintained by this mapper.
        /// </param>
        /// <param name="linkingTarget">
        /// A linking target that the mapping will be linked to.
        /// </param>
        /// <param name="mappingTags">
        /// Mapping tags to assign to the mapping.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void DefineMapping(
            [NotNull] AbstractMappingSource mappingSource,
            [NotNull] AbstractMapping mapping,
            [NotNull] AbstractLinkingTarget linkingTarget,
            [NotNull] IEnumerable<string> mappingTags)
        {
            Contract.Requires<ArgumentNullException>(mappingSource != null);
            Contract.Requires<ArgumentNullException>(mapping != null);
            Contract.Requires<ArgumentNullException>(linkingTarget != null);
            Contract.Requires<ArgumentNullException>(mappingTags != null);

            // If an equal mapping source is already registered, the parameter is replaced with
            // that registered instance. All mappings of one kind then share a single source
            // object.
            this.AddMappingSource(mappingSource, out mappingSource);
            mappingSource.AddMapping(mapping);

            // Assign linking target and mapping tags
            mapping.LinkingTarget = linkingTarget;
            // The tags are copied into a list, so later changes to the caller's enumeration do not
            // affect the mapping.
            mapping.MappingTags = mappingTags.ToList();

            // The mappings are held in a set, so defining the same mapping instance twice keeps
            // one entry.
            this.AddMapping(mapping);
        }

        /// <overloads>
        /// Maps (sets) a particular data to an object.
        /// </overloads>
        /// <summary>
        /// Maps (sets) a particular data to an object.
        /// </summary>
        /// <param name="targetObject">
        /// The object to map data to.
        /// </param>
        /// <remarks>
        /// This method creates a clone (value copy) of the mapping context, and uses it to map the data.
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public void Map(
            [NotNull] object targetObject)
        {
            Contract.Requires<ArgumentNullException>(targetObject != null);

            // Each call gets a fresh context built from the template, so separate Map calls never
            // share mutable context state.
            this.Map(targetObject, this.MappingProvider.CreateMappingContext(this.MappingContextTemplate));
        }

        /// <summary>
        /// Maps (sets) a particular data to an object.
        /// </summary>
        /// <param name="targetObject">
        /// The object to map data to.
        /// </param>
        /// <param name="mappingContext">
        /// The context to store the data in. Cannot be null.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Map(
            [NotNull] object targetObject,
            [NotNull] AbstractMappingContext mappingContext)
        {
            Contract.Requires<ArgumentNullException>(targetObject != null);
            Contract.Requires<ArgumentNullException>(mappingContext != null);

            // The runtime type is passed, not the declared one, so mappings on a derived type are
            // applied.
            this.MappingProvider.MapType(targetObject.GetType(), targetObject, mappingContext, this);
        }

        /// <summary>
        /// Raises an event notifying someone that a linking target cannot be updated with a new value.
        /// </summary>
        /// <param name="exception">
        /// The exception which occured during the process of updating.
        /// </param>
        /// <param name="mappingSource">
        /// Mapping source of the mapping associated with the target.
        /// </param>
        /// <seealso cref="UpdateFailure"/>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public void RaiseUpdateFailure(
            [NotNull] Exception exception,
            [NotNull] AbstractMappingSource mappingSource)
        {
            Contract.Requires<ArgumentNullException>(exception != null);
            Contract.Requires<ArgumentNullException>(mappingSource != null);

            // The delegate is copied once, so a handler removed on another thread between the null
            // check and the call cannot cause a null invocation.
            EventHandler<MappingUpdateFailureEventArgs> localEvent = this.UpdateFailure;
            if (localEvent != null)
            {
                localEvent.Invoke(this, new MappingUpdateFailureEventArgs(exception, mappingSource));
            }
        }

        /// <summary>
        /// Removes a particular mapping from a mapper so that it is no longer maintained by it.
        /// </summary>
        /// <param name="mapping">
        /// The reference to the mapping to remove.
        /// </param>
        /// <exception cref="KeyNotFoundException">
        /// <paramref name="mapping"/> cannot be found in the collection of mappings.
        /// </exception>
        /// <remarks>
        /// Note that this does not undefine the binding between the mapping and the corresponding
        /// linking target. It is the linking target themselves that will be disposed together with they owner.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public void UndefineMapping([NotNull] AbstractMapping mapping)
        {
            Contract.Requires<ArgumentNullException>(mapping != null);

            // The mapping leaves the mapper first. Its source is then cleaned up only if the
            // mapping still refers to one.
            this.RemoveMapping(mapping);
            AbstractMappingSource mappingSource = mapping.MappingSource;
            if (mappingSource != null)
            {
                mappingSource.RemoveMapping(mapping);
                // Once a source has no mappings left, it is dropped from MappingSources. A later
                // DefineMapping with an equal source registers that new instance instead.
                if (!mappingSource.HasMappings)
                {
                    this.RemoveMappingSource(mappingSource);
                }
            }
        }

        /// <overloads>
        /// Removes mappings.
        /// </overloads>
        /// <summary>
        /// Removes all the mappings defined so far within this instance.
        /// </summary>
        /// <seealso cref="UndefineMapping"/>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public void Unmap()
        {
            // Mappings returns the live set that UndefineMapping modifies. The overload below
            // copies it before removing anything.
            this.Unmap(this.Mappings);
        }

        /// <summary>
        /// Removes the specified mappings.
        /// </summary>
        /// <param name="mappings">
        /// Enumeration of mappings to be removed.
        /// </param>
        /// <seealso cref="UndefineMapping"/>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public void Unmap([NotNull] IEnumerable<AbstractMapping> mappings)
        {
            Contract.Requires<ArgumentNullException>(mappings != null);

            // ToList takes a snapshot, so removing entries does not invalidate the enumeration. It
            // also lets callers pass a filtered view of Mappings.
            mappings.ToList().ForEach(this.UndefineMapping);
        }

        #endregion

        // ----------------------------------------------------------

        #region Public Properties

        [InvalidValue(null, typeof(ArgumentNullException))]
        [Browsable(false)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [NotNull]
        public Dictionary<AbstractMappingSource, AbstractMappingSource> MappingSources
        {
            get { return this._mappingSources; }
        }

        #endregion

        // ----------------------------------------------------------

        #region Protected methods

        /// <summary>
        /// Executes a mapping-update operation on the mapper.
        /// </summary>
        /// <param name="operation">
        /// Operation to execute.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected void ExecuteOperation(
            [NotNull] Action operation)
        {
            Contract.Requires<ArgumentNullException>(operation != null);

            // When queued, this method returns before the operation runs. Exceptions then surface
            // on the worker, not on the caller's thread.
            if (this.QueuedExecution)
            {
                // Operations go through one shared FIFO executor, so queued updates run in the
                // order they were submitted.
                FifoExecution.QueueUserWorkItem(new WaitCallback((state) => {
                    operation.Invoke();
                }));
            }
            else
            {
                operation.Invoke();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        // ----------------------------------------------------------

        #region Private methods and properties

        [NotNull]
        private readonly Lazy<FifoExecution> _lazyFifoExecution = new Lazy<FifoExecution>();

        [NotNull]
        private readonly HashSet<AbstractMapping> _mappingSet = new HashSet<AbstractMapping>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Dictionary<AbstractMappingSource, AbstractMappingSource> _mappingSources =
            new Dictionary<AbstractMappingSource, AbstractMappingSource>();

        [CanBeNull]
        private IContainer components;

        [NotNull]
        private FifoExecution FifoExecution
        {
            get
            {
                // The executor is created on first access, so mappers that never queue never
                // allocate one.
                FifoExecution fifoExecution = this._lazyFifoExecution.Value;
                Debug.Assert(fifoExecution != null);
                return fifoExecution;
            }
        }

        private void AddMapping([NotNull] AbstractMapping mapping)
        {
            this._mappingSet.Add(mapping);
        }

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        private void AddMappingSource([NotNull] AbstractMappingSource mappingSourceIn, [NotNull] out AbstractMappingSource mappingSourceMatch)
        {
            // The dictionary maps each source to itself. An equality lookup then returns the first
            // registered instance, which callers use instead of their own equal copy.
            if (this.MappingSources.TryGetValue(mappingSourceIn, out mappingSourceMatch))
            {
                return;
            }
            this.MappingSources.Add(mappingSourceIn, mappingSourceIn);
            mappingSourceMatch = mappingSourceIn;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        private void RemoveMapping([NotNull] AbstractMapping mapping)
        {
            this._mappingSet.RemoveExisting(mapping);
        }

        private void RemoveMappingSource([NotNull] AbstractMappingSource mappingSource)
        {
            this.MappingSources.RemoveExisting(mappingSource);
        }

        #endregion
    }
}
