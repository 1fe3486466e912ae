/*
 * Wraps FtpWebRequest to delete, upload or download one file at a time, using the instance's
 * Server, Username and Password. Set those first, through the three-argument constructor or
 * directly, because the parameterless constructor leaves them null. Every operation builds its URI
 * the same way and sends one request with fresh credentials. UploadFile turns any exception into
 * false, while DeleteFile and DownloadFileToString let exceptions propagate.
 */
using System;
using System.Linq;
using System.Net;
using System.IO;

namespace CalveRix.Erp.Processor.Utils
{
    class Ftp
    {
        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// ftp class constructor
        /// </summary>
        public Ftp()
        {
        }

        /// <summary>
        /// ftp class overload constructor
        /// </summary>
        /// <param name="server"> </param>
        /// <param name="username"> </param>
        /// <param name="password"> </param>
        public Ftp(string server, string username, string password)
        {
            Server = server;
            Username = username;
            Password = password;
        }

        /// <summary>
        /// delete a file on a ftp server
        /// </summary>
        /// <param name="folder"> </param>
        /// <param name="filename"> </param>
        /// <returns></returns>
        public bool DeleteFile(string folder, string filename)
        {
            var uri = string.Format("{0}/{1}/{2}", this.Server, folder.Replace('\\', '/').TrimStart('/').TrimEnd('/'), filename.TrimStart('/'));


            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uri);
            ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
            ftpRequest.Credentials = new NetworkCredential(this.Username, this.Password);

            using (FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse())
            {
                // Three status codes count as success. An error reply from the server makes
                // GetResponse throw WebException, and that exception is not caught here.
                return response.StatusCode == FtpStatusCode.CommandOK || response.StatusCode == FtpStatusCode.ClosingData || response.StatusCode == FtpStatusCode.FileActionOK;
            }
        }

        /// <summary>
        /// upload a file to a ftp server.
        /// </summary>
        /// <param name="folder"> </param>
        /// <param name="filename"> </param>
        /// <param name="fileAndPath"> </param>
        /// <returns></returns>
        public bool UploadFile(string folder, string filename, string fileAndPath)
        {
            try
            {
                var uri = string.Format("{0}/{1}/{2}", this.Server, folder.Replace('\\', '/').TrimStart('/').TrimEnd('/'), filename.TrimStart('/'));

                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uri);
                ftpRequest.UseBinary = true;
                ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                ftpRequest.Credentials = new NetworkCredential(this.Username, this.Password);

                FileInfo file = new FileInfo(fileAndPath);

                // set the file length
                ftpRequest.ContentLength = file.Length;

                byte[] buffer = new byte[4097];
                int bytes = 0;
                // The loop counts down from the file length measured before the file is opened,
                // subtracting each Read's result.
                int bytesRemaining = (int)file.Length;

                using (FileStream fs = file.OpenRead())
                {
                    using (Stream stream = ftpRequest.GetRequestStream())
                    {
                        // Each pass writes only the bytes Read actually returned, so the last
                        // chunk may be shorter than the buffer.
                        while (bytesRemaining > 0)
                        {
                            bytes = fs.Read(buffer, 0, buffer.Length);
                            stream.Write(buffer, 0, bytes);
                            bytesRemaining -= bytes;
                        }
                    }
                }

                // The response is requested only after the upload stream has been disposed, which
                // completes the transfer.
                using (FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse())
                {
                    return response.StatusCode == FtpStatusCode.CommandOK || response.StatusCode == FtpStatusCode.ClosingData;
                }
            }
            catch
            {
                // Every failure, whether a missing local file or a network or server error,
                // becomes false with no detail.
                return false;
            }
        }

        /// <summary>
        /// download a file from the ftp server.
        /// </summary>
        /// <param name="folder"> </param>
        /// <param name="filename"> </param>
        /// <returns></returns>
        public string DownloadFileToString(string folder, string filename)
        {
            string str = string.Empty;

            var uri = string.Format("{0}/{1}/{2}", this.Server, folder.Replace('\\', '/').TrimStart('/').TrimEnd('/'), filename.TrimStart('/'));

            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uri);
            ftpRequest.UseBinary = true;
            ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
            ftpRequest.Credentials = new NetworkCredential(this.Username, this.Password);

            using (FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse())
            {
                Stream responseStream = response.GetResponseStream();
                // StreamReader decodes the bytes as text, as UTF-8 unless a byte-order mark says
                // otherwise, even though the transfer mode is binary.
                StreamReader sr = new StreamReader(responseStream);
                str = sr.ReadToEnd();
                sr.Close();
            }

            return str;
        }
    }
}
