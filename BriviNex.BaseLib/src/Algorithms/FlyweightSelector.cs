namespace BriviNex.BaseLib.Algorithms
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;

    #endregion

    /// <summary>
    /// Selects an instance of an object according to its inner and outer parameters.
    /// </summary>
    /// <typeparam name="TInstanceParameters">
    /// Type of <see cref="InstanceParameters"/> member.
    /// </typeparam>
    /// <typeparam name="TAdaptableParameters">
    /// Type of <see cref="IsolatedParameters"/> member.
    /// </typeparam>
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    public partial class FlyweightSelector<TInstanceParameters, TAdaptableParameters>
        where TInstanceParameters : class, new()
        where TAdaptableParameters : class, new()
    {
        #region Constructor and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FlyweightSelector{TInstanceParameters,TAdaptableParameters}"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public FlyweightSelector([NotNull] TInstanceParameters instanceParameters,
            bool isolated, [NotNull] string differentiator,
            [NotNull] TAdaptableParameters isolatedParameters)
        {
			Contracts.Requires<ArgumentNullException>(instanceParameters != null, "instanceParameters");
			Contracts.Requires<ArgumentNullException>(differentiator != null, "differentiator");
			Contracts.Requires<ArgumentNullException>(isolatedParameters != null, "isolatedParameters");

            // Fields are assigned directly after the null checks above, so a selector built this
            // way never holds a null parameter object or differentiator.
            InstanceParameters = instanceParameters;
            Isolated = isolated;
            Differentiator = differentiator;
            IsolatedParameters = isolatedParameters;
        }
        #endregion

        #region Public operators

		/// <summary>
		/// Returns a value that indicates whether two instances of <see cref="FlyweightSelector{TInstanceParameters,TAdaptableParameters}"/> are equal.
		/// </summary>
		/// <param name="left">An instance to compare.</param>
		/// <param name="right">An instance to compare.</param>
		/// <returns>
		/// true if <paramref name="left"/> and <paramref name="right"/> are equal; otherwise, <c>false</c>.
		/// </returns>
		public static bool operator ==([CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> left,
			[CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> right)
		{
			// Object.Equals handles null on either side first, so two null selectors compare equal
			// and a null against an instance is unequal, without calling the overridden Equals on
			// null.
			return Object.Equals(left, right);
		}

		/// <summary>
		/// Returns a value that indicates whether two instances of <see cref="FlyweightSelector{TInstanceParameters,TAdaptableParameters}"/> are unequal.
		/// </summary>
		/// <param name="left">An instance to compare.</param>
		/// <param name="right">An instance to compare.</param>
		/// <returns>
		/// true if <paramref name="left"/> and <paramref name="right"/> are unequal; otherwise, <c>false</c>.
		/// </returns>
		public static bool operator !=([CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> left,
			[CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> right)
		{
			// Kept as the exact negation of the equality operator so the two operators can never
			// disagree.
			return !Object.Equals(left, right);
		}
		#endregion

		#region Public properties

        /// <summary>
        /// Gets or sets a value that differentiates the selected object from others with the same parameters.
        /// </summary>
        /// <remarks>
        /// Value of this parameter only acts as an indicator which object should be considered for this selection.
        /// It is not considered in any way in the process of object construction.
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// value is <c>null</c>
        /// </exception>
        [Description("An arbitrary string that differentiates the selected object from others with the same parameters.")]
		[DefaultValue("")]
		[NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Differentiator
        {
            get { return _differentiator; }
		    set
		    {
				// Rejecting null here is required because GetHashCode calls
				// Differentiator.GetHashCode without a null check.
				Contracts.Requires(value != null);

				this._differentiator = value;
			}
        }
		private string _differentiator;

		/// <summary>
        /// Gets or sets the instance parameters of the object that should be selected.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// value is <c>null</c>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        [Description("Instance parameters of the object that should be selected.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TInstanceParameters InstanceParameters
        {
            get { return _instanceParameters; }
		    set
		    {
				// Rejecting null keeps GetHashCode and ShouldSerializeInstanceParameters from
				// dereferencing a null instance.
				Contracts.Requires(value != null);

				this._instanceParameters = value;
			}
        }
		private TInstanceParameters _instanceParameters;

		/// <summary>
        /// Gets or sets value that determines whether the object selected should operate isolated from other objects.
        /// </summary>
        [Description("Determines whether the object selected should operate isolated from other objects.")]
        [DefaultValue(false)]
		public bool Isolated { get; set; }

		/// <summary>
        /// Gets or sets the adaptable parameters of the isolated object that should be selected.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// value is <c>null</c>
        /// </exception>
        [Description("Adaptable parameters of the isolated object that should be selected.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TAdaptableParameters IsolatedParameters
        {
            get { return _isolatedParameters; }
		    set
		    {
				// Rejecting null keeps GetHashCode and ShouldSerializeIsolatedParameters from
				// dereferencing a null instance.
				Contracts.Requires(value != null);

				this._isolatedParameters = value;
			}
        }
		private TAdaptableParameters _isolatedParameters;

		#endregion

		#region Protected methods

        /// <summary>
        /// Resets the <see cref="InstanceParameters"/> property to its default value.
        /// </summary>
        protected void ResetInstanceParameters()
        {
            // The new() constraint on the type parameter is what makes this default value
            // possible; it also goes through the setter, so the null rule still holds.
            InstanceParameters = new TInstanceParameters();
        }

        /// <summary>
        /// Returns value that determines whether the <see cref="InstanceParameters"/> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeInstanceParameters()
        {
            // This depends on TInstanceParameters overriding Equals by value; with reference
            // equality a fresh instance never matches, so the property would always be serialized.
            return !InstanceParameters.Equals(new TInstanceParameters());
        }

        /// <summary>
        /// Resets the <see cref="IsolatedParameters"/> property to its default value.
        /// </summary>
        protected void ResetIsolatedParameters()
        {
        	IsolatedParameters = new TAdaptableParameters();
        }

        /// <summary>
        /// Returns value that determines whether the <see cref="IsolatedParameters"/> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeIsolatedParameters()
        {
        	// Same rule as for InstanceParameters: only value equality on TAdaptableParameters
        	// lets a default value be left out of serialization.
        	return !IsolatedParameters.Equals(new TAdaptableParameters());
        }
        #endregion

        #region Public methods

		#region Overriden Object methods

        /// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current 
		/// <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="obj">
		/// <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.
		/// </param>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current 
		/// <see cref="T:System.Object"/>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals([CanBeNull] object obj)
        {
            if (Object.ReferenceEquals(null, obj))
            {
                return false;
            }

            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so an instance of a derived selector never equals a
            // base one, which keeps Equals symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return this.MembersEqual((FlyweightSelector<TInstanceParameters, TAdaptableParameters>) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap on overflow instead of throwing when checked
            // arithmetic is turned on for the build.
            unchecked
            {
                int result = 0;
                // Each step multiplies by the odd prime 397 before the XOR, so field order
                // matters. For example, hashes 1 and 2 give (1*397)^2 = 399, while 2 and 1 give
                // (2*397)^1 = 795.
                result = (result*397) ^ Differentiator.GetHashCode();
                result = (result*397) ^ InstanceParameters.GetHashCode();
                // All four members that take part in equality must also be hashed here, or equal
                // selectors could hash differently.
                result = (result*397) ^ Isolated.GetHashCode();
                result = (result*397) ^ IsolatedParameters.GetHashCode();
                return result;
            }
        }
		#endregion
		#endregion
    }
}
