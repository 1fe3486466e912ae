/*
 * Holds one localized product group description, filled from a data reader row. The group id comes
 * from the Id column, and the language code is normalized from a single letter to a two-letter
 * code.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using System;
    using CalveRix.Erp.Processor.Domain;
    using System.Data;

    class ProductgroupDescription : BaseClass
    {
        private int _ProductgroupId;
        private string _LanguageCode;
        private string _Description;

        public int ProductgroupId
        {
            get { return (this._ProductgroupId); }
            set { this._ProductgroupId  = value; }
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

        public ProductgroupDescription()
        {
        }

        public ProductgroupDescription(IDataReader reader)
        {
            this.FillProperties(reader);
        }

        /// <summary>
        /// Reads Id, LanguageCode and Description from the current row, then rewrites LanguageCode
        /// through the switch below. A null reader leaves every property unset.
        /// </summary>
        public override void FillProperties(IDataReader reader)
        {
            if (reader == null)
                return;

            this.ProductgroupId = this.CheckDrValue<int>(reader["Id"]);
            this.LanguageCode = this.CheckDrValue<string>(reader["LanguageCode"]);
            this.Description = this.CheckDrValue<string>(reader["Description"]);

            switch (LanguageCode.ToLowerInvariant())
            {
                // The code is compared in lowercase, so "F" and "f" both become "FR"; codes such
                // as "FR" or "es" match no case and stay as read.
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
