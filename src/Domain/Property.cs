/*
 * Holds a property value for an entity, with separate slots for int, decimal, bool, DateTime,
 * short text and long text values. When built from a data reader row, it fills only EntityId from
 * the Id column and ShorttextValue from the Description column. Every other property keeps its
 * default unless code sets it.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using System;
    using CalveRix.Erp.Processor.Domain;
    using System.Data;

    class Property : BaseClass
    {
        private string _PropertyCode;
        private int _EntityId;
        private int _EntityType;
        private int _NumericValue;
        private decimal _DecimalValue;
        private bool _BoolValue;
        private DateTime _DateTimeValue;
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

        public int NumericValue
        {
            get { return (this._NumericValue); }
            set { this._NumericValue  = value; }
        }

        public decimal DecimalValue
        {
            get { return (this._DecimalValue); }
            set { this._DecimalValue  = value; }
        }

        public bool BoolValue
        {
            get { return (this._BoolValue); }
            set { this._BoolValue  = value; }
        }

        public DateTime DateTimeValue
        {
            get { return (this._DateTimeValue); }
            set { this._DateTimeValue  = value; }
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

        public Property()
        {
        }

        public Property(IDataReader reader)
        {
            this.FillProperties(reader);
        }

        /// <summary>
        /// Only Id and Description are read. PropertyCode and LongtextValue stay null, EntityType,
        /// NumericValue and DecimalValue stay 0, BoolValue stays false and DateTimeValue stays
        /// DateTime.MinValue. A NULL Description gives a null ShorttextValue.
        /// </summary>
        public override void FillProperties(IDataReader reader)
        {
            if (reader == null)
                return;

            // The row's Id goes into EntityId, not into PropertyCode.
            this.EntityId = this.CheckDrValue<int>(reader["Id"]);
            this.ShorttextValue = this.CheckDrValue<string>(reader["Description"]);
        }
    }
}
