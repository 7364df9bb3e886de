/*
 * Collects, step by step, the settings for a plan that reads a list of URLs from a file, extracts
 * target data from each page, can follow next-page links and can store results as XML, and then
 * turns those settings into a Plan. Each step can be set or queried either by number (1 to 5) or
 * by one of the STEP_ names, and both forms map to the same five fields. Setting a recognized step
 * refreshes the optional summary shower with the text from GetSummary. The first three steps are
 * required: IsCompleted must be true before either build method is called, or the build throws.
 */
using System;
using System.Text;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.Common.Repository;
using SelbeTro.DataProcess.Actions;
using SelbeTro.WebDataExtract.Actions;

namespace SelbeTro.WebDataExtract.Design
{
    class WebDataUrlFilePagedExtractDesign : IPlanDesign
    {
        /// <summary>
        /// Step names accepted by the string overloads; in order they correspond to indexes 1 to 5
        /// of the int overloads.
        /// </summary>
        public const string STEP_URLFILE = "urlfile";
        public const string STEP_RAWFINDRULE = "rawfindrule";
        public const string STEP_TARGETDATA = "targetdata";
        public const string STEP_NEXTPAGEURLFINDFULE = "nextpageurlfindrule";
        public const string STEP_REPOSITORY = "repository";

        RepositoryProfile _urlfile;
        TargetFindRuleChain _findrulechain;
        TargetData _targetdata;
        TargetFindRuleChain _nextpagelinkfindrulechain;
        RepositoryProfile _repository;

        /// <summary>
        /// Null when the parameterless constructor is used, in which case step changes refresh
        /// nothing.
        /// </summary>
        ISummaryShower _summaryShower;

        public RepositoryProfile UrlFile
        {
            get { return this._urlfile; }
            set { this._urlfile = value; }
        }
        public TargetFindRuleChain RawFindRuleChain
        {
            get { return this._findrulechain; }
            set { this._findrulechain = value; }
        }
        public TargetData TargetData
        {
            get { return this._targetdata; }
            set { this._targetdata = value; }
        }
        public TargetFindRuleChain NextPageLinkFindRuleChain
        {
            get { return this._nextpagelinkfindrulechain; }
            set { this._nextpagelinkfindrulechain = value; }
        }
        public RepositoryProfile Repository
        {
            get { return this._repository; }
            set { this._repository = value; }
        }

        public WebDataUrlFilePagedExtractDesign()
            : this(null)
        {
        }

        public WebDataUrlFilePagedExtractDesign(ISummaryShower summaryShower)
        {
            this._summaryShower = summaryShower;
        }

        void UpdateSummaryShower()
        {
            if (this._summaryShower != null)
                this._summaryShower.UpdateSummary(this.GetSummary());
        }

        /// <summary>
        /// Only the URL file, the raw find rule chain and the target data are required; the
        /// next-page chain and the repository may stay null.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                if (this._urlfile == null || this._findrulechain == null || this._targetdata == null)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Steps are numbered from 1. Because of the as casts, an entity of the wrong type stores
        /// null and so marks that step not ready again; for example, SetStepReady(2,
        /// someTargetData) clears the find rule chain. An unknown index returns before the summary
        /// update.
        /// </summary>
        public void SetStepReady(int index, object designEntity)
        {
            switch (index)
            {
                case 1:
                    this._urlfile = designEntity as RepositoryProfile;
                    break;
                case 2:
                    this._findrulechain = designEntity as TargetFindRuleChain;
                    break;
                case 3:
                    this._targetdata = designEntity as TargetData;
                    break;
                case 4:
                    this._nextpagelinkfindrulechain = designEntity as TargetFindRuleChain;
                    break;
                case 5:
                    this._repository = designEntity as RepositoryProfile;
                    break;
                default:
                    return;
            }
            this.UpdateSummaryShower();
        }

