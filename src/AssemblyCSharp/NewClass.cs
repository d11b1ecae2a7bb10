/*
 * Declares an empty class with no members, state or behaviour.
 */
namespace AssemblyCSharp
{
    public class NewClass
    {
    }
}
