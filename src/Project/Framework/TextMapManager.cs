/*
 * Builds a key-to-text map from a csv, taking the columns by header name. A later duplicate key
 * wins, and GetText falls back to the key itself.
 */
using System;
using System.Collections.Generic;
using Project.Framework.TableReader;

namespace Project.Framework
{
    /// <summary>
    /// 文本表：和配置表同样的 csv，按 keyField 列查 contentField 列的文字。
    /// </summary>
    public class TextMapManager : Singleton<TextMapManager>
    {
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public void Init(string path, string keyField, string contentField)
        {
            _texts.Clear();
            var lines = CsvReader.Read(path);
            // IndexOf gives -1 for a missing header, and the cell lookup below then throws.
            int keyIndex = Array.IndexOf(lines[0], keyField);
            int contentIndex = Array.IndexOf(lines[0], contentField);
            for (int l = 1; l < lines.Count; l++)
            {
                var cells = lines[l];
                // A row too short to reach the content column maps its key to "".
                _texts[cells[keyIndex]] = contentIndex < cells.Length ? cells[contentIndex] : "";
            }
        }

        // 没有这个 key 时返回 key 本身
        public string GetText(string key)
        {
            return _texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}
