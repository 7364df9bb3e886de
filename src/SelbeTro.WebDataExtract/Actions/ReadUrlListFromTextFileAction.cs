/*
 * Reads a text file line by line and writes its lines to the action context as a ListUriSet. Run
 * first resolves where the file is. A profile given through a constructor or through
 * ApplyBuiltInParameters is kept. Otherwise it comes from the "TextFileRepository" runtime
 * parameter or the "context-file" context entry. Each line read, blank ones included, is passed to
 * AddUrl. If opening or reading the file fails, null is written to the context before the failure
 * is raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;
using SelbeTro.WebDataExtract.UriSet;

namespace SelbeTro.WebDataExtract.Actions
{
	public class ReadUrlListFromTextFileAction:AbstractAction
	{
		
		private RepositoryProfile _file;
		public RepositoryProfile TextFileRepository
		{
			get { return this._file; }
			set { this._file = value; }
		}
		public ReadUrlListFromTextFileAction(){}
		public ReadUrlListFromTextFileAction(string filePath)
		{
			// The path is split into directory and file name, and Run joins them back with
			// Path.Combine(Container, Sheet).
			this._file=new RepositoryProfile("TextFile",Path.GetDirectoryName(filePath),Path.GetFileName(filePath));
		}
		public ReadUrlListFromTextFileAction(RepositoryProfile file)
		{
			this._file=file;
		}
		public override string Name { get { return "从文本文件中读取Url列表的操作"; } } 

		protected override void Run()
		{
			try
			{
				ReadDataFromContext();
			}
			catch (System.Exception ex)
			{
				throw new ActionFailedException(this, "--Failed to read data from context.",
				"----Maybe context is null or haven't context data for this action,"+
				" or target type of context is not correct.", ex);
			}
			
			// This is reached when ReadDataFromContext produced no profile either.
			if(_file==null)throw new ActionFailedException(this,"Configuration is invalid.","No configuration is defined for the file action.");
			
			List<string> raw=new List<string>();
			
			try
			{
				using(StreamReader sr=new StreamReader(new FileStream(System.IO.Path.Combine(_file.Container,_file.Sheet),FileMode.Open,FileAccess.Read)))
				{
					while(!sr.EndOfStream)
					{
						raw.Add(sr.ReadLine());
					}
					sr.Close();
				}
			}
			catch (System.Exception ex)
			{
				// The context output is cleared before the failure is reported.
				_context.Write(null);
				throw new ActionFailedException(this,"Read data from text file failed.","Unclassified exception occured in reading data from text file.",ex);
			}
			
			ListUriSet uris=new ListUriSet();
			foreach(string uri in raw)uris.AddUrl(uri);
			_context.Write(uris);
			
			this.AppendMessage(
				"Read data from file successfully.");
		}
		
		private void ReadDataFromContext()
		{
			if(this._file==null)
			{
				// The runtime parameter takes precedence over the context entry, and both are cast
				// to string and parsed by RepositoryProfile.FromString.
				string file=HasRuntimeParameter("TextFileRepository")?
					(string)GetRuntimeParameter("TextFileRepository"):
					(string)_context.Read("context-file");
				this._file=RepositoryProfile.FromString(file);
			}
		}
		
		public override bool DoesNeedInput { get { return false; } }
		public override bool HasOutput { get { return true; } }
		
		
		public override RuntimeParameter[] BuiltInParameters {
			get { 
				List<RuntimeParameter> paras=new List<RuntimeParameter>();
				// This serializes the current profile, so _file must already be set when the
				// parameters are requested.
				paras.Add(new RuntimeParameter("TextFileRepository",_file.ToXml()));
				return paras.ToArray();
			}
		}
		
		public override int ApplyBuiltInParameters()
		{
			int applyCnt=0;
			if(HasParameter("TextFileRepository"))
			{
				// This reads back the XML form produced by BuiltInParameters; the returned count
				// is 0 or 1.
				_file=RepositoryProfile.FromXml(GetParameter("TextFileRepository") as string);
				applyCnt++;
			}
			return applyCnt;
		}
	}
}
