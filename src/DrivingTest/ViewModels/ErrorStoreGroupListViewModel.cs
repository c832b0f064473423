/*
 * Loads the error-question groups of one user and subject version into an observable collection.
 * It lets the caller delete the selected group or open its questions in a view or practice page.
 * It also reloads the list or navigates back when the save page reports how it ended. The
 * constructor stores the two IDs and fills the collection at once, and GetList refills that same
 * collection in place each time it runs. Callers set CurrentSelectedErrorGroupID before calling
 * the delete or navigation methods. Practice mode registers two one-shot messaging subscriptions,
 * and whichever one fires removes both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmHelpers;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;
using Xamarin.Forms;
using DrivingTest.Views;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes;
using FormsToolkit;
using DrivingTest.Classes.EntityModels;

namespace DrivingTest.ViewModels
{
    public class ErrorStoreGroupListViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// These are kept so the save-completed handler can reload the list for the same user and
        /// subject version the page was opened with.
        /// </summary>
        int userID;
        int subjectVersionID;

        public ErrorStoreGroupListViewModel(int userID, int subjectVersionID)
        {
            this.userID = userID;
            this.subjectVersionID = subjectVersionID;
            errorStoreGroups = new ObservableRangeCollection<ErrorStoreGroup>();
            // The collection is created before GetList runs, because GetList reads and changes the
            // field directly rather than going through the property.
            GetList(this.userID, this.subjectVersionID);
        }

        /// <summary>
        /// 保存用户选中的错题库
        /// </summary>
        public int CurrentSelectedErrorGroupID { get; set; }

        ObservableRangeCollection<ErrorStoreGroup> errorStoreGroups;
        /// <summary>
        /// 错题库集合
        /// </summary>
        public ObservableRangeCollection<ErrorStoreGroup> ErrorStoreGroups
        {
            // The field is null only after null is assigned through the setter; the getter then
            // creates a fresh empty collection, and later GetList calls fill that one.
            get { return errorStoreGroups ?? (errorStoreGroups = new ObservableRangeCollection<ErrorStoreGroup>()); }
            set
            {
                errorStoreGroups = value;

                OnPropertyChanged("ErrorStoreGroups");
            }
        }

        void GetList(int userID, int subjectVersionID)
        {
            // The list is cleared in place by removing the first item count times, so with three
            // groups loaded there are three removals, each at index 0. The instance bound to the
            // page stays the same and sees each removal.
            int count = errorStoreGroups.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    errorStoreGroups.Remove(errorStoreGroups[0]);
                }
            }

            var database = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.ErrorStoreGroup();
            var list = database.GetList(userID, subjectVersionID);

            // An empty result is replaced by one placeholder item with ID -1, so the list is never
            // blank.
            if (list.Count() > 0)
            {
                errorStoreGroups.AddRange(list);
            }
            else
            {
                errorStoreGroups.Add(new ErrorStoreGroup() { ID = -1, Name = "暂无错题库" });
            }
        }

        public void DeleteErrorQuestionGroup()
        {
            //删除错题
            var questions = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.ErrorStoreQuestion();
            // Questions are deleted by group ID before the group itself, so no question rows are
            // left pointing at a removed group.
            questions.DeleteByErrorStoreGroupID(this.CurrentSelectedErrorGroupID);

            //删除错题库
            var database = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.ErrorStoreGroup();
            database.Delete(CurrentSelectedErrorGroupID);

            // Single throws if no item, or more than one, has the selected ID, so this expects the
            // selected group to be in the loaded collection exactly once.
            errorStoreGroups.Remove(this.errorStoreGroups.Where(q => q.ID == CurrentSelectedErrorGroupID).Single());
        }

        public async void GoToErrorView()
        {
            //呈现错题库里所有错题
            var errorQuestion = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.ErrorStoreQuestion();
            // This collects the question IDs stored for the selected group, and
            // GetQuestionsIDAndTypeID turns them into the input the practice list model takes.
            var list = errorQuestion.GetList(CurrentSelectedErrorGroupID).Select(q => q.QuestionID).ToList();
            var questionsID = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.Question().GetQuestionsIDAndTypeID(list);

            // View mode shows the questions without registering the save messages; only
            // GoToPractiveView subscribes to them.
            var practiceListView = new PracticeListView(QuestionStduyModel.View);
            practiceListView.BindingContext = new PracticeViewListModel(practiceListView, QuestionStduyModel.View, questionsID, null);
            practiceListView.InitData();
            await PushAsync(practiceListView);
        }

        public async void GoToPractiveView()
        {
            // Subscribing before the practice page is pushed lets the save page's messages reach
            // this view model. Each handler unsubscribes both messages after it runs, so every
            // practice session registers afresh.
            SubscribeMessage_ErrorQuestion_SaveCompleted();
            SubscribeMessage_ErrorQuestion_CancelSave();

            //呈现错题库里所有错题
            var errorQuestion = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.ErrorStoreQuestion();
            var list = errorQuestion.GetList(CurrentSelectedErrorGroupID).Select(q => q.QuestionID).ToList();
            var questionsID = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.Question().GetQuestionsIDAndTypeID(list);

            var practiceListView = new PracticeListView(QuestionStduyModel.Practice);
            practiceListView.BindingContext = new PracticeViewListModel(practiceListView, QuestionStduyModel.Practice, questionsID, null);
            practiceListView.InitData();
            await PushAsync(practiceListView);
        }

        /// <summary>
        /// 订阅送出消息
        /// </summary>
        private void SubscribeMessage_ErrorQuestion_SaveCompleted()
        {
            FormsToolkit.MessagingService.Current.Subscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_SaveCompleted", async (service, viewModel) =>
            {
                IsBusy = true;

                // The list is reloaded so the group that was just saved appears in the collection.
                GetList(userID, subjectVersionID);

                // The save page is closed from its own view model's modal stack first, and then
                // PopAsync removes the top page of this view model's navigation stack.
                if (viewModel.ModalStack.Count() > 0)
                {
                    await viewModel.PopModalAsync();//pop出modal
                }

                if (NavigationStack.Count() > 0)
                {
                    await PopAsync();
                }

                //取消订阅
                FormsToolkit.MessagingService.Current.Unsubscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_SaveCompleted");
                FormsToolkit.MessagingService.Current.Unsubscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_CancelSave");

                IsBusy = false;
            });
        }

        /// <summary>
        /// 订阅取消消息
        /// </summary>
        private void SubscribeMessage_ErrorQuestion_CancelSave()
        {
            // These are the same steps as the save-completed handler, except the list is not
            // reloaded, since nothing was written.
            FormsToolkit.MessagingService.Current.Subscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_CancelSave", async (service, viewModel) =>
            {
                IsBusy = true;

                if (viewModel.ModalStack.Count() > 0)
                {
                    await viewModel.PopModalAsync();//pop出modal
                }

                if (NavigationStack.Count() > 0)
                {
                    await PopAsync();
                }

                //取消订阅
                FormsToolkit.MessagingService.Current.Unsubscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_CancelSave");
                FormsToolkit.MessagingService.Current.Unsubscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_SaveCompleted");

                IsBusy = false;
            });
        }
    }
}
