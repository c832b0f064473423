/*
 * Row shape for the Category table, filled by select * with columns mapped to properties by name.
 * GetList orders these rows by Sort.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class Category
    {
        public int ID { get; set; }
        public int SubjectVersionID { get; set; }
        public int CategoryTypeID { get; set; }
        public string Name { get; set; }
        public int ParentID { get; set; }
        public int Depth { get; set; }
        public int Sort { get; set; }
    }
}
