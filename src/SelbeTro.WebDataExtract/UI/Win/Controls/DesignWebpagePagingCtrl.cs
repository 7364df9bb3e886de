using System;
using SelbeTro.Common.UI.Win;
using SelbeTro.WebDataExtract.Html.IE;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    /// <summary>
    /// Edits the rule that finds the next-page link; Auto generate builds it from the link
    /// selected in the browser, matched by its text.
    /// </summary>
    public class DesignWebpagePagingCtrl : DesignTargetRawDataFindRulesCtrl
    {
        public DesignWebpagePagingCtrl()
        {
            SetTitle("Next page link:");
        }

        protected override void btnAutoGenerate_Click(object sender, EventArgs e)
        {
            if (HasRawNodeSelected)
                txtRuleString.Text = HtmlFindRuleBuilder.GenerateIndexPagingPathString(
                    HtmlFindRuleBuilder.TrytoFindLinkFromParent(_webbrowser.HtmlSelector.SelectedElement) ?? _webbrowser.HtmlSelector.SelectedElement);
            else
                UserMessage.ShowError(UserMessages.COMMON_MESSAGE2);
        }
    }
}
