/*
 * Row linking a question to a multimedia item of a given type. Its ID is a string.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class QuestionMultimedia
    {
        public string ID { get; set; }
        public int QuestionID { get; set; }
        public int QuestionMultimediaTypeID { get; set; }
    }
}
