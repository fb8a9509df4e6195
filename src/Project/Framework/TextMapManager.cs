using System.Collections.Generic;
using UnityEngine;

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
            var text = Resources.Load<TextAsset>(path).text;
            List<string> fields = null;
            int keyIndex = 0;
            int contentIndex = 0;
            foreach (var rawLine in text.Split('\n'))
            {
                var line = rawLine.TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }

                var cells = line.Split(',');
                if (fields == null)
                {
                    fields = new List<string>();
                    foreach (var cell in cells)
                    {
                        fields.Add(cell.Trim());
                    }
                    keyIndex = fields.IndexOf(keyField);
                    contentIndex = fields.IndexOf(contentField);
                    continue;
                }

                _texts[cells[keyIndex].Trim()] = contentIndex < cells.Length ? cells[contentIndex].Trim() : "";
            }
        }

        // 没有这个 key 时返回 key 本身
        public string GetText(string key)
        {
            return _texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}
