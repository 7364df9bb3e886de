/*
 * Declares an empty public class in the extensions namespace, with no members.
 */
namespace SelbeTro.Extensions
{
    public class Global
    {
    }
}
