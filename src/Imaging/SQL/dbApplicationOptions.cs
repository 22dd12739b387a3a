/*
 * Keeps an in-memory copy of ApplicationOptions rows and writes changes through to the table. The
 * constructor loads at once. Insert and Update each run a parameterized command built by one
 * shared helper. They change Rows only when the database reports an affected row, which keeps Rows
 * matching what was written.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Imaging.SQL
{
	/// <summary>
	/// The ApplicationOptions table: one value a key.
	/// </summary>
	public class dbApplicationOptions : SQLTable
	{
		List<dbApplicationOption> _rows = new List<dbApplicationOption>();

		public List<dbApplicationOption> Rows
		{
			get { return _rows; }
		}

		public dbApplicationOptions(string where, string orderby)
		{
			Load(where, orderby);
		}

		public bool Load(string where, string orderby)
		{
			_rows.Clear();

			string sqlx = "SELECT aoID, aoKey, aoValue, aoType, aoDescription FROM ApplicationOptions";
			// where and orderby are pasted in as given, so each must include its keyword, such as
			// "ORDER BY aoKey". Pass "" for none; null throws on Length.
			if (where.Length > 0)
				sqlx += " " + where;
			if (orderby.Length > 0)
				sqlx += " " + orderby;

			DataTableReader dr = sql.OpenRecordset(sqlx, false);
			if (dr == null)
				return false;
			while (dr.Read())
			{
				// NULL columns become "" for text and 0 for aoType.
				_rows.Add(new dbApplicationOption(dr.GetGuid(0).ToString(), dr.IsDBNull(1) ? "" : dr.GetString(1),
					dr.IsDBNull(2) ? "" : dr.GetString(2), dr.IsDBNull(3) ? 0 : dr.GetInt32(3), dr.IsDBNull(4) ? "" : dr.GetString(4)));
			}
			return true;
		}

		public bool Insert(dbApplicationOption newRow)
		{
			// The id is made here and set on newRow only after the INSERT succeeds. On failure
			// newRow keeps its ID and Rows is unchanged.
			Guid id = Guid.NewGuid();
			dbQueryParameters parameters = Parameters(id, newRow);
			if (sql.ExecuteCommand("INSERT INTO ApplicationOptions (aoID, aoKey, aoValue, aoType, aoDescription) VALUES (@aoID, @aoKey, @aoValue, @aoType, @aoDescription)", parameters) > 0)
			{
				newRow.ID = id.ToString();
				_rows.Add(newRow);
				return true;
			}
			return false;
		}

		public bool Update(int index, dbApplicationOption newRow)
		{
			if (index < 0 || index >= _rows.Count)
				return false;

			// The row is found by the stored row's ID, and newRow.ID is ignored. An out-of-range
			// index returns false before any SQL runs.
			dbQueryParameters parameters = Parameters(new Guid(_rows[index].ID), newRow);
			if (sql.ExecuteCommand("UPDATE ApplicationOptions SET aoKey = @aoKey, aoValue = @aoValue, aoType = @aoType, aoDescription = @aoDescription WHERE aoID = @aoID", parameters) > 0)
			{
				// Fields are copied into the existing object, so references held to Rows[index]
				// see the update.
				_rows[index].Key = newRow.Key;
				_rows[index].Value = newRow.Value;
				_rows[index].Type = newRow.Type;
				_rows[index].Description = newRow.Description;
				return true;
			}
			return false;
		}

		private static dbQueryParameters Parameters(Guid id, dbApplicationOption row)
		{
			dbQueryParameters parameters = new dbQueryParameters();
			parameters.Add("@aoID", SqlDbType.UniqueIdentifier, id);
			parameters.Add("@aoKey", SqlDbType.VarChar, row.Key);
			parameters.Add("@aoValue", SqlDbType.NVarChar, row.Value);
			parameters.Add("@aoType", SqlDbType.Int, row.Type);
			parameters.Add("@aoDescription", SqlDbType.NVarChar, row.Description);
			return parameters;
		}
	}

	public class dbApplicationOption
	{
		public dbApplicationOption(string id, string key, string value, int type, string description)
		{
			ID = id;
			Key = key;
			Value = value;
			Type = type;
			Description = description;
		}

		public string ID { get; set; }
		public string Key { get; set; }
		public string Value { get; set; }
		public int Type { get; set; }
		public string Description { get; set; }
	}
}
