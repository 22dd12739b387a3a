using System;

namespace Imaging.SQL
{
	/// <summary>
	/// Base of the table classes: the connection their queries run on.
	/// </summary>
	public class SQLTable
	{
		protected dbConnection sql = new dbConnection();
	}

	/// <summary>
	/// Base of the row classes. The connection is not serialized with a row; a copied row makes its
	/// own on first use.
	/// </summary>
	[Serializable()]
	public class SQLRow
	{
		[NonSerialized()]
		private dbConnection _sql;

		protected dbConnection sql
		{
			get
			{
				if (_sql == null)
					_sql = new dbConnection();
				return _sql;
			}
		}
	}
}
