namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions {
  using global::System.Linq;

  /// <summary>
  /// Extension methods for <see cref="T:System.Security.Cryptography.X509Certificates.X509Certificate2Collection"/>.
  /// </summary>
  [global::System.Runtime.InteropServices.ComVisible(false)]
  public static class X509Certificate2CollectionExtension {

    /// <summary>
    /// Compares two certificate collections whether they are equal, i.e. all elements in the collection
    /// are equal to each other in the same order.
    /// </summary>
    /// <param name="collection">Collection to compare. Must not be null.</param>
    /// <param name="other">Collection to compare. Must not be null.</param>
    /// <returns>
    /// True if collections are equal.
    /// </returns>
    public static bool SequenceEqual([global::JetBrains.Annotations.NotNullAttribute()] this global::System.Security.Cryptography.X509Certificates.X509Certificate2Collection collection, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Security.Cryptography.X509Certificates.X509Certificate2Collection other) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(collection != null, "collection");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(other != null, "other");
      #endregion

      // Cast is used because X509Certificate2Collection implements only the non-generic
      // IEnumerable; every element is an X509Certificate2, so the cast cannot fail.
      var self = collection.Cast<global::System.Security.Cryptography.X509Certificates.X509Certificate2>();
      var oth = other.Cast<global::System.Security.Cryptography.X509Certificates.X509Certificate2>();
      // Elements are compared with the default equality of X509Certificate2, pairwise in order;
      // collections of different length are unequal, two empty collections are equal, and the same
      // certificates in a different order are unequal.
      return self.SequenceEqual(oth);
    }
  }
}
namespace BriviNex.BaseLib.Data {
  // Namespace docs for IntelliSense
  class NamespaceDoc {
  }
}
namespace BriviNex.BaseLib.Console {
  // ForegroundColor.cs
  /// <summary>
  /// Initializes the foreground color of the console, restores it when disposed.
  /// </summary>
  [global::System.CLSCompliant(true)]
  [global::System.Runtime.InteropServices.ComVisible(false)]
  public sealed class ForegroundColor : global::System.IDisposable {

    /// <summary>
    /// Holds the colour that was active when the instance was created, so that Dispose puts back
    /// exactly that colour.
    /// </summary>
    private readonly global::System.ConsoleColor _saveColor;

    /// <summary>
    /// Initializes the foreground color of the console, restores it when disposed.
    /// </summary>
    /// <param name="color">Color to use as the foreground color.</param>
    public ForegroundColor(global::System.ConsoleColor color) {
      // The current colour is read before the new one is set; swapping these two lines would store
      // the new colour and Dispose would then restore nothing.
      _saveColor = global::System.Console.ForegroundColor;
      global::System.Console.ForegroundColor = color;
    }

    /// <summary>
    /// Restores the foreground color.
    /// </summary>
    public void Dispose() {
      // Dispose can be called more than once; each call sets the stored colour again. Instances
      // nested in using blocks must be disposed in reverse order, or an outer colour is
      // overwritten by an inner one.
      global::System.Console.ForegroundColor = _saveColor;
    }

  }
}
namespace BriviNex.BaseLib.ComponentModel.Extensions {
  /// <summary>
  /// Retrieving service objects, names and similar from IComponent objects.
  /// </summary>
  [global::System.Runtime.InteropServices.ComVisible(false)]
  public static class IComponentExtension {

    /// <summary>
    /// Gets the name of the component's site if that exists.
    /// </summary>
    /// <param name="component">Component. Must not be null.</param>
    /// <returns>
    /// Name of the component's site, or null if the component has no site or is not named.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.CanBeNullAttribute()]
    public static string GetSiteName([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IComponent component) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(component != null, "component");
      #endregion

      // Get the Site - in a thread-safe manner
      global::System.ComponentModel.ISite theSite = component.Site;

      // The site is read once into a local so that the null check and the use see the same object
      // even if another thread replaces or clears Site in between.
      if (theSite != null)
        return theSite.Name;
      else
        return null;
    }

