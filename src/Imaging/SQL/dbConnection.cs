using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;

using Imaging.Utility;

namespace Imaging.SQL
{
	/// <summary>
	/// Runs SQL on the server that the [Database] section of Misario.ini names: ConnectionString is
	/// handed to the ADO.NET provider, and Provider is the assembly-qualified name of that
	/// provider's DbProviderFactory, SQL Server's own client when it is empty. Every call opens its
	/// own connection and hands back a disconnected copy of the result.
	/// </summary>
	public class dbConnection
	{
		/*********************************************************************
		 *      OpenRecordset
		 *		Runs a query and reads the whole result into memory; the reader
		 *		returned is a read-only copy either way.
		 *	Returns: the reader, or null when the query fails
		 *********************************************************************/

		public DataTableReader OpenRecordset(string sql, bool readOnly)
		{
			return OpenRecordset(sql, (dbQueryParameters)null);
		}

		public DataTableReader OpenRecordset(string sql, dbQueryParameters parameters)
		{
			try
			{
				using (DbConnection conn = Open())
				using (DbCommand cmd = CreateCommand(conn, sql, parameters))
				using (DbDataReader reader = cmd.ExecuteReader())
				{
					DataTable table = new DataTable();
					for (int i = 0; i < reader.FieldCount; i++)
					{
						string name = reader.GetName(i);
						if (table.Columns.Contains(name))
							name += "_" + i.ToString();
						table.Columns.Add(name, reader.GetFieldType(i));
					}
					object[] values = new object[reader.FieldCount];
					while (reader.Read())
					{
						reader.GetValues(values);
						table.Rows.Add(values);
					}
					return table.CreateDataReader();
				}
			}
			catch (Exception ex)
			{
				Trace.TraceError("dbConnection: " + ex.Message + " in " + sql);
				return null;
			}
		}

		/*********************************************************************
		 *      ExecuteCommand
		 *	Returns: the number of rows affected, or -1 when the command fails
		 *********************************************************************/

		public int ExecuteCommand(string sql)
		{
			return ExecuteCommand(sql, null);
		}

		public int ExecuteCommand(string sql, dbQueryParameters parameters)
		{
			try
			{
				using (DbConnection conn = Open())
				using (DbCommand cmd = CreateCommand(conn, sql, parameters))
				{
					return cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				Trace.TraceError("dbConnection: " + ex.Message + " in " + sql);
				return -1;
			}
		}

		/// <summary>
		/// A quoted T-SQL literal with its quotes doubled; callers put the N in front.
		/// </summary>
		public string sqlString(string value)
		{
			return "'" + (value ?? "").Replace("'", "''") + "'";
		}

		/// <summary>
		/// A quoted id literal, or NULL for an empty or missing id.
		/// </summary>
		public string sqlGUID(string id)
		{
			if (id == null || id.Trim().Length == 0)
				return "NULL";
			return sqlString(id.Trim());
		}

		public string sqlGUID(Guid id)
		{
			if (id == Guid.Empty)
				return "NULL";
			return sqlString(id.ToString());
		}

		private static DbConnection Open()
		{
			IniClass ini = new IniClass("Misario.ini");
			string provider = ini.IniReadValue("Database", "Provider", "");
			DbProviderFactory factory = SqlClientFactory.Instance;
			if (provider.Length > 0)
				factory = (DbProviderFactory)Type.GetType(provider, true).GetField("Instance").GetValue(null);

			DbConnection conn = factory.CreateConnection();
			conn.ConnectionString = ini.IniReadValue("Database", "ConnectionString", "");
			conn.Open();
			return conn;
		}

		private static DbCommand CreateCommand(DbConnection conn, string sql, dbQueryParameters parameters)
		{
			DbCommand cmd = conn.CreateCommand();
			cmd.CommandText = sql;
			if (parameters != null)
				parameters.AddTo(cmd);
			return cmd;
		}
	}
}
