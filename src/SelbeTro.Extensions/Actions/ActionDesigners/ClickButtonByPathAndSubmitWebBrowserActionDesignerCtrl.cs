/*
 * Lets a user build the find rule for a submit-button click by picking the button in a linked
 * MarkableWebbrowserCtrl. The embedded DesignTargetRawDataFindRulesCtrl holds the rule, and every
 * IActionDesigner member delegates to it. LinkHelper must be called before browser selections
 * reach this control. Create, View and Edit set the inner control's mode, and View and Edit also
 * load an existing action's rule chain. GetDesignedAction wraps the inner control's current
 * RuleChain in a new action, and the Dispose in the partial designer file detaches the selection
 * handler.
 */
using System;
using System.Windows.Forms;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebBrowserX.IE;
using SelbeTro.WebDataExtract.Html.IE;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;

namespace SelbeTro.Extensions.Actions.ActionDesigners
{
    public partial class ClickButtonByPathAndSubmitWebBrowserActionDesignerCtrl : UserControl, IActionDesigner
    {
        #region IActionDesigner 成员
        public Type ActionType
        {
            get { return typeof(ClickButtonByPathAndSubmitWebBrowserAction); }
        }

        /// <summary>
        /// Readiness is entirely the inner rule control's IsRuleStringReady; this control adds no
        /// check of its own.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return designTargetRawDataFindRulesCtrl1.IsRuleStringReady;
            }
        }

        public void LinkHelper(object helper)
        {
            // A null helper or one of any other type is ignored, so an earlier link and its
            // handler stay in place.
            if (helper != null && helper is MarkableWebbrowserCtrl)
            {
                // A helper linked before stops reporting here, so no handler is left behind or
                // added twice.
                if (_helper != null)
                    _helper.HtmlElementSelectedEvent -= new OnHtmlElementSelectedEventHandler(helper_HtmlElementSelectedEvent);
                _helper = (MarkableWebbrowserCtrl)helper;

                // The inner rule control is linked to the same browser that will raise the
                // selection events handled below.
                designTargetRawDataFindRulesCtrl1.LinkToWebbrowser(_helper);

                _helper.HtmlElementSelectedEvent += new OnHtmlElementSelectedEventHandler(helper_HtmlElementSelectedEvent);
            }
        }

        public IAction GetDesignedAction()
        {
            // Each call builds a new action from the current RuleChain, so an action passed to
            // Edit is not changed in place.
            return new ClickButtonByPathAndSubmitWebBrowserAction(designTargetRawDataFindRulesCtrl1.RuleChain);
        }

        public void Create()
        {
            SetAsCreateNew();
        }

        public void View(IAction action)
        {
            SetAsReadOnly();
            Display(action);
        }

        public void Edit(IAction action)
        {
            SetAsReadWrite();
            Display(action);
        }

        private void SetAsReadOnly()
        {
            designTargetRawDataFindRulesCtrl1.SetAsReadonly();
        }

        private void SetAsReadWrite()
        {
            designTargetRawDataFindRulesCtrl1.SetAsReadWrite();
        }

        private void SetAsCreateNew()
        {
            designTargetRawDataFindRulesCtrl1.SetAsCreateNew();
        }

        private void Display(IAction action)
        {
            // A null action or one of another type loads nothing, and the inner control keeps
            // whatever rule it showed.
            if(action != null && action is ClickButtonByPathAndSubmitWebBrowserAction)
            {
                ClickButtonByPathAndSubmitWebBrowserAction theAction =
                    action as ClickButtonByPathAndSubmitWebBrowserAction;

                designTargetRawDataFindRulesCtrl1.Display(theAction.ControlFindRuleChain);
            }
        }
        #endregion
        #region 交互信息
        private MarkableWebbrowserCtrl _helper;
        /// <summary>
        /// Only an INPUT element whose type attribute equals "Submit", ignoring case, replaces the
        /// rule string with its counter path. Picking any other element, including a BUTTON tag or
        /// an INPUT of type "button", leaves the rule as it was.
        /// </summary>
        void helper_HtmlElementSelectedEvent(object sender, HtmlElementSelectedEventArgs args)
        {
            HtmlElement element = args.SelectedHtmlElement;

            if (element.TagName == "INPUT" &&
                (string.Equals(
                    element.GetAttribute("type"),
                    "Submit",
                    StringComparison.CurrentCultureIgnoreCase)))
                designTargetRawDataFindRulesCtrl1.RuleString = HtmlFindRuleBuilder.GenerateCounterPathString(element);
        }
        #endregion
    }
}