    /// <summary>
    /// Gets the specified service object from the component's site if that exists.
    /// </summary>
    /// <param name="component">Component. Must not be null.</param>
    /// <param name="serviceType">Service type. Must not be null.</param>
    /// <returns>
    /// The service object from the component's site identified by serviceType if such exists; otherwise, null.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.CanBeNullAttribute()]
    public static object GetSiteService([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IComponent component, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type serviceType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(component != null, "component");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(serviceType != null, "serviceType");
      #endregion

      // Get the Site - in a thread-safe manner
      global::System.ComponentModel.ISite theSite = component.Site;

      // Same single read of Site as in GetSiteName; a component that has no site yields null
      // rather than an exception.
      if (theSite != null)
        return theSite.GetService(serviceType);
      else
        return null;
    }

    /// <summary>
    /// Gets the specified service object from the component's site if that exists.
    /// </summary>
    /// <typeparam name="T">Type of the service to get.</typeparam>
    /// <param name="component">Component. Must not be null.</param>
    /// <returns>
    /// The service object from the component's site identified by serviceType if such exists; otherwise, null.
    /// </returns>
    [global::JetBrains.Annotations.CanBeNullAttribute()]
    public static T GetSiteService<T>([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IComponent component)
      where T: class {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(component != null, "component");
      #endregion

      // The direct cast throws InvalidCastException if the site returns an object that is not a T
      // for typeof(T); a null service passes through as null.
      T service = (T) GetSiteService(component, typeof(T));
      return service;
    }
  }
}
namespace BriviNex.BaseLib.ComponentModel.Extensions {
  using global::System.Linq;
  using global::BriviNex.BaseLib.Reflection.Extensions;

  /// <summary>
  /// Accessing extender provider properties and dealing with provide-property attributes.
  ///  Methods of this class are safe to call from a thread different than the thread
  ///  on which the provider was instantiated, provided the provider is thread safe.
  /// </summary>
  [global::System.Runtime.InteropServices.ComVisible(false)]
  public static class IExtenderProviderExtension {
    /// <summary>
    /// Determines the extendee type that is supported for the specified property name and extendee object.
    /// </summary>
    /// <remarks>
    /// This method calls <see cref="M:System.ComponentModel.IExtenderProvider.CanExtend(System.Object)" />
    /// on the provider, and throws a descriptive exception if that method returns false.
    /// Then the method gets the <see cref="T:System.ComponentModel.ProvidePropertyAttribute" />
    /// for the specified property name,
    /// and based on the Reflection info of the attribute it also gets the
    /// associated receiver type.
    /// </remarks>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="propertyName">Property name. Must not be null.</param>
    /// <param name="extendee">Extendee object. Must not be null.</param>
    /// <returns>
    /// The extendee type for which the extender provider provides the specified property.
    /// Never returns null.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.NotNullAttribute()]
    public static global::System.Type DetermineExtendeeReceiverType([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] string propertyName, [global::JetBrains.Annotations.NotNullAttribute()] object extendee) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(propertyName != null, "propertyName");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extendee != null, "extendee");
      #endregion

      // Determine the extendee type
      global::System.Type extendeeType = extendee.GetType();

      // Check the extender provider
      if (!extenderProvider.CanExtend(extendee)) {
        // Throw an exception
        throw new global::BriviNex.BaseLib.ComponentModel.ExtenderProviderException(
          string.Format(
            global::System.Globalization.CultureInfo.CurrentCulture,
            "Extender provider cannot extend the target object of type '{0}'.",
            extendeeType),
          extenderProvider);
      }

      // Determine the receiver type
      global::System.Type receiverType = DetermineReceiverType(extenderProvider, propertyName, extendeeType);

      return receiverType;
    }

    /// <summary>
    /// Determines the <see cref="T:System.Reflection.MethodInfo"/> of the get method for the specified
    /// extender provider property name and receiver type.
    /// </summary>
    /// <remarks>
    /// This method does not call any user-defined methods on the provider
    /// for which the method is called, thus it can be called from a thread different
    /// than the thread on which the provider was instantiated, provided the thread is
    /// thread safe.
    /// </remarks>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="propertyName">Property name. Must not be null.</param>
    /// <param name="receiverType">Receiver type. Must not be null.</param>
    /// <returns>
    /// The get method supporting the specified property.
    /// Never returns null.
    /// </returns>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public static global::System.Reflection.MethodInfo DetermineGetMethod([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] string propertyName, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type receiverType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(propertyName != null, "propertyName");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(receiverType != null, "receiverType");
      #endregion

