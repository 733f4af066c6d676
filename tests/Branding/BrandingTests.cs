/*
 * Opens the Ace.Branding form and checks its top-level controls: 25 picture boxes, each holding an
 * image, a splash control tagged with its own name, and the text of strBrandURL.
 */
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace PRIRETIA.ACE.Tests
{
    [TestFixture]
    public class BrandingTests
    {
        [Test]
        public void FormOpensWithAnImageInEveryPictureBoxAndTheUrlLabel()
        {
            using (Ace.Branding form = new Ace.Branding())
            {
                form.Show();
                // OfType walks only the form's direct children, so a picture box nested in a panel
                // would not count toward the 25.
                PictureBox[] boxes = form.Controls.OfType<PictureBox>().ToArray();
                Assert.AreEqual(25, boxes.Length);
                foreach (PictureBox box in boxes)
                    Assert.IsNotNull(box.Image, box.Name);
                Assert.AreEqual("name=pbSplashScreen", form.Controls["splash"].Tag);
                Assert.AreEqual("http://www.vendor.example", form.Controls["strBrandURL"].Text);
                form.Close();
            }
        }
    }
}
