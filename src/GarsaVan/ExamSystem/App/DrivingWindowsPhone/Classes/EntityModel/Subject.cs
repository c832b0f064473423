/*
 * Row shape for a subject: an ID and a name.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class Subject
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
