/*
 * Keeps history, file history and bookmark tables in one SQLite file under the user's application
 * data folder. Init_DB creates the folder and any missing table, and must run first to set the
 * connection string. Every call opens its own connection and disposes it on return. Values go
 * through numbered @p parameters, while table names are placed into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace DorvoTor.CS
{
	/// <summary>
	/// 履歴・ブックマーク・ファイル履歴のデータベース(ユーザーのアプリケーションデータフォルダ)
	/// Every table has an integer ID first and the values after it, as text.
	/// </summary>
	public class DB
	{
		private static readonly string[][] m_Tables = {
			new string[] { Main.DB_SEARCH_HISTORY, "word, dic_id, key_id, data_off, view_pos" },
			new string[] { Main.DB_DETAIL_HISTORY, "dic_id, key_id, key_sub, data_off, view_pos, title, dic_name" },
			new string[] { Main.DB_FILE_HISTORY, "path, name" },
			new string[] { Main.DB_FAVORITE, "dic_id, key_id, key_sub, data_off, view_pos, title, dic_name" },
		};
		private string m_strConnect;

		public void Init_DB()
		{
			string strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DorvoTor");
			Directory.CreateDirectory(strDir);
			m_strConnect = "Data Source=" + Path.Combine(strDir, "DorvoTor.db");
			foreach (string[] table in m_Tables)
			{
				// Each name gets a TEXT type after an autoincrementing integer id, e.g. "path,
				// name" becomes "path TEXT, name TEXT".
				string strColumns = "id INTEGER PRIMARY KEY AUTOINCREMENT, " + table[1].Replace(",", " TEXT,") + " TEXT";
				Execute("CREATE TABLE IF NOT EXISTS " + table[0] + " (" + strColumns + ")");
			}
		}

		public void Insert_Item(string strTable, string[] values)
		{
			string[] names = new string[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				names[i] = "@p" + i;
			}
			// NULL for the id lets SQLite assign the next one; the values must match the table's
			// columns in number and order.
			Execute("INSERT INTO " + strTable + " VALUES (NULL, " + string.Join(", ", names) + ")", values);
		}

		/// <summary>
		/// 新しい順。列0がID、その後に値
		/// </summary>
		public string[][] Select_Item(string strTable)
		{
			List<string[]> rows = new List<string[]>();
			using (SQLiteConnection con = Open())
			using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM " + strTable + " ORDER BY id DESC", con))
			using (SQLiteDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					string[] row = new string[reader.FieldCount];
					for (int i = 0; i < row.Length; i++)
					{
						// Every column, the id included, comes back as text, and a NULL field
						// becomes an empty string.
						row[i] = Convert.ToString(reader.GetValue(i));
					}
					rows.Add(row);
				}
			}
			return rows.ToArray();
		}

		public int GetItemCount(string strTable)
		{
			using (SQLiteConnection con = Open())
			using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM " + strTable, con))
			{
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		public void Delete_Item(string strTable, int nId)
		{
			Execute("DELETE FROM " + strTable + " WHERE id = @p0", nId);
		}

		public void Delete_All_Item(string strTable)
		{
			Execute("DELETE FROM " + strTable);
		}

		public void ADDFileName(string strPath, string strName)
		{
			Insert_Item(Main.DB_FILE_HISTORY, new string[] { strPath, strName });
		}

		private SQLiteConnection Open()
		{
			SQLiteConnection con = new SQLiteConnection(m_strConnect);
			con.Open();
			return con;
		}

		private void Execute(string strSql, params object[] values)
		{
			using (SQLiteConnection con = Open())
			using (SQLiteCommand cmd = new SQLiteCommand(strSql, con))
			{
				for (int i = 0; i < values.Length; i++)
				{
					// The names @p0, @p1 and so on match the values array by position, as
					// Insert_Item and Delete_Item name them.
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				}
				cmd.ExecuteNonQuery();
			}
		}
	}
}
