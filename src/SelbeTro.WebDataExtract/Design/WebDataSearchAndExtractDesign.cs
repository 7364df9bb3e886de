/*
 * Implements IPlanDesign so the type can be used wherever a plan design is expected, but every
 * member throws a plain Exception with the same message as soon as it is called. That covers the
 * IsCompleted getter, both SetStepReady and both GetStepStatus overloads, GetSummary and both plan
 * builders. No state is held, so there is no call order to keep and no result a caller can get
 * back.
 */
namespace SelbeTro.WebDataExtract.Design
{
    using System;
    using SelbeTro.Automation;
    using SelbeTro.Automation.Workflow;
    using SelbeTro.Automation.Designer;
    using SelbeTro.WebBrowserX;

    class WebDataSearchAndExtractDesign : IPlanDesign
    {
        public bool IsCompleted
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void SetStepReady(int index, object designEntity)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetStepReady(string name, object designEntity)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool GetStepStatus(int index)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool GetStepStatus(string name)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetSummary()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public SelbeTro.Automation.Plan BuildAsExecPlan(string planName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public SelbeTro.Automation.Plan BuildAsTestExecPlan(string planName)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