      // Get the method
      global::System.Reflection.MethodInfo method = PropertyGetMethod(extenderProvider, propertyName, receiverType);
      // Null from PropertyGetMethod is turned into an exception here so that callers of this
      // method can rely on a non-null result.
      if (method is null) {
        // Throw an exception
        throw new global::BriviNex.BaseLib.ComponentModel.ExtenderProviderException(
          string.Format(
            global::System.Globalization.CultureInfo.CurrentCulture,
            "Get method not found for an extender property '{0}' with receiver type '{1}'.",
            propertyName,
            receiverType),
          extenderProvider);
      }
      return method;
    }

    /// <summary>
    /// Gets the <see cref="T:System.Type"/> of the component that will receive the extender properties
    /// from the specified provider, given the name of extender provider property and the specified
    /// target extendee type.
    /// </summary>
    /// <remarks>
    /// This method only retrieves this information without trying to get the property or anything
    /// else.
    ///
    /// The method does not call any user-defined methods on the provider for which
    /// the method is called, thus the method can be called from a thread different
    /// than the thread on which the provider was instantiated, provided the thread
    /// is thread safe.
    /// </remarks>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="propertyName">Property name. Must not be null.</param>
    /// <param name="extendeeType">Extendee type. Must not be null.</param>
    /// <returns>
    /// A <see cref="T:System.Type"/> of the component that will receive the extender properties
    /// from the specified provider, given the name of extender provider property and the specified
    /// target extendee type.
    /// Never returns null.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.NotNullAttribute()]
    public static global::System.Type DetermineReceiverType([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] string propertyName, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type extendeeType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(propertyName != null, "propertyName");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extendeeType != null, "extendeeType");
      #endregion

      // Get the property
      global::System.ComponentModel.ProvidePropertyAttribute attribute = GetProperty(extenderProvider, propertyName, extendeeType);

      // Get the type
      global::System.Type receiverType = attribute.GetReceiverType();
      if (receiverType == null) {
        // Throw an exception
        throw new global::BriviNex.BaseLib.ComponentModel.ExtenderProviderException(
          string.Format(
            global::System.Globalization.CultureInfo.CurrentCulture,
            "Extender provider cannot obtain receiver type from '{0}' for type name '{1}'.",
            attribute.GetType(),
            attribute.ReceiverTypeName),
          extenderProvider);
      }

