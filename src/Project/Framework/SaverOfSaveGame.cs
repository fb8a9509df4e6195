/*
 * Reads and writes whole text files under a root folder that Init sets and creates. Write replaces
 * any earlier contents.
 */
using System.IO;

namespace Project.Framework
{
    /// <summary>
    /// 存档读写：把文本写进存档目录下的文件。
    /// </summary>
    public class SaverOfSaveGame
    {
        private string _rootPath;

        public void Init(string rootPath)
        {
            _rootPath = rootPath;
            // CreateDirectory also creates missing parent folders and does nothing if the folder
            // exists.
            Directory.CreateDirectory(rootPath);
        }

        public void Write(string fileName, string text)
        {
            File.WriteAllText(Path.Combine(_rootPath, fileName), text);
        }

        // 文件不存在时返回 null
        public string Read(string fileName)
        {
            var path = Path.Combine(_rootPath, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }
}
