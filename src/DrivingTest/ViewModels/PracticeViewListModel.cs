/*
 * Drives a paged question session for practice or exam. It builds one page per question from an
 * ordered list of ID and type pairs: the first two in InitData, and each later one as the user
 * turns pages. Answers gathered in the shared App.TesterAnswerTrace, which is cleared on
 * construction, are tallied by ExecuteEndExamCommand. That method either shows a closing alert or
 * asks whether to save wrong answers. Page turns, loads and the outcome of the save dialog arrive
 * as named MessagingService messages, and each exit path unsubscribes from them before popping the
 * page; in exam mode a countdown feeds TimerInfo and, on expiry, runs the same end flow.
 */
using DrivingTest.Classes.EntityModels;
using DrivingTest.Utility;
using DrivingTest.Views;
using FormsToolkit;
using System;
using System.Linq;
using System.Collections.Generic;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;
using QuestionType = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject.QuestionType;

using Xamarin.Forms;

namespace DrivingTest.ViewModels
{
    public class PracticeViewListModel : BaseNavigationViewModel
    {
        private ExamInfoConfig examInfoConfig;

        /// <summary>
        /// Ordered ID and type pairs, one per question, with C1 as the question ID and C2 as the
        /// type. Pages are appended in this order, so a position here equals the page index in
        /// PracticeListView.Children.
        /// </summary>
        private IList<FakeDataContainer> questionsID;

        /// <summary>
        /// Set at the end of InitData; until then page changes do not trigger lazy loading.
        /// </summary>
        private bool isInitData;

        /// <summary>
        /// Created only in exam mode and null in practice mode, which is why StopExamTimer checks
        /// for null.
        /// </summary>
        private ExamTimer examTimer;

        public string timerInfo;

        private Command endExamCommand;

        private Command returnCommand;

        /// <summary>
        /// Exam mode needs examInfoConfig, because its TimeLength is read here; practice callers
        /// may omit it, which leaves the score at zero. The shared answer trace is cleared first so
        /// the totals count only this session.
        /// </summary>
        public PracticeViewListModel(PracticeListView practiceListView, QuestionStduyModel questionStduyModel, IList<FakeDataContainer> questionsID,ExamInfoConfig examInfoConfig = null)
        {
            App.TesterAnswerTrace.Clear();

            PracticeListView = practiceListView;

            PracticeListView.CurrentPageChanged += PracticeListView_CurrentPageChanged;

            this.questionsID = questionsID;

            QuestionStduyModel = questionStduyModel;

            this.examInfoConfig = examInfoConfig;

            SubscribeMessage();

            if (QuestionStduyModel == QuestionStduyModel.Exam)
            {
                InitExamTimer(this.examInfoConfig.TimeLength);
            }
        }

        /// <summary>
        /// Clears ads from the neighbours of the current page before the caller shows one on the
        /// current page. With 5 pages: index 2 clears pages 1 and 3, index 4 (the last) clears only
        /// page 3, and index 0 clears nothing.
        /// </summary>
        private void RemoveAD(int currnetPageIndex)
        {
            if (currnetPageIndex == 0)
            {
                return;
            }

            if (currnetPageIndex > 0)
            {
                if (currnetPageIndex < PracticeListView.Children.Count - 1)
                {
                    ((IControlAD)PracticeListView.Children[currnetPageIndex - 1]).RemoveAD();
                    ((IControlAD)PracticeListView.Children[currnetPageIndex + 1]).RemoveAD();
                }
                else
                {
                    if (currnetPageIndex > 0 && currnetPageIndex == PracticeListView.Children.Count - 1)
                    {
                        ((IControlAD)PracticeListView.Children[currnetPageIndex - 1]).RemoveAD();
                    }
                }
            }

        }

