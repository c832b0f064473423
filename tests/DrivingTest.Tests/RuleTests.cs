/*
 * These tests drive the app with scripted phone commands through Do, which returns the rendered
 * screen as text, and check both that text and the state left behind in the answer trace, the
 * error store tables and the settings. Scripts that use the interface begin with "wait 3" to get
 * past the launch screen. The last two tests skip the interface and call the data layer directly,
 * to check how new IDs are chosen and when database initialisation rebuilds the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DrivingTest.Classes.EntityModels;
using DrivingTest.Console;
using DrivingTest.Helpers;
using DrivingTest.Utility;
using Xunit;
using Database = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;
using EntityModel = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace DrivingTest.Tests
{
    /// <summary>
    /// The rules, branches and error paths that those uses rest on.
    /// </summary>
    public class RuleTests : AppTest
    {
        /// <summary>
        /// Option image shown on an option that is marked right once a question is answered; the
        /// assertions join it with the option text.
        /// </summary>
        const string Correct = "question_option_answer_correct.png";
        /// <summary>
        /// Option image shown on a picked option that is wrong.
        /// </summary>
        const string Error = "question_option_answer_error.png";

        [Fact]
        public void AMultipleChoiceAnswerIsRightOnlyForTheExactSetOfRightOptions()
        {
            // Question 2: A, B and D are right.
            var screen = Do("wait 3", "tap 小汽车", "tap 科目一：章节练习", "tap 第一章", "next", "tap 驾车时手持电话通话", "tap 超速行驶", "tap 超速行驶");
            Assert.Contains("- image: question_option_d_normal.png 超速行驶", screen);
            Assert.DoesNotContain("[确认]", screen);
            // Picking A and B gives two options, which brings up 确认; A and B alone miss D, so the
            // answer is marked wrong and D shows the answer image instead of the right one.
            screen = Do("tap 不按规定系安全带", "tap 确认");
            Assert.Contains("page 2 of 3", screen);
            Assert.Contains("- image: " + Correct + " 驾车时手持电话通话", screen);
            Assert.Contains("- image: question_option_c_normal.png 按规定车道行驶", screen);
            Assert.Contains("- image: question_option_d_answer.png 超速行驶", screen);
            Assert.Equal(TesterAnswerResult.Error, App.TesterAnswerTrace.GetAnswerResult(2));

            // All four options are picked this time, which is too many: C is marked as an error
            // and question 2 is still recorded as wrong.
            screen = Do("back", "tap 第一章", "next", "tap 驾车时手持电话通话", "tap 不按规定系安全带", "tap 按规定车道行驶", "tap 超速行驶", "tap 确认");
            Assert.Contains("- image: " + Error + " 按规定车道行驶", screen);
            Assert.Contains("- image: " + Correct + " 超速行驶", screen);
            Assert.Equal(TesterAnswerResult.Error, App.TesterAnswerTrace.GetAnswerResult(2));
        }

        [Fact]
        public void AWrongSingleChoiceAnswerIsMarkedAndKeepsThePage()
        {
            // The second tap lands on the right option after a wrong one, but the page stays at 1
            // of 2 and the first pick stays marked as an error, with the explanation shown.
            var screen = Do("wait 3", "tap 小汽车", "tap 科目一：章节练习", "tap 第一章", "tap 身份证", "tap 机动车驾驶证");
            Assert.Contains("page 1 of 2", screen);
            Assert.Contains("- image: " + Error + " 身份证", screen);
            Assert.Contains("- image: " + Correct + " 机动车驾驶证", screen);
            Assert.Contains("解释：驾驶机动车上路，驾驶人应随身携带机动车驾驶证。", screen);
            Assert.Equal(TesterAnswerResult.Error, App.TesterAnswerTrace.GetAnswerResult(1));
        }

        [Fact]
        public void PracticeAllRightIsPraisedAndNoLeavesWithoutSaving()
        {
            // Three right answers in a row end on the last page, and ending the practice gives
            // praise instead of a save prompt.
            Do("wait 3", "tap 小汽车", "tap 科目一：章节练习", "tap 第一章");
            AnswerRightly();
            AnswerRightly();
            Assert.Contains("page 3 of 3", AnswerRightly());
            Assert.Contains("!! 提示 恭喜您，全部答对了！ [确认]", Do("tap 结束练习"));
            Assert.Contains("- 第一章", Do("choose 确认"));

            // A wrong answer followed by 否 at the save prompt goes back to the chapter list and
            // stores no group for user 1 and subject version 3.
            Assert.Contains("- 第一章", Do("tap 第一章", "tap 身份证", "tap 结束练习", "choose 否"));
            Assert.Empty(new Database.ErrorStoreGroup().GetList(1, 3));
        }

        [Fact]
        public void AnExamAllRightScoresEveryQuestion()
        {
            Do("wait 3", "tap 小汽车", "tap 科目四：模拟考试");
            AnswerRightly();
            AnswerRightly();
            // The score for two right answers in the 科目四 exam is 4.
            Assert.Contains("!! 提示 恭喜您，全部答对了，得4分！ [确认]", Do("tap 交卷"));
            Assert.Contains("[科目四：模拟考试]", Do("choose 确认"));
        }

        [Fact]
        public void TheExamEndsByTheBackButtonOrWhenTheTimeRunsOut()
        {
            Do("wait 3", "tap 小汽车");
            // The exam length is set after the licence is chosen and before the exam opens, so the
            // timer starts from 2 seconds and "wait 4" runs it out.
            App.CurrentSubjectVersion.KeMu01_Exam_TimeLength = 2;
            var screen = Do("tap 科目一：模拟考试", "back");
            Assert.Contains("!! 您还没有开始答题，确定要离开吗？ [是] [否]", screen);
            screen = Do("choose 否", "wait 4");
            Assert.Contains("== 00:00 ==", screen);
            // When the time runs out the clock reads 00:00 and the same leave prompt comes back,
            // just as it did for the back button.
            Assert.Contains("!! 您还没有开始答题，确定要离开吗？ [是] [否]", screen);
            Assert.Contains("[科目一：模拟考试]", Do("choose 是"));
        }

        [Fact]
        public void TheCountdownShowsHoursOnlyFromAnHourOn()
        {
            var texts = new List<string>();
            var timer = new ExamTimer();
            timer.Notify += (sender, e) => texts.Add(e.Info);
            // Starting from 3602 seconds, the first three notices are 01:00:01, 01:00:00 and then
            // 59:59. The hour part is shown only while at least 3600 seconds are left. Only the
            // first three are compared, because five seconds of waiting may add more.
            OnUi(() => { timer.Start(3602); return timer; });
            Do("wait 5");
            timer.Stop();
            Assert.Equal(new[] { "01:00:01", "01:00:00", "59:59" }, texts.GetRange(0, 3));
        }

        [Fact]
        public void SavingWithoutANameAsksForOneAndCancelLeaves()
        {
            Do("wait 3", "tap 小汽车", "tap 科目一：章节练习", "tap 第一章", "tap 身份证", "tap 结束练习", "choose 是");
            // Tapping 保存 with an empty name only gives a prompt; 取消 then leaves without writing a
            // group and clears the answer trace.
            Assert.Contains("!! 提示 请输入错题库名称！ [确认]", Do("tap 保存"));
            Assert.Contains("- 第一章", Do("choose 确认", "tap 取消"));
            Assert.Empty(new Database.ErrorStoreGroup().GetList(1, 3));
            Assert.Empty(App.TesterAnswerTrace.Answers);
        }

        [Fact]
        public void NewIDsFollowTheLargestOrStartAtOne()
        {
            var groups = new Database.ErrorStoreGroup();
            // An empty table gives 1.
            Assert.Equal(1, groups.GetNewID());
            groups.Add(new EntityModel.ErrorStoreGroup { ID = 3, UserID = 1, SubjectVersionID = 3, Name = "三", RecordTime = DateTime.Now });
            groups.Add(new EntityModel.ErrorStoreGroup { ID = 7, UserID = 1, SubjectVersionID = 3, Name = "七", RecordTime = DateTime.Now });
            // Otherwise the new ID is the largest ID plus one, with gaps ignored: IDs 3 and 7 give
            // 8, and ID 5 in the questions table gives 6.
            Assert.Equal(8, groups.GetNewID());

            var questions = new Database.ErrorStoreQuestion();
            Assert.Equal(1, questions.GetNewID());
            questions.Add(new EntityModel.ErrorStoreQuestion { ID = 5, ErrorStoreGroupID = 7, QuestionID = 1, Answer = "1", RecordTime = DateTime.Now });
            Assert.Equal(6, questions.GetNewID());
        }

        [Fact]
        public async Task InitMakesTheDatabaseAnewOnlyForANewerVersionOrAMissingFile()
        {
            var init = new InitDatabase();
            var groups = new Database.ErrorStoreGroup();
            groups.Add(new EntityModel.ErrorStoreGroup { ID = 1, UserID = 1, SubjectVersionID = 3, Name = "错题", RecordTime = DateTime.Now });
            // Init at version 1.1 keeps the existing file, so the added group is still there.
            Assert.True(await init.Init(1.1));
            Assert.Single(groups.GetList(1, 3));

            // A newer database version rebuilds the file, which drops the group and stores 1.2 as
            // the database version.
            Assert.True(await init.Init(1.2));
            Assert.Empty(groups.GetList(1, 3));
            Assert.Equal(1.2, Settings.DBVersion);

            // The app version is kept apart from the database version.
            groups.Add(new EntityModel.ErrorStoreGroup { ID = 2, UserID = 1, SubjectVersionID = 3, Name = "错题", RecordTime = DateTime.Now });
            Settings.AppVersion = 1.0;
            // Lowering the app version does not trigger a rebuild, because the check uses the
            // stored database version.
            Assert.True(await init.Init(1.2));
            Assert.Single(groups.GetList(1, 3));

            File.Delete(init.GetLocalFilePath("db.db3"));
            // With the file deleted, Init makes it again, and the subject table is filled from the
            // shipped bank.
            Assert.True(await init.Init(1.2));
            Assert.Equal(10, new Database.Subject().GetList().Count());
        }
    }
}
