// Opens the Branding form, prints each picture box's name, tag and image size, then closes it.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ace.Examples
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            using (Branding form = new Branding())
            {
                form.Shown += (sender, e) =>
                {
                    foreach (PictureBox box in form.Controls.OfType<PictureBox>().OrderBy(b => b.TabIndex))
                        Console.WriteLine("{0,-20} {1,5}x{2,-5} {3}", box.Name, box.Image.Width, box.Image.Height, box.Tag);
                    Console.WriteLine("URL label: " + form.Controls["strBrandURL"].Text);
                    form.Close();
                };
                Application.Run(form);
            }
        }
    }
}
