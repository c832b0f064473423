/*
 * Shows a menu page of exam-type buttons. Each click handler builds a SubjectVersion with fixed
 * exam settings and stores it in the static App.CurrentSubjectVersion, which other code shares. It
 * then calls Navigate, which reads that same static and pushes a CategoryTypeListView bound to a
 * view model built from the version's ID. Because Navigate reads the shared value, each handler
 * must assign it first. The page also moves the shared App.AdBanner into adContainer when it
 * appears and clears the container when it disappears, but only while App.IsShowAD is true.
 */
using DrivingTest.ViewModels;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrivingTest.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubjectListView : ContentPage
    {
        public SubjectListView()
        {
            InitializeComponent();

            // The label shows the AppName of the version that is current when the page is built,
            // so App.CurrentSubjectVersion must already be set, or this line throws. The label is
            // not refreshed when a button later replaces the version.
            this.labAppName.Text = App.CurrentSubjectVersion.AppName;

            // This page has no navigation bar. The pages it pushes get their title from the Title
            // that Navigate sets.
            NavigationPage.SetHasNavigationBar(this, false);
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Clearing the container on disappearing detaches the shared banner from this page's
            // layout, so ShowAD on whichever page appears next can add the same view again.
            RemoveAD();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // OnAppearing also runs when the user returns to this page with back navigation, so
            // the banner is re-attached each time the page becomes visible.
            ShowAD();

        }

        private void ShowAD()
        {
            if (App.IsShowAD)
            {
                // Clearing before adding keeps adContainer at a single child, so repeated
                // appearances never stack duplicate banners. When App.IsShowAD is false, the
                // container is left untouched.
                if (this.adContainer.Children.Count > 0)
                {
                    this.adContainer.Children.Clear();
                }
                this.adContainer.Children.Add(App.AdBanner);
            }
        }

        /// <summary>
        /// Public, so code outside the page can strip the banner too. It does nothing when
        /// App.IsShowAD is false, even if the container still holds children.
        /// </summary>
        public void RemoveAD()
        {
            if (App.IsShowAD && this.adContainer.Children.Count > 0)
            {
                this.adContainer.Children.Clear();
            }
        }


        #region  资格证


        private void btnKeYun_Clicked(object sender, System.EventArgs e)
        {
            // The handlers in this region fill only the KeMu01 fields and set every KeMu04 field
            // to zero. Here, 90 questions at 1 point each give at most 90 points against a pass
            // score of 80, and each error deducts 1.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "客运从业资格考试",
                ID = 8,
                Name = "2017版",
                SubjectID = 6 ,

                KeMu01_ID = 15,
                KeMu01_Exam_ScorePerCorrect = 1,
                KeMu01_Exam_DeductionPerError = 1,
                KeMu01_Exam_PassScore = 80,
                KeMu01_Exam_QuestionNumber = 90,
                KeMu01_Exam_TimeLength = 3600,

                KeMu04_ID = 0,
                KeMu04_Exam_ScorePerCorrect = 0,
                KeMu04_Exam_DeductionPerError = 0,
                KeMu04_Exam_PassScore = 0,
                KeMu04_Exam_QuestionNumber = 0,
                KeMu04_Exam_TimeLength = 0
            };

            Navigate();
        }

        private void btnHuoYun_Clicked(object sender, System.EventArgs e)
        {
            // Same settings as the previous handler apart from the names and IDs: version ID 9,
            // SubjectID 7, KeMu01_ID 16.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "货运从业资格考试",
                ID = 9,
                Name = "2017版",
                SubjectID = 7 ,

                KeMu01_ID = 16,
                KeMu01_Exam_ScorePerCorrect = 1,
                KeMu01_Exam_DeductionPerError = 1,
                KeMu01_Exam_PassScore = 80,
                KeMu01_Exam_QuestionNumber = 90,
                KeMu01_Exam_TimeLength = 3600,

                KeMu04_ID = 0,
                KeMu04_Exam_ScorePerCorrect = 0,
                KeMu04_Exam_DeductionPerError = 0,
                KeMu04_Exam_PassScore = 0,
                KeMu04_Exam_QuestionNumber = 0,
                KeMu04_Exam_TimeLength = 0
            };

            Navigate();
        }

        private void btnWeiXianPin_Clicked(object sender, System.EventArgs e)
        {
            // This version sets more questions and a higher bar than its neighbours: 100 questions
            // at 1 point, pass score 90, and a KeMu01 time length of 5400 against 3600 for the
            // first two.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "危险品从业资格考试",
                ID = 10,
                Name = "2017版",
                SubjectID = 8 ,

                KeMu01_ID = 17,
                KeMu01_Exam_ScorePerCorrect = 1,
                KeMu01_Exam_DeductionPerError = 1,
                KeMu01_Exam_PassScore = 90,
                KeMu01_Exam_QuestionNumber = 100,
                KeMu01_Exam_TimeLength = 5400,

                KeMu04_ID = 0,
                KeMu04_Exam_ScorePerCorrect = 0,
                KeMu04_Exam_DeductionPerError = 0,
                KeMu04_Exam_PassScore = 0,
                KeMu04_Exam_QuestionNumber = 0,
                KeMu04_Exam_TimeLength = 0
            };

            Navigate();
        }

        private void btnJiaoLianYuan_Clicked(object sender, System.EventArgs e)
        {
            // Has 100 questions at 1 point each but keeps the pass score at 80, so up to 20 points
            // can be missed.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "教练员从业资格考试",
                ID = 11,
                Name = "2017版",
                SubjectID = 9 ,

                KeMu01_ID = 18,
                KeMu01_Exam_ScorePerCorrect = 1,
                KeMu01_Exam_DeductionPerError = 1,
                KeMu01_Exam_PassScore = 80,
                KeMu01_Exam_QuestionNumber = 100,
                KeMu01_Exam_TimeLength = 3600,

                KeMu04_ID = 0,
                KeMu04_Exam_ScorePerCorrect = 0,
                KeMu04_Exam_DeductionPerError = 0,
                KeMu04_Exam_PassScore = 0,
                KeMu04_Exam_QuestionNumber = 0,
                KeMu04_Exam_TimeLength = 0
            };

            Navigate();
        }

        private void btnChuZuChe_Clicked(object sender, System.EventArgs e)
        {
            // Uses 90 questions with a pass score of 80, like the first two, but a shorter time
            // length of 2700.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "出租车从业资格考试",
                ID = 12,
                Name = "2017版",
                SubjectID = 10 ,

                KeMu01_ID = 19,
                KeMu01_Exam_ScorePerCorrect = 1,
                KeMu01_Exam_DeductionPerError = 1,
                KeMu01_Exam_PassScore = 80,
                KeMu01_Exam_QuestionNumber = 90,
                KeMu01_Exam_TimeLength = 2700,

                KeMu04_ID = 0,
                KeMu04_Exam_ScorePerCorrect = 0,
                KeMu04_Exam_DeductionPerError = 0,
                KeMu04_Exam_PassScore = 0,
                KeMu04_Exam_QuestionNumber = 0,
                KeMu04_Exam_TimeLength = 0
            };

            Navigate();
        }


        /// <summary>
        /// The view model receives the version ID (for example 8 for the first handler), not the
        /// SubjectID (6). The page title comes from AppName. The Task returned by PushAsync is not
        /// awaited, so the handler returns before the push completes.
        /// </summary>
        private void Navigate()
        {
            this.Navigation.PushAsync(new CategoryTypeListView
            {
                BindingContext = new CategoryTypeListViewModel(App.CurrentSubjectVersion.ID),
                Title = App.CurrentSubjectVersion.AppName,
            });
        }

        #endregion




        private void btn_JSZ_XiaoQiChe_Clicked(object sender, System.EventArgs e)
        {
            // Sets both parts. KeMu01 has 100 questions at 1 point and KeMu04 has 50 at 2 points,
            // so each part tops out at 100 against a pass score of 90.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "小汽车考试",
                ID = 3,
                Name = "2017版",
                SubjectID = 1,

                KeMu01_ID = 4,
                KeMu01_Exam_ScorePerCorrect = 1,
                KeMu01_Exam_DeductionPerError = 1,
                KeMu01_Exam_PassScore = 90,
                KeMu01_Exam_QuestionNumber = 100,
                KeMu01_Exam_TimeLength = 2700,

                KeMu04_ID = 6,
                KeMu04_Exam_ScorePerCorrect = 2,
                KeMu04_Exam_DeductionPerError = 2,
                KeMu04_Exam_PassScore = 90,
                KeMu04_Exam_QuestionNumber = 50,
                KeMu04_Exam_TimeLength = 1800
            };

            Navigate();
        }

        private void btn_JSZ_HuoChe_Clicked(object sender, System.EventArgs e)
        {
            // Same scoring as the previous handler. Only the names and IDs differ: version 6,
            // SubjectID 4, part IDs 11 and 13.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "货车考试",
                ID = 6,
                Name = "2017版",
                SubjectID = 4,

                KeMu01_ID = 11,
                KeMu01_Exam_ScorePerCorrect = 1,
                KeMu01_Exam_DeductionPerError = 1,
                KeMu01_Exam_PassScore = 90,
                KeMu01_Exam_QuestionNumber = 100,
                KeMu01_Exam_TimeLength = 2700,

                KeMu04_ID = 13,
                KeMu04_Exam_ScorePerCorrect = 2,
                KeMu04_Exam_DeductionPerError = 2,
                KeMu04_Exam_PassScore = 90,
                KeMu04_Exam_QuestionNumber = 50,
                KeMu04_Exam_TimeLength = 1800
            };

            Navigate();
        }

        private void btn_JSZ_KeChe_Clicked(object sender, System.EventArgs e)
        {
            // Same scoring again, with version 5, SubjectID 3 and part IDs 10 and 12. The version
            // ID and SubjectID do not follow button order, so each pair is kept as written.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "客车考试",
                ID = 5,
                Name = "2017版",
                SubjectID = 3,

                KeMu01_ID = 10,
                KeMu01_Exam_ScorePerCorrect = 1,
                KeMu01_Exam_DeductionPerError = 1,
                KeMu01_Exam_PassScore = 90,
                KeMu01_Exam_QuestionNumber = 100,
                KeMu01_Exam_TimeLength = 2700,

                KeMu04_ID = 12,
                KeMu04_Exam_ScorePerCorrect = 2,
                KeMu04_Exam_DeductionPerError = 2,
                KeMu04_Exam_PassScore = 90,
                KeMu04_Exam_QuestionNumber = 50,
                KeMu04_Exam_TimeLength = 1800
            };

            Navigate();
        }

        private void btn_JSZ_MoTuoChe_Clicked(object sender, System.EventArgs e)
        {
            // Here both parts use the 50-question, 2-point layout. For KeMu01 that means 50 × 2 =
            // 100 possible points, a pass score of 90, and a time length of 1800 instead of 2700.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "摩托车考试",
                ID = 4,
                Name = "2017版",
                SubjectID = 2,

                KeMu01_ID = 8,
                KeMu01_Exam_ScorePerCorrect = 2,
                KeMu01_Exam_DeductionPerError = 2,
                KeMu01_Exam_PassScore = 90,
                KeMu01_Exam_QuestionNumber = 50,
                KeMu01_Exam_TimeLength = 1800,

                KeMu04_ID = 9,
                KeMu04_Exam_ScorePerCorrect = 2,
                KeMu04_Exam_DeductionPerError = 2,
                KeMu04_Exam_PassScore = 90,
                KeMu04_Exam_QuestionNumber = 50,
                KeMu04_Exam_TimeLength = 1800
            };

            Navigate();
        }

        private void btn_JSZ_HuiFu_Clicked(object sender, System.EventArgs e)
        {
            // Fills only KeMu01, like the handlers in the region above: 100 questions at 1 point,
            // pass score 90, time length 2700. Every KeMu04 field is zero.
            App.CurrentSubjectVersion = new SubjectVersion
            {
                AppName = "恢复驾驶资格考试",
                ID = 7,
                Name = "2017版",
                SubjectID = 5 ,

                KeMu01_ID = 14,
                KeMu01_Exam_ScorePerCorrect = 1,
                KeMu01_Exam_DeductionPerError = 1,
                KeMu01_Exam_PassScore = 90,
                KeMu01_Exam_QuestionNumber = 100,
                KeMu01_Exam_TimeLength = 2700,

                KeMu04_ID = 0,
                KeMu04_Exam_ScorePerCorrect = 0,
                KeMu04_Exam_DeductionPerError = 0,
                KeMu04_Exam_PassScore = 0,
                KeMu04_Exam_QuestionNumber = 0,
                KeMu04_Exam_TimeLength = 0
            };

            Navigate();
        }
    }
}
