/*
 * Turns a save name into a file name by adding the extension, json by default, so "user" becomes
 * "user.json". It then passes reads and writes to a SaverOfSaveGame. SetSaver and InitSaver must
 * run before Write or Read.
 */
namespace Project.Framework
{
    /// <summary>
    /// 每个存档名一个文件：&lt;path&gt;/&lt;name&gt;.&lt;ext&gt;。
    /// </summary>
    public class SaveManager : Singleton<SaveManager>
    {
        private SaverOfSaveGame _saver;
        private string _extension = "json";

        public void SetSaver(SaverOfSaveGame saver)
        {
            _saver = saver;
        }

        public void InitSaver(string path)
        {
            _saver.Init(path);
        }

        public void SetSaveFileExtension(string extension)
        {
            _extension = extension;
        }

        public void Write(string name, string text)
        {
            _saver.Write(_GetFileName(name), text);
        }

        public string Read(string name)
        {
            return _saver.Read(_GetFileName(name));
        }

        private string _GetFileName(string name)
        {
            return name + "." + _extension;
        }
    }
}
