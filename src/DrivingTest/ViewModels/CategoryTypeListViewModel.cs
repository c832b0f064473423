/*
 * Starts a session for a category type: exam mode goes straight to a question pager, and practice
 * mode first shows the category list. Both push the new page through the base navigation view
 * model.
 */
using System;
using System.Collections.Generic;
using DrivingTest.Views;
using FormsToolkit;
using Xamarin.Forms;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject; 
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace DrivingTest.ViewModels
{
    public class CategoryTypeListViewModel : BaseNavigationViewModel
    {
        private int subjectVersionID;

        public CategoryTypeListViewModel(int subjectVersionID)
        {
            this.subjectVersionID = subjectVersionID; 
        }

        /// <summary>
        /// Loads up to QuestionNumber ID and type pairs and builds the pager in exam mode, whose
        /// view model starts the countdown from examInfoConfig. InitData runs before the push so
        /// the first pages exist when the view appears.
        /// </summary>
        public async void GoToExam(int categoryTypeID, ExamInfoConfig examInfoConfig)
        {
            var question = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.Question();

            IList<FakeDataContainer> questionsID = question.GetQuestionsIDAndTypeID(categoryTypeID, examInfoConfig.QuestionNumber);

            var practiceListView = new PracticeListView(QuestionStduyModel.Exam);

            practiceListView.BindingContext = new PracticeViewListModel(practiceListView, QuestionStduyModel.Exam, questionsID, examInfoConfig);

            practiceListView.InitData(); 

            await this.PushAsync(practiceListView);
        }

        /// <summary>
        /// Uses the subjectVersionID passed in, not the value stored by the constructor.
        /// </summary>
        public async void GoToPractice(int subjectVersionID, int categoryTypeID)
        {
            await PushAsync(new CategoryListView { BindingContext = new CategoryListViewModel(subjectVersionID, categoryTypeID) });
        }
    }
}
