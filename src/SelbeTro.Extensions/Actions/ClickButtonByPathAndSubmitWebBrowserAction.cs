/*
 * A web-browser action that finds one element by a TargetFindRuleChain and clicks it if it is a
 * button-like element. The chain comes from a constructor, or from ApplyBuiltInParameters through
 * the ControlUnify parameter. When still unset, GetDataFromContext reads it from a runtime
 * parameter or the context. BuiltInParameters exposes the chain as a string under the same
 * "ControlFindRuleChain" key that GetDataFromContext reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using SelbeTro.WebBrowserX.IE.Actions;
using SelbeTro.WebDataExtract;
using SelbeTro.WebDataExtract.Html.IE;
using SelbeTro.Automation;

namespace SelbeTro.Extensions.Actions
{
    /// <summary>
    /// 按查找规则（来自运行时参数或上下文）在网页中找到按钮并点击提交。
    /// </summary>
    public class ClickButtonByPathAndSubmitWebBrowserAction : AbstractWebBrowserAction
    {
        /// <summary>
        /// Null after the parameterless constructor until GetDataFromContext,
        /// ApplyBuiltInParameters or the setter fills it.
        /// </summary>
        private TargetFindRuleChain _findRuleChain;
        public TargetFindRuleChain ControlFindRuleChain
        {
            get { return _findRuleChain; }
            set { _findRuleChain = value; }
        }
        public ClickButtonByPathAndSubmitWebBrowserAction()
            : base()
        {
        }
        public ClickButtonByPathAndSubmitWebBrowserAction(string findRule)
        {
            _findRuleChain = TargetFindRuleBuilder.BuildRuleChain(findRule);
        }
        public ClickButtonByPathAndSubmitWebBrowserAction(TargetFindRuleChain findRule)
        {
            _findRuleChain = findRule;
        }

        #region 实现抽象方法
        public override string Name
        {
            get { return "ClickButtonByPathAndSubmit"; }
        }

        public override bool DoesPostToServerInvolve
        {
            get { return true; }
        }

        protected override void GetDataFromContext()
        {
            // Only an unset chain is loaded here, so one given to a constructor or by
            // ApplyBuiltInParameters is not overwritten.
            if (_findRuleChain == null)
            {
                // A runtime parameter takes precedence over the context value, and either one is
                // cast to string before parsing.
                string rule = this.HasRuntimeParameter("ControlFindRuleChain") ?
                    (string)this.GetRuntimeParameter("ControlFindRuleChain") :
                    (string)_context.Read("ControlFindRuleChain");

                _findRuleChain = TargetFindRuleBuilder.BuildRuleChain(rule);
            }
        }

        /// <summary>
        /// Left empty; the page interaction for this action happens in Post.
        /// </summary>
        protected override void DealWithWebBrowser()
        {
        }

        protected override void Post()
        {
            HtmlElement ele = HtmlElementFinder.TrytoFindFirst(_webBrowser, _findRuleChain);
            // Matches an INPUT whose type is "Submit" or "Button", ignoring case, or any BUTTON
            // tag. For example, INPUT type="submit" is clicked, while INPUT type="text" or an A
            // tag is skipped. If nothing is found, the method returns without clicking.
            if (ele != null &&
                (ele.TagName == "INPUT" && (string.Equals(ele.GetAttribute("type"), "Submit", StringComparison.CurrentCultureIgnoreCase) ||
                                            string.Equals(ele.GetAttribute("type"), "Button", StringComparison.CurrentCultureIgnoreCase)) ||
                ele.TagName == "BUTTON")
                )
            {
                ele.InvokeMember("Click");
            }
        }

        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                List<RuntimeParameter> parameters = new List<RuntimeParameter>();

                // Reads _findRuleChain.ToString(), so the chain must already be set when this is
                // queried.
                parameters.Add(new RuntimeParameter("ControlFindRuleChain", _findRuleChain.ToString()));

                return parameters.ToArray();
            }
        }

        public override int ApplyBuiltInParameters()
        {
            int retval = 0;

            // When present, ControlUnify replaces the chain unconditionally. The return value
            // counts applied parameters, here 0 or 1.
            if (this.HasParameter(Automation.Constants.RuntimeParaConstants.ControlUnify))
            {
                _findRuleChain = TargetFindRuleBuilder.BuildRuleChain(this.GetParameter(Automation.Constants.RuntimeParaConstants.ControlUnify) as string);

                retval++;
            }

            return retval;
        }
        #endregion
    }
}
