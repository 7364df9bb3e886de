/*
 * Lets a user build the find rule for a form submission by picking an element in a linked
 * MarkableWebbrowserCtrl. The embedded DesignTargetRawDataFindRulesCtrl holds the rule, and the
 * IActionDesigner members delegate mode changes, readiness and display to it. LinkHelper has to
 * run before selections arrive. The selection handler turns the picked element into a form via
 * HtmlFindRuleBuilder and stores that form's counter path. GetDesignedAction wraps the resulting
 * RuleChain in a new action.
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
    public partial class SubmitFormByPathWebBrowserActionDesignerCtrl : UserControl, IActionDesigner
    {
        #region IActionDesigner 成员
        public Type ActionType
        {
            get { return typeof(SubmitFormByPathWebBrowserAction); }
        }

        public bool IsCompleted
        {
            get
            {
                return designTargetRawDataFindRulesCtrl1.IsRuleStringReady;
            }
        }

        /// <summary>
        /// A null helper or one of any other type is ignored, and any earlier link and handler
        /// remain.
        /// </summary>
        public void LinkHelper(object helper)
        {
            if (helper != null && helper is MarkableWebbrowserCtrl)
            {
                // A helper linked before stops reporting here, so no handler is left behind or
                // added twice.
                if (_helper != null)
                    _helper.HtmlElementSelectedEvent -= new OnHtmlElementSelectedEventHandler(helper_HtmlElementSelectedEvent);
                _helper = (MarkableWebbrowserCtrl)helper;

                designTargetRawDataFindRulesCtrl1.LinkToWebbrowser(_helper);

                _helper.HtmlElementSelectedEvent += new OnHtmlElementSelectedEventHandler(helper_HtmlElementSelectedEvent);
            }
        }

        public IAction GetDesignedAction()
        {
            // A new action is built on every call, so an action shown through Edit is not
            // modified.
            return new SubmitFormByPathWebBrowserAction(designTargetRawDataFindRulesCtrl1.RuleChain);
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
            // A null action or one of another type leaves the inner control's current rule on
            // screen.
            if(action != null && action is SubmitFormByPathWebBrowserAction)
            {
                SubmitFormByPathWebBrowserAction theAction =
                    action as SubmitFormByPathWebBrowserAction;

                designTargetRawDataFindRulesCtrl1.Display(theAction.ControlFindRuleChain);
            }
        }
        #endregion
        #region 交互信息
        private MarkableWebbrowserCtrl _helper;
        void helper_HtmlElementSelectedEvent(object sender, HtmlElementSelectedEventArgs args)
        {
            // The rule is built from the element returned here, not from the picked element
            // itself, so the stored path points at that returned element.
            HtmlElement element = HtmlFindRuleBuilder.TrytoFindFormFromParent(args.SelectedHtmlElement);

            // When no element comes back, the existing rule string is kept unchanged.
            if (element != null)
                designTargetRawDataFindRulesCtrl1.RuleString = HtmlFindRuleBuilder.GenerateCounterPathString(element);
        }
        #endregion
    }
}
