using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Writes rows of comma-separated values; a value holding a comma, quote or line break is quoted.
/// </summary>
public class CsvFileWriter : StreamWriter {

    public CsvFileWriter(Stream stream) : base(stream) {
    }

    public CsvFileWriter(string filename) : base(filename) {
    }

    public void WriteRow(List<string> row) {
        var line = new StringBuilder();
        for (int i = 0; i < row.Count; i++) {
            if (i > 0)
                line.Append(',');

            string value = row[i] ?? "";
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                value = "\"" + value.Replace("\"", "\"\"") + "\"";
            line.Append(value);
        }
        WriteLine(line.ToString());
    }
}
