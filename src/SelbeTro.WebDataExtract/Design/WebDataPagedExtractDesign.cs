using System;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.Common.Repository;
using SelbeTro.DataProcess.Actions;
using SelbeTro.WebDataExtract.Actions;
using SelbeTro.WebDataExtract.UriSet;

namespace SelbeTro.WebDataExtract.Design
{
    /// <summary>
    /// A five-step design of a paged extraction: the URL set, the raw find rule chain and the
    /// target data are required; next-page and repository steps are optional. Its plan extracts
    /// each URL of the set and follows the next-page links. Steps 2 to 5 are those of
    /// WebDataUrlFilePagedExtractDesign and are kept in one, whose URL file step stays unset.
    /// </summary>
    class WebDataPagedExtractDesign : IPlanDesign
    {
        /// <summary>
        /// These names correspond to step indices 1 to 5 in the same order.
        /// </summary>
        public const string STEP_URISET = "uriset";
        public const string STEP_RAWFINDRULE = WebDataUrlFilePagedExtractDesign.STEP_RAWFINDRULE;
        public const string STEP_TARGETDATA = WebDataUrlFilePagedExtractDesign.STEP_TARGETDATA;
        public const string STEP_NEXTPAGEURLFINDFULE = WebDataUrlFilePagedExtractDesign.STEP_NEXTPAGEURLFINDFULE;
        public const string STEP_REPOSITORY = WebDataUrlFilePagedExtractDesign.STEP_REPOSITORY;
        static readonly string[] StepNames = { STEP_URISET, STEP_RAWFINDRULE, STEP_TARGETDATA, STEP_NEXTPAGEURLFINDFULE, STEP_REPOSITORY };

        IUriSet _uriset;
        readonly WebDataUrlFilePagedExtractDesign _steps = new WebDataUrlFilePagedExtractDesign();

        /// <summary>
        /// May be null, as with the parameterless constructor; summary updates are then skipped.
        /// </summary>
        ISummaryShower _summaryShower;

        public IUriSet UriSet
        {
            get { return this._uriset; }
            set { this._uriset = value; }
        }
        public TargetFindRuleChain RawFindRuleChain
        {
            get { return this._steps.RawFindRuleChain; }
            set { this._steps.RawFindRuleChain = value; }
        }
        public TargetData TargetData
        {
            get { return this._steps.TargetData; }
            set { this._steps.TargetData = value; }
        }
        public TargetFindRuleChain NextPageLinkFindRuleChain
        {
            get { return this._steps.NextPageLinkFindRuleChain; }
            set { this._steps.NextPageLinkFindRuleChain = value; }
        }
        public RepositoryProfile Repository
        {
            get { return this._steps.Repository; }
            set { this._steps.Repository = value; }
        }

        public WebDataPagedExtractDesign()
            : this(null)
        {
        }

        public WebDataPagedExtractDesign(ISummaryShower summaryShower)
        {
            this._summaryShower = summaryShower;
        }

        /// <summary>
        /// The next-page chain and repository are left out, so a design without them still
        /// counts as complete.
        /// </summary>
        public bool IsCompleted
        {
            get { return this._uriset != null && this._steps.GetStepStatus(2) && this._steps.GetStepStatus(3); }
        }

        /// <summary>
        /// Indices are 1-based. An entity of the wrong type is stored as null through the as-cast,
        /// which marks the step not ready. Unknown steps change nothing and do not refresh the
        /// summary.
        /// </summary>
        public void SetStepReady(int index, object designEntity)
        {
            if (index == 1)
                this._uriset = designEntity as IUriSet;
            else if (index >= 2 && index <= 5)
                this._steps.SetStepReady(index, designEntity);
            else
                return;
            if (this._summaryShower != null)
                this._summaryShower.UpdateSummary(this.GetSummary());
        }

        /// <summary>
        /// Names must match the step constants exactly.
        /// </summary>
        public void SetStepReady(string name, object designEntity)
        {
            this.SetStepReady(Array.IndexOf(StepNames, name) + 1, designEntity);
        }

        /// <summary>
        /// A step counts as ready exactly when its entity is non-null.
        /// </summary>
        public bool GetStepStatus(int index)
        {
            return index == 1 ? this._uriset != null : index > 1 && this._steps.GetStepStatus(index);
        }

        public bool GetStepStatus(string name)
        {
            return this.GetStepStatus(Array.IndexOf(StepNames, name) + 1);
        }

        public string GetSummary()
        {
            // Lines always appear in step order, however the steps were set.
            return (this._uriset != null ? "URL set:           " + this._uriset + "\r\n" : "") + this._steps.GetSummary();
        }

        public Plan BuildAsExecPlan(string planName)
        {
            Plan p = this.BuildAsTestExecPlan(planName);
            // Results are stored only when a repository step was set.
            if (this.Repository != null)
                p.InsertAction(new StoreDataInXmlAction(this.Repository));
            return p;
        }

        /// <summary>
        /// Builds the same extract action as BuildAsExecPlan but never adds the store action.
        /// </summary>
        public Plan BuildAsTestExecPlan(string planName)
        {
            if (!this.IsCompleted)
                throw new Exception("The plan design is not completed!");
            Plan p = new Plan(planName);
            p.WorkflowTag = DesignerTags.DataExtractOnPagedWebpageWorkflow;
            p.InsertAction(new PagedWebpageDataExtractAction(this._uriset, this.RawFindRuleChain, this.TargetData, this.NextPageLinkFindRuleChain));
            return p;
        }
    }
}
