/*
 * Shows Windows Forms message boxes with fixed captions and icons for hints, errors,
 * confirmations, reminders and operation results. The ShowException overloads funnel into the
 * three-argument form, which can append the messages of the inner exception chain.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.UI.Win
{
    public class UserMessage
    {
        private const string DEFAULT_APP_NAME = "SelbeTro";
        private static string _appname = "SelbeTro";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetName(string str) { _appname = str; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Show(string text)
        {
            MessageBox.Show(text, "提示");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowHelp(string text)
        {
            MessageBox.Show(text, "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Question);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowError(string text)
        {
            MessageBox.Show(text, "错误！", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowException(Exception e)
        {
            // A type name is never empty, so this overload always takes the branch that includes
            // the given text.
            ShowException(e.GetType().Name, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowException(string text, Exception e)
        {
            // Inner exception details are left out by default.
            ShowException(text, e, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowException(string text, Exception e, bool withdetails)
        {
            // Null or empty text picks the generic wording with only the exception message;
            // otherwise the text and message are combined under a failure caption, and withdetails
            // appends the inner messages.
            if (string.IsNullOrEmpty(text))
                MessageBox.Show("发生异常，系统返回消息为：\n" + e.Message + (withdetails ? GetExceptionDetailMessage(e) : string.Empty), "错误！", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show("保存操作失败：" + text + "(原因可能是：" + e.Message +
                    (withdetails ? GetExceptionDetailMessage(e) : string.Empty), "仍然失败，请检查数据完整性和格式合理性", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ShowConfirm(string text)
        {
            // Returns true only when the user picks Yes.
            return MessageBox.Show(text, "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowReminder(string text)
        {
            MessageBox.Show(text, "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowOperationFailed(string text)
        {
            MessageBox.Show(text, "操作失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowOperationSuccess(string text)
        {
            MessageBox.Show(text, "操作成功", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string GetExceptionDetailMessage(Exception ex)
        {
            var sb = new StringBuilder();
            Exception innerEx = ex;
            // Starts from the first inner exception, since the outer message is already shown, and
            // adds only the first line of each message: inner messages "x\ny" then "z" give
            // "\nx\nz".
            while ((innerEx = innerEx.InnerException) != null)
            {
                if (innerEx.Message.IndexOf('\n') > -1)
                    sb.Append('\n' + innerEx.Message.Substring(0, innerEx.Message.IndexOf('\n')));
                else sb.Append('\n' + innerEx.Message);
            }

            return sb.ToString();
        }
    }
}
