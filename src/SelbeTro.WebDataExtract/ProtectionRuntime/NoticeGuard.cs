/*
 * Shows a message box at most once per app domain. The static flag is set before the box is shown,
 * so any later call returns at once.
 */
namespace ProtectionRuntime {
    internal class NoticeGuard {
        static bool noticeShown;

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowNoticeOnce() {

                if (!noticeShown) {
                    noticeShown = true;
                    System.Windows.Forms.MessageBox.Show(aQSS7fFi4R2sm6MPls.rmoCFk73NInM98RqPB.HBd7lfG1g(49798));
                }

        }
    }
}
