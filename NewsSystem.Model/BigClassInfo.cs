/*
 * Carries one category between layers as BigClassID and BigClassName, set through the two-argument
 * constructor or the properties.
 */
namespace NewsSystem.Model
{
    /// <summary>
    /// 大类信息
    /// </summary>
    public class BigClassInfo
    {
        public BigClassInfo() { }

        public BigClassInfo(int bigClassID, string bigClassName)
        {
            BigClassID = bigClassID;
            BigClassName = bigClassName;
        }

        public int BigClassID { get; set; }
        public string BigClassName { get; set; }
    }
}
