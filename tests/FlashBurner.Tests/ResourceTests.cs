using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FlashBurner.Tests
{
    public class ResourceTests
    {
        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(form);
        }

        [Fact]
        public void DiskTestWindowOpensWithItsImages()
        {
            using (Test test = new Test())
            {
                test.Show();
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
