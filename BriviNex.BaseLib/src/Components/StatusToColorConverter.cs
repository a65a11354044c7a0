/*
 * Turns a status value into one of four colors that can be set on each instance, for use as a
 * one-way IDataConverter. Convert hands the value to ConvertToColor, which checks its runtime type
 * and passes it to a DetermineColor overload. A StatusInfo maps directly, an Exception gives the
 * error color, and a bool or a string (through IsEmpty) maps to normal or error. Integers are
 * first reduced to their sign. Construct sets every color to its Default value, and the Reset and
 * ShouldSerialize pairs compare against the same defaults so that the designer serializes only
 * customized colors.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Components {
    /// <summary>
    /// Assigns different colors based on status information.
    /// </summary>
    [Designable]
    [Serializable]
    [ToolboxItem("BriviNex.BaseLib.Toolbox.ExtensionsToolboxItem, BriviNex.BaseLibToolbox, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true), ComVisible(false)]
    //
    [Description("Assigns different colors based on status information.")]
    [ToolboxBitmap(typeof(StatusToColorConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class StatusToColorConverter : Component, IDataConverter {
        /// <summary>
        /// Created by InitializeComponent and released in Dispose, so it exists for the whole life
        /// of any instance built through either constructor.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public StatusToColorConverter() {
            // Construct creates the components container and then resets all four colors, so a new
            // instance behaves as the Default properties describe until a color is changed.
            Construct();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public StatusToColorConverter([NotNull] IContainer container) {
            // The argument is checked before Construct runs, so a null container fails before any
            // state is set up.
            Contract.Requires<ArgumentNullException>(container != null, "container");

            Construct();

            // Registering with the container lets the container dispose this component together
            // with its other members.
            container.Add(this);
        }

        #region Public Constants
        /// <summary>
        /// Each default is used both by its Reset method and by its ShouldSerialize method, so
        /// changing one here also changes which values the designer treats as unchanged.
        /// </summary>
        public static Color DefaultErrorColor {
            get { return Color.Red; }
        }

        public static Color DefaultNormalColor {
            get { return Color.White; }
        }

        public static Color DefaultUnknownColor {
            get { return Color.Gray; }
        }

        public static Color DefaultWarningColor {
            get { return Color.Yellow; }
        }
        #endregion

        #region Public Properties
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("The color returned for Error status.")]
        public Color ErrorColor { get; set; }

        [Description("The color returned for Normal status.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Color NormalColor { get; set; }

        [Description("The color returned for Unknown status.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Color UnknownColor { get; set; }

        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("The color returned for Warning status.")]
        public Color WarningColor { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// The parameter and culture are not used beyond the null check on culture. The result is
        /// always a boxed Color, or an ArgumentException is thrown for an unsupported value type.
        /// </summary>
        [CanBeNull]
        public object Convert([CanBeNull] object value, [CanBeNull] object parameter, [NotNull] CultureInfo culture) {
            Contract.Requires<ArgumentNullException>(culture != null, "culture");

            var result = ConvertToColor(value);
            return result;
        }

        [CanBeNull]
        public object ConvertBack([CanBeNull] object value, [CanBeNull] object parameter, [NotNull] CultureInfo culture) {
            Contract.Requires<ArgumentNullException>(culture != null, "culture");

            // The conversion is one-way, so this always throws, whatever arguments are passed.
            throw new NotSupportedException(Resource1.
                StatusToColorConverter_ConvertBack_NotSupported);
        }

        /// <summary>
        /// Together with ShouldSerializeErrorColor, this follows the System.ComponentModel
        /// Reset/ShouldSerialize naming pattern that property descriptors use for resetting and
        /// serializing ErrorColor.
        /// </summary>
        protected void ResetErrorColor() {
            ErrorColor = DefaultErrorColor;
        }

        protected void ResetNormalColor() {
            NormalColor = DefaultNormalColor;
        }

        protected void ResetUnknownColor() {
            UnknownColor = DefaultUnknownColor;
        }

        protected void ResetWarningColor() {
            WarningColor = DefaultWarningColor;
        }

        /// <summary>
        /// This returns true only when the color differs from DefaultErrorColor, so generated
        /// designer code writes only customized colors.
        /// </summary>
        protected bool ShouldSerializeErrorColor() {
            return ErrorColor != DefaultErrorColor;
        }

        protected bool ShouldSerializeNormalColor() {
            return NormalColor != DefaultNormalColor;
        }

        protected bool ShouldSerializeUnknownColor() {
            return UnknownColor != DefaultUnknownColor;
        }

        protected bool ShouldSerializeWarningColor() {
            return WarningColor != DefaultWarningColor;
        }
        #endregion

        #region Private Methods
        private void Construct() {
            InitializeComponent();

            ResetErrorColor();
            ResetNormalColor();
            ResetUnknownColor();
            ResetWarningColor();
        }

        /// <summary>
        /// Null is checked first and gives NormalColor. The other checks test the exact boxed type,
        /// so a boxed enum other than StatusInfo, or a float, double or decimal, falls through to
        /// the exception. For example, (short)-5 gives a sign of -1 and so ErrorColor.
        /// </summary>
        private Color ConvertToColor([CanBeNull] object value) {
            if (value == null)
                return NormalColor;

            // StatusInfo
            if (value is StatusInfo)
                return DetermineColor((StatusInfo) value);

            // Exception
            var valueAsException = value as Exception;
            if (valueAsException != null)
                return DetermineColor(valueAsException);

            // String
            var valueAsString = value as String;
            if (valueAsString != null)
                return DetermineColor(valueAsString);

            // Byte
            if (value is Byte) {
                // A byte is never negative, so this branch yields only NormalColor (for 0) or
                // WarningColor (for 1 to 255).
                var valueAsByte = (byte) value;
                // Math.Sign() has no Byte overload, Int16 is used
                return DetermineColor(Math.Sign((Int16) valueAsByte));
            }

            // SByte
            if (value is SByte) {
                var valueAsSByte = (SByte) value;
                return DetermineColor(Math.Sign(valueAsSByte));
            }

            // UInt16
            if (value is UInt16) {
                var valueAsUInt16 = (UInt16) value;
                // Math.Sign() has no UInt16 overload, Int32 is used
                return DetermineColor(Math.Sign((Int32) valueAsUInt16));
            }

            // Int16
            if (value is Int16) {
                var valueAsInt16 = (Int16) value;
                return DetermineColor(Math.Sign(valueAsInt16));
            }

            // UInt32
            if (value is UInt32) {
                // Widening to Int64 keeps large values positive. For example, 4000000000u would be
                // negative as an Int32, but as an Int64 its sign is 1, which gives WarningColor.
                var valueAsUInt32 = (UInt32) value;
                // Math.Sign() has no UInt32 overload, Int64 is used
                return DetermineColor(Math.Sign((Int64) valueAsUInt32));
            }

            // Int32
            if (value is Int32) {
                var valueAsInt32 = (Int32) value;
                return DetermineColor(Math.Sign(valueAsInt32));
            }

            // UInt64
            if (value is UInt64) {
                var valueAsUInt64 = (UInt64) value;
                return DetermineColor(MathUtilities.Sign(valueAsUInt64));
            }

            // Int64
            if (value is Int64) {
                var valueAsInt64 = (Int64) value;
                return DetermineColor(Math.Sign(valueAsInt64));
            }

            // UIntPtr
            if (value is UIntPtr) {
                var valueAsUIntPtr = (UIntPtr) value;
                return DetermineColor(MathUtilities.Sign(valueAsUIntPtr));
            }

            // IntPtr
            if (value is IntPtr) {
                var valueAsIntPtr = (IntPtr) value;
                return DetermineColor(MathUtilities.Sign(valueAsIntPtr));
            }

            // Boolean
            if (value is Boolean) {
                return DetermineColor((bool) value);
            }

            // The message is formatted with the runtime type of the value, which is not null here
            // because null returned earlier.
            throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.
                StatusToColorConverter_ConvertToColor_UnknownType, value.GetType()));
        }

        /// <summary>
        /// False maps to ErrorColor and true to NormalColor. A bool never produces WarningColor or
        /// UnknownColor.
        /// </summary>
        private Color DetermineColor(bool b) {
            if (!b)
                return ErrorColor;
            return NormalColor;
        }

        /// <summary>
        /// Any exception gives ErrorColor. Its type and content are not looked at.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "exception")]
        private Color DetermineColor([NotNull] Exception exception) {
            return ErrorColor;
        }

        /// <summary>
        /// A sign of -1 gives ErrorColor, 0 gives NormalColor and 1 gives WarningColor. Any other
        /// number falls to UnknownColor.
        /// </summary>
        private Color DetermineColor(int sign) {
            switch (sign) {
                case -1:
                    return ErrorColor;
                case 0:
                    return NormalColor;
                case 1:
                    return WarningColor;
                default:
                    return UnknownColor;
            }
        }

        /// <summary>
        /// Any StatusInfo value other than Normal, Warning or Error, including an undefined value,
        /// gives UnknownColor.
        /// </summary>
        private Color DetermineColor(StatusInfo statusInfo) {
            switch (statusInfo) {
                case StatusInfo.Normal:
                    return NormalColor;
                case StatusInfo.Warning:
                    return WarningColor;
                case StatusInfo.Error:
                    return ErrorColor;
                default:
                    return UnknownColor;
            }
        }

        /// <summary>
        /// The string is reduced to the bool result of IsEmpty: true gives NormalColor and false
        /// gives ErrorColor.
        /// </summary>
        private Color DetermineColor([NotNull] String s) {
            return DetermineColor(s.IsEmpty());
        }
        #endregion    

        #region Component Overrides
        /// <summary>
        /// The owned container is released only when disposing is true, that is, on an explicit
        /// Dispose and not on a finalizer path. The base call comes last.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Autogenerated code - avoid changing!
        // Required by Visual Studio design
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
