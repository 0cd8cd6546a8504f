/*
 * Carries one article between layers: its id, its category's id and name, title, content, author,
 * AddTime and ReadCishu. The full constructor sets all eight in one call. The empty one leaves the
 * numbers at zero, the strings null and AddTime at DateTime.MinValue until the properties are set.
 */
using System;

namespace NewsSystem.Model
{
    /// <summary>
    /// 新闻信息
    /// </summary>
    public class NewsInfo
    {
        public NewsInfo() { }

        public NewsInfo(int newsID, int bigClassID, string bigClassName, string title, string content, DateTime addTime, string author, int readCishu)
        {
            NewsID = newsID;
            BigClassID = bigClassID;
            BigClassName = bigClassName;
            Title = title;
            Content = content;
            AddTime = addTime;
            Author = author;
            ReadCishu = readCishu;
        }

        public int NewsID { get; set; }
        public int BigClassID { get; set; }
        public string BigClassName { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public DateTime AddTime { get; set; }
        public string Author { get; set; }
        public int ReadCishu { get; set; }
    }
}
