using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace _ChatPanel.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Paints()
        {
            var c = new _CustomChatPanel.CompanyCloudSearch();
            c.Size = new Size(300, 100);
            using (var bmp = new Bitmap(300, 100))
                c.DrawToBitmap(bmp, new Rectangle(0, 0, 300, 100));
            var r = new _ChatPanel.RelatedIssues.RelatedIssues();
            r.QuestionImage1 = null;
        }
    }
}
