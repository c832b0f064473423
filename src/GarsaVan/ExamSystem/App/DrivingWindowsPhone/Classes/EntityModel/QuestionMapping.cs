/*
 * Link row tying one question to one category. A question can have several such rows.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class QuestionMapping
    {
        public int ID { get; set; }
        public int QuestionID { get; set; }
        public int CategoryID { get; set; }
    }
}
