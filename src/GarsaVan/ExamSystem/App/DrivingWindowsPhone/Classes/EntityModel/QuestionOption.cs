/*
 * One answer option of a question, with a flag for whether it is correct and a Sort order.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class QuestionOption
    {
        public int ID { get; set; }
        public int QuestionID { get; set; }
        public string Content { get; set; }
        public bool IsCorrect { get; set; }
        public int Sort { get; set; }
    }
}
