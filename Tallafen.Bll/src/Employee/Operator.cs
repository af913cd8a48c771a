/*
 * Worker subtype that adds no members of its own.
 */
namespace Tallafen.Bll.Employee
{
    public class Operator : Worker
    {
    }
}
