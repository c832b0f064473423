/*
 * These tests check each user-facing feature by driving the app with scripted commands through Do,
 * which returns the rendered screen as text, and then checking the screen, App state or the
 * database. They cover the launch screen and licence menus, chapter practice, single and multiple
 * choice, swiping, the mock exam, saving and managing error groups, and two pages set as the main
 * page directly. Converters and the data layer are called directly against the shipped question
 * bank. TestQuestionItem turns a business question into the entity that the converters take.
 */
using System;
using System.IO;
using System.Linq;
using DrivingTest.Classes.EntityModels;
using DrivingTest.Console;
using DrivingTest.Converters;
using DrivingTest.Helpers;
using DrivingTest.Views;
using Xamarin.Forms;
using Xunit;
using BusinessObject = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject;
using Database = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;
using EntityModel = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace DrivingTest.Tests
{
    /// <summary>
    /// One test for each thing the app lets a user do.
    /// </summary>
    public class UseTests : AppTest
    {
        [Fact]
        public void StartShowsTheSplashThenTheSubjectListWithTheAd()
        {
            // Before any wait, the screen holds only the launch image.
            Assert.Equal("image: icon_launchscreen.png", Phone.Screen());
            // After three seconds the subject list appears and ends with an ad line. The database
            // file now exists and its version is 1.1.
            var screen = Do("wait 3");
            Assert.Contains("[小汽车]", screen);
            Assert.Contains("[出租车]", screen);
            Assert.EndsWith("[ad ca-app-pub-0000000000000000/0000000000]", screen);
            Assert.True(File.Exists(new InitDatabase().GetLocalFilePath("db.db3")));
            Assert.Equal(1.1, Settings.DBVersion);
        }

        [Fact]
        public void ChoosingALicenceOpensItsMenu()
        {
            var screen = Do("wait 3", "tap 客运");
            // The \r characters are removed so that the multi-line expectation matches whatever
            // line endings the screen text uses.
            Assert.Contains("客运从业资格考试\n[模拟考试]\n[章节练习]\n[错题库]", screen.Replace("\r", ""));
            // Choosing 客运 makes subject version 8 current.
            Assert.Equal(8, App.CurrentSubjectVersion.ID);
            screen = Do("back", "tap 小汽车");
            Assert.Contains("[科目一：模拟考试]\n[科目一：章节练习]\n[科目四：模拟考试]\n[科目四：章节练习]", screen.Replace("\r", ""));
        }

        [Fact]
        public void TheQualificationListOpensTheChosenQualification()
        {
            Do("wait 3");
            // The qualification list is set as the main page directly, wrapped in a NavigationPage
            // so that a tap can push the chosen qualification.
            OnUi(() => Application.Current.MainPage = new NavigationPage(new CongYeZiGeListView()));
            var screen = Do("tap 危险品从业资格");
            Assert.Contains("危险品从业资格考试", screen);
            // Choosing 危险品从业资格 sets the current version's 科目一 ID to 17.
            Assert.Equal(17, App.CurrentSubjectVersion.KeMu01_ID);
        }

        [Fact]
        public void ChapterPracticeShowsTheChapterQuestions()
        {
            var screen = Do("wait 3", "tap 小汽车", "tap 科目一：章节练习");
            Assert.Contains("- 第二章 道路通行条件及通行规定", screen);
            // Opening the first chapter shows its first question, with each option drawn as an
            // unpicked option image.
            screen = Do("tap 第一章");
            Assert.Contains("[结束练习]", screen);
            Assert.Contains("驾驶机动车上路行驶，驾驶人应当随车携带什么证件？", screen);
            Assert.Contains("- image: question_option_b_normal.png 机动车驾驶证", screen);
        }

        [Fact]
        public void ARightSingleChoiceAnswerIsRecordedAndTurnsThePage()
        {
            var screen = Do("wait 3", "tap 小汽车", "tap 科目一：章节练习", "tap 第一章", "tap 机动车驾驶证");
            // The page count grows from 1 of 2 to 2 of 3 after a right answer because the page
            // ahead is built when the page turns.
            Assert.Contains("page 2 of 3", screen);
            Assert.Equal(TesterAnswerResult.Correct, App.TesterAnswerTrace.GetAnswerResult(1));
            // Going back shows the answered question with its right option marked and the answer
            // letter B.
            screen = Do("prev");
            Assert.Contains("- image: question_option_answer_correct.png 机动车驾驶证", screen);
            Assert.Contains("答案：B", screen);
        }

        [Fact]
        public void AMultipleChoiceAnswerIsConfirmedOnceTwoArePicked()
        {
            var screen = Do("wait 3", "tap 小汽车", "tap 科目一：章节练习", "tap 第一章", "next", "tap 驾车时手持电话通话");
            // One picked option is not enough to confirm a multiple-choice answer.
            Assert.DoesNotContain("[确认]", screen);
            // With two or more options picked, 确认 appears.
            screen = Do("tap 不按规定系安全带", "tap 超速行驶");
            Assert.Contains("[确认]", screen);
            // Confirming A, B and D records question 2 as right and turns to the last page.
            screen = Do("tap 确认");
            Assert.Contains("page 3 of 3", screen);
            Assert.Equal(TesterAnswerResult.Correct, App.TesterAnswerTrace.GetAnswerResult(2));
        }

        [Fact]
        public void SwipingBuildsThePageAheadAndMovesTheAd()
        {
            var screen = Do("wait 3", "tap 小汽车", "tap 科目一：章节练习", "tap 第一章");
            Assert.Contains("page 1 of 2", screen);
            screen = Do("next");
            Assert.Contains("page 2 of 3", screen);
            Assert.Contains("[ad ", screen);
            // The practice holds three pages, and only the middle one, which is current after the
            // swipe, holds the ad in its adContainer.
            Assert.Equal(new[] { 0, 1, 0 }, OnUi(() => Practice.Children.Select(p => p.FindByName<Grid>("adContainer").Children.Count).ToArray()));
            Assert.Contains("page 1 of 3", Do("prev"));
        }

        [Fact]
        public void TheMockExamCountsDownAndScoresTheRightAnswers()
        {
            var screen = Do("wait 3", "tap 小汽车", "tap 科目一：模拟考试", "wait 3");
            // The exam takes its length from the exam config, which is 2700 seconds for version 3,
            // so after three seconds the clock reads 44:5x.
            Assert.Contains("== 44:5", screen);
            Assert.Contains("[交卷]", screen);
            // The exam draws 6 questions, and answering one of them rightly gives a summary of 6
            // questions, 1 right, 0 wrong and 1 point.
            Assert.Equal(6, new Database.Question().GetQuestionsIDAndTypeID(4, 100).Count);
            AnswerRightly();
            screen = Do("tap 交卷");
            Assert.Contains("!! 您一共回答了6题，答对1题，答错0题，得1分，是否将错题保存到错题库？ [是] [否]", screen);
        }

        [Fact]
        public void WrongAnswersAreSavedToANamedGroup()
        {
            var screen = Do("wait 3", "tap 小汽车", "tap 科目一：章节练习", "tap 第一章", "tap 身份证", "tap 结束练习");
            // Ending after one wrong answer counts all 3 questions of the chapter and offers to
            // save.
            Assert.Contains("!! 您一共回答了3题，答对0题，答错1题，是否将错题保存到错题库？ [是] [否]", screen);
            // Saving under a typed name stores one group for user 1 and subject version 3, and
            // that group holds question 1.
            screen = Do("choose 是", "type 第一次练习", "tap 保存");
            Assert.Contains("- 第一章 道路交通安全法律、法规和规章", screen);
            var group = new Database.ErrorStoreGroup().GetList(1, 3).Single();
            Assert.Equal("第一次练习", group.Name);
            Assert.Equal(1, new Database.ErrorStoreQuestion().GetList(group.ID).Single().QuestionID);
        }

        [Fact]
        public void TheErrorStoreViewsPractisesAndDeletesGroups()
        {
            var groups = new Database.ErrorStoreGroup();
            var questions = new Database.ErrorStoreQuestion();
            // Two groups are seeded for the same user and subject version, and only the second
            // one, with ID 2, gets a stored wrong answer.
            groups.Add(new EntityModel.ErrorStoreGroup { ID = 1, UserID = 1, SubjectVersionID = 3, Name = "旧的错题", RecordTime = DateTime.Now });
            groups.Add(new EntityModel.ErrorStoreGroup { ID = 2, UserID = 1, SubjectVersionID = 3, Name = "新的错题", RecordTime = DateTime.Now });
            questions.Add(new EntityModel.ErrorStoreQuestion { ID = 1, ErrorStoreGroupID = 2, QuestionID = 4, Answer = "12", RecordTime = DateTime.Now });

            var screen = Do("wait 3", "tap 小汽车", "tap 错题库");
            // The group added second is listed first.
            Assert.Contains("- 新的错题\n- 旧的错题", screen.Replace("\r", ""));
            // Viewing shows the stored question with its right option marked and a return button.
            screen = Do("tap 新的错题", "choose 查看错题");
            Assert.Contains("[返回]", screen);
            Assert.Contains("- image: question_option_answer_correct.png 禁止通行", screen);
            // Continuing to practise shows the same question again with its options unpicked.
            screen = Do("tap 返回", "tap 新的错题", "choose 继续练习");
            Assert.Contains("[结束练习]", screen);
            Assert.Contains("- image: question_option_a_normal.png 禁止通行", screen);
            // Deleting a group removes it from the list and removes its stored questions as well.
            screen = Do("back", "tap 新的错题", "choose 删除错题集");
            Assert.DoesNotContain("新的错题", screen);
            Assert.Empty(questions.GetList(2));
        }

        [Fact]
        public void TheTemplateStartPageEnablesChapterPracticeOnceTheDatabaseIsReady()
        {
            Do("wait 3");
            // Once the database is ready, the template start page shows only the chapter practice
            // button, and tapping it replaces the main page with the category list.
            OnUi(() => Application.Current.MainPage = new MainPage());
            Assert.Equal("[章节练习]", Phone.Screen());
            Do("tap 章节练习");
            Assert.IsType<CategoryListView>(OnUi(() => Application.Current.MainPage));
        }

        [Fact]
        public void TheMediaPreviewPageShowsTheFileAndSizesTheAd()
        {
            Do("wait 3");
            var page = OnUi(() => (TestPage)(Application.Current.MainPage = new TestPage()));
            // The ad高100 button loads the question media into a web view at the platform base URL.
            var screen = Do("tap ad高100");
            Assert.Contains("webview: img 8e01807e_9404_48bb_859b_bbaf7d2d9038.gif at " + new WebViewBaseUrl().Get(), screen);
            Do("tap ad高50");
            // The ad高50 button resizes the ad box to 50.
            Assert.Equal(50, OnUi(() => page.FindByName<BoxView>("bvAD").HeightRequest));
        }

        [Fact]
        public void TheConvertersGiveWhatTheQuestionPagesBind()
        {
            var countToBool = (IValueConverter)Application.Current.Resources["CountToBoolConverter"];
            // The count converter gives true for a count of 1 and false for 0.
            Assert.Equal(true, countToBool.Convert(1, typeof(bool), null, null));
            Assert.Equal(false, countToBool.Convert(0, typeof(bool), null, null));
            Assert.Equal("多选:", new QuestionTypeToDescriptionConverter().Convert(QuestionType.MultipleChoice, typeof(string), null, null));
            var media = TestQuestionItem(4).QuestionMultimedias;
            // Question 4 has one media file; one converter returns its name, and the other builds
            // an img tag with "android_" put before the name, using the same base URL as the web
            // view.
            Assert.Equal("8e01807e_9404_48bb_859b_bbaf7d2d9038.gif", new QuestionMultimediasToOneFileNameConverter().Convert(media, typeof(string), null, null));
            var html = (HtmlWebViewSource)new QuestionMultimediasToOneHtmlWebViewSourceConverter().Convert(media, typeof(WebViewSource), null, null);
            Assert.Contains("<img src='android_8e01807e_9404_48bb_859b_bbaf7d2d9038.gif'", html.Html);
            Assert.Equal(new WebViewBaseUrl().Get(), html.BaseUrl);
        }

        [Fact]
        public void TheDataLayerReadsAndWritesTheShippedBank()
        {
            // The expected counts and values come from the shipped bank, for example ten subjects
            // and a 2700-second exam for version 3.
            Assert.Equal(10, new Database.Subject().GetList().Count());
            Assert.Equal(new[] { "科目一", "科目四" }, new Database.CategoryType().GetList(3).Select(t => t.Name));
            Assert.Equal(2, new Database.Category().GetList(3, 4).Count());
            Assert.Equal(2700, new Database.ExamConfig().Load(3).TimeLength);
            Assert.Equal(new[] { "1", "2", "3" }, new Database.QuestionMapping().GetQuestionsIDAndTypeID(1).Select(q => q.C1));
            Assert.Equal(3, new Database.Question().GetQuestionsID(3, 4, 3).Count());

            var question = new BusinessObject.Question(2);
            question.Load();
            // Question 2 loads as multiple choice with four options, and A, B and D as its right
            // answers.
            Assert.Equal(BusinessObject.QuestionType.Multiple, question.QuestionType);
            Assert.Equal(new[] { "A", "B", "D" }, question.CorrectAnswers);
            Assert.Equal(4, question.QuestionOptions.Count);

            var groups = new Database.ErrorStoreGroup();
            // On an empty table GetNewID gives 1, so Delete(1) removes the group just added.
            groups.Add(new EntityModel.ErrorStoreGroup { ID = groups.GetNewID(), UserID = 1, SubjectVersionID = 3, Name = "错题", RecordTime = new DateTime(2026, 12, 13) });
            Assert.Equal(new DateTime(2026, 12, 13), groups.GetList(1, 3).Single().RecordTime);
            groups.Delete(1);
            Assert.Empty(groups.GetList(1, 3));
        }

        /// <summary>
        /// Loads question id through the business layer and converts it into the entity that the
        /// media converters take.
        /// </summary>
        static Classes.EntityModels.Question TestQuestionItem(int id)
        {
            return BusinessObject.TestQuestionItem.ConvertToQuestion(new BusinessObject.Question(id));
        }
    }
}
