/*
 * Holds one localized product text: id, language code, description, title and subtitle, filled
 * from a data reader row. After the row is read, FillProperties maps the single-letter language
 * codes n, d, e and f, in either case, to the two-letter codes NL, DE, EN and FR.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using System;
    using CalveRix.Erp.Processor.Domain;
    using System.Data;

    class ProductDescription : BaseClass
    {
        private int _ProductId;
        private string _LanguageCode;
        private string _Description;
        private string _Title;
        private string _SubTitle;

        public int ProductId
        {
            get { return (this._ProductId); }
            set { this._ProductId  = value; }
        }

        public string LanguageCode
        {
            get { return (this._LanguageCode); }
            set { this._LanguageCode  = value; }
        }

        public string Description
        {
            get { return (this._Description); }
            set { this._Description  = value; }
        }

        public string Title
        {
            get { return (this._Title); }
            set { this._Title  = value; }
        }

        public string SubTitle
        {
            get { return (this._SubTitle); }
            set { this._SubTitle  = value; }
        }

        public ProductDescription()
        {
        }

        public ProductDescription(IDataReader reader)
        {
            this.FillProperties(reader);
        }

        /// <summary>
        /// Reads the Id, LanguageCode, Description, Title and SubTitle columns of the current row.
        /// NULL text columns become null, and a NULL or non-numeric Id becomes ProductId 0.
        /// </summary>
        public override void FillProperties(IDataReader reader)
        {
            if (reader == null)
                return;

            this.ProductId = this.CheckDrValue<int>(reader["Id"]);
            this.LanguageCode = this.CheckDrValue<string>(reader["LanguageCode"]);
            this.Description = this.CheckDrValue<string>(reader["Description"]);
            this.Title = this.CheckDrValue<string>(reader["Title"]);
            this.SubTitle = this.CheckDrValue<string>(reader["SubTitle"]);

            // A NULL LanguageCode stays null. Codes other than n, d, e and f, in either case, are
            // kept as read.
            switch (LanguageCode?.ToLowerInvariant())
            {
                // For example, a stored "N" or "n" is lowercased to "n" and replaced with "NL",
                // while a two-letter "NL" matches no case and stays as read.
                case "n":
                    this.LanguageCode = "NL";
                    break;
                case "d":
                    this.LanguageCode = "DE";
                    break;
                case "e":
                    this.LanguageCode = "EN";
                    break;
                case "f":
                    this.LanguageCode = "FR";
                    break;
            }
        }
    }
}
