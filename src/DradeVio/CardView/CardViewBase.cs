/*
 * Declares an abstract base type that has only an empty public constructor.
 */
using System.Drawing.Design;
using System.Windows.Forms;
namespace PrineLin.DradeVio.CardView
{
    public abstract class CardViewBase
    {
        public CardViewBase()
        {  
           
        }
    }
}
