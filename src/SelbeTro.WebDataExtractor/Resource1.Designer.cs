namespace SelbeTro.WebDataExtractor
{
	using System.CodeDom.Compiler;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Diagnostics;
	using System.Reflection;
	using System.Resources;
	using System.Globalization;
	using System.ComponentModel;

	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resource1
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Resource1()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager manager = new ResourceManager("SelbeTro.WebDataExtractor.Resource1", typeof(Resource1).Assembly);
					resourceMan = manager;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return resourceCulture;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				resourceCulture = value;
			}
		}

		internal static Bitmap about
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("about", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap AddImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("add", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap addplus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("addplus", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap arrow_down
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("arrow_down", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap close
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("close", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap DoorImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("door", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Forward
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("Forward", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap group
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("group", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ObjectImage09
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("object_09", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ObjectImage10
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("object_10", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap power
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("power", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap question
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("question", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Recycle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("Recycle", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap refresh
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("refresh", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap StopImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("stop", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ToolImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("tool", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap selbetro_logo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("selbetro-logo", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap selbetro_splash
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("selbetro-splash", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ZoomImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				object obj = ResourceManager.GetObject("zoom", resourceCulture);
				return (Bitmap)obj;
			}
		}
	}
}
