/*
 * Holds one product group id, read from the B2bgroupID column of a data reader row.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;
    using System.Data;

    class Productgroup : BaseClass
    {
        private int _ProductgroupId;

        public int ProductgroupId
        {
            get { return (this._ProductgroupId); }
            set { this._ProductgroupId  = value; }
        }

        public Productgroup()
        {
        }

        public Productgroup(IDataReader reader)
        {
            this.FillProperties(reader);
        }

        /// <summary>
        /// Reads the reader's current row. A null reader returns early, and a NULL B2bgroupID gives
        /// ProductgroupId 0.
        /// </summary>
        public override void FillProperties(IDataReader reader)
        {
            if (reader == null)
                return;

            this.ProductgroupId = this.CheckDrValue<int>(reader["B2bgroupID"]);
        }
    }
}
