/*
 * Lookup row naming a question type, referenced by Question.QuestionTypeID.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class QuestionType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
