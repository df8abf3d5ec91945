using System;
// ReSharper disable InconsistentNaming
// ReSharper disable CheckNamespace


namespace LabelCloud.WPFUI.Annotations
{
    // ReSharper disable UnusedMember.Global
    // ReSharper disable UnusedAutoPropertyAccessor.Local
    // ReSharper disable PropertyCanBeMadeInitOnly.Global
    // ReSharper disable UnusedType.Global
    // ReSharper disable MemberCanBeProtected.Global
    // ReSharper disable ClassNeverInstantiated.Global
    // ReSharper disable IntroduceOptionalParameters.Global
    // ReSharper disable MemberCanBePrivate.Local
    // ReSharper disable PublicConstructorInAbstractClass
    // ReSharper disable MemberCanBeInternal
    /// <summary>
    /// Indicates that the value of the marked element could be <c>null</c> sometimes, 
    /// so the check for <c>null</c> is necessary before its usage.
    /// </summary>
    /// <example><code>
    /// [CanBeNull] public object Test() { return null; }
    /// public void UseTest() {
    ///   var p = Test();
    ///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException'
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property |
      AttributeTargets.Field | AttributeTargets.Event |
      AttributeTargets.Parameter | AttributeTargets.Delegate)]
    public sealed class CanBeNullAttribute : Attribute { }

    /// <summary>
    /// Indicates that the value of the marked element could never be <c>null</c>.
    /// </summary>
    /// <example><code>
    /// [NotNull] public object Foo() {
    ///   return null; // Warning: Possible 'null' assignment
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property |
      AttributeTargets.Field | AttributeTargets.Event |
      AttributeTargets.Parameter | AttributeTargets.Delegate)]
    public sealed class NotNullAttribute : Attribute { }

    /// <summary>
    /// Indicates that the marked method builds string by format pattern and (optional) arguments.
    /// Parameter, which contains format string, should be given in constructor. The format string
    /// should be in <see cref="string.Format(IFormatProvider,string,object[])"/>-like form.
    /// </summary>
    /// <example><code>
    /// [StringFormatMethod("message")]
    /// public void ShowError(string message, params object[] args) { /* do something */ }
    /// public void Foo() {
    ///   ShowError("Failed: {0}"); // Warning: Non-existing argument in format string
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method |
      AttributeTargets.Property | AttributeTargets.Delegate)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <param name="formatParameterName">
        /// Specifies which parameter of an annotated method should be treated as format-string
        /// </param>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            // These annotation attributes carry no runtime behaviour of their own. The values are
            // only read by code analysis.
            FormatParameterName = formatParameterName;
        }

        /// <summary>
        /// Set only through the constructor, so an applied attribute's value is fixed. The name
        /// must match a parameter of the marked member exactly, like "message" in the example
        /// above.
        /// </summary>
        public string FormatParameterName { get; private set; }
    }

    /// <summary>
    /// For a parameter that is expected to be one of the limited set of values.
    /// Specify fields of which type should be used as values for this parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class ValueProviderAttribute : Attribute
    {
        /// <summary>
        /// The name is stored as given, with no check that it refers to an existing type.
        /// </summary>
        public ValueProviderAttribute(string name)
        {
            Name = name;
        }
        [NotNull] public string Name { get; private set; }
    }

    /// <summary>
    /// Indicates that the function argument should be string literal and match one
    /// of the parameters of the caller function. E.g., ArgumentNullException has such parameter.
    /// </summary>
    /// <example><code>
    /// void Foo(string param) {
    ///   if (param == null)
    ///     throw new ArgumentNullException("par"); // Warning: Cannot resolve symbol
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute { }

    /// <summary>
    /// Indicates whether the marked element should be localized.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// A bare [LocalizationRequired] chains to the bool constructor with true, so it means
        /// "required".
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) { }

        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        /// <summary>
        /// Holds the constructor argument, true for the parameterless form.
        /// </summary>
        public bool Required { get; private set; }
    }

    /// <summary>
    /// Indicates that the value of the marked type (or its derivatives)
    /// cannot be compared using '==' or '!=' operators and <c>Equals()</c>
    /// should be used instead. However, using '==' or '!=' for comparison
    /// with <c>null</c> is always permitted.
    /// </summary>
    /// <example><code>
    /// [CannotApplyEqualityOperator]
    /// class NoEquality { }
    /// class UsesNoEquality {
    ///   public void Test() {
    ///     var ca1 = new NoEquality();
    ///     var ca2 = new NoEquality();
    ///     if (ca1 != null) { // OK
    ///       bool condition = ca1 == ca2; // Warning
    ///     }
    ///   }
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute { }

    /// <summary>
    /// When applied to a target attribute, specifies a requirement for any type marked
    /// with the target attribute to implement or inherit specific type or types.
    /// </summary>
    /// <example><code>
    /// [BaseTypeRequired(typeof(IComponent))] // Specify requirement
    /// public class ComponentAttribute : Attribute { }
    /// 
    /// [Component] // ComponentAttribute requires implementing IComponent interface
    /// public class MyComponent : IComponent { }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        /// <summary>
        /// The class marks itself with BaseTypeRequired(typeof(Attribute)), so it can only be
        /// applied to attribute classes.
        /// </summary>
        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            BaseType = baseType;
        }

        /// <summary>
        /// The type that classes marked with the target attribute must implement or inherit.
        /// </summary>
        [NotNull] public Type BaseType { get; private set; }
    }

    /// <summary>
    /// Indicates that the marked delegate parameter is only invoked while the method executes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InstantHandleAttribute : Attribute { }

    /// <summary>
    /// Indicates that the marked method is fully pure. That is, it does not make any visible state changes.
    /// </summary>
    /// <example><code>
    /// [Pure]
    /// private int Multiply(int x, int y)
    /// {
    ///     return x * y;
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PureAttribute : Attribute { }

    /// <summary>
    /// Indicates that the marked method is a source template whose body is inserted as code.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SourceTemplateAttribute : Attribute { }

    /// <summary>
    /// Specifies a macro that fills a parameter of a source template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, AllowMultiple = true)]
    public sealed class MacroAttribute : Attribute
    {
        /// <summary>
        /// An expression which would fill the target parameter of the source template.
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// Specifies which occurrence of the target parameter becomes editable.
        /// </summary>
        public int Editable { get; set; }

        /// <summary>
        /// Identifies the target parameter of the source template.
        /// </summary>
        public string Target { get; set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Specifies a custom location format for master views in areas.
    /// index 0: view name, index 1: controller name, index 2: area name.
    /// </summary>
    /// <sample>
    /// [assembly: AspMvcAreaMasterLocationFormat("~/Modules/{2}/Views/{1}/{0}.master")]
    /// </sample>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaMasterLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// AllowMultiple lets an assembly register several area master formats. With view "Index",
        /// controller "Home" and area "Admin", the sample gives
        /// "~/Modules/Admin/Views/Home/Index.master".
        /// </summary>
        public AspMvcAreaMasterLocationFormatAttribute(string format)
        {
            Format = format;
        }
        public string Format { get; private set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Specifies a custom location format for partial views in areas.
    /// index 0: view name, index 1: controller name, index 2: area name.
    /// </summary>
    /// <sample>
    /// [assembly: AspMvcAreaPartialViewLocationFormat("~/Modules/{2}/Views/{1}/{0}.partial")]
    /// </sample>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaPartialViewLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// Same placeholder order as the other area formats. The sample gives
        /// "~/Modules/Admin/Views/Home/Index.partial" for view "Index", controller "Home" and area
        /// "Admin".
        /// </summary>
        public AspMvcAreaPartialViewLocationFormatAttribute(string format)
        {
            Format = format;
        }
        public string Format { get; private set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Specifies a custom location format for views in areas.
    /// index 0: view name, index 1: controller name, index 2: area name.
    /// </summary>
    /// <sample>
    /// [assembly: AspMvcAreaViewLocationFormat("~/Modules/{2}/Views/{1}/{0}.cshtml")]
    /// </sample>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaViewLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// Same placeholder order as the other area formats. The sample gives
        /// "~/Modules/Admin/Views/Home/Index.cshtml" for view "Index", controller "Home" and area
        /// "Admin".
        /// </summary>
        public AspMvcAreaViewLocationFormatAttribute(string format)
        {
            Format = format;
        }
        public string Format { get; private set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Specifies a custom location format for master views.
    /// index 0: view name, index 1: controller name.
    /// </summary>
    /// <sample>
    /// [assembly: AspMvcMasterLocationFormat("~/Views/{1}/{0}.master")]
    /// </sample>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcMasterLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// Non-area formats use only {0} and {1}. The sample gives "~/Views/Home/Index.master" for
        /// view "Index" and controller "Home".
        /// </summary>
        public AspMvcMasterLocationFormatAttribute(string format)
        {
            Format = format;
        }
        public string Format { get; private set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Specifies a custom location format for partial views.
    /// index 0: view name, index 1: controller name.
    /// </summary>
    /// <sample>
    /// [assembly: AspMvcPartialViewLocationFormat("~/Views/{1}/{0}.partial")]
    /// </sample>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcPartialViewLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// The sample gives "~/Views/Home/Index.partial" for view "Index" and controller "Home".
        /// </summary>
        public AspMvcPartialViewLocationFormatAttribute(string format)
        {
            Format = format;
        }
        public string Format { get; private set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Specifies a custom location format for views.
    /// index 0: view name, index 1: controller name.
    /// </summary>
    /// <sample>
    /// [assembly: AspMvcViewLocationFormat("~/Views/{1}/{0}.cshtml")]
    /// </sample>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcViewLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// The sample gives "~/Views/Home/Index.cshtml" for view "Index" and controller "Home".
        /// Several formats may be declared per assembly.
        /// </summary>
        public AspMvcViewLocationFormatAttribute(string format)
        {
            Format = format;
        }
        public string Format { get; private set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that marked parameter is master view name.
    /// </summary>
    /// <example><code>
    /// public ActionResult Foo() {
    ///   return View("Index", "MyMaster"); /* "MyMaster" is a master view name */
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that marked parameter is model type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that marked parameter or method is a partial view name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Allows suppress inspections for marked view error.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSuppressViewErrorAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that marked parameter is display template name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that marked parameter is the editor template name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that marked parameter is the template name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that marked parameter or method is a view name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that marked parameter is a view component name
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcViewComponentAttribute : Attribute { }
}
