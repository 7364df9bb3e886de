using System.Windows.Forms;

using System.ComponentModel;
using System.Drawing;

using SelbeTro.WebBrowserX.IE.Controls;

using SelbeTro.WebDataExtract.Design;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    /// <summary>
    ///     다른 Web 페이지로 추출하다가 어떤 샘플로부터 검색하여 다른 위치의 상세 Web페이지로부터 데이터 추출을 구성하는 작업 흐름 편집기 컨트롤입니다.
    /// </summary>
    public class WebdataPagedWithSearchExtractFlowDesignerCtrl : UserControl, IWebdataExtractWorkflowDesigner
    {
        private IContainer components = null;
        private WebDataSearchAndExtractDesign _design;

        /// <summary>
        ///     사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // components exists only after InitializeComponent, so it is checked for null and
            // disposed only when managed cleanup is requested.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     디자이너 지원에 필요한 메서드입니다.
        ///     이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="WebdataPagedWithSearchExtractFlowDesignerCtrl" /> class.
        /// </summary>
        public WebdataPagedWithSearchExtractFlowDesignerCtrl()
        {
            // This must run first so that components exists before the control can be disposed.
            InitializeComponent();
        }

        #region IWebdataExtractWorkflowDesigner Members

        /// <summary>
        ///     작성자 페이지의 출처가 변경될 때 발생하는 이벤트입니다.
        /// </summary>
        public event OnWebpageUrlChangedEventHandler WebpageUrlChanged;

        /// <summary>
        ///     작성자에 연결된 디자인 모델을 가져오거나 설정합니다.
        /// </summary>
        public SelbeTro.Automation.Designer.IPlanDesign Design
        {
            get { return _design; }
            set
            {
                // The as cast stores a design of any other type as null instead of rejecting it,
                // so Display then does nothing.
                _design = value as WebDataSearchAndExtractDesign;
                // Display runs on every assignment, including null and designs of the wrong type.
                Display();
            }
        }

        /// <summary>
        ///     웹브라우저를 연결합니다.
        /// </summary>
        /// <param name="webBrowser">피드백할 웹브라우저</param>
        public void LinkWebBrowser(MarkableWebbrowserCtrl webBrowser)
        {
        }

        /// <summary>
        ///     작성자에 연결된 디자인 모델 정보를 표시합니다.
        /// </summary>
        public void Display()
        {
            // Returns at once when no design is set, which also covers a design of the wrong type.
            if (_design == null)
                return;
        }

        #endregion
    }
}
