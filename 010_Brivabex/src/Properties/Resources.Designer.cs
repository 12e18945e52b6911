namespace Brivabex.Properties;

/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Resources
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	internal Resources()
	{
	}

	/// <summary>
	///   Returns the cached ResourceManager instance used by this class.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (ReferenceEquals(resourceMan, null))
			{
				var temp = new global::System.Resources.ResourceManager("Brivabex.Properties.Resources", typeof(Resources).Assembly);
				resourceMan = temp;
			}
			return resourceMan;
		}
	}

	/// <summary>
	///   Overrides the current thread's CurrentUICulture property for all
	///   resource lookups using this strongly typed resource class.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Globalization.CultureInfo Culture
	{
		get
		{
			return resourceCulture;
		}
		set
		{
			resourceCulture = value;
		}
	}

	/// <summary>
	///   Looks up a localized string.
	/// </summary>
	internal static string Default
	{
		get
		{
			return ResourceManager.GetString("Default", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string.
	/// </summary>
	internal static string Unicard16
	{
		get
		{
			return ResourceManager.GetString("Unicard16", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string.
	/// </summary>
	internal static string Unicard17
	{
		get
		{
			return ResourceManager.GetString("Unicard17", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string.
	/// </summary>
	internal static string Unicard4
	{
		get
		{
			return ResourceManager.GetString("Unicard4", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string.
	/// </summary>
	internal static string Unicard5
	{
		get
		{
			return ResourceManager.GetString("Unicard5", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string.
	/// </summary>
	internal static string Unicard6
	{
		get
		{
			return ResourceManager.GetString("Unicard6", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string.
	/// </summary>
	internal static string Unicard7
	{
		get
		{
			return ResourceManager.GetString("Unicard7", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string.
	/// </summary>
	internal static string Unicard8
	{
		get
		{
			return ResourceManager.GetString("Unicard8", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string.
	/// </summary>
	internal static string Unicard9
	{
		get
		{
			return ResourceManager.GetString("Unicard9", resourceCulture);
		}
	}
}
