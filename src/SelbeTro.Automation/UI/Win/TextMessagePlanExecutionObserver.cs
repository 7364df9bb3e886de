using System;
using System.Windows.Forms;
using SelbeTro.Common;

namespace SelbeTro.Automation.UI.Win
{
	/// <summary>
	/// TextMessagePlanExecutionObserver just shows execution state to WinForms.Lable, and do nothing else.
	/// </summary>
	internal class TextMessagePlanExecutionObserver
	{
		private Label _shower;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="shower">Specified Label.</param>
		public TextMessagePlanExecutionObserver(Label shower)
		{
			// Rejecting null here lets the Update methods set Text without a check.
			if (shower == null) throw new ArgumentNullException(I18N._("m_shower_null"));
			_shower = shower;
		}

		/// <summary>
		/// Shows the start state.
		/// </summary>
		/// <param name="time">State change time.</param>
		public void UpdateStart(DateTime time)
		{
			// Text is set directly, so callers must be on the thread that owns the label.
			_shower.Text = I18N._("l_update_start") + time.ToString();
		}

		/// <summary>
		/// Shows the end state.
		/// </summary>
		/// <param name="time">State change time.</param>
		public void UpdateEnd(DateTime time)
		{
			_shower.Text = I18N._("l_update_end") + time.ToString();
		}

		/// <summary>
		/// Shows the cancel state.
		/// </summary>
		/// <param name="time">State change time.</param>
		public void UpdateCancel(DateTime time)
		{
			_shower.Text = I18N._("l_update_cancel") + time.ToString();
		}

		/// <summary>
		/// Shows the progress state.
		/// </summary>
		/// <param name="time">State change time.</param>
		/// <param name="message">message.</param>
		public void UpdateProgress(DateTime time, string message)
		{
			// The caller's message comes first, then the progress text, then the time.
			_shower.Text = message + I18N._("l_update_progress") + time.ToString();
		}

		/// <summary>
		/// Shows the progress state.
		/// </summary>
		/// <param name="time">State change time.</param>
		/// <param name="action">Current active action.</param>
		public void UpdateProgress(DateTime time, IAction action)
		{
			// action must not be null, since its ToString is called to build the text.
			_shower.Text = action.ToString() + I18N._("l_update_progress") + time.ToString();
		}

	}

}
