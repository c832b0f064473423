/*
 * Holds the categories of one subject version and category type, loaded once in the constructor
 * from the database Category class and copied into a List exposed as Categorys.
 */
using System.Collections.Generic;
using System.Linq;
using DrivingTest.Views;
using FormsToolkit;
using Xamarin.Forms;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject; 
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace DrivingTest.ViewModels
{
    public class CategoryListViewModel : BaseNavigationViewModel
    {
        private int subjectVersionID;

        private int categoryTypeID;

        public CategoryListViewModel(int subjectVersionID, int categoryTypeID)
        {
            this.subjectVersionID = subjectVersionID;

            this.categoryTypeID = categoryTypeID;

            // Loading here means Categorys is already filled when a view binds to it; GetList is
            // called only from the constructor, so the list is not refreshed afterwards.
            this.GetList();
        }

        public List<GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.Category> Categorys { get; private set; }

        private void GetList()
        {
            var category = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.Category();

            this.Categorys = category.GetList(subjectVersionID, categoryTypeID).ToList();
        }
    }
}