      return receiverType;
    }

    /// <summary>
    /// Determines the <see cref="T:System.Reflection.MethodInfo"/> of the set method
    /// for the specified extender provider property name, receiver type and the get method.
    /// </summary>
    /// <remarks>
    /// This method does not call any user-defined methods on the provider
    /// for which the method is called, thus it can be called from a thread different
    /// than the thread on which the provider was instantiated, provided the thread is
    /// thread safe.
    /// </remarks>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="propertyName">Property name. Must not be null.</param>
    /// <param name="receiverType">Receiver type. Must not be null.</param>
    /// <param name="getMethod">Get method. Must not be null.</param>
    /// <returns>
    /// The set method supporting the specified property.
    /// Never returns null.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.NotNullAttribute()]
    public static global::System.Reflection.MethodInfo DetermineSetMethod([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] string propertyName, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type receiverType, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Reflection.MethodInfo getMethod) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(propertyName != null, "propertyName");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(receiverType != null, "receiverType");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(getMethod != null, "getMethod");
      #endregion

      // Determine the return type
      global::System.Type returnType = getMethod.ReturnType;

      // Get the method
      global::System.Reflection.MethodInfo method = PropertySetMethod(extenderProvider, propertyName, receiverType, returnType);
      // A null result covers both a missing setter and one whose signature differs; either way the
      // property is treated as having no usable set method and an exception is thrown.
      if (method is null) {
        // Throw an exception
        throw new global::BriviNex.BaseLib.ComponentModel.ExtenderProviderException(
          string.Format(
            global::System.Globalization.CultureInfo.CurrentCulture,
            "Set method not found for an extender property '{0}', get method is '{1}' with return type '{2}'.",
            propertyName,
            getMethod,
            returnType),
          extenderProvider);
      }
      return method;
    }

    /// <summary>
    /// Finds the provide-property attribute that the controller class
    /// uses to make the property available for the specified extendee type
    /// to the specified target object.
    /// </summary>
    /// <remarks>
    /// This method does not call any user-defined methods on the provider for which
    /// the method is called, thus the method can be called from a thread different
    /// than the thread on which the provider was instantiated, provided the thread
    /// is thread safe.
    /// </remarks>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="propertyName">Property name. Must not be null.</param>
    /// <param name="extendeeType">Extendee type. Must not be null.</param>
    /// <returns>
    /// The provide-property attribute, or null if no such attribute exists.
    /// </returns>
    [global::JetBrains.Annotations.CanBeNullAttribute()]
    public static global::System.ComponentModel.ProvidePropertyAttribute FindProperty([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] string propertyName, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type extendeeType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(propertyName != null, "propertyName");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extendeeType != null, "extendeeType");
      #endregion

      // Attributes that are declared for the extendee type
      return extenderProvider.GetProvidePropertyAttributes(extendeeType).FirstOrDefault(attribute => attribute.PropertyName == propertyName);
    }

    /// <summary>
    /// Returns a collection of display property names that the specified <see cref="T:System.ComponentModel.IExtenderProvider"/> says it provides
    /// for the given extendee object.
    /// </summary>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="extendee">Extendee object. Must not be null.</param>
    /// <returns>
    /// A collection of display property names that the provider says it provides.
    /// Never returns null; never returns a collection containing nulls.
    /// </returns>
    /// <remarks>
    /// This method checks the specified object's type against the provide-property attributes for the provider,
    /// and then calls the specified provider's CanExtend method with the target object to check
    /// whether the provider says it extends the object.
    /// </remarks>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.NotNullAttribute()]
    public static global::System.Collections.Generic.IEnumerable<string> GetExtendedPropertyNames([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] object extendee) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extendee != null, "extendee");
      #endregion

      // Get the list of property names that the provider provides for the extendee type
      global::System.Collections.Generic.IEnumerable<string> providePropertyNames = extenderProvider.PropertyNamesProvided(extendee.GetType());

      // Any() is checked first so that CanExtend, a user-defined method on the provider, is only
      // called when the provider declares at least one property for this type. A provider that
      // declares nothing is never asked, and the result for it is empty either way.
      if ((providePropertyNames.Any()) && (!extenderProvider.CanExtend(extendee))) {
        // When the provider declares properties for the type but refuses this particular object,
        // no names are reported, so callers never see properties they could not set.
        return global::System.Linq.Enumerable.Empty<string>();
      }
      // The sequence is lazy; each enumeration re-reads the provider's attributes and re-resolves
      // every receiver type name, so callers that enumerate it more than once pay that cost again.
      return providePropertyNames;
    }

    /// <summary>
    /// Gets the provide-property attribute that the controller class
    /// uses to make the property available for the specified extendee type
    /// to the specified target object.
    /// </summary>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="propertyName">Property name. Must not be null.</param>
    /// <param name="extendeeType">Extendee type. Must not be null.</param>
    /// <returns>
    /// The provide-property attribute. Never returns null.
    /// </returns>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public static global::System.ComponentModel.ProvidePropertyAttribute GetProperty([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] string propertyName, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type extendeeType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(propertyName != null, "propertyName");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extendeeType != null, "extendeeType");
      #endregion

      // Find the attribute
      global::System.ComponentModel.ProvidePropertyAttribute attribute = FindProperty(extenderProvider, propertyName, extendeeType);
      if (attribute is null) {
        // Throw an exception
        throw new global::BriviNex.BaseLib.ComponentModel.ExtenderProviderException(
          string.Format(
            global::System.Globalization.CultureInfo.CurrentCulture,
            "Extender provider does not provide an extender property '{0}' for extendee type '{1}'.",
            propertyName,
            extendeeType),
          extenderProvider);
      }

      return attribute;
    }

    /// <summary>
    /// Retrieves all custom attributes assigned to <paramref name="extenderProvider"/> that are of
    /// - or inherit from - the <see cref="T:System.ComponentModel.ProvidePropertyAttribute"/> type.
    /// </summary>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <returns>
    /// Collection of attributes. Never returns null, never contains nulls.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.NotNullAttribute()]
    public static global::System.Collections.Generic.IEnumerable<global::System.ComponentModel.ProvidePropertyAttribute> GetProvidePropertyAttributes([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      #endregion

      // Passing true also collects ProvidePropertyAttribute declared on base classes of the
      // provider's runtime type, so a derived provider inherits the properties of its base.
      var attributes = extenderProvider.GetType().GetCustomAttributesNotNull<global::System.ComponentModel.ProvidePropertyAttribute>(true);
      return attributes;
    }

    /// <summary>
    /// Retrieves the collection containing all <see cref="T:System.ComponentModel.ProvidePropertyAttribute" /> objects
    /// related to a component.
    /// </summary>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="extendeeType">Extendee type. Must not be null.</param>
    /// <returns>
    /// The collection of attributes for the component.
    /// Never returns null; never contains nulls.
    /// </returns>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public static global::System.Collections.Generic.IEnumerable<global::System.ComponentModel.ProvidePropertyAttribute> GetProvidePropertyAttributes([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type extendeeType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extendeeType != null, "extendeeType");
      #endregion

      // Attributes that are declared
      return extenderProvider.GetProvidePropertyAttributes().Where(attribute => attribute.CanProvideTo(extendeeType));
    }

    /// <summary>
    /// Returns the <see cref="T:System.Reflection.MethodInfo"/> of the get method
    /// for the specified extender provider property name and receiver type.
    /// </summary>
    /// <remarks>
    /// This method does not call any user-defined methods on the provider
    /// for which the method is called, thus it can be called from a thread different
    /// than the thread on which the provider was instantiated, provided the thread is
    /// thread safe.
    /// </remarks>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="propertyName">Property name. Must not be null.</param>
    /// <param name="receiverType">Receiver type. Must not be null.</param>
    /// <returns>
    /// The get method supporting the specified property, or null if there is none.
    /// <para/>
    /// This method is a utility method so that smarter code such as
    /// <see cref="M:BriviNex.BaseLib.ComponentModel.Extensions.IExtenderProviderExtension.DetermineGetMethod(System.ComponentModel.IExtenderProvider,System.String,System.Type)" />
    /// can be written elsewhere.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.CanBeNullAttribute()]
    public static global::System.Reflection.MethodInfo PropertyGetMethod([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] string propertyName, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type receiverType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(propertyName != null, "propertyName");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(receiverType != null, "receiverType");
      #endregion

      // Type
      global::System.Type type = extenderProvider.GetType();

      // Method info
      global::System.Reflection.MethodInfo methodInfo = type.GetMethod(
        "Get" + propertyName, // "Get" method is by convention
        new global::System.Type[] {receiverType});

      return methodInfo;
    }

    /// <summary>
    /// Returns the <see cref="T:System.Reflection.MethodInfo"/> of the method that can set the specified
    /// property of the specified receiver object.
    /// </summary>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="propertyName">Property name. Must not be null.</param>
    /// <param name="receiverType">Receiver type. Must not be null.</param>
    /// <param name="propertyType">Property type. Must not be null.</param>
    /// <returns>
    /// The set method for the specified extender property, or null if there
    /// is none.
    /// <para/>
    /// This method is a utility method so that smarter code such as
    /// <see cref="M:BriviNex.BaseLib.ComponentModel.Extensions.IExtenderProviderExtension.DetermineSetMethod(System.ComponentModel.IExtenderProvider,System.String,System.Type,System.Reflection.MethodInfo)" />
    /// can be written elsewhere.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.CanBeNullAttribute()]
    public static global::System.Reflection.MethodInfo PropertySetMethod([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] string propertyName, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type receiverType, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type propertyType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(propertyName != null, "propertyName");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(receiverType != null, "receiverType");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(propertyType != null, "propertyType");
      #endregion

      // Type
      global::System.Type type = extenderProvider.GetType();

      // Method info
      global::System.Reflection.MethodInfo methodInfo = type.GetMethod(
        "Set" + propertyName, // "Set" method is by convention
        new global::System.Type[] {receiverType, propertyType});

      return methodInfo;
    }

    /// <summary>
    /// Gets a collection of display property names that the provider says it provides
    /// for the given extendee type.
    /// </summary>
    /// <param name="extenderProvider">Extender provider object. Must not be null.</param>
    /// <param name="extendeeType">Extendee type. Must not be null.</param>
    /// <returns>
    /// The collection of display property names for the specified extendee type.
    /// Never returns null; never returns a collection containing nulls.
    /// </returns>
    /// <remarks>
    /// This method checks all provide-property attributes for the specified provider, and considers
    /// their name and extendee type.
    /// </remarks>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public static global::System.Collections.Generic.IEnumerable<string> PropertyNamesProvided([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.IExtenderProvider extenderProvider, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type extendeeType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extenderProvider != null, "extenderProvider");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extendeeType != null, "extendeeType");
      #endregion

      // Only PropertyName is projected; if the provider carries two attributes with the same
      // property name for compatible receiver types, the name appears twice.
      return extenderProvider.GetProvidePropertyAttributes(extendeeType).Select(attribute => attribute.PropertyName);
    }
  }
}
namespace BriviNex.BaseLib.ComponentModel.Extensions {
  /// <summary>
  /// Provide-property attribute Extensions.
  /// </summary>
  [global::System.Runtime.InteropServices.ComVisible(false)]
  public static class ProvidePropertyAttributeExtension {
    /// <summary>
    /// Returns a value indicating whether the attribute provides to a specific extendee type.
    /// </summary>
    /// <param name="attribute">Provide-property attribute. Must not be null.</param>
    /// <param name="extendeeType">Extendee type. Must not be null.</param>
    /// <returns>
    /// True if the attribute provides to the specified extendee type; false if it does not.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static bool CanProvideTo([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.ProvidePropertyAttribute attribute, [global::JetBrains.Annotations.NotNullAttribute()] global::System.Type extendeeType) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(attribute != null, "attribute");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(extendeeType != null, "extendeeType");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentException>(attribute.ReceiverTypeName != null, "Receiver type name must not be null.");
      #endregion

