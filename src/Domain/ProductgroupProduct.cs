/*
 * Links one product group to one product, holding the B2bgroupID and ArticleID of a data reader
 * row. These are the same columns that Productgroup and Product read.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;
    using System.Data;

    class ProductgroupProduct : BaseClass
    {
        private int _ProductgroupId;
        private int _ProductId;

        public int ProductgroupId
        {
            get { return (this._ProductgroupId); }
            set { this._ProductgroupId  = value; }
        }

        public int ProductId
        {
            get { return (this._ProductId); }
            set { this._ProductId  = value; }
        }

        public ProductgroupProduct()
        {
        }

        public ProductgroupProduct(IDataReader reader)
        {
            this.FillProperties(reader);
        }

        /// <summary>
        /// Reads the current row. A NULL or non-numeric value in either column gives 0 through
        /// CheckDrValue, and a null reader leaves both ids at 0.
        /// </summary>
        public override void FillProperties(IDataReader reader)
        {
            if (reader == null)
                return;

            this.ProductgroupId = this.CheckDrValue<int>(reader["B2bgroupID"]);
            this.ProductId = this.CheckDrValue<int>(reader["ArticleID"]);
        }
    }
}
