/*
 * Lets the user pick one of five exam types and opens the category list for it. Each click handler
 * replaces the shared App.CurrentSubjectVersion with a fixed SubjectVersion and then pushes a
 * CategoryTypeListView, whose view model is built from that version's ID and whose title is its
 * AppName. The assignment happens before the page is built, so the new page reads the new version.
 * When App.IsShowAD is set, the page puts the shared App.AdBanner into adContainer on appearing
 * and clears it on disappearing.
 */
using DrivingTest.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace DrivingTest.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CongYeZiGeListView : ContentPage
    {
        /// <summary>
        /// App.CurrentSubjectVersion must already be set when this page is constructed, because its
        /// AppName is read here.
        /// </summary>
        public CongYeZiGeListView()
        {
            // Must run first, since labAppName and adContainer are only created by
            // InitializeComponent.
            InitializeComponent();

            labAppName.Text = App.CurrentSubjectVersion.AppName;

            NavigationPage.SetHasNavigationBar(this, false);
        }

        /// <summary>
        /// Clearing here detaches the shared App.AdBanner instance, so the next page that appears
        /// can add the same banner.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            RemoveAD();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ShowAD();
        }

        /// <summary>
        /// Clearing before adding leaves the banner as the only child and avoids a duplicate when
        /// the page reappears.
        /// </summary>
        private void ShowAD()
        {
            if (App.IsShowAD)
            {
                if (adContainer.Children.Count > 0)
                {
                    adContainer.Children.Clear();
                }

                adContainer.Children.Add(App.AdBanner);
            }
        }

        /// <summary>
        /// Does nothing when App.IsShowAD is false, because ShowAD would have added nothing in that
        /// case.
        /// </summary>
        public void RemoveAD()
        {
            if (App.IsShowAD)
            {
                if (adContainer.Children.Count > 0)
                {
                    adContainer.Children.Clear();
                }
            }
        }

        private void btnKeYun_Clicked(object sender, System.EventArgs e)
        {
            // Every handler follows this pattern with its own literal values. Here the version
            // gets ID 8, SubjectID 6 and KeMu01_ID 15. With QuestionNumber 90 and ScorePerCorrect
            // 1, at most 90 points are possible against PassScore 80. All KeMu04 fields are zero
            // in every handler.
            App.CurrentSubjectVersion = new SubjectVersion() { AppName = "客运从业资格考试", ID = 8, Name = "2017版", SubjectID = 6, KeMu01_ID = 15, KeMu01_Exam_DeductionPerError = 1, KeMu01_Exam_PassScore = 80, KeMu01_Exam_QuestionNumber = 90, KeMu01_Exam_ScorePerCorrect = 1, KeMu01_Exam_TimeLength = 3600, KeMu04_ID = 0, KeMu04_Exam_DeductionPerError = 0, KeMu04_Exam_PassScore = 0, KeMu04_Exam_QuestionNumber = 0, KeMu04_Exam_ScorePerCorrect = 0, KeMu04_Exam_TimeLength = 0 };
            // PushAsync is not awaited, so the handler returns before navigation finishes. The
            // view model receives ID 8 from the version assigned just above.
            Navigation.PushAsync(new CategoryTypeListView()
            {
                BindingContext = new CategoryTypeListViewModel(App.CurrentSubjectVersion.ID),
                Title = App.CurrentSubjectVersion.AppName
            });
        }

        private void btnHuoYun_Clicked(object sender, System.EventArgs e)
        {
            // Same as the first handler, but with ID 9, SubjectID 7 and KeMu01_ID 16.
            App.CurrentSubjectVersion = new SubjectVersion() { AppName = "货运从业资格考试", ID = 9, Name = "2017版", SubjectID = 7, KeMu01_ID = 16, KeMu01_Exam_DeductionPerError = 1, KeMu01_Exam_PassScore = 80, KeMu01_Exam_QuestionNumber = 90, KeMu01_Exam_ScorePerCorrect = 1, KeMu01_Exam_TimeLength = 3600, KeMu04_ID = 0, KeMu04_Exam_DeductionPerError = 0, KeMu04_Exam_PassScore = 0, KeMu04_Exam_QuestionNumber = 0, KeMu04_Exam_ScorePerCorrect = 0, KeMu04_Exam_TimeLength = 0 };
            Navigation.PushAsync(new CategoryTypeListView()
            {
                BindingContext = new CategoryTypeListViewModel(App.CurrentSubjectVersion.ID),
                Title = App.CurrentSubjectVersion.AppName
            });
        }

        private void btnWeiXianPin_Clicked(object sender, System.EventArgs e)
        {
            // Differs from the others in scoring: 100 questions, PassScore 90 and TimeLength 5400.
            App.CurrentSubjectVersion = new SubjectVersion() { AppName = "危险品从业资格考试", ID = 10, Name = "2017版", SubjectID = 8, KeMu01_ID = 17, KeMu01_Exam_DeductionPerError = 1, KeMu01_Exam_PassScore = 90, KeMu01_Exam_QuestionNumber = 100, KeMu01_Exam_ScorePerCorrect = 1, KeMu01_Exam_TimeLength = 5400, KeMu04_ID = 0, KeMu04_Exam_DeductionPerError = 0, KeMu04_Exam_PassScore = 0, KeMu04_Exam_QuestionNumber = 0, KeMu04_Exam_ScorePerCorrect = 0, KeMu04_Exam_TimeLength = 0 };
            Navigation.PushAsync(new CategoryTypeListView()
            {
                BindingContext = new CategoryTypeListViewModel(App.CurrentSubjectVersion.ID),
                Title = App.CurrentSubjectVersion.AppName
            });
        }

        private void btnJiaoLianYuan_Clicked(object sender, System.EventArgs e)
        {
            // Uses 100 questions with PassScore 80 and TimeLength 3600.
            App.CurrentSubjectVersion = new SubjectVersion() { AppName = "教练员从业资格考试", ID = 11, Name = "2017版", SubjectID = 9, KeMu01_ID = 18, KeMu01_Exam_DeductionPerError = 1, KeMu01_Exam_PassScore = 80, KeMu01_Exam_QuestionNumber = 100, KeMu01_Exam_ScorePerCorrect = 1, KeMu01_Exam_TimeLength = 3600, KeMu04_ID = 0, KeMu04_Exam_DeductionPerError = 0, KeMu04_Exam_PassScore = 0, KeMu04_Exam_QuestionNumber = 0, KeMu04_Exam_ScorePerCorrect = 0, KeMu04_Exam_TimeLength = 0 };
            Navigation.PushAsync(new CategoryTypeListView()
            {
                BindingContext = new CategoryTypeListViewModel(App.CurrentSubjectVersion.ID),
                Title = App.CurrentSubjectVersion.AppName
            });
        }

        private void btnChuZuChe_Clicked(object sender, System.EventArgs e)
        {
            // Uses the shortest TimeLength of the five handlers, 2700, with 90 questions.
            App.CurrentSubjectVersion = new SubjectVersion() { AppName = "出租车从业资格考试", ID = 12, Name = "2017版", SubjectID = 10, KeMu01_ID = 19, KeMu01_Exam_DeductionPerError = 1, KeMu01_Exam_PassScore = 80, KeMu01_Exam_QuestionNumber = 90, KeMu01_Exam_ScorePerCorrect = 1, KeMu01_Exam_TimeLength = 2700, KeMu04_ID = 0, KeMu04_Exam_DeductionPerError = 0, KeMu04_Exam_PassScore = 0, KeMu04_Exam_QuestionNumber = 0, KeMu04_Exam_ScorePerCorrect = 0, KeMu04_Exam_TimeLength = 0 };
            Navigation.PushAsync(new CategoryTypeListView()
            {
                BindingContext = new CategoryTypeListViewModel(App.CurrentSubjectVersion.ID),
                Title = App.CurrentSubjectVersion.AppName
            });
        }
    }
}
