/*
 * Declares an internal class whose only member is a parameterless constructor.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using SelbeTro.Common;
using SelbeTro.Common.Helpers;

namespace SelbeTro.DataProcess
{
	class ImportToAccessDataTableProcess
	{
		public ImportToAccessDataTableProcess() : base()
		{
		}
	}
}
