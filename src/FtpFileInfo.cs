namespace CalveRix.Erp.Processor
{
    /// <summary>
    /// A class (used as a struct) containing filename and filesize
    /// Used for the search after non uploaded images on ftp server 
    /// </summary>
    public class FtpFileInfo
    {
        /// <summary>
        /// Gets or sets Name
        /// </summary>        
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Size
        /// </summary>        
        public long Size { get; set; }
    }
}
