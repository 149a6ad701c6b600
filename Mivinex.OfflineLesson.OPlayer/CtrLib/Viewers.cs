/*
 * Holds two handout viewers. HtmlViewer turns a file path with an optional #fragment into a file
 * URL for an embedded WebBrowser. PdfViewer runs pdftocairo to render each page to a PNG file
 * under a temp prefix. It then stacks the pages as PictureBoxes in a scrolling panel, replacing
 * any pages shown before.
 */
namespace Mivinex.OfflineLesson.CtrLib.Viewer
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Mivinex.OfflineLesson.PackLib.Provider;

    /// <summary>
    /// HTML 讲义浏览器
    /// </summary>
    public class HtmlViewer : UserControl
    {
        private readonly WebBrowser _webBrowser = new WebBrowser { Dock = DockStyle.Fill };

        public HtmlViewer()
        {
            this.Controls.Add(this._webBrowser);
        }

        /// <summary>
        /// 打开讲义文件，路径可带 #part_N 锚点
        /// </summary>
        public void LoadHtml(string path)
        {
            int anchor = path.IndexOf('#');
            string file = anchor < 0 ? path : path.Substring(0, anchor);
            // The fragment is cut off before GetFullPath and appended afterwards, so
            // 'a/b.html#part_2' becomes the absolute file URL of a/b.html followed by #part_2.
            string url = new Uri(Path.GetFullPath(file)).AbsoluteUri + (anchor < 0 ? "" : path.Substring(anchor));
            this._webBrowser.Navigate(url);
        }
    }

    /// <summary>
    /// PDF 讲义浏览器：由 poppler 的 pdftocairo 把每页转成带透明通道的图片（libgdiplus 画不出 24 位图），在滚动面板里显示
    /// </summary>
    public class PdfViewer : UserControl
    {
        private readonly Panel _pagesPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };

        public PdfViewer()
        {
            this.Controls.Add(this._pagesPanel);
        }

        /// <summary>
        /// 打开 PDF 文件；无法转换时抛出异常
        /// </summary>
        public void LoadFile(string path)
        {
            string prefix = TempFilePath.TempFileDirectory + TempFilePath.Spechars + "pdf" + Rand.StrChar(4) + Rand.Str(5);
            // pdftocairo writes one PNG per page, named from the prefix plus '-' and the page
            // number; the search below relies on that pattern.
            var startInfo = new ProcessStartInfo("pdftocairo", string.Format("-png -transp -r 96 \"{0}\" \"{1}\"", path, prefix))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            string error;
            using (var process = Process.Start(startInfo))
            {
                // Stderr is read to the end before WaitForExit, so a full error pipe cannot stall
                // the child while this thread waits.
                error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("无法打开 PDF 讲义：" + error);
                }
            }
            var pages = Directory.GetFiles(Path.GetDirectoryName(prefix), Path.GetFileName(prefix) + "-*.png")
                                 .OrderBy(f => f.Length).ThenBy(f => f).ToArray();
            // A zero exit code that produced no pages is still treated as a failure.
            if (pages.Length == 0)
            {
                throw new InvalidOperationException("无法打开 PDF 讲义：" + error);
            }
            // Each old page's bitmap is disposed together with its PictureBox before the panel is
            // cleared.
            foreach (PictureBox page in this._pagesPanel.Controls.Cast<PictureBox>().ToArray())
            {
                page.Image.Dispose();
                page.Dispose();
            }
            this._pagesPanel.Controls.Clear();
            int top = 0;
            foreach (string page in pages)
            {
                // Loading from an in-memory copy means the PNG file is not held open by the image.
                var image = Image.FromStream(new MemoryStream(File.ReadAllBytes(page)));
                this._pagesPanel.Controls.Add(new PictureBox { Image = image, BackColor = Color.White, Bounds = new Rectangle(0, top, image.Width, image.Height) });
                // Pages stack with a 4-pixel gap: two pages 1000 pixels tall put the second at top
                // 1004.
                top += image.Height + 4;
            }
        }
    }
}
