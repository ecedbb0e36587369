/*
 * Opens the Test window and checks that its image lists, pictures and icon, and the Splash
 * resource, all load.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static FlashBurner.Tests.FormAccess;

namespace FlashBurner.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void DiskTestWindowOpensWithItsImages()
        {
            using (Test test = new Test())
            {
                test.Show();
                // Lets the newly shown form process its pending window messages before its images
                // are inspected.
                Application.DoEvents();

                Assert.Equal(3, Field<ImageList>(test, "imageList1").Images.Count);
                Assert.Equal(4, Field<ImageList>(test, "imageList2").Images.Count);
                Assert.Equal(3, Field<ImageList>(test, "imageList3").Images.Count);
                Assert.NotNull(Field<PictureBox>(test, "USBlogoPictureBox").Image);
                Assert.NotNull(Field<PictureBox>(test, "pictureBox1").Image);
                Assert.NotNull(test.Icon);
                Assert.IsType<Bitmap>(Properties.Resources.Splash);
                test.Close();
            }
        }
    }
}
