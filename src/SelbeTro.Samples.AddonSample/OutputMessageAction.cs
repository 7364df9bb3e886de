/*
 * Appends a message, followed by the current local time, as a line to a text file. Run first
 * resolves the message from the instance, then a runtime parameter, then the context. Each stage
 * turns a failure or an empty message into an ActionFailedException tagged "readParameters",
 * "checkParameters" or "process". ApplyBuiltInParameters can set the message from stored
 * parameters, and BuiltInParameters reports it under the same "Message" name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelbeTro.Automation;

namespace SelbeTro.Samples.AddonSample
{
    public class OutputMessageAction : AbstractAction
    {
        /// <summary>
        /// A relative path, so it resolves against the process's current working directory, and
        /// each run adds to it.
        /// </summary>
        public const string MSG_FILE = "outputmessage.txt";

        private string _msg;

        public string Message
        {
            get { return _msg; }
            set { _msg = value; }
        }

        public OutputMessageAction()
        { }

        public OutputMessageAction( string message )
        {
            _msg = message;
        }

        public override string Name
        {
            get { return "OutputMessage"; }
        }

        protected override void Run()
        {
            // read parameters and check them
            try
            {
                ReadDataFromContext();
            }
            catch( Exception ex )
            {
                throw new ActionFailedException( this, "readParameters", "failed to read parameters", ex );
            }
            // A null left after every source was tried also fails here.
            if( string.IsNullOrEmpty( _msg ) )
                throw new ActionFailedException( this, "checkParameters",
                    "message should not be empty" );

            // do the action
            try
            {
                // FileMode.Append creates the file if it is missing and writes at its end;
                // disposing the writer flushes the line.
                using( FileStream fs = File.Open( MSG_FILE, FileMode.Append ) )
                {
                    using( StreamWriter sw = new StreamWriter( fs ) )
                    {
                        sw.WriteLine( _msg + " at " + DateTime.Now.ToString() );
                    }
                }
            }
            catch( Exception ex )
            {
                throw new ActionFailedException( this, "process", "failed to output the message", ex );
            }

            // output the result
            AppendMessage( "Completed" );
        }

        private void ReadDataFromContext()
        {
            // Only fills a null message, so a constructor or property value wins; an empty string
            // is kept and then rejected in Run.
            if( _msg == null )
                _msg = HasRuntimeParameter( "Message" ) ? (string)GetRuntimeParameter( "Message" ) : (string)_context.Read( "Message" );
            if( _msg == null )
                _msg = _context.Read() as string;
        }

        public override bool DoesNeedInput
        {
            get { return false; }
        }

        public override bool HasOutput
        {
            get { return false; }
        }

        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                List<RuntimeParameter> p = new List<RuntimeParameter>();
                p.Add( new RuntimeParameter( "Message", _msg ) );
                return p.ToArray();
            }
        }

        public override int ApplyBuiltInParameters()
        {
            int count = 0;
            // Returns 1 when a "Message" parameter was applied, else 0; a non-string value leaves
            // the message null.
            if( HasParameter( "Message" ) )
            {
                _msg = GetParameter( "Message" ) as string;
                count++;
            }
            return count;
        }
    }
}
