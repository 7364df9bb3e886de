/*
 * Declares an empty public class named Global in the sample namespace.
 */
using SelbeTro.Automation;

namespace SelbeTro.Samples.AddonSample
{
    public class Global
    { }
}
