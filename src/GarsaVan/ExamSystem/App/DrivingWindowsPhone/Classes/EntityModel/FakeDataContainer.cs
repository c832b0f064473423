/*
 * General row of three strings, filled from query columns aliased C1, C2 and C3. The Question
 * queries shown set C3 to an empty string.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class FakeDataContainer
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C1 { get; set; }
        /// <summary>
        /// 题型
        /// </summary>
        public string C2 { get; set; }
        public string C3 { get; set; }
    }
}
