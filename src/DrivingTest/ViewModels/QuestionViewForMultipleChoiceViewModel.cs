/*
 * Drives the view for one multiple-choice question. In Practice and Exam modes, SwitchAnswerItem
 * toggles options, recording picks in a private TesterAnswer and swapping each option's lettered
 * image. SubmitAnswerCommand then grades the picks as an exact set match, marks every option's
 * image, stores the answer in App.TesterAnswerTrace and, when correct, sends QuestionPageTurning
 * with the question id. In View and ViewError modes nothing is recorded, and only the correct
 * options receive the correct image.
 */
using DrivingTest.Classes.EntityModels;
using DrivingTest.ViewModels.Base;
using FormsToolkit;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DrivingTest.ViewModels
{
    public class QuestionViewForMultipleChoiceViewModel : BaseNavigationViewModel
    {
        #region Field

        /// <summary>
        /// Created only in Practice and Exam modes. In any other mode it stays null, so
        /// SwitchAnswerItem and submitting must not be used there.
        /// </summary>
        private TesterAnswer testerAnswer;

        /// <summary>
        /// 是否已经回答，输出属性
        /// </summary>
        public bool isAnswered;

        /// <summary>
        /// Becomes true once the question has been graded, or as soon as it is opened for review.
        /// </summary>
        public bool IsAnswered
        {
            get { return isAnswered; }
            set
            {
                this.SetProperty(ref this.isAnswered, value);
                OnPropertyChanged("IsAnswered");
            }
        }

        /// <summary>
        /// 是否可以提交，输出属性
        /// </summary>
        private bool isCanSubmit;

        /// <summary>
        /// Recomputed on every toggle and set false after a submit. It is true only while two or
        /// more options are picked.
        /// </summary>
        public bool IsCanSubmit
        {
            get { return isCanSubmit; }
            set
            {
                this.SetProperty(ref this.isCanSubmit, value);
                OnPropertyChanged("IsCanSubmit");
            }
        }

        #endregion

        #region property

        /// <summary>
        /// 目标题目
        /// </summary>
        public DrivingTest.Classes.EntityModels.Question Question { get; private set; }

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
        public QuestionViewForMultipleChoiceViewModel(QuestionStduyModel questionStduyModel, Question question)
        {
            this.Question = question;

            this.QuestionStduyModel = questionStduyModel;
            // Marked and UnDefine match no case, so neither initializer runs and no option images
            // are set.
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
        /// For review, correct options get the correct image and every other option keeps its
        /// current image. IsCanSubmit stays false.
        /// </summary>
        private void InitViewModel()
        {
            this.IsAnswered = true;
            this.IsCanSubmit = false;
            foreach (QuestionOption option in this.Question.QuestionOptions)
            {
                if (option.IsCorrect)
                {
                    option.Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForCorrect();
                }
            }
        }

        /// <summary>
        /// Each view model gets a fresh TesterAnswer, so the picks start empty every time the
        /// question is built in these modes.
        /// </summary>
        private void InitPracticeModel()
        {
            this.IsAnswered = false;
            this.IsCanSubmit = false;
            this.testerAnswer = new TesterAnswer(this.Question);
        }

        #endregion

        private Command submitAnswerCommand;
        public Command SubmitAnswerCommand
        {
            // The command is created on first read and then reused, so every binding shares one
            // Command instance.
            get { return submitAnswerCommand ?? (submitAnswerCommand = new Command(ExecuteSubmitAnswerCommand)); }
        }
        private void ExecuteSubmitAnswerCommand()
        {
            // Grading runs first. Setting IsCanSubmit false afterwards blocks a second submit
            // until another toggle recomputes it.
            this.SubmitAnswer();
            this.IsAnswered = true;
            this.IsCanSubmit = false;
        }

        public void SwitchAnswerItem(QuestionOption questionOption)
        {
            // The index chooses the letter image, with 0 giving a. An option past the sixth, or
            // one not in the list (index -1), makes GetImageForABCDEF throw.
            int index = this.Question.QuestionOptions.IndexOf(questionOption);

            // Toggle: an option not yet picked is added and shown as checked, while picking it
            // again removes its item and restores the normal image. Example: tapping B, then C,
            // then B leaves only C picked.
            if (testerAnswer.AnswerItems.Where(q => q.QuestionOptionID == questionOption.ID).Count() == 0)
            {
                this.testerAnswer.AnswerItems.Add(new TesterAnswerItem() { QuestionOptionID = questionOption.ID });
                questionOption.Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForABCDEF(index, QuestionOptionImageStatus.Check);
            }
            else
            {
                this.testerAnswer.AnswerItems.Remove(this.testerAnswer.AnswerItems.Where(q => q.QuestionOptionID == questionOption.ID).Single());
                questionOption.Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForABCDEF(index, QuestionOptionImageStatus.Normal);
            }

            // Example: after picking A and C the count is 2, so submit is enabled; removing C
            // drops the count to 1 and disables it again.
            this.IsCanSubmit = this.testerAnswer.AnswerItems.Count > 1;
        }


        #region method

        private void SubmitAnswer()
        {
            // Ids of the options marked correct, compared below with the ids the user picked.
            List<int> answerOfright = this.Question.QuestionOptions.Where(q => q.IsCorrect).Select(q => q.ID).ToList();
            List<int> answerOfSubmit = this.testerAnswer.AnswerItems.Select(q => q.QuestionOptionID).ToList();

            bool IsAllCorrect = false;
            // The counts must match and every pick must be correct. Because the toggle never
            // stores an id twice, together these mean the two sets are equal. Example: correct
            // {1,3} with picks {3,1} gives Correct, while picks {1} or {1,3,4} give Error.
            if (answerOfSubmit.Count() == answerOfright.Count())
            {
                foreach (var item in answerOfSubmit)
                {
                    // Each pass overwrites the flag, and the first wrong pick breaks out of the
                    // loop. The flag therefore ends true only if every pick was found. With zero
                    // picks and zero correct options the loop never runs, and the result stays
                    // Error.
                    IsAllCorrect = answerOfright.Contains(item);
                    if (!IsAllCorrect) { break; }
                }
            }
            else
            {
                IsAllCorrect = false;
            }


            this.testerAnswer.AnswerResult = IsAllCorrect ? TesterAnswerResult.Correct : TesterAnswerResult.Error;

            // Marks after grading: a correct option that was picked gets the correct image, and a
            // correct option that was missed gets its lettered answer image. A wrong option that
            // was picked gets the error image, and a wrong option that was not picked keeps its
            // image.
            for (int i = 0; i < this.Question.QuestionOptions.Count; i++)
            {
                QuestionOption option = this.Question.QuestionOptions[i];
                if (option.IsCorrect)
                {
                    if (this.testerAnswer.AnswerItems.Select(q => q.QuestionOptionID).Contains(option.ID))
                    {
                        option.Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForCorrect();
                    }
                    else
                    {
                        option.Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForABCDEF(i, QuestionOptionImageStatus.Answer);
                    }
                }
                else if (this.testerAnswer.AnswerItems.Select(q => q.QuestionOptionID).Contains(option.ID))
                {
                    option.Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForError();
                }
            }

            // Submitting again adds nothing new, because the trace ignores this same object; the
            // stored result is simply overwritten in place.
            DrivingTest.App.TesterAnswerTrace.Add(this.testerAnswer);

            // Only a correct answer sends the page-turn message; an error sends nothing.
            if (this.testerAnswer.AnswerResult == TesterAnswerResult.Correct)
            {
                FormsToolkit.MessagingService.Current.SendMessage<int>(MessageKeys.QuestionPageTurning, this.Question.ID);
            }
        }

        #endregion
    }
}
