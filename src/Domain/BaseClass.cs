/*
 * Base class for the domain entities. Subclasses override FillProperties to copy columns from the
 * current reader row, converting each value through CheckDrValue.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using System;
    using System.Data;

    class BaseClass
    {
        /// <summary>
        /// Returns true when the reader's schema table has a row whose ColumnName equals
        /// columnName, found through a RowFilter on the table's default view.
        /// </summary>
        protected bool columnExists(IDataReader reader, string columnName)
        {
            reader.GetSchemaTable().DefaultView.RowFilter = "ColumnName= '" + columnName + "'";
            return (reader.GetSchemaTable().DefaultView.Count > 0);
        }

        public virtual void FillProperties(IDataReader reader)
        {
            return;
        }

        /// <summary>
        /// DBNull gives default(T), and so does a failed Convert.ChangeType. For example, "12" read
        /// as int gives 12, "abc" gives 0, and a NULL string column gives null.
        /// </summary>
        protected T CheckDrValue<T>(object value)
        {
            if (value.Equals(DBNull.Value))
                return default(T);
            else
            {
                try
                {
                    return (T)Convert.ChangeType(value, typeof(T));
                }
                catch (Exception)
                {
                    return default(T);
                }
            }
        }
    }
}
