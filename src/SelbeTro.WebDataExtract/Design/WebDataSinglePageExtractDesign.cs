/*
 * Collects the inputs of a one-page web data extraction step by step and turns them into an
 * executable Plan: an IUriSet, a TargetFindRuleChain, a TargetData and an optional
 * RepositoryProfile. Each SetStepReady call that names a known step stores the entity and then
 * pushes a fresh GetSummary text to the optional ISummaryShower, so a designer view can follow
 * progress. GetStepStatus and IsCompleted only test fields for null. The builders need the first
 * three steps set and throw otherwise.
 */
namespace SelbeTro.WebDataExtract.Design
{
    using System;
    using System.Text;
    using SelbeTro.Automation;
    using SelbeTro.Automation.Workflow;
    using SelbeTro.Automation.Designer;
    using SelbeTro.WebDataExtract.Actions;
    using SelbeTro.WebDataExtract.UriSet;
    using SelbeTro.Common.Repository;
    using SelbeTro.DataProcess.Actions;
    using Resources = SelbeTro.WebDataExtract.Properties.Resources;

    class WebDataSinglePageExtractDesign : IPlanDesign
    {
        /// <summary>
        /// Step names for the string overloads; in this order they match the one-based indexes 1 to
        /// 4 of the int overloads.
        /// </summary>
        public const string STEP_URISET = "uriset";
        public const string STEP_RAWFINDRULE = "rawfindrule";
        public const string STEP_TARGETDATA = "targetdata";
        public const string STEP_REPOSITORY = "repository";
        private IUriSet _uriset;
        private TargetFindRuleChain _findrulechain;
        private TargetData _targetdata;
        private RepositoryProfile _repository;
        private ISummaryShower _summaryShower;

        /// <summary>
        /// Setting a step through these properties does not notify the summary shower; only
        /// SetStepReady does.
        /// </summary>
        public IUriSet UriSet
        {
            get { return _uriset; }
            set { _uriset = value; }
        }

        public TargetFindRuleChain RawFindRuleChain
        {
            get { return _findrulechain; }
            set { _findrulechain = value; }
        }

        public TargetData TargetData
        {
            get { return _targetdata; }
            set { _targetdata = value; }
        }

        public RepositoryProfile Repository
        {
            get { return _repository; }
            set { _repository = value; }
        }

        public WebDataSinglePageExtractDesign()
            : this(null)
        {
        }

        /// <summary>
        /// A null shower is allowed and simply turns summary updates off.
        /// </summary>
        public WebDataSinglePageExtractDesign(ISummaryShower summaryShower)
        {
            _summaryShower = summaryShower;
        }

        private void UpdateSummaryShower()
        {
            if (_summaryShower != null)
                _summaryShower.UpdateSummary(this.GetSummary());
        }