      // Type.GetType resolves the name against the calling assembly and the core library unless
      // the name is assembly-qualified, so a receiver type living elsewhere yields null here;
      // CanProvideTo then treats the attribute as not applying rather than throwing.
      global::System.Type receiverType = attribute.GetReceiverType();
      // IsAssignableFrom lets one attribute serve every type derived from the receiver type: a
      // receiver type of Control matches an extendee of type Button, but a receiver of Button does
      // not match a plain Control.
      return (receiverType != null) && (receiverType.IsAssignableFrom(extendeeType));
    }

    /// <summary>
    /// Gets the type that this provide-property attribute uses to determine if it can service an extendee.
    /// </summary>
    /// <param name="attribute">Provide-property attribute. Must not be null.</param>
    /// <returns>
    /// The type for which this attribute indicates support, or null if the type cannot be resolved.
    /// </returns>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [global::JetBrains.Annotations.CanBeNullAttribute()]
    public static global::System.Type GetReceiverType([global::JetBrains.Annotations.NotNullAttribute()] this global::System.ComponentModel.ProvidePropertyAttribute attribute) {
      #region Contract
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentNullException>(attribute != null, "attribute");
      global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentException>(attribute.ReceiverTypeName != null, "Receiver type name must not be null.");
      #endregion

      // Resolve the receiver type name to the type
      global::System.Type provideType = global::System.Type.GetType(attribute.ReceiverTypeName);

      return provideType;
    }
  }
}
