using System;

namespace SelbeTro.DataProcess
{
	/// <summary>
	/// 一个DataTable的处理过程的抽象
	/// </summary>
	public abstract class AbstractDataTableProcess : IDisposable, IDataTableProcess
	{
		/// <summary>
		/// Single listener set by SetProgressListener; it may be null, so derived classes check
		/// before invoking.
		/// </summary>
		protected OnDataTableProcessProgressUpdatedEventHandler _progresseventhandler;

		/// <summary>
		/// 获取处理过程的名字
		/// </summary>
		public abstract string Name{get;}

		/// <summary>
		/// 处理数据
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public abstract int Process(System.Data.DataTable data);

		protected abstract void InvokeProgressUpdated();

		/// <summary>
		/// 取消处理流程
		/// </summary>
		public abstract void Cancel();

		/// <summary>
		/// 设置进度条
		/// </summary>
		/// <param name="handler"></param>
		public void SetProgressListener(OnDataTableProcessProgressUpdatedEventHandler handler)
		{
			// Replaces any earlier listener; passing null clears it.
			_progresseventhandler = handler;
		}

		protected abstract void Dispose(bool isdisposing);

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Cleanup is already done here, so finalization is skipped.
			GC.SuppressFinalize(this);
		}

	}
}
