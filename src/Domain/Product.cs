/*
 * Holds one article's id and code, filled from the ArticleID and ArticleCD columns of a data
 * reader row.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;
    using System.Data;

    class Product : BaseClass
    {
        private int _ProductId;
        private string _ProductCode;

        public int ProductId
        {
            get { return (this._ProductId); }
            set { this._ProductId  = value; }
        }

        public string ProductCode
        {
            get { return (this._ProductCode); }
            set { this._ProductCode  = value; }
        }

        public Product()
        {
        }

        public Product(IDataReader reader)
        {
            this.FillProperties(reader);
        }

        /// <summary>
        /// Reads the reader's current row, so the caller must already have called Read. A null
        /// reader leaves both properties unset, and a NULL ArticleID becomes 0.
        /// </summary>
        public override void FillProperties(IDataReader reader)
        {
            if (reader == null)
                return;

            this.ProductId = this.CheckDrValue<int>(reader["ArticleID"]);
            this.ProductCode = this.CheckDrValue<string>(reader["ArticleCD"]);
        }
    }
}
