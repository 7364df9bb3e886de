namespace SelbeTro.WebDataExtractor
{
	using System.CodeDom.Compiler;
	using System.Configuration;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;

	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());

		public static Settings Default
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Settings.defaultInstance;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("plans")]
		public string PlanFolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((string)this["PlanFolder"]);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this["PlanFolder"] = (string)value;
			}
		}

		[DefaultSettingValue("False")]
		[UserScopedSetting]
		[DebuggerNonUserCode]
		public bool AutoAutomation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((bool)this["AutoAutomation"]);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this["AutoAutomation"] = (bool)value;
			}
		}

		[DefaultSettingValue("False")]
		[UserScopedSetting]
		[DebuggerNonUserCode]
		public bool AutoHideInTaskbar
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((bool)this["AutoHideInTaskbar"]);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this["AutoHideInTaskbar"] = (bool)value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool AutoStart
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((bool)this["AutoStart"]);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this["AutoStart"] = (bool)value;
			}
		}

		[DebuggerNonUserCode]
		[DefaultSettingValue("repository")]
		[UserScopedSetting]
		public string LocalRepositoryFolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((string)this["LocalRepositoryFolder"]);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this["LocalRepositoryFolder"] = (string)value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool EnableLogger
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((bool)this["EnableLogger"]);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this["EnableLogger"] = (bool)value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool AutoRegBuiltInDesigners
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((bool)this["AutoRegBuiltInDesigners"]);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this["AutoRegBuiltInDesigners"] = (bool)value;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		[DebuggerNonUserCode]
		public bool AutoRegConfigDesigners
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((bool)this["AutoRegConfigDesigners"]);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this["AutoRegConfigDesigners"] = (bool)value;
			}
		}

		/// <summary>
		/// The lowest level the automation log writes (AutomationLogger.Levels).
		/// </summary>
		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("Info")]
		public string LoggerMinLevel
		{
			get
			{
				return ((string)this["LoggerMinLevel"]);
			}
			set
			{
				this["LoggerMinLevel"] = (string)value;
			}
		}
	}
}
