namespace DrivingTest.ViewModels
{
    /// <summary>
    /// Exam settings; TimeLength is in seconds, and score values are points per question.
    /// </summary>
    public class ExamInfoConfig
    {
        /// <summary>
        /// 题目数目
        /// </summary>
        public int QuestionNumber { get; set; }

        /// <summary>
        /// 考试时间，单位：秒
        /// </summary>
        public int TimeLength { get; set; }

        /// <summary>
        /// 通过所需分数
        /// </summary>
        public int PassScore { get; set; }

        /// <summary>
        /// 每道题的加分数
        /// </summary>
        public int ScorePerCorrect { get; set; }

        /// <summary>
        /// 每道题的扣分数
        /// </summary>
        public int DeductionPerError { get; set; }
    }
}
