using System;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Components
{
    /// <summary>
    /// Converts values using a linear function.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>Instantiation: </b> The component can be instantiated simply by calling its constructor.
    /// </para>
    /// </remarks>
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ToolboxBitmap(typeof(LinearConverter))]

    [Description("Converts values using a linear function.")]
    [ToolboxItem("BriviNex.BaseLib.Toolbox.ExtensionsToolboxItem, BriviNex.BaseLibToolbox, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public class LinearConverter : Component, IDataConverter
    {
        /// <summary>
        /// Default conversion behavior when the input value is off a limit.
        /// </summary>
        public const OffLimitBehavior DefaultOffLimitBehavior = OffLimitBehavior.Normal;

        /// <summary>
        /// Default <see cref="X1"/> value.
        /// </summary>
        public const double DefaultX1 = 0d;

        /// <summary>
        /// Default <see cref="X2"/> value.
        /// </summary>
        public const double DefaultX2 = 100d;

        /// <summary>
        /// Default <see cref="Y1"/> value.
        /// </summary>
        public const double DefaultY1 = 0d;

        /// <summary>
        /// Default <see cref="Y2"/> value.
        /// </summary>
        public const double DefaultY2 = 100d;

        #region Design-time
        [CanBeNull]
        private IContainer components;
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the LinearConverter class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LinearConverter()
        {
            this.Construct();
        }

        /// <summary>
        /// Initializes a new instance of the LinearConverter class.
        /// </summary>
        /// <param name="container">
        /// Container for the new instance. See <see cref="Component.Container"/> for more information.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LinearConverter([NotNull] IContainer container)
        {
            if (container == null) throw new ArgumentNullException("container");

            this.Construct();
            container.Add(this);
        }

        #endregion

        /// <summary>
        /// Default <see cref="InverseRoot"/> value.
        /// </summary>
        public static double DefaultInverseRoot
        {
            // With the defaults (0,0) and (100,100) the inverse slope is 1, its intercept 0 and
            // its root 0.
            get { return ComputeRoot(DefaultInverseSlope, DefaultInverseYIntercept); }
        }

        /// <summary>
        /// Default <see cref="InverseSlope"/> value.
        /// </summary>
        public static double DefaultInverseSlope
        {
            get { return ComputeSlope(DefaultX1, DefaultX2, DefaultY1, DefaultY2); }
        }

        /// <summary>
        /// Default <see cref="InverseYIntercept"/> value.
        /// </summary>
        public static double DefaultInverseYIntercept
        {
            // The argument order is swapped on purpose: the inverse line runs through (Y1, X1), so
            // Y1 is its x coordinate.
            get { return ComputeYIntercept(DefaultY1, DefaultX1, DefaultInverseSlope); }
        }

        /// <summary>
        /// Default <see cref="Root"/> value.
        /// </summary>
        public static double DefaultRoot
        {
            // With the default points the slope is 1 and the intercept 0, so the root is -0/1,
            // which is 0 (negative zero, equal to 0 in comparisons).
            get { return ComputeRoot(DefaultSlope, DefaultYIntercept); }
        }

        /// <summary>
        /// Default <see cref="Slope"/> value.
        /// </summary>
        public static double DefaultSlope
        {
            get { return ComputeSlope(DefaultX1, DefaultX2, DefaultY1, DefaultY2); }
        }

        /// <summary>
        /// Default <see cref="YIntercept"/> value.
        /// </summary>
        public static double DefaultYIntercept
        {
            get { return ComputeYIntercept(DefaultX1, DefaultY1, DefaultSlope); }
        }

        private static double ComputeRoot(double slope, double yIntercept)
        {
            // A zero slope gives an infinite root or NaN rather than an exception.
            return -yIntercept / slope;
        }

        private static double ComputeSlope(double x1, double x2, double y1, double y2)
        {
            // Equal x values give an infinite or NaN slope; EvaluateF and EvaluateInverseF reject
            // that case before using it.
            return (y2 - y1) / (x2 - x1);
        }

        private static double ComputeYIntercept(double x1, double y1, double slope)
        {
            return y1 - slope*x1;
        }

        private static double EvaluateF(double slope, double yIntercept, double x)
        {
            return slope*x + yIntercept;
        }

        /// <summary>
        /// A null value converts to 0 and unparsable strings throw FormatException; strings are
        /// parsed with the given culture, e.g. "1,5" is 1.5 under fr-FR.
        /// </summary>
        private static double InputValue([CanBeNull] object value, [NotNull] CultureInfo cultureInfo)
        {
            return System.Convert.ToDouble(value, cultureInfo);
        }

        /// <summary>
        /// Always throws; the break statements after the calls are never reached.
        /// </summary>
        private static void OffLimitError(double value, double limitExceeded, [NotNull] string paramName)
        {
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, "The value {0} is off the configured limit {1}.",
                    value, limitExceeded), paramName);
        }

        /// <summary>
        /// Inverse (a.x + b) function root (i.e. x = <see cref="InverseRoot"/>).
        /// </summary>
        /// <value>
        /// Inverse (a.x + b) function root
        /// </value>
        [Category("Inverse")]
        [Description("The root of the inverse conversion function.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public double InverseRoot
        {
            get { return ComputeRoot(this.InverseSlope, this.InverseYIntercept); }
        }

        /// <summary>
        /// Inverse (a.x + b) function slope (i.e. 'a' in a.x+b).
        /// </summary>
        /// <value>
        /// Inverse (a.x + b) function slope (i.e. 'a' in a.x+b).
        /// </value>
        [Category("Inverse")]
        [Description("The slope of the inverse conversion function.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public double InverseSlope
        {
            // The point coordinates are swapped, so the inverse maps Y back to X; e.g. (0,10) and
            // (100,60) give slope 2.
            get { return ComputeSlope(this.Y1, this.Y2, this.X1, this.X2); }
        }

        /// <summary>
        /// Inverse (a.x + b) function y-intercept (i.e. 'b' in a.x+b).
        /// </summary>
        /// <value>
        /// Inverse (a.x + b) function y-intercept (i.e. 'b' in a.x+b).
        /// </value>
        [Category("Inverse")]
        [Description("The y-intercept of the inverse conversion function.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public double InverseYIntercept
        {
            // For the example above, X1 - InverseSlope*Y1 = 0 - 2*10 = -20, so y=60 maps back to
            // 2*60 - 20 = 100.
            get { return ComputeYIntercept(this.Y1, this.X1, this.InverseSlope); }
        }

        /// <summary>
        /// Gets or sets conversion behavior when the input value is off the X1 limit.
        /// </summary>
        [Category("Behavior")]
        [Description("Conversion behavior when the input value is off the X1 limit.")]
        [DefaultValue(OffLimitBehavior.Normal)]
        public OffLimitBehavior OffX1Limit { get; set; }

        /// <summary>
        /// Gets or sets conversion behavior when the input value is off the X2 limit.
        /// </summary>
        [Category("Behavior")]
        [Description("Conversion behavior when the input value is off the X2 limit.")]
        [DefaultValue(OffLimitBehavior.Normal)]
        public OffLimitBehavior OffX2Limit { get; set; }

        /// <summary>
        /// Gets or sets inverse conversion behavior when the input value is off the Y1 limit.
        /// </summary>
        [Category("Behavior")]
        [Description("Inverse conversion behavior when the input value is off the Y1 limit.")]
        [DefaultValue(OffLimitBehavior.Normal)]
        public OffLimitBehavior OffY1Limit { get; set; }

        /// <summary>
        /// Gets or sets inverse conversion behavior when the input value is off the Y2 limit.
        /// </summary>
        [Category("Behavior")]
        [Description("Inverse conversion behavior when the input value is off the Y2 limit.")]
        [DefaultValue(OffLimitBehavior.Normal)]
        public OffLimitBehavior OffY2Limit { get; set; }

        /// <summary>
        /// (a.x + b) function root (i.e. x = -b/a).
        /// </summary>
        /// <value>
        /// (a.x + b) function root
        /// </value>
        [Category("Derived")]
        [Description("The root of the conversion function.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public double Root
        {
            get { return ComputeRoot(this.Slope, this.YIntercept); }
        }

        /// <summary>
        /// (a.x + b) function slope (i.e. 'a' in a.x+b).
        /// </summary>
        /// <value>
        /// (a.x + b) function slope (i.e. 'a' in a.x+b).
        /// </value>
        [Category("Derived")]
        [Description("The slope of the conversion function.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public double Slope
        {
            // Example: (0,10) and (100,60) give slope (60-10)/(100-0) = 0.5.
            get { return ComputeSlope(this.X1, this.X2, this.Y1, this.Y2); }
        }
        
        /// <summary>
        /// X coordinate of the first point on the conversion line.
        /// </summary>
        /// <value>
        /// X coordinate of the the first point on the conversion line.
        /// </value>
        [Category("Parameters")]
        [Description("X coordinate of the first point on the conversion line.")]
        [DefaultValue(DefaultX1)]
        [RefreshProperties(RefreshProperties.All)]
        public double X1 { get; set; }

        /// <summary>
        /// X coordinate of the second point on the conversion line.
        /// </summary>
        /// <value>
        /// X coordinate of the the second point on the conversion line.
        /// </value>
        [Category("Parameters")]
        [Description("X coordinate of the second point on the conversion line.")]
        [DefaultValue(DefaultX2)]
        [RefreshProperties(RefreshProperties.All)]
        public double X2 { get; set; }

        /// <summary>
        /// (a.x + b) function y-intercept (i.e. 'b' in a.x+b).
        /// </summary>
        /// <value>
        /// (a.x + b) function y-intercept (i.e. 'b' in a.x+b).
        /// </value>
        [Category("Derived")]
        [Description("The y-intercept of the conversion function.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public double YIntercept
        {
            // Continuing the example: 10 - 0.5*0 = 10, so x=50 gives 0.5*50 + 10 = 35.
            get { return ComputeYIntercept(this.X1, this.Y1, this.Slope); }
        }

        /// <summary>
        /// Y coordinate of the first point on the conversion line.
        /// </summary>
        /// <value>
        /// Y coordinate of the the first point on the conversion line.
        /// </value>
        [Category("Parameters")]
        [Description("Y coordinate of the first point on the conversion line.")]
        [DefaultValue(DefaultY1)]
        [RefreshProperties(RefreshProperties.All)]
        public double Y1 { get; set; }

        /// <summary>
        /// Y coordinate of the second point on the conversion line.
        /// </summary>
        /// <value>
        /// Y coordinate of the the second point on the conversion line.
        /// </value>
        [Category("Parameters")]
        [Description("Y coordinate of the second point on the conversion line.")]
        [DefaultValue(DefaultY2)]
        [RefreshProperties(RefreshProperties.All)]
        public double Y2 { get; set; }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        public double EvaluateF(double x)
        {
            // Checked first, because equal points would make Slope infinite or NaN.
            if (this.X1 == this.X2)
            {
                throw new InvalidOperationException("Conversion cannot be computed when X1 equals to X2.");
            }
            // X1-limit
            if (((this.X1 < this.X2) && (x < this.X1))
                || ((this.X2 < this.X1) && (x > this.X1)))
            {
                // Normal extrapolates along the line, Error throws ArgumentException, Clamp
                // returns the endpoint's Y exactly; unlisted enum values act like Normal.
                switch (this.OffX1Limit)
                {
                    case OffLimitBehavior.Normal:
                        break;
                    case OffLimitBehavior.Error:
                        OffLimitError(x, this.X1, "x");
                        break;
                    case OffLimitBehavior.Clamp:
                        return this.Y1;
                }
            }
            // X2-limit
            if (((this.X1 < this.X2) && (x > this.X2))
                || ((this.X2 < this.X1) && (x < this.X2)))
            {
                switch (this.OffX2Limit)
                {
                    case OffLimitBehavior.Normal:
                        break;
                    case OffLimitBehavior.Error:
                        OffLimitError(x, this.X2, "x");
                        break;
                    case OffLimitBehavior.Clamp:
                        return this.Y2;
                }
            }

            // Example with (0,10) and (100,60): x=150 gives 85 under Normal and 60 under Clamp.
            return EvaluateF(this.Slope, this.YIntercept, x);
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly",
                                               MessageId = "y")]
        public double EvaluateInverseF(double y)
        {
            // Mirrors EvaluateF with the roles of X and Y swapped; the four Off limits are
            // independent, so forward and inverse may treat limits differently.
            if (this.Y1 == this.Y2)
            {
                throw new InvalidOperationException("Inverse conversion cannot be computed when Y1 equals to Y2.");
            }
            // Y1-limit
            if (((this.Y1 < this.Y2) && (y < this.Y1))
                || ((this.Y2 < this.Y1) && (y > this.Y1)))
            {
                switch (this.OffY1Limit)
                {
                    case OffLimitBehavior.Normal:
                        break;
                    case OffLimitBehavior.Error:
                        OffLimitError(y, this.Y1, "y");
                        break;
                    case OffLimitBehavior.Clamp:
                        // The clamp returns the X endpoint paired with Y1, keeping inverse and
                        // forward conversion consistent at the limit.
                        return this.X1;
                }
            }
            // Y2-limit
            if (((this.Y1 < this.Y2) && (y > this.Y2))
                || ((this.Y2 < this.Y1) && (y < this.Y2)))
            {
                switch (this.OffY2Limit)
                {
                    case OffLimitBehavior.Normal:
                        break;
                    case OffLimitBehavior.Error:
                        OffLimitError(y, this.Y2, "y");
                        break;
                    case OffLimitBehavior.Clamp:
                        return this.X2;
                }
            }
            return EvaluateF(this.InverseSlope, this.InverseYIntercept, y);
        }

        #region IDataConverter Members
        
        /// <summary>
        /// Converts a value.
        /// </summary>
        public object Convert(object value, object parameter,
            CultureInfo culture)
        {
            // The parameter argument is ignored; only the culture is used, for parsing the input.
            if (culture == null) throw new ArgumentNullException("culture");

            double inputValue = InputValue(value, culture);
            double outputValue = this.EvaluateF(inputValue);
            // The result is always a boxed double, whatever the input type was.
            object resultValue = outputValue;
            return resultValue;
        }

        /// <summary>
        /// Converts a value back.
        /// </summary>
        public object ConvertBack(object value, object parameter,
            CultureInfo culture)
        {
            if (culture == null) throw new ArgumentNullException("culture");

            double inputValue = InputValue(value, culture);
            double outputValue = this.EvaluateInverseF(inputValue);
            object resultValue = outputValue;
            return resultValue;
        }
        #endregion

        /// <summary>
        /// Returns whether the 'InverseRoot' property value should be serialized
        /// (in the sense of the ShouldSerializeXYZ pattern).
        /// </summary>
        /// <returns>
        /// A bool value indicating whether the 'InverseRoot' property value should be serialized.
        /// </returns>
        protected bool ShouldSerializeInverseRoot()
        {
            // The Derived and Inverse values are computed from X1..Y2, so these checks only report
            // whether the points differ from the defaults in a way that changes the line.
            return this.InverseRoot != DefaultInverseRoot;
        }

        /// <summary>
        /// Returns whether the 'InverseSlope' property value should be serialized
        /// (in the sense of the ShouldSerializeXYZ pattern).
        /// </summary>
        /// <returns>
        /// A bool value indicating whether the 'InverseSlope' property value should be serialized.
        /// </returns>
        protected bool ShouldSerializeInverseSlope()
        {
            return this.InverseSlope != DefaultInverseSlope;
        }

        /// <summary>
        /// Returns whether the 'InverseYIntercept' property value should be serialized
        /// (in the sense of the ShouldSerializeXYZ pattern).
        /// </summary>
        /// <returns>
        /// A bool value indicating whether the 'InverseYIntercept' property value should be serialized.
        /// </returns>
        protected bool ShouldSerializeInverseYIntercept()
        {
            return this.InverseYIntercept != DefaultInverseYIntercept;
        }

        /// <summary>
        /// Returns whether the <see cref="Root"/> property value should be serialized
        /// (in the sense of the ShouldSerializeXYZ pattern).
        /// </summary>
        /// <returns>
        /// A bool value indicating whether the <see cref="Root"/> property value should be serialized.
        /// </returns>
        protected bool ShouldSerializeRoot()
        {
            return this.Root != DefaultRoot;
        }

        /// <summary>
        /// Returns whether the <see cref="Slope"/> property value should be serialized
        /// (in the sense of the ShouldSerializeXYZ pattern).
        /// </summary>
        /// <returns>
        /// A bool value indicating whether the <see cref="Slope"/> property value should be serialized.
        /// </returns>
        protected bool ShouldSerializeSlope()
        {
            return this.Slope != DefaultSlope;
        }

        /// <summary>
        /// Returns whether the <see cref="YIntercept"/> property value should be serialized
        /// (in the sense of the ShouldSerializeXYZ pattern).
        /// </summary>
        /// <returns>
        /// A bool value indicating whether the <see cref="YIntercept"/> property value should be serialized.
        /// </returns>
        protected bool ShouldSerializeYIntercept()
        {
            return this.YIntercept != DefaultYIntercept;
        }

        private void Construct()
        {
            #region Design-time
            this.InitializeComponent();
            #endregion

            // Setting every property explicitly keeps the instance in line with the DefaultValue
            // attributes used by the designer.
            this.OffX1Limit = DefaultOffLimitBehavior;
            this.OffX2Limit = DefaultOffLimitBehavior;
            this.OffY1Limit = DefaultOffLimitBehavior;
            this.OffY2Limit = DefaultOffLimitBehavior;
            this.X1 = DefaultX1;
            this.X2 = DefaultX2;
            this.Y1 = DefaultY1;
            this.Y2 = DefaultY2;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="LinearConverter"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">
        /// True if called from IDisposable.Dispose; false if called from finalizer
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Design-time
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
