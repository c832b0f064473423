/*
 * Lookup row that names a multimedia type by ID.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class QuestionMultimediaType
    {
        public int ID { get; set; }
        public string Type { get; set; }
    }
}
