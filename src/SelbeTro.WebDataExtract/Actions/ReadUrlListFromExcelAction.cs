/*
 * Reads a list of URLs from one sheet of an Excel file and writes them to the action context as a
 * ListUriSet. Run first resolves the file profile: it uses the configured one if set, otherwise it
 * parses one from a runtime parameter or a context value. The sheet is loaded into a one-column
 * table by ReadFromExcelDataTableProcess, and each row's first cell becomes a URL. The profile is
 * saved as XML through BuiltInParameters and restored through ApplyBuiltInParameters.
 */
using System;
using System.Data;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;
using SelbeTro.DataProcess;
using SelbeTro.WebDataExtract.UriSet;

namespace SelbeTro.WebDataExtract.Actions
{
	public class ReadUrlListFromExcelAction:AbstractAction
	{
        private RepositoryProfile _file;

        public RepositoryProfile XlsFileRepository
        {
            get { return _file; }
            set { _file = value; }
        }
		
		public ReadUrlListFromExcelAction()
		{
		}

        public ReadUrlListFromExcelAction(string xlsfile, string sheet)
		{
            _file = new RepositoryProfile(RepositoryType.LocalExcelTemplate, xlsfile, sheet);
		}

        public ReadUrlListFromExcelAction(RepositoryProfile xlsfile)
        {
            _file = xlsfile;
        }

		public override string Name
		{
			get { return "从 Excel 文件中读取 URL"; }
		}
		
		protected override void Run()
		{            
			try
			{
				// This only fills _file when no profile was configured, and any error from it is
				// wrapped as an action failure.
				ReadDataFromContext();
			}
			catch(Exception ex)
			{
                throw new ActionFailedException(this, this.Name, "无法参数", ex);
			}
					
			if(_file == null)
				throw new ActionFailedException(this, "配置不正确", "未配置网址所在的 Excel 文件");

            DataTable t = new DataTable();
            t.Columns.Add(new DataColumn("网址", typeof(string)));

			try
			{                
                using (ReadFromExcelDataTableProcess process = new ReadFromExcelDataTableProcess(_file.Container, _file.Sheet))
                {
                    process.Process(t);
                }
			}
			catch(Exception  ex)
			{
				// On a read failure the context is given null before the exception propagates.
				_context.Write(null);
				throw new ActionFailedException(this, "过程失败", "无法读取文件", ex);
			}

            ListUriSet urlset = new ListUriSet();
            // Each row adds one entry, and a cell that is not a string becomes null through the as
            // cast.
            foreach (DataRow r in t.Rows)
                urlset.AddUrl(r[0] as string);

			_context.Write(urlset);
			this.AppendMessage("操作成功: 网址获取完毕");
		}

        private void ReadDataFromContext()
        {
            if (_file == null)
            {
                // A runtime parameter takes precedence over the value stored in the context.
                string xml = this.HasRuntimeParameter(AppConst.ParamDataFile) ? 
                    (string)GetRuntimeParameter(AppConst.ParamDataFile) : (string)_context.Read(AppConst.ParamContextDataFile);
                _file = RepositoryProfile.FromString(xml);
            }
        }

		public override bool DoesNeedInput
		{
			get { return false; }
		}

		public override bool HasOutput
		{
			get { return true; }
		}

        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                System.Collections.Generic.List<RuntimeParameter> list = new System.Collections.Generic.List<RuntimeParameter>();
                // The profile is stored as XML under the data-file key, which
                // ApplyBuiltInParameters reads back with FromXml.
                list.Add(new RuntimeParameter(AppConst.ParamDataFile, _file.ToXml()));
                return list.ToArray();
            }
        }

        public override int ApplyBuiltInParameters()
        {
            // The count returned is 1 when the data-file parameter is present and applied,
            // otherwise 0.
            int c = 0;
            if (this.HasParameter(AppConst.ParamDataFile))
            {
                _file = RepositoryProfile.FromXml(this.GetParameter(AppConst.ParamDataFile) as string);
                c++;
            }

            return c;
        }
	}
}
