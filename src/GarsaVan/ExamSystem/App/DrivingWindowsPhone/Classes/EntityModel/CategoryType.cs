/*
 * Row shape for CategoryType: a named, sortable grouping of categories within a subject version.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class CategoryType
    {
        public int ID { get; set; }
        public int SubjectVersionID { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
    }
}
