/*
 * Carries a category's type, title and parent category ID between screens.
 */
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Common
{
    public class TraceCategoryData
    {
        public CategoryType CategoryType { get; set; }
        public string Title { get; set; }
        public int CategoryIDForParent { get; set; }
    }
}
