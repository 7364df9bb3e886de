/*
 * Adds a workflow picker to the host form's top strip and hosts a new designer and design each
 * time the choice changes, so switching workflow starts a fresh design. The paged and URL-file
 * paged designs get the form's summary shower; the two search workflows each get a new
 * search-and-extract design built without one.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Automation.Designer;
using SelbeTro.WebDataExtract.Design;
using SelbeTro.WebDataExtract.UI.Win.Controls;

namespace SelbeTro.WebDataExtract.UI.Win.Forms
{
    /// <summary>
    /// Advanced extract: the user picks the workflow (paged, URL-file paged, or the two "with
    /// search" ones) and designs it on the page in the browser.
    /// </summary>
    public class WebpageDataExtractForm : WebExtractHostForm
    {
        public const string Paged = "Paged";
        public const string UrlFilePaged = "URL file, paged";
        public const string SinglePageWithSearch = "Single page with search";
        public const string PagedWithSearch = "Paged with search";

        private readonly ComboBox _workflows = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180, Name = "cmbWorkflows" };

        public WebpageDataExtractForm()
        {
            Text = "Advanced Extract";
            _workflows.Items.AddRange(new object[] { Paged, UrlFilePaged, SinglePageWithSearch, PagedWithSearch });
            _workflows.SelectedIndexChanged += (s, e) => ChooseWorkflow((string)_workflows.SelectedItem);
            // Relies on the base constructor, which runs first, having put a panel named "top"
            // directly on the form; without it Find returns an empty array and the index throws.
            Controls.Find("top", false)[0].Controls.Add(_workflows);
            // Set after the handler is attached, so it raises SelectedIndexChanged and hosts the
            // paged workflow while the form is being built.
            _workflows.SelectedIndex = 0;
        }

        public ComboBox Workflows { get { return _workflows; } }

        private void ChooseWorkflow(string workflow)
        {
            switch (workflow)
            {
                case UrlFilePaged:
                    Host(new WebdataUrlFilePagedExtractFlowDesignerCtrl(), new WebDataUrlFilePagedExtractDesign(SummaryShower));
                    break;
                case SinglePageWithSearch:
                    Host(new WebdataSinglePageWithSearchFlowDesignerCtrl(), new WebDataSearchAndExtractDesign());
                    break;
                case PagedWithSearch:
                    Host(new WebdataPagedWithSearchExtractFlowDesignerCtrl(), new WebDataSearchAndExtractDesign());
                    break;
                // Paged, and any unlisted or null choice, ends up here.
                default:
                    Host(new WebdataPagedExtractFlowDesignerCtrl(), new WebDataPagedExtractDesign(SummaryShower));
                    break;
            }
        }
    }
}