        /// <summary>
        /// Appends the page after the current one if it has not been built yet. With 10 questions,
        /// InitData builds pages 0 and 1; moving to page 1 builds page 2, moving to page 2 builds
        /// page 3, and reaching page 9 builds nothing because no question follows.
        /// </summary>
        private void LazyPageLoad(int currnetPageIndex)
        {
            if (currnetPageIndex == questionsID.Count - 1)
            {
                return;
            }

            if (currnetPageIndex < questionsID.Count - 1)
            {
                var currnetPageNextIndex = currnetPageIndex + 1;

                // Skips building when the user returns to an earlier page whose successor already
                // exists.
                if (PracticeListView.Children.Count - 1 < currnetPageNextIndex)
                {
                    ContentPage nextContentPage = this.BuildQuestionPage(currnetPageNextIndex, questionsID[currnetPageNextIndex]);

                    ((IBaseQuestionView)nextContentPage).ShowOnce();

                    PracticeListView.Children.Add(nextContentPage);
                }
            }
        }

        void PracticeListView_CurrentPageChanged(object sender, EventArgs e)
        {
            var currentContentPage = PracticeListView.CurrentPage;

            if (currentContentPage != null)
            {
                // Each page reports its own index, so its position is read from the page itself.
                var currnetPageIndex = ((IBaseQuestionView)currentContentPage).GetIndex();

                var currnetPageQuestionID = ((IBaseQuestionView)currentContentPage).GetQuestionID();

                if (App.IsShowAD)
                {
                    RemoveAD(currnetPageIndex);

                    ((IControlAD)currentContentPage).ShowAD();
                }

                if (isInitData)
                {
                    LazyPageLoad(currnetPageIndex);
                }
            }
        }

        public PracticeListView PracticeListView { get; private set; }

        public QuestionStduyModel QuestionStduyModel { get; private set; }

        /// <summary>
        /// Call after construction and before the view is shown. It builds up to two pages, so the
        /// first swipe already has a target, then enables lazy loading; with an empty list no page
        /// is built.
        /// </summary>
        public void InitData()
        {
            int actionIndex = 0;

            if (questionsID.Count > 0)
            {
                PracticeListView.Children.Add(BuildQuestionPage(actionIndex, questionsID[actionIndex]));

                ((IBaseQuestionView)PracticeListView.Children[actionIndex]).ShowOnce();
            }

            if (questionsID.Count > 1)
            {
                actionIndex++;

                PracticeListView.Children.Add(this.BuildQuestionPage(actionIndex, questionsID[actionIndex]));

                ((IBaseQuestionView)PracticeListView.Children[actionIndex]).ShowOnce();
            }

            isInitData = true;
        }

        /// <summary>
        /// Parses C1 as the question ID and C2 as the QuestionType value. Single and YesOrNo share
        /// the single-choice view, while UnDefine and any unlisted value return null. Question and
        /// BindingContext are left null, and the page receives only its ID and index.
        /// </summary>
        private ContentPage BuildQuestionPage(int pageIndex, FakeDataContainer question)
        {
            ContentPage childContentPage = null;

            var questionID = Convert.ToInt32(question.C1);

            var questionType = (QuestionType)Convert.ToInt32(question.C2);

            switch (questionType)
            {
                case QuestionType.Single:
                case QuestionType.YesOrNo:
                    childContentPage = new QuestionViewForSingleChoice { BindingContext = null, QuestionStduyModel = this.QuestionStduyModel, Question = null, QuestionID = questionID, Index = pageIndex };
                    break;
                case QuestionType.Multiple:
                    childContentPage = new QuestionViewForMultipleChoice { BindingContext = null, QuestionStduyModel = this.QuestionStduyModel, Question = null, QuestionID = questionID, Index = pageIndex };
                    break;
                case QuestionType.UnDefine:
                    break;
                default:
                    break;
            }

            return childContentPage;
        }

        #region 订阅消息

        /// <summary>
        /// Registers four handlers; UnsubscribeMessage removes the same four by name and type.
        /// </summary>
        private void SubscribeMessage()
        {
            SubscribeMessage_QuestionPageTurning();
            SubscribeMessage_QuestionPageNeedLoadNext();
            SubscribeMessage_ErrorQuestion_SaveCompleted();
            SubscribeMessage_ErrorQuestion_CancelSave();
        }

