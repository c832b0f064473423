/*
 * Drives the view for one single-choice question. In Practice and Exam modes, SubmitAnswer takes
 * the tapped option as the whole answer and grades it by that option's IsCorrect flag. It then
 * marks the options, records the answer in App.TesterAnswerTrace and sends QuestionPageTurning
 * when the answer is correct. View and ViewError modes only mark the correct options.
 */
using FormsToolkit;

using DrivingTest.Classes.EntityModels;
using DrivingTest.ViewModels.Base;
using System;
using System.Linq;

namespace DrivingTest.ViewModels
{
    public class QuestionViewForSingleChoiceViewModel : BaseNavigationViewModel
    {
        #region Field

        /// <summary>
        /// Created only in Practice and Exam modes. In any other mode it stays null, so
        /// SubmitAnswer must not be called there.
        /// </summary>
        private TesterAnswer testerAnswer;

        /// <summary>
        /// 是否已经回答，输出属性
        /// </summary>
        public bool isAnswered;

        public bool IsAnswered
        {
            get { return isAnswered; }
            set
            {
                this.SetProperty(ref this.isAnswered, value);
                OnPropertyChanged("IsAnswered");
            }
        }

        public bool IsShowed { get; set; }

        public int QuestionID { get; set; }
        #endregion

        #region property

        /// <summary>
        /// 目标题目
        /// </summary>
        public Question Question { get; private set; }

        /// <summary>
        /// 当前学习题目的模式
        /// </summary>
        public QuestionStduyModel QuestionStduyModel { get; private set; }

        #endregion

        #region constructor

        /// <summary>
        /// 给定学习模式和要展现的目标题目
        /// </summary>
        /// <param name="questionStduyModel">当前学习题目的模式</param>
        /// <param name="question">目标题目</param>
        public QuestionViewForSingleChoiceViewModel(QuestionStduyModel questionStduyModel, Question question)
        {
            this.Question = question;

            this.QuestionStduyModel = questionStduyModel;
            // Marked and UnDefine run neither initializer.
            switch (this.QuestionStduyModel)
            {
                case QuestionStduyModel.Practice:
                case QuestionStduyModel.Exam:
                    InitPracticeModel();
                    break;
                case QuestionStduyModel.View:
                case QuestionStduyModel.ViewError:
                    InitViewModel();
                    break;
            }
        }

        /// <summary>
        /// For review, correct options get the correct image and the question counts as answered at
        /// once.
        /// </summary>
        private void InitViewModel()
        {
            this.IsAnswered = true;
            foreach (QuestionOption option in this.Question.QuestionOptions)
            {
                if (option.IsCorrect)
                {
                    option.Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForCorrect();
                }
            }
        }

        private void InitPracticeModel()
        {
            this.IsAnswered = false;
            this.testerAnswer = new TesterAnswer(this.Question);
        }

        #endregion
        #region method

        public void SubmitAnswer(QuestionOption questionOption)
        {
            // Each call appends an item. A later call on the same view model adds a second pick,
            // while the result reflects only the latest option.
            this.testerAnswer.AnswerItems.Add(new TesterAnswerItem() { QuestionOptionID = questionOption.ID });
            this.testerAnswer.AnswerResult = questionOption.IsCorrect ? TesterAnswerResult.Correct : TesterAnswerResult.Error;

            for (int i = 0; i < this.Question.QuestionOptions.Count; i++)
            {
                QuestionOption option = this.Question.QuestionOptions[i];
                // Every correct option gets the correct image, whether picked or not. A picked
                // wrong option gets the error image, and other options keep theirs. Example: with
                // C correct and B tapped, C shows correct and B shows error.
                if (option.IsCorrect)
                {
                    option.Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForCorrect();
                }
                else if (this.testerAnswer.AnswerItems.Select(q => q.QuestionOptionID).Contains(option.ID))
                {
                    option.Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForError();
                }
            }

            this.IsAnswered = true;

            // The trace ignores a second add of this same object.
            DrivingTest.App.TesterAnswerTrace.Add(this.testerAnswer);

            // Only a correct answer sends QuestionPageTurning with this question's id.
            if (this.testerAnswer.AnswerResult == TesterAnswerResult.Correct)
            {
                FormsToolkit.MessagingService.Current.SendMessage<int>(MessageKeys.QuestionPageTurning, this.Question.ID);
            }
        }
        #endregion
    }
}
