/*
 * Holds one data object per name in memory. Load returns the held object, so every caller with the
 * same name shares one instance, and it reads the file only on first use. A missing file gives new
 * T. Save replaces the held object and writes json, base64 encoded unless the mode is Local.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace Project.Framework
{
    /// <summary>
    /// 存档服务：保存各模型的数据，按模式编码后交给 SaveManager 写文件。
    /// Local 明文 json；Encoder json 再做 base64；Compatible 两种都能读，写法同 Encoder。
    /// </summary>
    public class SaveService : Singleton<SaveService>
    {
        public enum SaveMode
        {
            Local,
            Encoder,
            Compatible,
        }

        private SaveMode _saveMode = SaveMode.Local;
        private readonly Dictionary<string, object> _datas = new Dictionary<string, object>();

        public void SetSaveMode(SaveMode saveMode)
        {
            _saveMode = saveMode;
        }

        // 清空内存里的数据，之后各模型重新从文件读取
        public void InitData()
        {
            // Models that already hold data keep their old object, and only a later Load reads the
            // file again.
            _datas.Clear();
        }

        public T Load<T>(string name) where T : new()
        {
            if (_datas.TryGetValue(name, out var cached))
            {
                // Loading one name as two different types throws InvalidCastException here.
                return (T)cached;
            }

            var text = SaveManager.Instance.Read(name);
            // Read returns null when the file does not exist, which gives default data.
            T data = text == null ? new T() : JsonConvert.DeserializeObject<T>(_Decode(text));
            _datas[name] = data;
            return data;
        }

        public void Save(string name, object data)
        {
            _datas[name] = data;
            var json = JsonConvert.SerializeObject(data);
            // Encoder and Compatible both write base64.
            SaveManager.Instance.Write(name, _saveMode == SaveMode.Local ? json : _Encode(json));
        }

        private string _Encode(string json)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }

        private string _Decode(string text)
        {
            switch (_saveMode)
            {
                case SaveMode.Encoder:
                    // A plain json file read in Encoder mode makes FromBase64String throw
                    // FormatException.
                    return Encoding.UTF8.GetString(Convert.FromBase64String(text));
                case SaveMode.Compatible:
                    // 明文 json 以 { 开头，base64 不会出现 {
                    return text.TrimStart().StartsWith("{") ? text : Encoding.UTF8.GetString(Convert.FromBase64String(text));
                default:
                    return text;
            }
        }
    }
}
