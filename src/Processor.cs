namespace CalveRix.Erp.Processor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using CalveRix.Erp.Processor.Dal;
    using CalveRix.Erp.Processor.Domain;
    using CalveRix.Erp.Processor.Utils;
    using log4net;
    using Product = CalveRix.Erp.Processor.fentaLixNetwork.Synchronization.Product;
    using ProductDescription = CalveRix.Erp.Processor.fentaLixNetwork.Synchronization.ProductDescription;
    using Productgroup = CalveRix.Erp.Processor.fentaLixNetwork.Synchronization.Productgroup;
    using ProductgroupDescription = CalveRix.Erp.Processor.fentaLixNetwork.Synchronization.ProductgroupDescription;
    using ProductgroupProduct = CalveRix.Erp.Processor.fentaLixNetwork.Synchronization.ProductgroupProduct;
    using Propertyvalue = CalveRix.Erp.Processor.fentaLixNetwork.Synchronization.Propertyvalue;
    using PropertyvalueDescription =
        CalveRix.Erp.Processor.fentaLixNetwork.Synchronization.PropertyvalueDescription;
    using SyncInClient = CalveRix.Erp.Processor.fentaLixNetwork.Synchronization.SyncInClient;

    /// <summary>
    /// The main class for the processor
    /// Connects to the data access layer and uses it to get a snap shot of the ERP data
    /// After getting the data then the class will pass over the data to the synchronization
    /// web service to insert into the e-commerce tables that will then be used to power 
    /// the website
    /// </summary>
    internal class Processor
    {
        private log4net.ILog log = null;

        public Processor(ILog logger)
        {
            this.log = logger;
        }

        /// <summary>
        /// Control processor starting point
        /// Calls the needed methods to perform the processing       
        /// </summary>            
        public void Execute()
        {
            // Each step runs after the previous one returns, and most failures inside a step are
            // logged rather than thrown. Images are resized into the destination folder before the
            // upload step reads that folder, so these two steps must keep this order.
            this.ProcessProductGroups();
            this.ProcessProducts();
            this.ProcessImages();
            this.ProcessUploadImages();
            this.ProcessClearCache();
        }

        /// <summary>
        /// Connects to the dal to get the product group data
        /// Then it will call the syncinclient service to pass the data
        /// to be inserted in the e-commerce tables       
        /// </summary>
        internal void ProcessProductGroups()
        {            
            log.Info("Start synchronizing product groups");

            ProductgroupList productgrouplist = new ProductgroupList();
            ProductgroupDescriptionList productgroupdescriptionlist =
                new ProductgroupDescriptionList();

            // The reader returns several result sets: first the groups, then their descriptions.
            // They are read in that order, so the query behind Get must keep them in that order.
            IDataReader r = new Dal.Productgroup().Get();

            while (r.Read())
            {
                productgrouplist.Add(new Domain.Productgroup(r));
            }

            // A missing second result set leaves the description list empty, and its sync call is
            // then skipped.
            if (r.NextResult())
            {
                while (r.Read())
                {
                    productgroupdescriptionlist.Add(
                        new Domain.ProductgroupDescription(r));
                }
            }

            if (!r.IsClosed)
            {
                r.Close();
            }

            // An empty list sends nothing to the service. A failed call is reported through the
            // EmailLogger logger and does not stop the description sync below.
            if (productgrouplist.Count > 0)
            {
                try
                {
                    SyncInClient cli = new SyncInClient();

                    cli.SyncProductgroup(
                        Settings.ConfigSettings.SecurityCode,
                        Settings.ConfigSettings.WebshopId,
                        (from Domain.Productgroup item in productgrouplist
                         select new Productgroup()
                         {
                             // The numeric group id, not a code, is what the shop receives as
                             // ProductgroupCode. Descriptions and links use the same id, so they
                             // match up on the shop side.
                             ProductgroupCode = item.ProductgroupId.ToString()
                         }).ToArray());
                }
                catch (Exception exception)
                {
                    LogManager.GetLogger("EmailLogger").Error(exception);
                }
            }

            if (productgroupdescriptionlist.Count > 0)
            {
                try
                {
                    SyncInClient cli = new SyncInClient();
                    cli.SyncProductgroupDescription(
                        Settings.ConfigSettings.SecurityCode,
                        Settings.ConfigSettings.WebshopId,
                        (from Domain.ProductgroupDescription item in
                             productgroupdescriptionlist
                         select new ProductgroupDescription()
                         {
                             ProductgroupCode =
                                 item.ProductgroupId.ToString(),
                             LanguageCode = item.LanguageCode,
                             Title = item.Description,
                             Description = string.Empty
                         }).ToArray());
                }
                catch (Exception exception)
                {
                    LogManager.GetLogger("EmailLogger").Error(exception);
                }
            }
            
            log.Info("Start synchronizing product groups");
        }

        /// <summary>
        /// Connects to the dal to get the product data
        /// Then it will call the syncinclient service to pass the data
        /// to be inserted in the e-commerce tables
        /// The products will be syncronized along with their relational
        /// domain tables
        /// </summary>
        internal void ProcessProducts()
        {        
            ProductList productList = new ProductList();
            ProductgroupProductList productgroupProductList =
                new ProductgroupProductList();
            PropertyList compositionList = new PropertyList();
            ProductDescriptionList productDescriptionList =
                new ProductDescriptionList();
            PropertyList sizeList = new PropertyList();
            PropertyDescriptionList normList = new PropertyDescriptionList();
            PropertyDescriptionList scopeList = new PropertyDescriptionList();

            // This reads seven result sets in a fixed order: products, group links, compositions,
            // descriptions, sizes, norms, scopes. Each NextResult moves to the next set, so
            // reordering the query or these blocks would put rows into the wrong list.
            IDataReader r = new Dal.Product().Get();

            while (r.Read())
            {
                productList.Add(new Domain.Product(r));
            }

            if (r.NextResult())
            {
                while (r.Read())
                {
                    productgroupProductList
                        .Add(new Domain.ProductgroupProduct(r));
                }
            }

            if (r.NextResult())
            {
                while (r.Read())
                {
                    Domain.Property instance = new Domain.Property(r);
                    // The rows do not carry the property code or entity type; they are set here.
                    // Every row in this set becomes a COMPOSITION value on entity type 0.
                    instance.EntityType = 0;
                    instance.PropertyCode = "COMPOSITION";
                    compositionList.Add(instance);
                }
            }

            if (r.NextResult())
            {
                while (r.Read())
                {
                    productDescriptionList.Add(new Domain.ProductDescription(r));
                }
            }

            if (r.NextResult())
            {
                while (r.Read())
                {
                    Domain.Property instance = new Domain.Property(r);
                    instance.EntityType = 0;
                    instance.PropertyCode = "SIZE";
                    sizeList.Add(instance);
                }
            }

            if (r.NextResult())
            {
                while (r.Read())
                {
                    Domain.PropertyDescription instance =
                        new Domain.PropertyDescription(r);
                    instance.EntityType = 0;
                    instance.PropertyCode = "NORM";
                    normList.Add(instance);
                }
            }

            if (r.NextResult())
            {
                while (r.Read())
                {
                    Domain.PropertyDescription instance =
                        new Domain.PropertyDescription(r);
                    instance.EntityType = 0;
                    instance.PropertyCode = "SCOPE";
                    scopeList.Add(instance);
                }
            }

            if (!r.IsClosed)
            {
                r.Close();
            }

            // Products go first so that the links, descriptions and property values sent
            // afterwards refer to product codes the shop already has. Each sync call catches its
            // own errors, so one failure does not stop the ones after it.
            this.SyncProducts(productList);
            this.SyncProductgroupProducts(productgroupProductList);
            this.SyncCompositions(compositionList);
            this.SyncProductDescriptions(productDescriptionList);
            this.SyncSizes(sizeList);
            this.SyncNorms(normList);
            this.SyncScopes(scopeList);
        }

        /// <summary>
        /// Connects to the data source directory and 
        /// resizes the images there to the size that is 
        /// stored in the config file
        /// </summary>
        internal void ProcessImages()
        {
            // A missing source folder ends only the resize step. The upload step still runs on
            // whatever is already in the destination folder.
            if (false == Directory.Exists(Settings.ConfigSettings.ImagesSourcePath))
            {
                this.log.Error(string.Format(
                        "Could not find images source path: {0}",
                        Settings.ConfigSettings.ImagesSourcePath));

                return;
            }

            // Create destination directory if not exists
            if (false == Directory.Exists(Settings.ConfigSettings.ImagesDestinationPath))
            {
                try
                {
                    Directory.CreateDirectory(
                        Settings.ConfigSettings.ImagesDestinationPath);

                    this.log.Error(string.Format(
                        "Images destination path created: {0}",
                        Settings.ConfigSettings.ImagesDestinationPath));
                }
                catch
                {
                    this.log.Error(string.Format(
                      "Could not create images destination directory: {0}",
                      Settings.ConfigSettings.ImagesDestinationPath));

                    return;
                }
            }

            // Only files matching *.jpg at the top level of the source folder are resized;
            // subfolders are not searched.
            var files = Directory.GetFiles(
                Settings.ConfigSettings.ImagesSourcePath, "*.jpg");

            foreach (var file in files)
            {
                string destinationFileName = Path.Combine(
                    Settings.ConfigSettings.ImagesDestinationPath,
                    Path.GetFileName(file));

                byte[] fileContents = File.ReadAllBytes(file);

                byte[] resizedFileContents = this.Resize(
                    fileContents,
                    Settings.ConfigSettings.ImageMaxWidth,
                    Settings.ConfigSettings.ImageMaxHeight);

                this.log.Info(string.Format(
                    "Resize file {0}", file));

                // Each run rewrites every destination file from its source. The upload step
                // therefore compares name and size, not age, to decide what to send.
                if (File.Exists(destinationFileName))
                {
                    File.Delete(destinationFileName);

                    this.log.Info(string.Format(
                        "Delete existing destination file: {0}", destinationFileName));
                }

                // The file is created with its final length as the buffer size, and the whole
                // resized image is written in one call.
                using (FileStream f = File.Create(
                    destinationFileName, resizedFileContents.Length))
                {
                    f.Write(
                        resizedFileContents, 
                        0, 
                        resizedFileContents.Count());

                    this.log.Info(string.Format(
                        "Create new resized file to {0}", destinationFileName));
                }
            }
        }

        /// <summary>
        /// Connects to the images destination directory 
        /// and check for all files in there to see if they already has
        /// been uploaded to the ftp server
        /// If not then the synchronization tool will loop trough the directory
        /// find and upload them to the ftp server
        /// </summary>
        internal void ProcessUploadImages()
        {
            /*******
             * Loop trough the ftp files
             * then loop trough images and upload not already existed
             * files to ftp directory
             * 
             * then everytime a new image is uploaded then the new file 
             * information is added to the ftplist so that the tool wont upload
             * identical image many times
             * 
             * The ftp server does not want files that has the same name
             * but with different size to be overwritten. (eg a new image with the 
             * same name as together with a more larger filesize). Because of this
             * a simple text file on the ftp server is used to store uploaded file
             * information, so that if an upload occur then the file information
             * will be updated and uploaded to the ftp server
             */

            Utils.Ftp ftp = new Ftp(
                Settings.ConfigSettings.FTPServer,
                Settings.ConfigSettings.FtpUsername,
                Settings.ConfigSettings.FtpPassword); 
            
            //Get files on ftp server
            string uploadedFilesContents = ftp
                .DownloadFileToString(
                Settings.ConfigSettings.FtpFolder, 
                "uploadedfiles.txt");

            // To save time i created a class that makes it more efficient to search for
            // already uploaded images
            List<FtpFileInfo> ftpFiles = this.GetFtpFileInfo(uploadedFilesContents);

            // Every file in the destination folder is a candidate for upload, not only the ones
            // resized in this run.
            var files = Directory.GetFiles(
                Settings.ConfigSettings.ImagesDestinationPath);

            foreach (var file in files)
            {
                FileInfo src = new FileInfo(file);
                string fileName = Path.GetFileName(file);
                long fileSize = src.Length;

                // A match needs both the same name and the same byte size. A file whose size has
                // changed since its last upload therefore counts as new and is uploaded again
                // under the same name.
                FtpFileInfo info = ftpFiles.Find(
                    x => x.Name == fileName && x.Size == fileSize);

                // The entry is added even when the upload reports failure. That file is then
                // listed as uploaded and will not be tried again on later runs unless its size
                // changes.
                if (info == null)
                {                    
                    this.log.Info(string.Format(
                            "upload file: {0}, filename: {1}, item: {2}",
                            Settings.ConfigSettings.FtpFolder,
                            fileName,
                            file));

                    // upload file                    
                    if (false == ftp.UploadFile(
                            Settings.ConfigSettings.FtpFolder, fileName, file))
                    {
                        this.log.Info("could not upload file");
                    }

                    // Add to list so that we won't try to upload the same image many 
                    // times because of some error
                    ftpFiles.Add(new FtpFileInfo()
                    {
                        Name = fileName,
                        Size = fileSize,
                    });
                }
            }

            // The text file containing information about all uploaded photos
            // will now be updated
            // To do this the old file will be removed
            // a new temp file will be generated with the same name
            // then the file on hard drive will be updated and
            // then uploaded to the server
            ftp.DeleteFile(
                Settings.ConfigSettings.FtpFolder, 
                "uploadedfiles.txt");

            // Get new contents
            string contents = this.SetFtpFileInfo(ftpFiles);

            // The list is written to a local file in the working directory because UploadFile
            // takes a local path. The file is deleted again after the upload.
            string uploadedFilesPath = Path.Combine(
                Environment.CurrentDirectory,
                "uploadedfiles.txt");

            // Each line has the form name;size, the same form that GetFtpFileInfo reads back on
            // the next run.
            File.WriteAllText(uploadedFilesPath, contents);

            ftp.UploadFile(
                Settings.ConfigSettings.FtpFolder, 
                "uploadedfiles.txt", 
                uploadedFilesPath);

            File.Delete(uploadedFilesPath);
        }

        /// <summary>
        /// Calls the clear cache url of the website
        /// </summary>
        internal void ProcessClearCache()
        {
            try
            {
                // The shop is told to refresh its cache only after all data and images have been
                // sent. Any error here is swallowed, so the job still ends normally.
                WebRequest request =
                    WebRequest.Create(Settings.ConfigSettings.ClearCacheUrl);

                // The request is sent with the credentials of the account the job runs under.
                request.Credentials = CredentialCache.DefaultCredentials;

                HttpWebResponse response =
                    (HttpWebResponse)request.GetResponse();

                System.IO.Stream dataStream = response.GetResponseStream();

                // Open the stream using a StreamReader for easy access.
                StreamReader reader = new StreamReader(dataStream);

                // Read the content.
                string responseFromServer = reader.ReadToEnd();

                // Clean up the streams and the response.
                reader.Close();
                dataStream.Close();
                response.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Performs a sync of products
        /// </summary>
        /// <param name="productList">The product list</param>
        private void SyncProducts(ProductList productList)
        {
            this.log.Info("Start synchronizing products");

            if (productList.Count > 0)
            {
                try
                {
                    SyncInClient cli = new SyncInClient();

                    cli.SyncProducts(
                        Settings.ConfigSettings.SecurityCode,
                        Settings.ConfigSettings.WebshopId,
                        (from Domain.Product item in productList
                         select new Product()
                         {
                             ProductCode = item.ProductId.ToString(),
                             DefaultTitle = item.ProductCode
                         }).ToArray());
                }
                catch (Exception exception)
                {
                    LogManager.GetLogger("EmailLogger").Error(exception);
                }
            }

            this.log.Info("Start synchronizing products");
        }

        /// <summary>
        /// Performs a sync of productgroup products
        /// </summary>
        /// <param name="productgroupProductList">
        /// The productgroup product list
        /// </param>
        private void SyncProductgroupProducts(
            ProductgroupProductList productgroupProductList)
        {
            this.log.Info("Start synchronizing productgroup products");

            if (productgroupProductList.Count > 0)
            {
                try
                {
                    List<ProductgroupProduct> list =
                        new List<ProductgroupProduct>();

                    // An index loop is used because the position in the list becomes the Sequence
                    // value. The order of the result set therefore sets the display order: the
                    // first row gets 0, the next 1, and so on.
                    for (int i = 0; i < productgroupProductList.Count; i++)
                    {
                        Domain.ProductgroupProduct item =
                            productgroupProductList[i];

                        list.Add(new ProductgroupProduct()
                            {
                                ProductgroupCode = item.ProductgroupId.ToString(),
                                ProductCode = item.ProductId.ToString(),
                                Sequence = i,
                            });
                    }

                    SyncInClient cli = new SyncInClient();
                    cli.SyncProductgroupProduct(
                        Settings.ConfigSettings.SecurityCode,
                        Settings.ConfigSettings.WebshopId,
                        list.ToArray());
                }
                catch (Exception exception)
                {
                    LogManager.GetLogger("EmailLogger").Error(exception);
                }
            }

            this.log.Info("Start synchronizing productgroup products");
        }

        /// <summary>
        /// Performs a sync of compositions
        /// </summary>
        /// <param name="propertyList">The property list</param>
        private void SyncCompositions(PropertyList propertyList)
        {
            this.log.Info("Start synchronizing compositions");

            if (propertyList.Count > 0)
            {
                try
                {
                    SyncInClient cli = new SyncInClient();
                    cli.SyncPropertyvalue(
                        Settings.ConfigSettings.SecurityCode,
                        Settings.ConfigSettings.WebshopId,
                        (from Domain.Property item in propertyList
                         select new Propertyvalue()
                         {
                             // DateTimeValue is always the time of this run, not a value from the
                             // business system.
                             PropertyCode = item.PropertyCode,
                             EntityCode = item.EntityId.ToString(),
                             EntityType = item.EntityType,
                             NumericValue = item.NumericValue,
                             DecimalValue = item.DecimalValue,
                             BoolValue = item.BoolValue,
                             DateTimeValue = DateTime.Now,
                             ShorttextValue = item.ShorttextValue,
                             LongtextValue = item.LongtextValue
                         }).ToArray());
                }
                catch (Exception exception)
                {
                    LogManager.GetLogger("EmailLogger").Error(exception);
                }
            }

            this.log.Info("Start synchronizing compositions");
        }

        /// <summary>
        /// Performs a sync of product descriptions
        /// </summary>
        /// <param name="productDescriptionList">
        /// The product description list
        /// </param>
        private void SyncProductDescriptions(
            ProductDescriptionList productDescriptionList)
        {
            this.log.Info("Start synchronizing product descriptoins");

            if (productDescriptionList.Count > 0)
            {
                try
                {
                    SyncInClient cli = new SyncInClient();
                    cli.SyncProductDescriptions(
                        Settings.ConfigSettings.SecurityCode,
                        Settings.ConfigSettings.WebshopId,
                        (from Domain.ProductDescription item in
                             productDescriptionList
                         select new ProductDescription()
                         {
                             ProductCode = item.ProductId.ToString(),
                             LanguageCode = item.LanguageCode,
                             Title = item.Title,
                             ShortDescription = item.SubTitle,
                             Description = item.Description
                         }).ToArray());
                }
                catch (Exception exception)
                {
                    LogManager.GetLogger("EmailLogger").Error(exception);
                }
            }

            this.log.Info("Start synchronizing product descriptoins");
        }

        /// <summary>
        /// Performs a sync of sizes
        /// </summary>
        /// <param name="propertyList">The property list</param>
        private void SyncSizes(PropertyList propertyList)
        {
            this.log.Info("Start synchronizing sizes");

            if (propertyList.Count > 0)
            {
                try
                {
                    SyncInClient cli = new SyncInClient();
                    cli.SyncPropertyvalue(
                        Settings.ConfigSettings.SecurityCode,
                        Settings.ConfigSettings.WebshopId,
                        (from Domain.Property item in propertyList
                         select new Propertyvalue()
                         {
                             PropertyCode = item.PropertyCode,
                             EntityCode = item.EntityId.ToString(),
                             EntityType = item.EntityType,
                             NumericValue = item.NumericValue,
                             DecimalValue = item.DecimalValue,
                             BoolValue = item.BoolValue,
                             DateTimeValue = DateTime.Now,
                             ShorttextValue = item.ShorttextValue,
                             LongtextValue = item.LongtextValue
                         }).ToArray());
                }
                catch (Exception exception)
                {
                    LogManager.GetLogger("EmailLogger").Error(exception);
                }
            }

            this.log.Info("Start synchronizing sizes");
        }

        /// <summary>
        /// Performs a sync of norms
        /// </summary>
        /// <param name="propertyDescriptionList">
        /// The property description list
        /// </param>
        private void SyncNorms(PropertyDescriptionList propertyDescriptionList)
        {
            this.log.Info("Start synchronizing norms");

            if (propertyDescriptionList.Count > 0)
            {
                try
                {
                    SyncInClient cli = new SyncInClient();
                    cli.SyncPropertyvalueDescription(
                        Settings.ConfigSettings.SecurityCode,
                        Settings.ConfigSettings.WebshopId,
                        (from Domain.PropertyDescription item in
                             propertyDescriptionList
                         select new PropertyvalueDescription()
                         {
                             PropertyCode = item.PropertyCode,
                             EntityCode = item.EntityId.ToString(),
                             EntityType = item.EntityType,
                             ShorttextValue = item.ShorttextValue,
                             LongtextValue = item.LongtextValue,
                             LanguageCode = item.LanguageCode
                         }).ToArray());
                }
                catch (Exception exception)
                {
                    LogManager.GetLogger("EmailLogger").Error(exception);
                }
            }

            this.log.Info("Start synchronizing norms");
        }

        /// <summary>
        /// Performs a sync of scopes
        /// </summary>
        /// <param name="propertyDescriptionList">
        /// The property description list
        /// </param>
        private void SyncScopes(PropertyDescriptionList propertyDescriptionList)
        {
            this.log.Info("Start synchronizing scopes");

            if (propertyDescriptionList.Count > 0)
            {
                try
                {
                    SyncInClient cli = new SyncInClient();
                    cli.SyncPropertyvalueDescription(
                        Settings.ConfigSettings.SecurityCode,
                        Settings.ConfigSettings.WebshopId,
                        (from Domain.PropertyDescription item in
                             propertyDescriptionList
                         select new PropertyvalueDescription()
                         {
                             PropertyCode = item.PropertyCode,
                             EntityCode = item.EntityId.ToString(),
                             EntityType = item.EntityType,
                             ShorttextValue = item.ShorttextValue, 
                             LongtextValue = item.LongtextValue, 
                             LanguageCode = item.LanguageCode
                         }).ToArray());
                }
                catch (Exception exception)
                {
                    LogManager.GetLogger("EmailLogger").Error(exception);
                }
            }

            this.log.Info("Start synchronizing scopes");
        }

        /// <summary>
        /// Resize an image making sure it don't go outside the upload sizes
        /// The change is made in memory. No image is saved.
        /// </summary>
        /// <param name="image">The image to resize</param>
        /// <param name="maxwidth">The max width the image can have</param>
        /// <param name="maxheight">The max hegiht the image can have</param>
        /// <returns>The new image as a byte array</returns>
        private byte[] Resize(byte[] image, int maxwidth, int maxheight)
        {            
            // A configured size of 0 means no limit from that setting and is replaced by 5000
            // pixels.
            if (maxwidth == 0)
            {
                maxwidth = 5000;
            }

            if (maxheight == 0)
            {
                maxheight = 5000;
            }

            // Smaller images are never enlarged, because the width is capped at the photo's own
            // width. Aspect ratio is kept, and integer division truncates. For example, 2000x1000
            // with a 800x600 limit gives 800 wide and 1000*800/2000 = 400 high.
            int newwidth = maxwidth;

            MemoryStream stream = new MemoryStream(image);
            Image photo = Image.FromStream(stream);

            if (photo.Width < newwidth)
            {
                newwidth = photo.Width;
            }

            int newheight = photo.Height * newwidth / photo.Width;

            // When the height is still too large, the height becomes the binding limit. For
            // example, 1000x2000 with a 800x600 limit first gives 800x1600; the width is then
            // recalculated as 1000*600/2000 = 300, for a result of 300x600.
            if (newheight > maxheight)
            {
                // To recalculate new width with the max height
                newwidth = photo.Width * maxheight / photo.Height;
                newheight = maxheight;
            }

            // The output is always re-encoded as JPEG, even when the size does not change, so file
            // sizes may differ from the source.
            Bitmap bitmap = new Bitmap(newwidth, newheight);

            Graphics g = Graphics.FromImage(bitmap);

            g.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.PixelOffsetMode =
                System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            g.CompositingQuality =
                System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            g.DrawImage(photo, 0, 0, newwidth, newheight);

            MemoryStream m = new MemoryStream();

            bitmap.Save(m, System.Drawing.Imaging.ImageFormat.Jpeg);

            g.Dispose();
            bitmap.Dispose();
            photo.Dispose();
            stream.Dispose();

            return m.ToArray();
        }

        /// <summary>
        /// Parses the content of string to a FtpFileInfo list
        /// </summary>
        /// <param name="value">The raw content</param>
        /// <returns>A FtpFileInfo list</returns>
        private List<FtpFileInfo> GetFtpFileInfo(string value)
        {
            List<FtpFileInfo> ftpFiles = new List<FtpFileInfo>();
            // SetFtpFileInfo ends each line with "\r\n". Splitting on '\r' leaves a leading '\n'
            // on each following line, which the Trim calls remove.
            string[] lines = value.Split('\r');

            foreach (var line in lines)
            {
                // Lines without a ';' are skipped, which includes the empty piece after the last
                // line break.
                if (line.Contains(';'))
                {
                    var lineArray = line.Split(';');
                    var name = lineArray[0].Trim('\n');
                    // Only the text before the first ';' is the name and the text after it is the
                    // size. A line whose size does not parse as a whole number is dropped, so that
                    // file will be uploaded again.
                    var size = lineArray[1].Trim('\n');

                    long fileSize = 0;

                    if (long.TryParse(size, out fileSize))
                    {
                        ftpFiles.Add(new FtpFileInfo()
                            {
                                Name = name,
                                Size = fileSize,
                            });
                    }
                }
            }

            return ftpFiles;
        }

        /// <summary>
        /// Parses the list of FtpFileinfo to a string
        /// </summary>
        /// <param name="value">The list of FtpFileinfo</param>
        /// <returns>a string with new line (\r\n) seperated</returns>
        private string SetFtpFileInfo(List<FtpFileInfo> value)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in value)
            {
                // This writes one name;size line per file, in list order. Files uploaded in this
                // run come after the entries read from the server.
                sb.Append(string.Format("{0};{1}", item.Name, item.Size)).Append("\r\n");
            }

            return sb.ToString();
        }
    }
}
