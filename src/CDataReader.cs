using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Reads a table file as the stage editor writes it: "[FiledNames]", a line of column names,
/// "[Table]", then one tab-separated row a line. UTF-8 or UTF-16 by the byte-order mark (UTF-8
/// without one). Blank lines are skipped.
/// </summary>
public class CDataReader : IEnumerable<CDataReader.Row>
{
	public class Row
	{
		string[] m_cells;

		public Row(string[] cells)
		{
			m_cells = cells;
		}

		/// <summary>
		/// False when the cell is missing or does not parse; value is then 0 (string.Empty for a string).
		/// </summary>
		public bool GetColumn<T>(int index, out T value)
		{
			value = typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
			if (index < 0 || index >= m_cells.Length)
				return false;

			try
			{
				value = (T)Convert.ChangeType(m_cells[index], typeof(T), CultureInfo.InvariantCulture);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	List<Row> m_rows = new List<Row>();

	public CDataReader(byte[] bytes)
	{
		string text;
		using (StreamReader reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
			text = reader.ReadToEnd();

		bool bTable = false;
		foreach (string line in text.Split('\n'))
		{
			string str = line.TrimEnd('\r');
			if (str.Trim().Length == 0)
				continue;
			if (bTable)
				m_rows.Add(new Row(str.Split('\t')));
			else if (str.Trim() == "[Table]")
				bTable = true;
		}

		if (bTable == false)
			MessageManager.LogError("CDataReader : no [Table] line");
	}

	public IEnumerator<Row> GetEnumerator()
	{
		return m_rows.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
