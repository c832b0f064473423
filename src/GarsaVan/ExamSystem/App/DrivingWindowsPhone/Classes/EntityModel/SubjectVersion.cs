/*
 * Row shape for a subject version: its name, its app name, and for each of the KeMu01 and KeMu04
 * groups an ID plus exam settings. Those settings are question count, time length, pass score,
 * points per correct answer and deduction per error.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class SubjectVersion
    {
        public int ID { get; set; }
        public int SubjectID { get; set; }
        public string Name { get; set; }
        public string AppName { get; set; }
        public int KeMu01_ID { get; set; }
        public int KeMu01_Exam_QuestionNumber { get; set; }
        public int KeMu01_Exam_TimeLength { get; set; }
        public int KeMu01_Exam_PassScore { get; set; }
        public int KeMu01_Exam_ScorePerCorrect { get; set; }
        public int KeMu01_Exam_DeductionPerError { get; set; }
        public int KeMu04_ID { get; set; }
        public int KeMu04_Exam_QuestionNumber { get; set; }
        public int KeMu04_Exam_TimeLength { get; set; }
        public int KeMu04_Exam_PassScore { get; set; }
        public int KeMu04_Exam_ScorePerCorrect { get; set; }
        public int KeMu04_Exam_DeductionPerError { get; set; }
    }
}
