/*
 * Opens an SQLite database with Init_DB, then Select_Yourei sorts the example rows of a word into
 * the caller's two lists by kind. Init_DB must run first, because Select_Yourei uses the
 * connection it leaves open.
 */
using System;
using System.Collections;
using System.Data.SQLite;

namespace DorvoTor.CS
{
	/// <summary>
	/// 用例／例文データベース(見出し語 headword と用例 example の二つのテーブル)
	/// </summary>
	public class ExampleDB
	{
		private SQLiteConnection m_Con;

		/// <summary>
		/// 用例DBを開きます
		/// </summary>
		public void Init_DB(String path)
		{
			m_Con = new SQLiteConnection("Data Source=" + path);
			m_Con.Open();
		}

		/// <summary>
		/// 見出し語の例文(kind 0)と用例(kind 1)を読み込みます。見出し語でない語は英語・日本語の
		/// 本文に含む行を読み込み、falseを返します。各行は {id, 見出し語, 英語, 日本語, kind}。
		/// </summary>
		public bool Select_Yourei(String word, ref ArrayList sentences, ref ArrayList usages)
		{
			SQLiteCommand cmd = m_Con.CreateCommand();
			cmd.CommandText = "SELECT id FROM headword WHERE word = @word";
			cmd.Parameters.AddWithValue("@word", word);
			Object id = cmd.ExecuteScalar();
			// ExecuteScalar gives null when no headword row matches, and the search then falls
			// back to matching inside the example texts.
			bool fHeadword = id != null;

			cmd = m_Con.CreateCommand();
			if (fHeadword)
			{
				cmd.CommandText = "SELECT e.id, h.word, e.english, e.japanese, e.kind FROM example e JOIN headword h ON h.id = e.headword_id WHERE e.headword_id = @id ORDER BY e.id";
				cmd.Parameters.AddWithValue("@id", id);
			}
			else
			{
				// Both sides of the English text are lowered so its match ignores case, while the
				// Japanese text is matched as written. The inner join keeps only rows that have a
				// headword.
				cmd.CommandText = "SELECT e.id, h.word, e.english, e.japanese, e.kind FROM example e JOIN headword h ON h.id = e.headword_id WHERE instr(lower(e.english), lower(@word)) > 0 OR instr(e.japanese, @word) > 0 ORDER BY e.id";
				cmd.Parameters.AddWithValue("@word", word);
			}
			using (SQLiteDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					String[] row = new String[5];
					for (int i = 0; i < 5; i++)
					{
						row[i] = Convert.ToString(reader.GetValue(i));
					}
					// Any kind other than 0 goes to usages. Both lists are only appended to, so
					// rows already in them stay.
					if (reader.GetInt32(4) == 0)
					{
						sentences.Add(row);
					}
					else
					{
						usages.Add(row);
					}
				}
			}
			return fHeadword;
		}
	}
}
