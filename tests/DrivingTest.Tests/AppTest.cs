using System;
using System.IO;
using System.Linq;
using DrivingTest.Console;
using DrivingTest.Views;
using Stubs.Phone;
using Xamarin.Forms;
using Xunit;
using Database = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;

// Xamarin.Forms keeps static state (Application.Current, DependencyService, MessagingCenter).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrivingTest.Tests
{
    /// <summary>
    /// Starts the app as Program.Main does, in a fresh local folder, and drives it with the
    /// commands a user types.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly Phone Phone;

        protected AppTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            Phone = Program.Start();
        }

        /// <summary>
        /// Runs the commands in order and returns the last screen.
        /// </summary>
        protected string Do(params string[] commands)
        {
            string screen = null;
            foreach (var command in commands)
            {
                screen = Phone.Do(command);
                // On a busy machine the splash's delay can fire late: wait on until it has.
                for (int i = 0; i < 50 && command.StartsWith("wait") && OnUi(() => Application.Current.MainPage is SplashView); i++)
                    screen = Phone.Do("wait 0.1");
            }
            return screen;
        }

        protected T OnUi<T>(Func<T> work)
        {
            return Phone.OnUi(work);
        }

        protected PracticeListView Practice
        {
            get { return OnUi(() => ((NavigationPage)Application.Current.MainPage).CurrentPage as PracticeListView); }
        }

        /// <summary>
        /// Taps the right options of the question shown, and 确认 where it has several.
        /// </summary>
        protected string AnswerRightly()
        {
            var id = OnUi(() => ((IBaseQuestionView)Practice.CurrentPage).GetQuestionID());
            var right = new Database.QuestionOption().GetList(id).Where(o => o.IsCorrect).Select(o => "tap " + o.Content).ToList();
            if (right.Count > 1)
                right.Add("tap 确认");
            return Do(right.ToArray());
        }

        public void Dispose()
        {
            Phone.Dispose();
        }
    }
}