        /// <summary>
        /// The repository is not required, so a design with no repository is complete and builds a
        /// plan that only extracts.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return _uriset != null
                    && _findrulechain != null
                    && _targetdata != null;
            }
        }

        /// <summary>
        /// Index is one-based: 1 uriset, 2 rawfindrule, 3 targetdata, 4 repository. Any other index
        /// returns at once and changes nothing. Because of the "as" casts, an entity of the wrong
        /// type is stored as null, which clears that step instead of failing.
        /// </summary>
        public void SetStepReady(int index, object designEntity)
        {
            //	"uriset",
            //	"rawfindrule",
            //	"targetdata",
            //	"repository"
            switch (index)
            {
                case 1:
                    _uriset = designEntity as IUriSet;
                    break;
                case 2:
                    _findrulechain = designEntity as TargetFindRuleChain;
                    break;
                case 3:
                    _targetdata = designEntity as TargetData;
                    break;
                case 4:
                    _repository = designEntity as RepositoryProfile;
                    break;
                default:
                    return;
            }
            // Reached only for a known step, so the shower hears of every change, including one
            // that set a step back to null.
            this.UpdateSummaryShower();
        }

        /// <summary>
        /// Same mapping as the index overload, keyed by the STEP_ constants; names match exactly,
        /// case included, and an unknown name changes nothing.
        /// </summary>
        public void SetStepReady(string name, object designEntity)
        {
            //	"uriset",
            //	"rawfindrule",
            //	"targetdata",
            //	"repository"
            switch (name)
            {
                case STEP_URISET:
                    _uriset = designEntity as IUriSet;
                    break;
                case STEP_RAWFINDRULE:
                    _findrulechain = designEntity as TargetFindRuleChain;
                    break;
                case STEP_TARGETDATA:
                    _targetdata = designEntity as TargetData;
                    break;
                case STEP_REPOSITORY:
                    _repository = designEntity as RepositoryProfile;
                    break;
                default:
                    return;
            }
            this.UpdateSummaryShower();
        }

        /// <summary>
        /// An index outside 1 to 4, such as 0 or 5, gives false.
        /// </summary>
        public bool GetStepStatus(int index)
        {
            //	"uriset",
            //	"rawfindrule",
            //	"targetdata",
            //	"repository"
            switch (index)
            {
                case 1:
                    return _uriset != null;
                case 2:
                    return _findrulechain != null;
                case 3:
                    return _targetdata != null;
                case 4:
                    return _repository != null;
            }
            return false;
        }

        public bool GetStepStatus(string name)
        {
            //	"uriset",
            //	"rawfindrule",
            //	"targetdata",
            //	"repository"
            switch (name)
            {
                case STEP_URISET:
                    return _uriset != null;
                case STEP_RAWFINDRULE:
                    return _findrulechain != null;
                case STEP_TARGETDATA:
                    return _targetdata != null;
                case STEP_REPOSITORY:
                    return _repository != null;
            }
            return false;
        }

        /// <summary>
        /// Shows only which steps are filled, one marker line each, in step order, and never the
        /// entities' contents. With only the URL set and target data filled, the text is the line
        /// "URL: " followed by "TD:". An empty design gives an empty string.
        /// </summary>
        public string GetSummary()
        {
            StringBuilder sb = new StringBuilder();

            if (_uriset != null)
                sb.Append("URL: \n");
            if (_findrulechain != null)
                sb.Append("FRC:\n");
            if(_targetdata != null)
                sb.Append("TD:\n");
            if (_repository != null)
                sb.Append("RP:\n");

            return sb.ToString();
        }

        /// <summary>
        /// The extraction action goes in first, and a StoreDataInXmlAction is inserted after it
        /// only when a repository was chosen. A missing required step throws an Exception carrying
        /// the TD_STEP_LACKED resource text.
        /// </summary>
        public Plan BuildAsExecPlan(string planName)
        {
            if (this.IsCompleted)
            {
                Plan newPlan = new Plan(planName, null);
                newPlan.WorkflowTag = FormFactor.GUID;

                newPlan.InsertAction(new SimpleWebpageDataExtractAction(this._uriset, this._findrulechain, this._targetdata));
                if (_repository != null)
                    newPlan.InsertAction(new StoreDataInXmlAction(this._repository));

                return newPlan;
            }
            else
                throw new Exception(Resources.TD_STEP_LACKED);
        }

        /// <summary>
        /// Same checks, action and tag as BuildAsExecPlan, but no store action is added even when a
        /// repository is set. It uses the one-argument Plan constructor.
        /// </summary>
        public Plan BuildAsTestExecPlan(string planName)
        {
            if (this.IsCompleted)
            {
                Plan newPlan = new Plan(planName);
                newPlan.WorkflowTag = FormFactor.GUID;

                newPlan.InsertAction(new SimpleWebpageDataExtractAction(this._uriset, this._findrulechain, this._targetdata));

                return newPlan;
            }
            else
                throw new Exception(Resources.TD_STEP_LACKED);
        }
    }
}
