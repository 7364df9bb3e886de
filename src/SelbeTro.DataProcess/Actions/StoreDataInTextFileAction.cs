/*
 * Writes a DataTable taken from the action context into a delimited text file, one line per row.
 * Run first calls ReadDataFromContext, which fills in a missing target or delimiter and fetches
 * the table. It then creates or truncates the target file and passes a StreamWriter to Write.
 * BuiltInParameters and ApplyBuiltInParameters carry the target, as repository XML, and the
 * delimiter under the keys "content" and "colDelimiter". Read and write errors are rethrown as
 * ActionFailedException with the original exception attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;

using SelbeTro.Common;
using SelbeTro.Common.Repository;

using SelbeTro.Automation;

namespace SelbeTro.DataProcess.Actions
{
    public class StoreDataInTextFileAction : AbstractAction
    {
        #region attributes
        RepositoryProfile _filename;
        string _coldelimiter;

        DataTable _data;
        #endregion

        #region parameters
        public RepositoryProfile TextTargetRepository
        {
            get { return _filename; }
            set { _filename = value; }
        }

        public string ColumnDelimiter
        {
            get { return _coldelimiter; }
            set { _coldelimiter = value; }
        }
        #endregion

        public StoreDataInTextFileAction()
            : base()
        {
        }

        public StoreDataInTextFileAction(string fileName, string colDelimiter)
            : base()
        {
            // The path is split into directory and file name for a "FileSystem" profile; Run later
            // joins Container and Sheet with Path.Combine to rebuild the full path.
            _filename = new RepositoryProfile("FileSystem", Path.GetDirectoryName(fileName), Path.GetFileName(fileName));
            _coldelimiter = colDelimiter;
        }

        public StoreDataInTextFileAction(RepositoryProfile fileName, string colDelimiter)
            : base()
        {
            _filename = fileName;
            _coldelimiter = colDelimiter;
        }

        #region AbstractAction members
        public override string Name
        {
            get { return "Store Data in Text File"; }
        }

        protected override void Run()
        {
            // Read the input data from the context
            try
            {
                ReadDataFromContext();
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "Fail to read input data.", "Failed to run the action.", e);
            }

            // Check if the target file is set
            if (_filename == null)
                throw new ActionFailedException(this, "The file name is empty.", "Failed to run the action.");

            // chec if the input is present
            if (_data == null)
                throw new ActionFailedException(this, "No data.", "Failed to save data into the text file");

            // Write data into the text file
            try
            {
                // FileMode.Create replaces an existing file's contents, so each run rewrites the
                // file. The nested using blocks close the writer and the stream even if Write
                // throws.
                using (FileStream fstream = File.Open(Path.Combine(_filename.Container, _filename.Sheet), FileMode.Create))
                {
                    using (StreamWriter twriter = new StreamWriter(fstream))
                    {
                        Write(twriter, _data);
                    }
                }
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "Fail to write text file", "Failed to save data into the text file.\r\nFile name:" + _filename, e);
            }

            // output message
            AppendMessage("Operation completed successfully.");
        }

        /// <summary>
        /// Each value goes out in its text form, and the delimiter appears only between columns,
        /// never after the last one. Every row ends with CRLF. For example, a row holding 1, "a"
        /// and DBNull with delimiter ";" becomes "1;a;" followed by CRLF, because DBNull writes as
        /// an empty string.
        /// </summary>
        protected virtual void Write(StreamWriter writer, DataTable data)
        {
            foreach (DataRow drow in data.Rows)
            {
                int colId = 0;
                foreach (Object col in drow.ItemArray)
                {
                    writer.Write(col);
                    // colId counts the values written so far, so the delimiter is added only while
                    // more values remain in the row.
                    if (++colId < drow.ItemArray.Length) writer.Write(_coldelimiter);
                }

                writer.Write("\r\n");
            }

            writer.Flush();
        }

        /// <summary>
        /// A target or delimiter already set by a constructor or by ApplyBuiltInParameters takes
        /// precedence, so only empty ones are filled in. The delimiter comes from the
        /// "colDelimiter" runtime parameter, then the context's "colDelimiter" value, and defaults
        /// to ",". The data comes from the context's default Read. Anything that is not a DataTable
        /// leaves _data null, and Run then fails with "No data."
        /// </summary>
        private void ReadDataFromContext()
        {
            if (_filename == null)
            {
                // The "content" runtime parameter takes precedence over the context's "actor"
                // entry, and the resulting string is parsed with RepositoryProfile.FromString.
                string target = HasRuntimeParameter("content") ? (string)GetRuntimeParameter("content") : (string)_context.Read("actor");

                // get repository profile
                _filename = RepositoryProfile.FromString(target);
            }

            // read column delimiter
            if (string.IsNullOrEmpty(_coldelimiter))
                _coldelimiter = HasRuntimeParameter("colDelimiter") ? (string)GetRuntimeParameter("colDelimiter") : (string)_context.Read("colDelimiter");

            // default value
            if (string.IsNullOrEmpty(_coldelimiter))
                _coldelimiter = ",";

            // get data
            _data = _context.Read() as DataTable;
        }
        #endregion

        /// <summary>
        /// The table to write is read from the context, and nothing is passed on to later actions.
        /// </summary>
        public override bool DoesNeedInput
        {
            get { return true; }
        }

        public override bool HasOutput
        {
            get { return false; }
        }

        public override RuntimeParameter[] BuiltInParameters
        {
            // Uses the same two keys that ApplyBuiltInParameters reads back, with the target
            // serialized through ToXml.
            get
            {
                // parameters
                List<RuntimeParameter> paramList = new List<RuntimeParameter>();

                // add target file
                paramList.Add(new RuntimeParameter("content", _filename.ToXml()));
                paramList.Add(new RuntimeParameter("colDelimiter", _coldelimiter));

                // return parameters
                return paramList.ToArray();
            }
        }

        /// <summary>
        /// Returns how many of the two keys were present, from 0 to 2. A non-string "colDelimiter"
        /// becomes null through the as cast and is refilled later by ReadDataFromContext.
        /// </summary>
        public override int ApplyBuiltInParameters()
        {
            int count = 0;

            // target file
            if (HasParameter("content"))
            {
                _filename = RepositoryProfile.FromXml(GetParameter("content") as string);
                count++;
            }

            // column delimiter
            if (HasParameter("colDelimiter"))
            {
                _coldelimiter = GetParameter("colDelimiter") as string;
                count++;
            }

            return count;
        }
    }
}
