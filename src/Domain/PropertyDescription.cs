/*
 * Holds a localized text for an entity's property, filled from a data reader row. Id goes into
 * EntityId and Description into ShorttextValue, and LanguageCode is normalized from a single
 * letter to a two-letter code.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using System;
    using CalveRix.Erp.Processor.Domain;
    using System.Data;

    class PropertyDescription : BaseClass
    {
        private string _PropertyCode;
        private int _EntityId;
        private int _EntityType;
        private string _LanguageCode;
        private string _ShorttextValue;
        private string _LongtextValue;

        public string PropertyCode
        {
            get { return (this._PropertyCode); }
            set { this._PropertyCode  = value; }
        }

        public int EntityId
        {
            get { return (this._EntityId); }
            set { this._EntityId  = value; }
        }

        public int EntityType
        {
            get { return (this._EntityType); }
            set { this._EntityType  = value; }
        }

        public string LanguageCode
        {
            get { return (this._LanguageCode); }
            set { this._LanguageCode  = value; }
        }

        public string ShorttextValue
        {
            get { return (this._ShorttextValue); }
            set { this._ShorttextValue  = value; }
        }

        public string LongtextValue
        {
            get { return (this._LongtextValue); }
            set { this._LongtextValue  = value; }
        }

        public PropertyDescription()
        {
        }

        public PropertyDescription(IDataReader reader)
        {
            this.FillProperties(reader);
        }

        /// <summary>
        /// PropertyCode, EntityType and LongtextValue are not read, so they stay null or 0. A null
        /// reader returns before any property is set.
        /// </summary>
        public override void FillProperties(IDataReader reader)
        {
            if (reader == null)
                return;

            this.EntityId = this.CheckDrValue<int>(reader["Id"]);
            this.LanguageCode = this.CheckDrValue<string>(reader["LanguageCode"]);
            this.ShorttextValue = this.CheckDrValue<string>(reader["Description"]);

            switch (LanguageCode.ToLowerInvariant())
            {
                // Because the code is lowercased first, "D" and "d" both become "DE"; a code
                // outside n, d, e and f, such as "DE", is kept unchanged.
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
