/*
 * Registers the web data extraction action with the automation ontology and lists which designer
 * control edits each action type. Register is guarded by a static flag, so only the first call
 * adds the action to an owner. GetAllDesignerRegisterItems builds a new list on every call.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SelbeTro.Automation.Onto;
using SelbeTro.Automation.Designer;
using SelbeTro.WebDataExtract.UI.Win.Controls.ActionDesigners;
using SelbeTro.WebBrowserX.IE.Controls;


namespace SelbeTro.WebDataExtract.UI {
    public class ActionsRegister {
        private static bool _registered;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Register(SelbeTro.Automation.Onto.BuiltActionOntos owner) {
            // The flag is set before registering, so a repeat call returns without adding a second
            // action, even when it passes a different owner.
            if (_registered == true) return;
            _registered = true;

            ActionOnto action = null;

            // One action with five parameters, each created from an identifier and a Japanese
            // text, is handed to the owner.
            action = new ActionOnto("ExtractSimpleWebpageDataAction", "指定からネット上の情報を抽出する");
            action.AppendParameter(new ParameterOnto("WebpageURL", "起点URL"));
            action.AppendParameter(new ParameterOnto("Rules", "検索ルール"));
            action.AppendParameter(new ParameterOnto("ExtractType", "抽出種類"));
            action.AppendParameter(new ParameterOnto("TargetData", "取得対象情報"));
            action.AppendParameter(new ParameterOnto("OutputPath", "抽出情報出力先"));
            owner.Register(action);

            return;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DesignerRegisterItem[] GetAllDesignerRegisterItems() {
            List<DesignerRegisterItem> items = new List<DesignerRegisterItem>();

            items.Add(new DesignerRegisterItem(typeof(Actions.ReadUrlListFromTextFileAction), typeof(ReadUrlListFromTextActionDesignerCtrl)));
            // The two webpage extraction actions also carry the browser control type, while the
            // URL-list reader gets only its designer control.
            items.Add(new DesignerRegisterItem(typeof(Actions.PagedWebpageDataExtractAction), typeof(PagedWebpageDataExtractActionDesignerCtrl), typeof(MarkableWebbrowserCtrl)));
            items.Add(new DesignerRegisterItem(typeof(Actions.SimpleWebpageDataExtractAction), typeof(SimpleWebpageDataExtractActionDesignerCtrl), typeof(MarkableWebbrowserCtrl)));

            return items.ToArray();
        }
    }
}
