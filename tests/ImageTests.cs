/*
 * Covers the processor's image steps inside a TestRun folder. ProcessImages reads images/source
 * and writes scaled copies to images/destination. ProcessUploadImages sends that folder's files
 * over FTP and keeps a name;size list on the server. Test images are blank bitmaps saved as JPEG,
 * so only their dimensions count. Results are sorted before comparing because neither a directory
 * listing nor the upload list has a fixed order.
 */
namespace CalveRix.Erp.Processor.Tests
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Net;
    using Xunit;

    /// <summary>
    /// Steps 3 and 4: images are resized within 800x600 and uploaded to pyftpdlib.
    /// </summary>
    public class ImageTests
    {
        [Fact]
        public void TopLevelJpegsAreResizedWithinTheMaximumSize()
        {
            using (TestRun run = new TestRun())
            {
                // The sub folder and the text file check that only top-level JPEGs are taken:
                // neither inner.jpg nor notes.txt shows up in the destination.
                Directory.CreateDirectory("images/source/sub");
                SaveJpeg("images/source/wide.jpg", 2000, 1000);
                SaveJpeg("images/source/tall.jpg", 1000, 2000);
                SaveJpeg("images/source/small.jpg", 100, 50);
                SaveJpeg("images/source/sub/inner.jpg", 100, 50);
                File.WriteAllText("images/source/notes.txt", "not an image");

                run.Processor.ProcessImages();

                // Each size is scaled by the smaller of 800/width and 600/height, without
                // enlarging. 2000x1000 takes 0.4 and gives 800x400, 1000x2000 takes 0.3 and gives
                // 300x600, and 100x50 stays as it is.
                Assert.Equal(
                    new[] { "small.jpg 100x50", "tall.jpg 300x600", "wide.jpg 800x400" },
                    Directory.GetFiles("images/destination").OrderBy(f => f).Select(Describe));
            }
        }

        [Fact]
        public void NewImagesAreUploadedOnce()
        {
            using (TestRun run = new TestRun())
            {
                run.StartFtpServer();
                // The upload list has to exist, even empty, before ProcessUploadImages runs;
                // without it the call throws, as the last test shows.
                File.WriteAllText("ftp/images/uploadedfiles.txt", string.Empty);
                Directory.CreateDirectory("images/destination");
                File.WriteAllText("images/destination/a.jpg", "aaa");
                File.WriteAllText("images/destination/b.jpg", "bbbbb");

                run.Processor.ProcessUploadImages();

                Assert.Equal("aaa", File.ReadAllText("ftp/images/a.jpg"));
                Assert.Equal("bbbbb", File.ReadAllText("ftp/images/b.jpg"));
                Assert.Equal(new[] { "a.jpg;3", "b.jpg;5" }, File.ReadAllLines("ftp/images/uploadedfiles.txt").OrderBy(l => l));

                // Files listed with their size are not uploaded again; a file whose size changed is.
                File.Delete("ftp/images/a.jpg");
                File.Delete("ftp/images/b.jpg");
                File.WriteAllText("images/destination/b.jpg", "bbbbbbb");

                run.Processor.ProcessUploadImages();

                Assert.False(File.Exists("ftp/images/a.jpg"));
                Assert.Equal("bbbbbbb", File.ReadAllText("ftp/images/b.jpg"));
                // Lines are only appended, so b.jpg keeps its old line beside the new one with
                // size 7.
                Assert.Equal(
                    new[] { "a.jpg;3", "b.jpg;5", "b.jpg;7" },
                    File.ReadAllLines("ftp/images/uploadedfiles.txt").OrderBy(l => l));
            }
        }

        [Fact]
        public void MissingSourceFolderIsLoggedAndMissingUploadListStopsTheUpload()
        {
            using (TestRun run = new TestRun())
            {
                // Without images/source, ProcessImages logs an error on the Processor logger and
                // returns instead of throwing.
                run.Processor.ProcessImages();

                Assert.Equal(new object[] { "Could not find images source path: images/source" }, run.Errors("Processor"));

                run.StartFtpServer();
                Directory.CreateDirectory("images/destination");
                File.WriteAllText("images/destination/a.jpg", "aaa");

                // The list is read before any file is sent, so a missing list stops the upload
                // with nothing written to the server.
                Assert.Throws<WebException>(() => run.Processor.ProcessUploadImages());
                Assert.False(File.Exists("ftp/images/a.jpg"));
            }
        }

        private static void SaveJpeg(string path, int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path, ImageFormat.Jpeg);
            }
        }

        private static string Describe(string path)
        {
            // Image.FromFile keeps the file open until the image is disposed; disposing here lets
            // TestRun delete the folder afterwards.
            using (Image image = Image.FromFile(path))
            {
                return string.Format("{0} {1}x{2}", Path.GetFileName(path), image.Width, image.Height);
            }
        }
    }
}
