/*
 * Maps the flags of AppLicense.Default to an edition label and to one boolean per edition. It also
 * holds product constants, such as the name the splash screen shows and the name of the automation
 * service. The Edition getter checks the flags in a fixed priority: Enterprise, Professional,
 * Develope, then Trial. It falls back to "Evaluation Edition" when none is set.
 */
namespace SelbeTro.WebDataExtractor
{
	using System.Runtime.CompilerServices;
	using SelbeTro.Common.License;

	internal class Global
	{
		public static string Edition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The order of the checks sets precedence, so the first true flag wins: a license
				// that reports both Enterprise and Trial is labeled Enterprise Edition.
				bool isEnterprise = AppLicense.Default.IsEnterprise;
				string result;
				if (isEnterprise)
				{
					result = "Enterprise Edition";
				}
				else
				{
					bool isProfessional = AppLicense.Default.IsProfessional;
					if (isProfessional)
					{
						result = "Professional Edition";
					}
					else
					{
						bool isDevelope = AppLicense.Default.IsDevelope;
						if (isDevelope)
						{
							result = "Develop Edition";
						}
						else
						{
							bool isTrial = AppLicense.Default.IsTrial;
							if (isTrial)
							{
								result = "Trial Edition";
							}
							else
							{
								// Reached only when all four license flags are false.
								result = "Evaluation Edition";
							}
						}
					}
				}
				return result;
			}
		}

		public static bool IsTrialEdition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppLicense.Default.IsTrial;
			}
		}

		public static bool IsProfessionalEdition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppLicense.Default.IsProfessional;
			}
		}

		public static bool IsEnterpriseEdition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppLicense.Default.IsEnterprise;
			}
		}

		public static bool IsDevelopeEdition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppLicense.Default.IsDevelope;
			}
		}

		/// <summary>
		/// Product name shown to users; Program shows it on the splash.
		/// </summary>
		public const string MODULE_NAME = "SelbeTro Web Data Extractor";

		public const string VERSION = "1.0";

		public const string WS_PRODUCT = "http://www.vendor.example";

		public const string WS_DETAIL = "http://www.vendor.example/Product/WebDataExtractor";

		/// <summary>
		/// CONST_Automation_TDService_ServiceName below is defined as this value, so changing it
		/// changes both.
		/// </summary>
		public const string WINSERVICE = "SelbeTroService";

		/// <summary>
		/// The automation service the program checks before it automates and the console operates.
		/// </summary>
		public const string CONST_Automation_TDService_ServiceName = WINSERVICE;
	}
}
