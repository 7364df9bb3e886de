namespace SelbeTro.DataProcess
{
    /// <summary>
    /// 一个DataTable的处理过程: processes a table and reports its progress.
    /// </summary>
    public interface IDataTableProcess
    {
        string Name { get; }

        int Process(System.Data.DataTable data);

        void Cancel();

        void SetProgressListener(OnDataTableProcessProgressUpdatedEventHandler handler);
    }

    /// <summary>
    /// Receives the progress of a table process.
    /// </summary>
    public delegate void OnDataTableProcessProgressUpdatedEventHandler(object sender, DataTableProcessProgressUpdatedEventArgs args);
}
