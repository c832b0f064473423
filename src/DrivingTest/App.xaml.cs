/*
 * Sets up the app's shared static state, the local database, dialog messaging and the first page
 * at startup. The constructor runs its steps in a fixed order: it subscribes the alert, question
 * and choice message handlers, fills the static settings and the default user and subject version,
 * blocks until the database is initialised with DBVersion, picks a root page by platform and
 * settings, and then creates the ad banner. Other code reads static members such as
 * CurrentSubjectVersion, AdBanner and IsShowAD once this constructor has finished.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrivingTest
{
	public partial class App : Application
    {
        #region 横幅广告

        /// <summary>
        /// Shared banner that stays null until InitAD runs at the end of the constructor.
        /// </summary>
        public static Xamarinos.AdMob.Forms.AdBanner AdBanner;

        public static bool IsShowAD;

        #endregion

        #region App属性

        /// <summary>
        /// A single shared instance for the whole run, created when the class is first used.
        /// </summary>
        public static Classes.EntityModels.TesterAnswerTrace TesterAnswerTrace = new Classes.EntityModels.TesterAnswerTrace();

        public static bool IsAllInOne { get; private set; }

        public static bool IsFreeApp { get; private set; }

        public static double AppVersion { get; private set; }

        public static double DBVersion { get; private set; }

        public static PublishToAppStore PublishToAppStore;

        public static GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.User CurrentUser { get; set; }

        public static GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.SubjectVersion CurrentSubjectVersion { get; set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// Must run before InitDatabase and the root page choice, because DBVersion, IsAllInOne and
        /// CurrentSubjectVersion are read there; without it DBVersion would still be 0.
        /// </summary>
        private void CustomInitialApplication()
        {
            PublishToAppStore = PublishToAppStore.Google_Android_GooglePlay;// 程序发布哪个市场的类型

            IsAllInOne = true;
            AppVersion = 1.7;
            DBVersion = 1.1;

            IsFreeApp = true;

            CurrentUser = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.User() { ID = 1, Name = "默认用户" };

            // Default subject version with every exam figure set to 0; its AppName and ID steer
            // the root page choice when IsAllInOne is false.
            CurrentSubjectVersion = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.SubjectVersion()
            {
                AppName = "驾考一点通",
                ID = 0,
                Name = "驾考一点通",
                SubjectID = 0,
                KeMu01_ID = 0,
                KeMu01_Exam_ScorePerCorrect = 0,
                KeMu01_Exam_DeductionPerError = 0,
                KeMu01_Exam_PassScore = 0,
                KeMu01_Exam_QuestionNumber = 0,
                KeMu01_Exam_TimeLength = 0,
                KeMu04_ID = 0,
                KeMu04_Exam_ScorePerCorrect = 0,
                KeMu04_Exam_DeductionPerError = 0,
                KeMu04_Exam_PassScore = 0,
                KeMu04_Exam_QuestionNumber = 0,
                KeMu04_Exam_TimeLength = 0
            };
        }

        public App()
		{
			InitializeComponent();
            SubscribeToDisplayAlertMessages();
            CustomInitialApplication();
            // Blocks here until the database is ready, so no page created below can read it before
            // initialisation.
            InitDatabase(DBVersion);//初始化数据库

            // The root page of your application
            if (Device.RuntimePlatform == "Android")
            {
                MainPage = new Views.SplashView();
            }
            else
            {
                NavigationPage navigationPage;
                // IsAllInOne is set to true in CustomInitialApplication, so with the current
                // settings this branch is the one taken.
                if (IsAllInOne)
                {
                    var aioView = new Views.SubjectListView() {  Title = "返回" };
                    navigationPage = new NavigationPage(aioView);
                }//学习备考
                else if (CurrentSubjectVersion.AppName == "驾驶员从业资格考试")
                {
                    var congYeZiGeView = new Views.CongYeZiGeListView() { Title = "返回" };
                    navigationPage = new NavigationPage(congYeZiGeView);
                }//从业资格
                else
                {
                    var ctlView = new Views.CategoryTypeListView() { BindingContext = new ViewModels.CategoryTypeListViewModel(CurrentSubjectVersion.ID), Title = "返回" };
                    navigationPage = new NavigationPage(ctlView);
                }

                navigationPage.BarBackgroundColor = Xamarin.Forms.Color.FromHex("547799");
                navigationPage.BarTextColor = Xamarin.Forms.Color.White;
                MainPage = navigationPage;
            }
            //初始化广告
            InitAD();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }

        private void InitAD()
        {
            IsShowAD = true;

            if (Device.RuntimePlatform == "iOS")
            {
                IsShowAD = true;
            }
            else if (Device.RuntimePlatform == "UWP")
            {
                IsShowAD = true;
            }

            if (IsShowAD)
            {
                //Android banner广告id
                string adIdAndroid = "ca-app-pub-0000000000000000/0000000000";
                //IPad banner广告id
                string adIdiOSiPad = "ca-app-pub-0000000000000000/1111111111";
                App.AdBanner = new Xamarinos.AdMob.Forms.AdBanner();
                App.AdBanner.VerticalOptions = LayoutOptions.End;
                // On iOS tablets the iPad ad ID is used; iOS phones, other iOS idioms and every
                // other platform use the first ID.
                if (Device.RuntimePlatform == "iOS")
                {
                    switch (Device.Idiom)
                    {
                        case TargetIdiom.Phone:
                            App.AdBanner.AdID = adIdAndroid;
                            break;
                        case TargetIdiom.Tablet:
                            App.AdBanner.AdID = adIdiOSiPad;
                            break;
                        default:
                            App.AdBanner.AdID = adIdAndroid;
                            break;
                    }
                }
                else
                {
                    App.AdBanner.AdID = adIdAndroid;
                }
            }
        }

        private void InitDatabase(double dbVersion)
        {
            // Task.Run moves Init onto a thread pool thread and .Result waits for it; the returned
            // value is not checked.
            var initDbResult = System.Threading.Tasks.Task.Run(() => DependencyService.Get<Services.IInitDatabase>().Init(dbVersion)).Result;
        }

        private static void SubscribeToDisplayAlertMessages()
        {
            // Each handler shows a dialog on the current main page; if there is no current app or
            // main page the task is null, and OnCompleted is not called.
            FormsToolkit.MessagingService.Current.Subscribe<FormsToolkit.MessagingServiceAlert>(ViewModels.Base.MessageKeys.DisplayAlert, async (service, info) =>
            {
                var task = Xamarin.Forms.Application.Current?.MainPage?.DisplayAlert(info.Title, info.Message, info.Cancel);
                if (task == null)
                    return;

                await task;
                info?.OnCompleted?.Invoke();
            });

            FormsToolkit.MessagingService.Current.Subscribe<FormsToolkit.MessagingServiceQuestion>(ViewModels.Base.MessageKeys.DisplayQuestion, async (service, info) =>
            {
                var task = Xamarin.Forms.Application.Current?.MainPage?.DisplayAlert(info.Title, info.Question, info.Positive, info.Negative);
                if (task == null)
                    return;

                // True when the positive button was chosen.
                var result = await task;
                info?.OnCompleted?.Invoke(result);
            });

            FormsToolkit.MessagingService.Current.Subscribe<FormsToolkit.MessagingServiceChoice>(ViewModels.Base.MessageKeys.DisplayChoice, async (service, info) =>
            {
                var task = Xamarin.Forms.Application.Current?.MainPage?.DisplayActionSheet(info.Title, info.Cancel, info.Destruction, info.Items);
                if (task == null)
                    return;

                // The text of the tapped item or button is passed on to the sender's callback.
                var result = await task;
                info?.OnCompleted?.Invoke(result);
            });
        }
        #endregion
    }
}
