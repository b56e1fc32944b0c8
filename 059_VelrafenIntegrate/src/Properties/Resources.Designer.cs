using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Velrafen.Integrate.Properties
{
	[DebuggerNonUserCode, CompilerGenerated, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(Velrafen.Integrate.Properties.Resources.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("Velrafen.Integrate.Properties.Resources", typeof(Velrafen.Integrate.Properties.Resources).Assembly);
					Velrafen.Integrate.Properties.Resources.resourceMan = resourceManager;
				}
				return Velrafen.Integrate.Properties.Resources.resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Velrafen.Integrate.Properties.Resources.resourceCulture;
			}
			set
			{
				Velrafen.Integrate.Properties.Resources.resourceCulture = value;
			}
		}
		internal Resources()
		{
		}
	}
}
