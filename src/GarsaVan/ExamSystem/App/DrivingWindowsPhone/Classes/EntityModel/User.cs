/*
 * Row shape for a user: an ID and a name.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class User
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
