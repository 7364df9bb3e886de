// Stand-in for the runtimes of the obfuscators that hid the program's strings:
// ProcessMemoryTools.ProcessMemory.LoadResourceString(int) and
// aQSS7fFi4R2sm6MPls.rmoCFk73NInM98RqPB.HBd7lfG1g(int). They decode nothing: each returns a
// placeholder made from the id, never the hidden text.
namespace ProcessMemoryTools
{
    public static class ProcessMemory
    {
        public static string LoadResourceString(int id)
        {
            return "#" + id;
        }
    }
}

namespace aQSS7fFi4R2sm6MPls
{
    public static class rmoCFk73NInM98RqPB
    {
        public static string HBd7lfG1g(int id)
        {
            return ProcessMemoryTools.ProcessMemory.LoadResourceString(id);
        }
    }
}
