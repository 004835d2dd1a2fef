/*
 * One shared instance, made when the class loads, holds the content server's base URL;
 * GetServerUrl appends a path to it with no separator added.
 */
namespace GiiSystem
{
    public class GiiAvatarsManager
    {
        private static GiiAvatarsManager _instance = new GiiAvatarsManager();

        public static GiiAvatarsManager getInstance()
        {
            return _instance;
        }

        // コンテンツサーバーの基底URL（起動時に設定）
        public string ServerUrl
        {
            set;
            get;
        }

        public string GetServerUrl(string path)
        {
            return ServerUrl + path;
        }
    }
}
