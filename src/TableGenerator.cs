/*
 * Turns CSV text into lookup tables. GetRows cuts the text at every CR or LF and passes each
 * non-empty line to SplitCsvLine, which splits it into cells and honours double-quoted cells.
 * Every reader then walks the rows from index 1, so the header row only supplies column names.
 * GetPairs is the shared loop for the three nested-map readers and converts keys and cells through
 * the functions it is given; the short-keyed, flat and list readers repeat the loop in their own
 * shape. Nothing is cached, so each call parses its text again.
 */
using System.Collections.Generic;
using System.Text;

// Parses the bundle's CSV tables: blank lines skipped, first line the header, column 0 the row key.
public static class TableGenerator
{
    /// <summary>
    /// Walks the line with a quoted flag. Inside quotes, commas are plain text and a doubled quote
    /// adds one quote. Outside quotes, a comma closes the cell, and a quote opens quoting even
    /// mid-cell and is dropped. For example, a,"b,""c""",d gives a, then b,"c", then d.
    /// </summary>
    public static string[] SplitCsvLine(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c != '"')
                    cell.Append(c);
                else if (i + 1 < line.Length && line[i + 1] == '"')
                    cell.Append(line[++i]);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',')
            {
                cells.Add(cell.ToString());
                cell.Length = 0;
            }
            else
                cell.Append(c);
        }
        // The last cell is added after the loop, so a trailing comma yields a final empty cell and
        // an unclosed quote runs to the end of the line.
        cells.Add(cell.ToString());
        return cells.ToArray();
    }

    static List<string[]> GetRows(string text)
    {
        List<string[]> rows = new List<string[]>();
        // Splitting on CR and LF separately turns each CRLF into a line plus an empty string,
        // which the check below drops; a quoted cell therefore cannot span lines.
        foreach (string line in text.Split(new[] { '\r', '\n' }))
        {
            if (!string.IsNullOrEmpty(line))
                rows.Add(SplitCsvLine(line));
        }
        return rows;
    }

    static Dictionary<K, Dictionary<string, V>> GetPairs<K, V>(string text, System.Func<string, K> key, System.Func<string, V> val)
    {
        List<string[]> rows = GetRows(text);
        Dictionary<K, Dictionary<string, V>> table = new Dictionary<K, Dictionary<string, V>>();
        for (int i = 1; i < rows.Count; i++)
        {
            Dictionary<string, V> row = new Dictionary<string, V>();
            // Starting at 1 keeps the key column out of the inner map. A data row longer than the
            // header throws IndexOutOfRangeException on rows[0][j], and a duplicate header name
            // throws in Add.
            for (int j = 1; j < rows[i].Length; j++)
                row.Add(rows[0][j], val(rows[i][j]));
            // Dictionary.Add throws on a repeated key, so column 0 must be unique across data
            // rows.
            table.Add(key(rows[i][0]), row);
        }
        return table;
    }

    public static Dictionary<int, Dictionary<string, string>> GetIntKeyToStringPair(string text)
    {
        return GetPairs(text, int.Parse, s => s);
    }

    public static Dictionary<string, Dictionary<string, string>> GetStringKeyToStringPair(string text)
    {
        return GetPairs(text, s => s, s => s);
    }

    public static Dictionary<string, Dictionary<string, int>> GetStringKeyToStringIntPair(string text)
    {
        // Every cell goes through int.Parse, not just the key, so one empty or non-numeric cell
        // throws FormatException.
        return GetPairs(text, s => s, int.Parse);
    }

    public static Dictionary<short, Dictionary<short, string>> GetShortKeyToShortStingPair(string text)
    {
        List<string[]> rows = GetRows(text);
        Dictionary<short, Dictionary<short, string>> table = new Dictionary<short, Dictionary<short, string>>();
        for (int i = 1; i < rows.Count; i++)
        {
            Dictionary<short, string> row = new Dictionary<short, string>();
            for (int j = 1; j < rows[i].Length; j++)
                row.Add((short)(j - 1), rows[i][j]);
            table.Add(short.Parse(rows[i][0]), row);
        }
        return table;
    }

    public static Dictionary<string, string> GetStKeyToStValue(string text)
    {
        List<string[]> rows = GetRows(text);
        Dictionary<string, string> table = new Dictionary<string, string>();
        for (int i = 1; i < rows.Count; i++)
            table.Add(rows[i][0], rows[i][1]);
        return table;
    }

    public static List<string> GetStringList(string text)
    {
        List<string[]> rows = GetRows(text);
        List<string> list = new List<string>();
        for (int i = 1; i < rows.Count; i++)
            list.Add(rows[i][0]);
        return list;
    }

    public static List<int> GetIntegerList(string text)
    {
        List<string[]> rows = GetRows(text);
        List<int> list = new List<int>();
        for (int i = 1; i < rows.Count; i++)
            list.Add(int.Parse(rows[i][1]));
        return list;
    }
}
