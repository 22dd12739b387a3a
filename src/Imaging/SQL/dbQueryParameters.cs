using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Imaging.SQL
{
	/// <summary>
	/// Named values for a query, typed as SQL Server types them.
	/// </summary>
	public class dbQueryParameters
	{
		private List<SqlParameter> _parameters = new List<SqlParameter>();

		public void Add(string name, SqlDbType type, object value)
		{
			SqlParameter p = new SqlParameter(name, type);
			p.Value = value ?? DBNull.Value;
			_parameters.Add(p);
		}

		/// <summary>
		/// Copies the values onto a command of whichever provider the connection uses.
		/// </summary>
		internal void AddTo(DbCommand cmd)
		{
			foreach (SqlParameter p in _parameters)
			{
				DbParameter param = cmd.CreateParameter();
				param.ParameterName = p.ParameterName;
				param.DbType = p.DbType;
				param.Value = p.Value;
				cmd.Parameters.Add(param);
			}
		}
	}
}
