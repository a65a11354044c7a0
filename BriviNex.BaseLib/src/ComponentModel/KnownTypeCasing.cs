/*
 * Maps a component type, and optionally a live instance of it, to the name or path of the member
 * treated as its default, for a few control families that do not expose one through attributes.
 * GetDefaultMemberPath asks four nested resolvers in a fixed order and returns the first non-null
 * answer, or null when none recognises the type. The order is Windows Forms first, then three
 * third-party control families. Each resolver matches on the type's simple or full name. Some also
 * read a property of the given instance through reflection to choose between two paths, wrapped in
 * IgnoringReflectionExceptions so that certain reflection failures yield null instead of
 * propagating. No state is kept between calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using BriviNex.BaseLib.Extensions;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Provides knowledge about casing of the <see cref="System.ComponentModel.DefaultMemberAttribute.MemberName"/> property.
    /// </summary>
    internal static class KnownTypeCasing
    {
        /// <summary>
        /// Gets the default member path (name) for the specified type.
        /// </summary>
        /// <param name="type">The type to identify the member path from.</param>
        /// <param name="target">An instance of the target that can be used to calculate the member path or null.</param>
        /// <returns>The default path for the specified type/instance or null, if it could not to be determined.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
        {
            // Windows Forms is tried first. It returns null for any type outside that namespace,
            // and also for a CheckBox whose ThreeState is true or cannot be read, so the later
            // resolvers still see such types.
            var result = WindowsForms.GetDefaultMemberPath(type, target);
            if (result != null)
                return result;

            // This resolver matches only two exact full names, so it cannot claim types belonging
            // to the other families.
            result = SymbolFactoryNet.GetDefaultMemberPath(type, target);
            if (result != null)
                return result;

            // This resolver matches on the simple name alone, with no namespace check. A type from
            // any namespace whose Name equals one of its listed names is resolved here, which
            // matters if the chain is reordered.
            result = IndustrialGadgetsNet.GetDefaultMemberPath(type, target);
            if (result != null)
                return result;

            // Last in the chain. It rejects every type whose full name lacks its vendor namespace
            // prefix before it looks at the name.
            result = InstrumentationControls.GetDefaultMemberPath(type, target);
            if (result != null)
                return result;

            // Null means no resolver recognised the type, and callers must handle that case.
            return null;
        }

        /// <summary>
        /// Runs func and returns its result, but turns the three caught reflection exceptions into
        /// default(TResult), which is null for the string callers here. Any other exception type
        /// still propagates to the caller.
        /// </summary>
        [CanBeNull]
        private static TResult IgnoringReflectionExceptions<TResult>([NotNull] Func<TResult> func)
        {
            // Pre-set to the default so that each catch block can return it; func's value is only
            // stored when func completes normally.
            var result = default(TResult);

            try
            {
                result = func();
            }
            catch (AmbiguousMatchException)
            {
                return result;
            }
            catch (TargetParameterCountException)
            {
                return result;
            }
            catch (TargetInvocationException)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Resolver keyed on hard-coded simple type names. Most entries return a fixed string,
        /// while the slider, meter and LED display names consult the instance before choosing.
        /// </summary>
        private static class IndustrialGadgetsNet
        {
            [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            [CanBeNull]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                // Note that the full name could be used, but we have checked that no other type in IndustrialGadgetsNet
                // has the same name anyway.
                var typeName = type.Name;

                // The IndustrialGadgetsNet controls could not be handled automatically, because:
                // 1) They are not using the DefaultMemberAttribute
                // 2) TypeDescriptor.GetDefaultProperty does not work for them, they do not implement ICustomTypeDescriptor 
                //    (they should generate a linking exception)
                // 3) There is no other way to extract any property values in design time, because there is no designer applied to those objects.

                // NetIllumButtonCtrl
                if (typeName == "NetIllumButtonCtrl")
                    return "LampOn";

                // Net3PosSwitchCtrl
                if (typeName == "Net3PosSwitchCtrl")
                    // Alternative approach: checking the "PosValue" has no advantages compared to this. 
                    return "HandOn";

                // NetPanelCtrl
                if (typeName == "NetPanelCtrl")
                    return "Text1";

                // Net2PosSwitchCtrl
                if (typeName == "Net2PosSwitchCtrl")
                    return "SwitchOn";

                // NetButtonCtrl
                if (typeName == "NetButtonCtrl")
                    return "ButtonDown";

                // NetLightCtrl
                if (typeName == "NetLightCtrl")
                    return "LampOn";

                // NetSliderCtrl
                // NetMeterCtrl
                // NetLEDDisplayCtrl
                if (typeName == "NetSliderCtrl" || typeName == "NetMeterCtrl" || typeName == "NetLEDDisplayCtrl")
                    return IgnoringReflectionExceptions(() =>
                    {
                        // Looks up a public instance IntegerMode property through the
                        // GetLowestSingleMember extension. The as-cast leaves null when the lookup
                        // yields nothing that is a PropertyInfo.
                        var imodeProperty = type.GetLowestSingleMember("IntegerMode",
                            MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public) as PropertyInfo;
                        // Without the property or an instance there is nothing to read, so the
                        // fall-through below gives "Value". For example, a call on a NetMeterCtrl
                        // type with target null returns "Value".
                        if (imodeProperty != null && target != null)
                        {
                            // Reads the property from the instance and unboxes it as bool. A
                            // getter that throws surfaces as TargetInvocationException, which the
                            // wrapper swallows, so the result is then null rather than "Value".
                            bool imode = (bool) imodeProperty.GetValue(target, null);
                            // True selects "IntegerValue"; false falls through to "Value".
                            if (imode)
                                return "IntegerValue";
                        }

                        // Default behavior
                        return "Value";
                    });

                // NetDisplayCtrl
                if (typeName == "NetDisplayCtrl")
                    return "Text1";

                // Names not listed in this resolver fall through to the next one in the chain.
                return null;
            }
        }

        /// <summary>
        /// Resolver for a control suite split into editions. After a full-name prefix check it
        /// tries the standard, professional and plotting tables in that order, each keyed by the
        /// simple name.
        /// </summary>
        private static class InstrumentationControls
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "target")]
            [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            [CanBeNull]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                // It is not so easy to determine the namespace using "pure" information visible in DESIGN mode
                //    (e. g. BaseType), because several Iocomp assemblies are involved here,
                //    and the types are not derived one from another,
                //    efectively supporting several "full" editions.

                var typeName = type.Name;
                // Holds the full name despite the variable's name, because the prefix test needs
                // the namespace part. FullName can be null, for example on a generic type
                // parameter, and the guard below treats that as no match.
                var namespaceName = type.FullName;
                // Early detection:
                if (namespaceName == null || !namespaceName.StartsWith("Iocomp.", StringComparison.Ordinal))
                    return null;

                // Standard Edition
                var result = StandardDefaultMemberPath(typeName);
                // The standard table is searched first, so a name present in it would hide any
                // entry with the same name in the later tables.
                if (result != null)
                    return result;

                // Professional Edition
                result = ProfessionalDefaultMemberPath(typeName);
                if (result != null)
                    return result;

                // Plotting Edition
                result = PlottingDefaultMemberPath(typeName);
                if (result != null)
                    return result;

                return null;
            }

            [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
            [CanBeNull]
            private static string PlottingDefaultMemberPath([NotNull] string typeName)
            {
                return null;
            }

            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            [CanBeNull]
            private static string ProfessionalDefaultMemberPath([NotNull] string typeName)
            {
                // Exact, case-sensitive match on the simple name. Most entries map to "Value", and
                // a few map to other members such as "ValueX", "Text" or "ValueDataBind".
                switch (typeName)
                {
                        // ClockAnalog
                    case "ClockAnalog":
                        return "ValueDataBind";

                        // Compass
                    case "Compass":
                        return "Value";

                        // GaugeTube
                    case "GaugeTube":
                        return "Value";

                        // ImageDisplay
                    case "ImageDisplay":
                        // An empty string is not null, so for these names the top-level chain
                        // stops and the caller receives "" rather than null.
                        return "";

                        // LcdMatrix
                    case "LcdMatrix":
                        return "Text";

                        // LedArrow
                    case "LedArrow":
                        return "Value";

                        // MatrixButtons
                    case "MatrixButtons":
                        return "";

                        // MatrixLeds
                    case "MatrixLeds":
                        return "";

                        // Motor
                    case "Motor":
                        return "";

                        // ObjectCanvas
                    case "ObjectCanvas":
                        return "";

                        // Panel
                    case "Panel":
                        return "";

                        // PercentBar
                    case "PercentBar":
                        return "";

                        // PercentPie
                    case "PercentPie":
                        return "";

                        // PhonePad
                    case "PhonePad":
                        return "";

                        // Pipe
                    case "Pipe":
                        return "";

                        // PipeJoint
                    case "PipeJoint":
                        return "";

                        // RotationDisplay
                    case "RotationDisplay":
                        return "Value";

                        // SevenSegmentClockSmpte
                    case "SevenSegmentClockSmpte":
                        return "Value";

                        // SlidingCompass
                    case "SlidingCompass":
                        return "Value";

                        // SlidingScale
                    case "SlidingScale":
                        return "Value";

                        // SpectrumDisplay
                    case "SpectrumDisplay":
                        return "";

                        // SwitchLever
                    case "SwitchLever":
                        return "Value";

                        // SwitchQuad
                    case "SwitchQuad":
                        return "ValueX";

                        // SwitchRocker
                    case "SwitchRocker":
                        return "Value";

                        // SwitchRocker3Way
                    case "SwitchRocker3Way":
                        return "Value";

                        // Tank
                    case "Tank":
                        return "Value";

                        // Valve
                    case "Valve":
                        return "Value";
                }

                // Professional Edition
                return null;
            }

            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            [CanBeNull]
            private static string StandardDefaultMemberPath([NotNull] string typeName)
            {
                // Every case in this table returns "Value". Names not listed yield null, so the
                // lookup moves on to the professional table.
                switch (typeName)
                {
                        // DisplayDouble
                    case "DisplayDouble":
                        return "Value";

                        // DisplayInteger
                    case "DisplayInteger":
                        return "Value";

                        // DisplayString
                    case "DisplayString":
                        return "Value";

                        // EditDouble
                    case "EditDouble":
                        return "Value";

                        // EditInteger
                    case "EditInteger":
                        return "Value";

                        // EditString
                    case "EditString":
                        return "Value";

                        // GaugeAngular
                    case "GaugeAngular":
                        return "Value";

                        // GaugeLinear
                    case "GaugeLinear":
                        return "Value";

                        // Led
                    case "Led":
                        return "Value";

                        // LedBar
                    case "LedBar":
                        return "Value";

                        // LedSpiral
                    case "LedSpiral":
                        return "Value";

                        // ModeComboBox
                    case "ModeComboBox":
                        return "Value";

                        // Odometer
                    case "Odometer":
                        return "Value";

                        // SevenSegmentAnalog
                    case "SevenSegmentAnalog":
                        return "Value";

                        // SevenSegmentCharacter
                    case "SevenSegmentCharacter":
                        return "Value";

                        // SevenSegmentClock
                    case "SevenSegmentClock":
                        return "Value";

                        // SevenSegmentHexadecimal
                    case "SevenSegmentHexadecimal":
                        return "Value";

                        // SevenSegmentInteger
                    case "SevenSegmentInteger":
                        return "Value";

                        // Slider
                    case "Slider":
                        return "Value";

                        // SwitchLed
                    case "SwitchLed":
                        return "Value";

                        // SwitchSlider
                    case "SwitchSlider":
                        return "Value";

                        // SwitchPanel
                    case "SwitchPanel":
                        return "Value";

                        // SwitchRotary
                    case "SwitchRotary":
                        return "Value";

                        // SwitchToggle
                    case "SwitchToggle":
                        return "Value";

                        // Thermometer
                    case "Thermometer":
                        return "Value";
                }

                // Standard Edition
                return null;
            }
        }

        /// <summary>
        /// Resolver for two controls identified by exact full name. It picks between a
        /// floating-point and an integer member depending on the instance's animation mode.
        /// </summary>
        private static class SymbolFactoryNet
        {
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            [CanBeNull]
            [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                var fullName = type.FullName;
                // Both flags are computed once and captured by the lambda below, which uses them
                // to choose the member names for whichever control matched.
                bool isStandardControl = fullName == "SymbolFactoryDotNet.StandardControl";
                bool isCutawayControl = fullName == "SymbolFactoryDotNet.CutawayControl";
                if (isStandardControl || isCutawayControl)
                {
                    return IgnoringReflectionExceptions(() =>
                    {
                        // Looks for a public instance AnimationMode property. If it is absent, or
                        // no instance is given, the defaults at the end of the lambda are used.
                        var animationModeProperty = type.GetLowestSingleMember("AnimationMode",
                            MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public) as PropertyInfo;

                        if (animationModeProperty != null && target != null)
                        {
                            // Can be cast to System.Enum, because the actual type of the property is e.g.
                            // SymbolFactoryDotNet.StandardControl.TAnimationMode.
                            var animationModeEnum = animationModeProperty.GetValue(target, null) as Enum;
                            // The as-cast gives null when the value is null or is not an enum, and
                            // that case also leads to the defaults.
                            if (animationModeEnum != null)
                            {
                                // Converts the enum to its underlying integer through IConvertible
                                // with no format provider, so the comparison below works without
                                // referencing the control's own enum type.
                                int animationMode =
                                    ((IConvertible)animationModeEnum).ToInt32(null);

                                // Mode value 3 selects the integer members: a StandardControl in
                                // that mode yields "AnalogIntValue1" and a CutawayControl yields
                                // "LevelInt". Any other value uses the defaults below.
                                if (animationMode == 3)
                                {
                                    if (isStandardControl)
                                        // SymbolFactoryDotNet.StandardControl.TAnimationMode.amModeInt
                                        return "AnalogIntValue1";
                                    if (isCutawayControl)
                                        return "LevelInt";
                                    // A new edition of SymbolFactory.NET?
                                    return null;
                                }
                            }
                        }

                        // Default behavior
                        if (isStandardControl)
                            // Default for SymbolFactoryDotNet.StandardControl.TAnimationMode.amModeFloat
                            return "AnalogValue1";

                        // Outside mode 3, or when the mode cannot be read, the cutaway control
                        // gets "Level"; the standard control gets "AnalogValue1" just above.
                        if (isCutawayControl)
                            return "Level";

                        // A new edition of SymbolFactory.NET?
                        return null;
                    });
                }

                // Any other full name is left to the resolvers that follow in the chain.
                return null;
            }
        }

        /// <summary>
        /// Resolver for a few Windows Forms controls, checked first in the chain.
        /// </summary>
        private static class WindowsForms
        {
            [CanBeNull]
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                var typeName = type.Name;
                // Ordinal prefix test on the full name. For example,
                // "System.Windows.Forms.ListBox" passes and its Name "ListBox" gives "Items.Add",
                // while a type named ListBox in another namespace is rejected here.
                var namespaceName = type.FullName;
                // Early detection
                if (namespaceName == null || !namespaceName.StartsWith("System.Windows.Forms.", StringComparison.Ordinal))
                    return null;

                switch (typeName)
                {
                        // CheckBox
                    case "CheckBox":
                        return IgnoringReflectionExceptions(() =>
                        {
                            // Reads ThreeState through the same extension lookup. Only a two-state
                            // box has a single boolean default, so only then is "Checked"
                            // returned.
                            var threeStateProperty = type.GetLowestSingleMember("ThreeState", MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public) as PropertyInfo;
                            // With no property, no instance, or ThreeState true, this yields null.
                            // The later resolvers do not match this name either, so the top-level
                            // result is null.
                            if (threeStateProperty != null && target != null)
                            {
                                bool threeState = (bool) threeStateProperty.GetValue(target, null);
                                if (!threeState)
                                    return "Checked";
                            }

                            // Default behavior
                            return null;
                        });

                        // ListBox
                    case "ListBox":
                        // The path names a method member rather than a property.
                        return "Items.Add";

                        // ListView
                    case "ListView":
                        // The parenthesised parameter type selects the Add overload that takes a
                        // string.
                        return "Items.Add(System.String)";
                }

                // Other Windows Forms types return null here and are passed on to the remaining
                // resolvers.
                return null;
            }
        }
    }
}
