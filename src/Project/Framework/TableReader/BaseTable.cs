/*
 * Loads a csv through CsvReader into a map from each row's first cell to a map from field name to
 * cell. tableName must be set before Init. A later row with the same key replaces an earlier one.
 * GetTB hands out the live map, so its Count is the number of data rows.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Project.Framework.TableReader
{
    /// <summary>
    /// 配置表：Resources/Tables/{tableName} 的 csv，第一行是字段名，第一列是行的 key。
    /// </summary>
    public class BaseTable<T> : Singleton<T> where T : class, new()
    {
        protected string tableName;
        private readonly Dictionary<string, Dictionary<string, string>> _rows = new Dictionary<string, Dictionary<string, string>>();

        public void Init()
        {
            _rows.Clear();
            var lines = CsvReader.Read("Tables/" + tableName);
            // An empty file leaves no header line, and indexing it throws.
            var fields = lines[0];
            for (int l = 1; l < lines.Count; l++)
            {
                var cells = lines[l];
                var row = new Dictionary<string, string>();
                for (int i = 0; i < fields.Length; i++)
                {
                    // A short row is padded: with fields id,cost,speed the row "3,50" stores speed
                    // as "".
                    row[fields[i]] = i < cells.Length ? cells[i] : "";
                }
                _rows[cells[0]] = row;
            }
        }

        public Dictionary<string, Dictionary<string, string>> GetTB()
        {
            return _rows;
        }

        // 没有这一行或这一列会抛 KeyNotFoundException
        public string GetTbStr(string key, string field)
        {
            return _rows[key][field];
        }

        // 空格子读作 0
        public int GetTbInt(string key, string field)
        {
            var str = GetTbStr(key, field);
            // A cell such as "1.5" makes int.Parse throw FormatException.
            return str.Length == 0 ? 0 : int.Parse(str, CultureInfo.InvariantCulture);
        }

        public float GetTbFloat(string key, string field)
        {
            var str = GetTbStr(key, field);
            // The invariant culture makes "0.5" parse the same whatever the device's locale.
            return str.Length == 0 ? 0f : float.Parse(str, CultureInfo.InvariantCulture);
        }
    }
}
