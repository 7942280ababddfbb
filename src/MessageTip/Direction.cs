/*
 * Internal enum that names three placements: middle, inner and outer.
 */
namespace PrineLin.MessageTip
{
    enum Direction
    {
        Middle,
        Inner,
        Outer
    }
}