        /// <summary>
        /// Uses the same mapping as the index overload, keyed by step name; an unknown name changes
        /// nothing and triggers no summary update.
        /// </summary>
        public void SetStepReady(string name, object designEntity)
        {
            switch (name)
            {
                case STEP_URLFILE:
                    this._urlfile = designEntity as RepositoryProfile;
                    break;
                case STEP_RAWFINDRULE:
                    this._findrulechain = designEntity as TargetFindRuleChain;
                    break;
                case STEP_TARGETDATA:
                    this._targetdata = designEntity as TargetData;
                    break;
                case STEP_NEXTPAGEURLFINDFULE:
                    this._nextpagelinkfindrulechain = designEntity as TargetFindRuleChain;
                    break;
                case STEP_REPOSITORY:
                    this._repository = designEntity as RepositoryProfile;
                    break;
                default:
                    return;
            }
            this.UpdateSummaryShower();
        }

        /// <summary>
        /// An out-of-range index reports false rather than throwing.
        /// </summary>
        public bool GetStepStatus(int index)
        {
            switch (index)
            {
                case 1:
                    return !(this._urlfile == null);
                case 2:
                    return !(this._findrulechain == null);
                case 3:
                    return !(this._targetdata == null);
                case 4:
                    return !(this._nextpagelinkfindrulechain == null);
                case 5:
                    return !(this._repository == null);
                default:
                    return false;
            }
        }

        public bool GetStepStatus(string name)
        {
            switch (name)
            {
                case STEP_URLFILE:
                    return !(this._urlfile == null);
                case STEP_RAWFINDRULE:
                    return !(this._findrulechain == null);
                case STEP_TARGETDATA:
                    return !(this._targetdata == null);
                case STEP_NEXTPAGEURLFINDFULE:
                    return !(this._nextpagelinkfindrulechain == null);
                case STEP_REPOSITORY:
                    return !(this._repository == null);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Adds one line per set step, in step order, each ending in CRLF; unset steps add nothing,
        /// so an empty design gives an empty string.
        /// </summary>
        public string GetSummary()
        {
            StringBuilder sb = new StringBuilder();
            if (this._urlfile != null)
                sb.Append("URL file:           ready\r\n");
            if (this._findrulechain != null)
                sb.Append("--------------------Target finded-----------------------\r\n");
            if (this._targetdata != null)
                sb.Append("----------------Data Extracted--------------------\r\n");
            if (this._nextpagelinkfindrulechain != null)
                sb.Append("----------------Data Extracted From Next Page-------------------\r\n");
            if (this._repository != null)
                sb.Append("Repository:           ready\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Order matters: URL reading comes first, then exactly one extraction action, then the XML
        /// store action if a repository was given. Without a next-page chain each URL is handled as
        /// a single page; with one, PagedWebpageDataExtractAction also receives that chain so it
        /// can follow page links.
        /// </summary>
        public Plan BuildAsExecPlan(string planName)
        {
            if (this.IsCompleted)
            {
                Plan p = new Plan(planName, null);
                p.WorkflowTag = DesignerTags.DataExtractOnPagedWebpageWorkflow;
                p.InsertAction(new ReadUrlListFromTextFileAction(this._urlfile));
                if (this._nextpagelinkfindrulechain == null)
                    p.InsertAction(new SimpleWebpageDataExtractAction(null, this._findrulechain, this._targetdata));
                else
                    p.InsertAction(new PagedWebpageDataExtractAction(null, this._findrulechain, this._targetdata, this._nextpagelinkfindrulechain));
                if (this._repository != null)
                    p.InsertAction(new StoreDataInXmlAction(this._repository));
                return p;
            }
            else
                throw new Exception("The plan design is not completed!");
        }

        /// <summary>
        /// Builds the same action sequence as BuildAsExecPlan but never adds the XML store step,
        /// even when a repository is set, and uses the one-argument Plan constructor.
        /// </summary>
        public Plan BuildAsTestExecPlan(string planName)
        {
            if (this.IsCompleted)
            {
                Plan p = new Plan(planName);
                p.WorkflowTag = DesignerTags.DataExtractOnPagedWebpageWorkflow;
                p.InsertAction(new ReadUrlListFromTextFileAction(this._urlfile));
                if (this._nextpagelinkfindrulechain == null)
                    p.InsertAction(new SimpleWebpageDataExtractAction(null, this._findrulechain, this._targetdata));
                else
                    p.InsertAction(new PagedWebpageDataExtractAction(null, this._findrulechain, this._targetdata, this._nextpagelinkfindrulechain));
                return p;
            }
            else
                throw new Exception("The plan design is not completed!");
        }
    }
}
