using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One data table read from a text file: a header line of column names, then one row per line,
/// cells separated by tabs, the first column being the row's Id.
/// </summary>
public class IData
{
	private Dictionary<string, int> columns = new Dictionary<string, int>();
	private Dictionary<int, string[]> rows = new Dictionary<int, string[]>();

	protected IData()
	{
	}

	public void InitData(string path)
	{
		string text = ((TextAsset)Resources.Load(path)).text;
		string[] lines = text.Split('\n');

		string[] header = lines[0].TrimEnd('\r').Split('\t');
		for (int i = 0; i < header.Length; i++)
		{
			columns[header[i]] = i;
		}

		for (int i = 1; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Length == 0)
			{
				continue;
			}
			string[] cells = line.Split('\t');
			rows[int.Parse(cells[0])] = cells;
		}
	}

	/// <summary>
	/// The cell in the given column of the row with that Id, or null when there is no such row or
	/// column.
	/// </summary>
	public string GetProperty(string column, int id)
	{
		int index;
		string[] cells;
		if (!columns.TryGetValue(column, out index) || !rows.TryGetValue(id, out cells))
		{
			return null;
		}
		return cells[index];
	}

	public int GetDataRow()
	{
		return rows.Count;
	}
}
