/*
 * Modes for showing a question. The question view models treat Exam like Practice, and ViewError
 * like View.
 */
namespace DrivingTest.ViewModels
{
    /// <summary>
    /// 当前学习题目的模式
    /// </summary>
    public enum QuestionStduyModel
    {
        UnDefine = 0,
        Exam = 1,
        Practice = 2,
        View = 3,
        ViewError = 4,
        Marked = 5
    }
}
