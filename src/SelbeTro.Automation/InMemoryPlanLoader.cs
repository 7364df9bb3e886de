/*
 * Supplies one fixed plan named "Hello world" holding one OutputDatetimeAction, and ignores the
 * source argument.
 */
using SelbeTro.Automation.Actions;

namespace SelbeTro.Automation
{
    /// <summary>
    /// 从内存中加载计划
    /// </summary>
    public class InMemoryPlanLoader : IPlanLoader
    {
        #region IPlanLoader 成员

        public Plan[] Load( object source )
        {
            // The arguments follow the hour, minute, second order that XmlPlanLoader.BuildSchedule
            // passes.
            Plan plan = new Plan( "Hello world", new Schedule( 0, 0, 3) );
            plan.InsertAction( new OutputDatetimeAction() ); 
            return new Plan[] { plan };
        }

        #endregion
    }
}
