using System.Drawing;
using PrineLin.GeneralControls;
using Xunit;

namespace PrineLin.Tests
{
    public class BasicControlsTests
    {
        [Fact]
        public void CheBoxClickFlipsChecked()
        {
            var box = new CheBox { Size = new Size(100, 24) };
            bool? seen = null;
            box.eventStateChanged += (s, c) => seen = c;
            using (Ui.Show(box))
            {
                Ui.Click(box, 5, 12);
                Assert.True(box.Checked);
                Assert.True(seen);
            }
        }
    }
}
