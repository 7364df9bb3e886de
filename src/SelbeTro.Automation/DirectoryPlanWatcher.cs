/*
 * Watches a directory for new .xml files and loads each one as a plan. The FileSystemWatcher is
 * created disabled, so Created events only arrive between Start and Stop. Each event starts a
 * thread that waits for the file, loads it with XmlPlanLoader and hands the plan to
 * HandlePlanCreated, logging when it cannot.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

namespace SelbeTro.Automation
{
    class DirectoryPlanWatcher : AbstractPlanWatcher
    {
        private FileSystemWatcher _watcher; 

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DirectoryPlanWatcher(string dir)
        {
            // Rejects a null, empty or missing directory up front, because FileSystemWatcher
            // requires an existing path.
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
                throw new ArgumentException("Path cannot be empty or does not exist");

            //1. create file system watcher
            _watcher = new FileSystemWatcher(dir, "*.xml");
            _watcher.EnableRaisingEvents = false;
            _watcher.Created += new FileSystemEventHandler(file_Created);
        }

        public override string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "File Watcher";  }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            AutomationLogger.Current.Write("Start Watch folder Path " + this._watcher.Path);
            this._iswatching = true;
            this._watcher.EnableRaisingEvents = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Stop()
        {
            AutomationLogger.Current.Write("Stop watching folder with Path=" + this._watcher.Path);
            this._iswatching = false;
            this._watcher.EnableRaisingEvents = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void file_Created(object sender, FileSystemEventArgs e)
        {
            //The file may still be written when the event arrives, so it is read on a separate thread.
            ParameterizedThreadStart start = new ParameterizedThreadStart(TrytoAddCreatedPlan);
            Thread t = new Thread(start);
            try
            {
                // A failure to start the thread is swallowed, and that file is then not loaded.
                t.Start(e.FullPath);
            }
            catch{}
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TrytoAddCreatedPlan(object p)
        {
            if (p == null || !(p is string))
                return;
            string fileName = (string)p;
            bool isdone = false;
            // Allows up to three attempts, each after a five-second wait. An IOException, such as
            // the file still being locked by its writer, retries; success or any other exception
            // ends the loop.
            int reloadCount = 3;
            string err = string.Empty;
            while (reloadCount > 0)
            {
                reloadCount--;
                Thread.Sleep(5000);
                //2. handle file creations there
                try
                {
                    XmlPlanLoader loader = new XmlPlanLoader();
                    this.HandlePlanCreated(loader.Load(fileName));
                    isdone = true;
                }
                catch (IOException)
                {
                    continue; //retry
                }
                catch (Exception ex)
                {
                    err = ex.Message;
                }
                break;
            }
            // Trace: three IOExceptions take reloadCount from 3 to 0 and select the first message;
            // an earlier non-IO failure leaves it above 0 and logs the recorded reason.
            if (!isdone)
                AutomationLogger.Current.Write(reloadCount == 0 ?
                    string.Format("{0} is not processed due to creation is not completed in 10 seconds", fileName)
                    : string.Format("{0} is not processed. The reaon is {1}", fileName, err)
                );
        }

    }
}
