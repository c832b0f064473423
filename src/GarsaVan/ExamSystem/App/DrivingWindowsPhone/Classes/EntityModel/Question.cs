/*
 * Row shape for Question, read by select * in the Question Database class. The random-selection
 * queries filter on SubjectVersionID and return QuestionTypeID.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class Question
    {
        public int ID { get; set; }
        public int SubjectVersionID { get; set; }
        public int QuestionTypeID { get; set; }
        public string Title { get; set; }
        public string Footer { get; set; }
        /// <summary>
        /// 该答案的得分
        /// </summary>
        public float Score { get; set; }
        /// <summary>
        /// 正确答案
        /// </summary>
        public string CorrectAnswer { get; set; }
        /// <summary>
        /// 题目解析
        /// </summary>
        public string Analysis { get; set; }
        public int Sort { get; set; }
    }
}