        private void UnsubscribeMessage()
        {
            MessagingService.Current.Unsubscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_SaveCompleted");
            MessagingService.Current.Unsubscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_CancelSave");
            MessagingService.Current.Unsubscribe<Int32>("QuestionPageTurning");
            MessagingService.Current.Unsubscribe<Int32>("QuestionPageNeedLoadNext");
        }

        /// <summary>
        /// Receives the ID of a question and moves to the page after it. The loop leaves the
        /// counter at that question's position plus one: for IDs [7, 3, 9] and ID 3 it ends at 2,
        /// the page of ID 9. An unknown ID, or the last question's ID, leaves the counter equal to
        /// the list count, so the bounds check fails and the current page stays.
        /// </summary>
        private void SubscribeMessage_QuestionPageTurning()
        {
            MessagingService.Current.Subscribe<Int32>("QuestionPageTurning", (service, questionID) =>
            {
                IsBusy = true;

                var currnetQuestionOrderCountIndex = 0;

                foreach (var item in this.questionsID)
                {
                    currnetQuestionOrderCountIndex = currnetQuestionOrderCountIndex + 1;

                    if (Convert.ToInt32(item.C1) == questionID)
                    {
                        break;
                    }
                }

                if (currnetQuestionOrderCountIndex <= this.questionsID.Count() - 1)
                {
                    if (currnetQuestionOrderCountIndex <= PracticeListView.Children.Count - 1)
                    {
                        // CurrentPage passes through null before the target page is set; if this
                        // raises CurrentPageChanged, that handler ignores a null page.
                        PracticeListView.CurrentPage = null; 

                        PracticeListView.CurrentPage = PracticeListView.Children[currnetQuestionOrderCountIndex];

                        // Also prepares the page after the new one, if it has already been built.
                        var nextIndex = currnetQuestionOrderCountIndex + 1;

                        if (nextIndex <= PracticeListView.Children.Count - 1)
                        {
                            ((IBaseQuestionView)PracticeListView.Children[nextIndex]).ShowOnce();
                        }
                    }
                }

                IsBusy = false;
            });
        }

        /// <summary>
        /// Uses the same position lookup as QuestionPageTurning, but only calls ShowOnce on the
        /// page after the given question and leaves the current page unchanged.
        /// </summary>
        private void SubscribeMessage_QuestionPageNeedLoadNext()
        {
            MessagingService.Current.Subscribe<Int32>("QuestionPageNeedLoadNext", (service, questionID) =>
            {
                IsBusy = true;

                var currnetQuestionOrderCountIndex = 0;

                foreach (var item in this.questionsID)
                {
                    currnetQuestionOrderCountIndex = currnetQuestionOrderCountIndex + 1;

                    if (Convert.ToInt32(item.C1) == questionID)
                    {
                        break;
                    }
                }

                if (currnetQuestionOrderCountIndex <= this.questionsID.Count() - 1)
                {
                    if (currnetQuestionOrderCountIndex <= PracticeListView.Children.Count - 1)
                    {
                        ((IBaseQuestionView)PracticeListView.Children[currnetQuestionOrderCountIndex]).ShowOnce();
                    }
                }

                IsBusy = false;
            });
        }

        /// <summary>
        /// Sent by the save dialog after it stores wrong answers. The handler closes that dialog's
        /// modal, if one is open, then leaves this page. It unsubscribes first, so no further
        /// messages reach this view model while it closes.
        /// </summary>
        private void SubscribeMessage_ErrorQuestion_SaveCompleted()
        {
            MessagingService.Current.Subscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_SaveCompleted", async (service, viewModel) =>
            {
                IsBusy = true;

                UnsubscribeMessage();

                if (viewModel.ModalStack.Count() > 0)
                {
                    await viewModel.PopModalAsync();
                }

                if (NavigationStack.Count() > 0)
                {
                    await this.PopAsync(); 
                }

                IsBusy = false;
            });
        }

