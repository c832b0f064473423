/*
 * Takes a name for a new error-question group and, on save, stores the group plus one question
 * record for each wrong answer in the list it was given. SaveCommand passes its parameter in as
 * the name and runs Save, while CancelCommand runs Cancel. Both clear the app-wide answer trace
 * and send a message carrying this view model. A missing name instead raises an alert message and
 * leaves everything unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using FormsToolkit;
using DrivingTest.Classes.EntityModels;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;

namespace DrivingTest.ViewModels
{
    /// <summary>
    /// 保存错题库的视图
    /// </summary>
    public class ErrorStoreGroupSaveViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// This is set only by ExecuteSaveCommand from the command parameter; Save rejects null and
        /// empty names, but a name made only of whitespace passes.
        /// </summary>
        string ErrorStoreGroupName { get; set; }

        /// <summary>
        /// 保存用户答题轨迹
        /// </summary>
        IList<TesterAnswer> testerAnswers;

        public ErrorStoreGroupSaveViewModel(IList<TesterAnswer> testerAnswers)
        {
            this.testerAnswers = testerAnswers;
        }

        private void Save()
        {
            if (string.IsNullOrEmpty(ErrorStoreGroupName))
            {
                DisplayAlert("请输入错题库名称！");
                return;
            }

            //生成错题库
            var groupDatabase = new ErrorStoreGroup();
            // GetNewID is called once for the group, and the same ID links every question record
            // added below.
            var groupID = groupDatabase.GetNewID();

            var group = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.ErrorStoreGroup
            {
                ID = groupID,
                Name = ErrorStoreGroupName,
                RecordTime = DateTime.Now,
                SubjectVersionID = App.CurrentSubjectVersion.ID,
                UserID = App.CurrentUser.ID
            };
            groupDatabase.Add(group);

            //添加错题
            var errorQuestion = new ErrorStoreQuestion();
            // Question IDs run on one by one from this starting value: if it returns 10 and there
            // are three wrong answers, the records get 10, 11 and 12. With no wrong answers the
            // group is still stored, empty.
            int index = errorQuestion.GetNewID();
            //获取错题
            var errorTesterAnswers = this.testerAnswers.Where(q=>q.AnswerResult==TesterAnswerResult.Error);
            foreach (var item in errorTesterAnswers)
            {
                // Answer holds the chosen option IDs joined by commas, so options 4 and 7 give
                // "4,7".
                errorQuestion.Add(new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.ErrorStoreQuestion
                {
                    Answer = string.Join(",", item.AnswerItems.Select(q => q.QuestionOptionID).ToArray()),
                    ErrorStoreGroupID = groupID,
                    ID = index++,
                    QuestionID = item.Question.ID,
                    RecordTime = DateTime.Now
                });
            }

            //清空轨迹
            App.TesterAnswerTrace.Clear();

            // The list view model's handler uses this instance to pop its modal page.
            FormsToolkit.MessagingService.Current.SendMessage("ErrorQuestion_SaveCompleted",this);
        }

        private void Cancel()
        {
            //清空轨迹
            App.TesterAnswerTrace.Clear();

            FormsToolkit.MessagingService.Current.SendMessage("ErrorQuestion_CancelSave",this);
        }

        private void DisplayAlert(string message)
        {
            // The alert is only sent as a "DisplayAlert" message; showing it is left to whatever
            // subscribes to that key.
            FormsToolkit.MessagingService.Current.SendMessage("DisplayAlert", new FormsToolkit.MessagingServiceAlert
            {
                Title = "提示",
                Message = message,
                Cancel = "确认"
            });
        }

        Command<string> saveCommand;
        public Command<string> SaveCommand
        {
            get
            {
                return saveCommand ?? (saveCommand = new Command<string>((parameter) =>
                {
                    ExecuteSaveCommand(parameter);
                }));
            }
        }

        void ExecuteSaveCommand(string parameter)
        {
            ErrorStoreGroupName = parameter;

            Save();
        }

        Command cancelCommand;
        public Command CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new Command(() =>
                {
                    ExecuteCancelCommand();
                }));
            }
        }
        void ExecuteCancelCommand()
        {
            Cancel();
        }
    }
}
