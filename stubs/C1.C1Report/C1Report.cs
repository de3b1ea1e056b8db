// Stand-in for the ComponentOne C1.C1Report assembly. The reports of 003 import its namespace
// (using C1.C1Report;) but call none of its members, so it holds no public type.
namespace C1.C1Report
{
    internal static class C1Report
    {
    }
}