        /// <summary>
        /// Takes the same exit as a completed save, for when the user cancels the save dialog.
        /// </summary>
        private void SubscribeMessage_ErrorQuestion_CancelSave()
        {
            MessagingService.Current.Subscribe<ErrorStoreGroupSaveViewModel>("ErrorQuestion_CancelSave", async (service, viewModel) =>
            {
                IsBusy = true;

                UnsubscribeMessage();

                if (viewModel.ModalStack.Count() > 0)
                {
                    await viewModel.PopModalAsync();
                }

                if (NavigationStack.Count() > 0)
                {
                    await this.PopAsync(); 
                }

                IsBusy = false;
            });
        }

        /// <summary>
        /// Asks a yes/no question showing the given summary, and in exam mode stops the timer
        /// whatever the answer. Yes opens the modal save view with this session's answers and keeps
        /// the subscriptions, so that view's SaveCompleted or CancelSave message can close this
        /// page. No unsubscribes and leaves at once.
        /// </summary>
        private void ErrorQuestionSavePrompt(string info)
        {
            MessagingService.Current.SendMessage<MessagingServiceQuestion>("DisplayQuestion", new MessagingServiceQuestion
            {
                Title = info,
                Question = null,
                Positive = "是",
                Negative = "否",
                OnCompleted = async result =>
                {
                    if (this.QuestionStduyModel == QuestionStduyModel.Exam)
                    {
                        this.StopExamTimer();
                    }

                    if (result)
                    {
                        await this.PushModalAsync(new ErrorStoreGroupSaveView { BindingContext = new ErrorStoreGroupSaveViewModel(App.TesterAnswerTrace.Answers) }, true); 
                    }
                    else
                    {
                        UnsubscribeMessage();

                        await this.PopAsync();   
                    }
                }
            });
        }

        /// <summary>
        /// One-button alert used when every question was answered correctly; closing it stops any
        /// exam timer, unsubscribes and leaves the page.
        /// </summary>
        private void DisplayAlert(string message)
        {
            MessagingService.Current.SendMessage<MessagingServiceAlert>("DisplayAlert", new MessagingServiceAlert
            {
                Title = "提示",
                Message = message,
                Cancel = "确认",
                OnCompleted = async () =>
                {
                    if (this.QuestionStduyModel == QuestionStduyModel.Exam)
                    {
                        this.StopExamTimer();
                    }

                    UnsubscribeMessage();

                    await this.PopAsync();
                }
            });
        }

        #endregion

        #region 考试定时器

        /// <summary>
        /// Fired when exam time runs out: the timer stops and the same scoring flow as the end-exam
        /// button runs.
        /// </summary>
        private void timer_ExamStop(object sender, EventArgs e)
        {
            this.examTimer.Stop();

            this.ExecuteEndExamCommand();
        }

        private void timer_Notify(object sender, NotifyEventArgs e)
        {
            this.TimerInfo = e.Info;
        }

        /// <summary>
        /// Stops any earlier timer before replacing it, so only one countdown runs; timeLength goes
        /// to ExamTimer.Start unchanged.
        /// </summary>
        private void InitExamTimer(int timeLength)
        {
            if (this.examTimer != null)
            {
                this.examTimer.Stop();
            }

            this.examTimer = new ExamTimer();

            this.examTimer.Notify += new NotifyEventHandler(this.timer_Notify);

            this.examTimer.ExamStop += new ExamStopEventHanler(this.timer_ExamStop);

            this.examTimer.Start(timeLength);
        }

        private void StopExamTimer()
        {
            if (this.examTimer != null)
            {
                this.examTimer.Stop();
            }
        }

        #endregion

        #region 数据绑定

