/*
 * Delegate that picks a Brush for an argument; it is contravariant in that argument's type.
 */
using System.Drawing;

namespace PrineLin.MessageTip
{
    public delegate Brush BrushSelector<in T>(T arg);
}
