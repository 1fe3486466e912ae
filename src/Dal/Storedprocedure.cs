/*
 * Wraps one SQL Server stored procedure call. The constructor takes the procedure name, the
 * AddParameter overloads queue typed SqlParameters, and ExecuteReader, ExecuteScalar or
 * ExecuteNonQuery then opens a new connection from Settings.ConfigSettings.ConnectionString, adds
 * the queued parameters plus two fixed output parameters, and runs the procedure. ExecuteReader
 * and ExecuteNonQuery copy output values into the shared OutputParameters table, keyed by
 * parameter name. CreateIdListDataTable builds the id/sequence table that the DataTable overload
 * can send as a structured parameter. Dispose releases nothing; each execute method closes its
 * connection itself or hands it to the returned reader.
 */
namespace CalveRix.Erp.Processor.Dal
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;

    class Storedprocedure : IDisposable
    {
        /// <summary>
        /// Set once by the constructor and used as the command text by each execute method.
        /// </summary>
        private string _ProcedureName;

        /// <summary>
        /// Holds the queued SqlParameter objects in the order they were added. Each execute method
        /// adds them to its command in that order, ahead of the two error parameters.
        /// </summary>
        private ArrayList _Parameters = new ArrayList();

        /// <summary>
        /// ExecuteReader and ExecuteNonQuery fill this with name-to-value pairs. Hashtable.Add
        /// throws on a key that is already present, and a SqlParameter can belong to only one
        /// command's collection, so an instance is meant to be run once.
        /// </summary>
        private Hashtable outputParameters = new Hashtable();

        public Hashtable OutputParameters
        {
            get { return this.outputParameters; }
            set { this.outputParameters = value; }
        }

        public Storedprocedure(string procedureName)
        {
            this._ProcedureName = procedureName;
        }

        /// <summary>
        /// Each overload appends one parameter and then sets Direction and Value on the last list
        /// entry, which is the one just added. The string overload sends VarChar with the given
        /// length.
        /// </summary>
        public void AddParameter(string parameterName, ParameterDirection direction, string value, int length)
        {
            this._Parameters.Add(new SqlParameter(parameterName, SqlDbType.VarChar, length));
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Direction = direction;
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Value = value;
        }

        /// <summary>
        /// The bool is sent as Bit: 1 for true and 0 for false.
        /// </summary>
        public void AddParameter(string parameterName, ParameterDirection direction, bool value)
        {
            this._Parameters.Add(new SqlParameter(parameterName, SqlDbType.Bit));
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Direction = direction;
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Value = value ? 1 : 0;
        }

        public void AddParameter(string parameterName, ParameterDirection direction, DateTime value)
        {
            this._Parameters.Add(new SqlParameter(parameterName, SqlDbType.DateTime));
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Direction = direction;
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Value = value;
        }

        public void AddParameter(string parameterName, ParameterDirection direction, decimal value)
        {
            this._Parameters.Add(new SqlParameter(parameterName, SqlDbType.Decimal));
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Direction = direction;
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Value = value;
        }

        /// <summary>
        /// A double is sent as SqlDbType.Money, not Float.
        /// </summary>
        public void AddParameter(string parameterName, ParameterDirection direction, double value)
        {
            this._Parameters.Add(new SqlParameter(parameterName, SqlDbType.Money));
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Direction = direction;
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Value = value;
        }

        public void AddParameter(string parameterName, ParameterDirection direction, int value)
        {
            this._Parameters.Add(new SqlParameter(parameterName, SqlDbType.Int, 4));
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Direction = direction;
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Value = value;
        }

        /// <summary>
        /// Sends the DataTable as a Structured (table-valued) parameter, such as one built by
        /// CreateIdListDataTable.
        /// </summary>
        public void AddParameter(string parameterName, ParameterDirection direction, DataTable value)
        {
            this._Parameters.Add(new SqlParameter(parameterName, SqlDbType.Structured, 4));
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Direction = direction;
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Value = value;
        }

        /// <summary>
        /// Byte arrays are sent as the Image type.
        /// </summary>
        public void AddParameter(string parameterName, ParameterDirection direction, byte[] value)
        {
            this._Parameters.Add(new SqlParameter(parameterName, SqlDbType.Image));
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Direction = direction;
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Value = value;
        }

        public void AddParameter(string parameterName, ParameterDirection direction, DateTimeOffset value)
        {
            this._Parameters.Add(new SqlParameter(parameterName, SqlDbType.DateTimeOffset));
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Direction = direction;
            ((SqlParameter)this._Parameters[this._Parameters.Count - 1]).Value = value;
        }
		
        /// <summary>
        /// The connection is new, so it is always opened here and the reader gets CloseConnection.
        /// Closing the reader closes the connection; if the call fails, it is closed here.
        /// </summary>
        public SqlDataReader ExecuteReader()
        {
            bool isOpened = false;
            SqlConnection conn = new SqlConnection();
            conn.ConnectionString = Settings.ConfigSettings.ConnectionString;

            SqlCommand cmd = conn.CreateCommand();

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = this._ProcedureName;

            // Caller parameters are added first and then the two fixed output parameters, so every
            // call passes @@intErrorNumber and @@nvErrorMessage to the procedure.
            foreach (SqlParameter sp in this._Parameters) cmd.Parameters.Add(sp);

            cmd.Parameters.Add(new SqlParameter("@@intErrorNumber", SqlDbType.Int, 4));
            cmd.Parameters["@@intErrorNumber"].Direction = ParameterDirection.Output;
            cmd.Parameters.Add(new SqlParameter("@@nvErrorMessage", SqlDbType.NVarChar, 2048));
            cmd.Parameters["@@nvErrorMessage"].Direction = ParameterDirection.Output;

            if (conn.State == ConnectionState.Open)
            {
                isOpened = false;
            }
            else
            {
                conn.Open();
                isOpened = true;
            }

            SqlDataReader dr;
            try
            {
                if (isOpened)
                    dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                else
                    dr = cmd.ExecuteReader(CommandBehavior.Default);

                // Copies each Output and InputOutput value, including the two error parameters,
                // into OutputParameters under its name, so a caller reads keys such as
                // "@@nvErrorMessage".
                foreach (SqlParameter sp in cmd.Parameters)
                    if (sp.Direction == ParameterDirection.InputOutput || sp.Direction == ParameterDirection.Output)
                        this.OutputParameters.Add(sp.ParameterName, sp.Value);
            }
            catch
            {
                conn.Close();
                throw;
            }

            return dr;
        }

		/// <summary>
		/// Returns the first column of the first row, or null if there are no rows. The connection
		/// is closed, also if the call throws.
		/// </summary>
		public object ExecuteScalar()
        {
            SqlConnection conn = new SqlConnection();
            conn.ConnectionString = Settings.ConfigSettings.ConnectionString;

            SqlCommand cmd = conn.CreateCommand();

            // The connection is opened before the try, so if Open throws, there is no open
            // connection left to close.
            conn.Open();

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = this._ProcedureName;

            // The error output parameters are added here as well, but their values are not copied
            // into OutputParameters by this method.
            foreach (SqlParameter sp in this._Parameters) cmd.Parameters.Add(sp);

            cmd.Parameters.Add(new SqlParameter("@@intErrorNumber", SqlDbType.Int, 4));
            cmd.Parameters["@@intErrorNumber"].Direction = ParameterDirection.Output;
            cmd.Parameters.Add(new SqlParameter("@@nvErrorMessage", SqlDbType.NVarChar, 2048));
            cmd.Parameters["@@nvErrorMessage"].Direction = ParameterDirection.Output;

            try
            {
                return cmd.ExecuteScalar();
            }
            finally
            {
                conn.Close();
            }
        }
		/// <summary>
		/// Runs the procedure for its side effects and then copies every Output and InputOutput
		/// value into OutputParameters by name. If the call throws, no output values are stored,
		/// and the finally block closes the connection in both cases.
		/// </summary>
		public void ExecuteNonQuery()
        {
            SqlConnection conn = new SqlConnection();
            conn.ConnectionString = Settings.ConfigSettings.ConnectionString;

            SqlCommand cmd = conn.CreateCommand();

            conn.Open();

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = this._ProcedureName;

            foreach (SqlParameter sp in this._Parameters) cmd.Parameters.Add(sp);

            cmd.Parameters.Add(new SqlParameter("@@intErrorNumber", SqlDbType.Int, 4));
            cmd.Parameters["@@intErrorNumber"].Direction = ParameterDirection.Output;
            cmd.Parameters.Add(new SqlParameter("@@nvErrorMessage", SqlDbType.NVarChar, 2048));
            cmd.Parameters["@@nvErrorMessage"].Direction = ParameterDirection.Output;

            try
            {
                cmd.ExecuteNonQuery();

                foreach (SqlParameter sp in cmd.Parameters)
                    if (sp.Direction == ParameterDirection.InputOutput || sp.Direction == ParameterDirection.Output)
                        this.OutputParameters.Add(sp.ParameterName, sp.Value);
            }
            finally
            {
                conn.Close();
            }

        }
		
		/// <summary>
		/// Builds a table named idList with int columns id and sequence, one row per list entry in
		/// list order. An empty list gives a table with no rows; a null list throws
		/// NullReferenceException in the foreach.
		/// </summary>
		public static DataTable CreateIdListDataTable(List<int> lines)
        {
            DataTable dataTable = new DataTable("idList");
            dataTable.Columns.Add("id", typeof(int));
            dataTable.Columns.Add("sequence", typeof(int));

            DataRow dRow;
            foreach (int id in lines)
            {
                dRow = dataTable.NewRow();
                dRow["id"] = id;
                // Rows.Count is read before this row is added, so sequence is the row's 1-based
                // position. For [42, 7, 42] the rows are (42,1), (7,2), (42,3); duplicate ids are
                // kept.
                dRow["sequence"] = dataTable.Rows.Count + 1;
                dataTable.Rows.Add(dRow);
            }

            return dataTable;
        }

        /// <summary>
        /// Empty, so the using blocks in the Dal classes release nothing; connections are closed by
        /// the execute methods or by the returned reader.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
