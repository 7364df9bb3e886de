/*
 * A web-browser action that finds an element by a TargetFindRuleChain and submits it when it is a
 * form. The chain comes from a constructor, from the ControlUnify parameter in
 * ApplyBuiltInParameters, or, when still unset, from GetDataFromContext. That method prefers a
 * runtime parameter over the context. BuiltInParameters publishes the chain under the same key
 * GetDataFromContext reads.
 */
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
    /// 按查找规则（来自运行时参数或上下文）在网页中找到表单并提交。
    /// </summary>
    class SubmitFormByPathWebBrowserAction : AbstractWebBrowserAction
    {
        /// <summary>
        /// Null after the parameterless constructor until it is filled by GetDataFromContext,
        /// ApplyBuiltInParameters or the setter.
        /// </summary>
        private TargetFindRuleChain _findRuleChain;
        public TargetFindRuleChain ControlFindRuleChain
        {
            get { return _findRuleChain; }
            set { _findRuleChain = value; }
        }
        public SubmitFormByPathWebBrowserAction()
            : base()
        {
        }
        public SubmitFormByPathWebBrowserAction(string findRule)
        {
            _findRuleChain = TargetFindRuleBuilder.BuildRuleChain(findRule);
        }
        public SubmitFormByPathWebBrowserAction(TargetFindRuleChain findRule)
        {
            _findRuleChain = findRule;
        }

        #region 实现抽象方法
        public override string Name
        {
            get { return "SubmitFormByPath"; }
        }

        public override bool DoesPostToServerInvolve
        {
            get { return true; }
        }

        protected override void GetDataFromContext()
        {
            // A chain that is already set, from a constructor or ControlUnify, is kept as it is.
            if (_findRuleChain == null)
            {
                // Both sources use the key "ControlFindRuleChain", and the runtime parameter wins
                // when it exists.
                string rule = this.HasRuntimeParameter("ControlFindRuleChain") ?
                    (string)this.GetRuntimeParameter("ControlFindRuleChain") :
                    (string)_context.Read("ControlFindRuleChain");

                _findRuleChain = TargetFindRuleBuilder.BuildRuleChain(rule);
            }
        }

        /// <summary>
        /// Intentionally empty here; the submission is done in Post.
        /// </summary>
        protected override void DealWithWebBrowser()
        {
        }

        protected override void Post()
        {
            HtmlElement form = HtmlElementFinder.TrytoFindFirst(_webBrowser, _findRuleChain);
            // Only a FORM element is submitted. If the chain finds a button or input inside a
            // form, or finds nothing, no submission happens.
            if (form != null && form.TagName == "FORM")
            {
                form.InvokeMember("Submit");
            }
        }

        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                List<RuntimeParameter> parameters = new List<RuntimeParameter>();

                // Calls ToString on the chain, so it must be set before this property is read.
                parameters.Add(new RuntimeParameter("ControlFindRuleChain", _findRuleChain.ToString()));

                return parameters.ToArray();
            }
        }

        public override int ApplyBuiltInParameters()
        {
            int retval = 0;

            // ControlUnify, when given, overrides the chain; the returned count is 0 or 1.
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
