/*
 * Reads a csv TextAsset from Resources into a list of trimmed cell arrays and drops blank lines.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Framework.TableReader
{
    /// <summary>
    /// 读 Resources 里的 csv：每行按逗号分开并去掉空白，跳过空行；第一行是字段名。
    /// </summary>
    public static class CsvReader
    {
        public static List<string[]> Read(string path)
        {
            var lines = new List<string[]>();
            // Trimming removes the '\r' that CRLF files leave at the end of each line. A missing
            // asset gives null from Resources.Load and throws here.
            foreach (var line in Resources.Load<TextAsset>(path).text.Split('\n'))
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }

                // A plain comma split ignores quotes, so a quoted cell that contains a comma
                // becomes two cells.
                var cells = line.Split(',');
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i] = cells[i].Trim();
                }
                lines.Add(cells);
            }
            return lines;
        }
    }
}
