/*
 * Derives a form type that only adds a public parameterless constructor calling the base one.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace PrineLin.VSTO
{
    public class VSTOForm : VSTOFormBase
    {
        public VSTOForm() : base()
        {

        }
       

    }
}
