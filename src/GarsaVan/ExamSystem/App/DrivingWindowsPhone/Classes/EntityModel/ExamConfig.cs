/*
 * Row shape for ExamConfig. Load(subjectVersionID) expects at most one such row per subject
 * version.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class ExamConfig
    {
        public int ID { get; set; }
        public int SubjectVersionID { get; set; }
        public string Name { get; set; }
        public int TimeLength { get; set; }
    }
}