        /// <summary>
        /// Countdown text for binding, updated by the timer's Notify event.
        /// </summary>
        public string TimerInfo
        {
            get
            {
                return this.timerInfo;
            }

            set
            {
                SetProperty(ref timerInfo, value);
                OnPropertyChanged("TimerInfo");
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public Command EndExamCommand
        {
            get
            {
                return this.endExamCommand ?? (this.endExamCommand = new Command(() => { this.ExecuteEndExamCommand(); }));
            }
        }

        /// <summary>
        /// Counts results from the shared answer trace and chooses the closing dialog. isFinish is
        /// true while some questions are still unanswered, so the congratulation needs every
        /// question answered and none wrong. Example: 100 questions, 90 correct and 10 wrong at 1
        /// point each gives a prompt reporting 90 points and offering to save the wrong ones.
        /// </summary>
        private void ExecuteEndExamCommand()
        {
            int quetionTotal = 0;

            int correctness = 0;

            int error = 0;

            double getScore = 0;

            quetionTotal = this.questionsID.Count;

            correctness = App.TesterAnswerTrace.Answers.Where(q => q.AnswerResult == TesterAnswerResult.Correct).Count();

            error = App.TesterAnswerTrace.Answers.Where(q => q.AnswerResult == TesterAnswerResult.Error).Count();

            // Practice sessions have no config, so their score stays 0 and their messages leave it
            // out.
            if (this.examInfoConfig != null)
            {
                getScore = App.TesterAnswerTrace.Answers.Where(q => q.AnswerResult == TesterAnswerResult.Correct).Count() * examInfoConfig.ScorePerCorrect;
            }

            bool isAnswer = correctness > 0 || error > 0;

            bool isFinish = quetionTotal > correctness + error;

            bool isError = error > 0;

            string info = string.Empty;

            if (isAnswer)
            {
                switch (this.QuestionStduyModel)
                {
                    case QuestionStduyModel.Exam:
                        if (!isFinish && !isError)
                        {
                            info = string.Format("恭喜您，全部答对了，得{0}分！", getScore.ToString("F0"));
                            DisplayAlert(info);
                        }
                        else
                        {
                            info = string.Format("您一共回答了{0}题，答对{1}题，答错{2}题，得{3}分，是否将错题保存到错题库？", quetionTotal, correctness, error, getScore.ToString("F0"));
                            ErrorQuestionSavePrompt(info);
                        }
                        break;
                    case QuestionStduyModel.Practice:
                        if (!isFinish && !isError)
                        {
                            info = string.Format("恭喜您，全部答对了！");
                            DisplayAlert(info);
                        }
                        else
                        {
                            info = string.Format("您一共回答了{0}题，答对{1}题，答错{2}题，是否将错题保存到错题库？", quetionTotal, correctness, error);
                            ErrorQuestionSavePrompt(info);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Nothing answered yet: only a yes leaves the page, and a no keeps the session and
                // any exam timer running.
                info = "您还没有开始答题，确定要离开吗？";

                MessagingService.Current.SendMessage<MessagingServiceQuestion>("DisplayQuestion", new MessagingServiceQuestion
                {
                    Title = info,
                    Question = null,
                    Positive = "是",
                    Negative = "否",
                    OnCompleted = async result =>
                    {
                        if (result)
                        {
                            if (this.QuestionStduyModel == QuestionStduyModel.Exam)
                            {
                                this.StopExamTimer();
                            }

                            UnsubscribeMessage();

                            await this.PopAsync();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Created once on first access; it leaves without scoring or prompting.
        /// </summary>
        public Command ReturnCommand
        {
            get
            {
                return this.returnCommand ?? (this.returnCommand = new Command(async () => { this.ExecuteReturnCommand(); }));
            }
        }

        /// <summary>
        /// Leaves without scoring or prompting, but still stops the exam timer and unsubscribes so
        /// neither outlives the page.
        /// </summary>
        private async void ExecuteReturnCommand()
        {
            this.StopExamTimer();

            UnsubscribeMessage();

            await this.PopAsync();  
        }

        #endregion
    }
}
