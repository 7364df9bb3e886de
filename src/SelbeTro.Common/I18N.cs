using System.Collections.Generic;

namespace SelbeTro.Common
{
    /// <summary>
    /// Texts by key. A key with no text is returned as it is.
    /// </summary>
    public class I18N
    {
        /// <summary>
        /// Several texts end in a space or ": " because a name or time is appended to them; keep
        /// that trailing text when editing.
        /// </summary>
        private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>
        {
            { "m_bad_plan_null", "The plan is null or has no schedule." },
            { "m_bad_plan", "The plan can not be scheduled." },
            { "m_exceed_maxplan", "The edition's largest number of plans is reached; the plan is not inserted." },
            { "m_plan_insert", "Plan inserted: " },
            { "m_plan_remove", "Plan removed: " },
            { "m_error", "Automation agent" },
            { "m_start_failed", "Start failed." },
            { "m_start_success", "Automation agent started." },
            { "m_close_failed", "Close failed." },
            { "m_close_success", "Automation agent closed." },
            { "m_execute_plan_failed", "Failed to execute plan: " },
            { "m_action", "Action " },
            { "m_unknown", "(unknown)" },
            { "m_at", " at " },
            { "m_failed", " failed: " },
            { "m_shower_null", "The label to show the state in is null." },
            { "l_update_start", "Started at " },
            { "l_update_end", "Ended at " },
            { "l_update_cancel", "Canceled at " },
            { "l_update_progress", "In progress at " },
        };

        /// <summary>
        /// A null key returns null, and an unknown key returns itself, so a missing text shows its
        /// key rather than failing.
        /// </summary>
        public static string _(string key)
        {
            string text;
            return key != null && _texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
