/*
 * Lists the practice modes; UnDefine, declared first, is the zero default value.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Common
{
    public enum PracticeType
    {
        UnDefine,
        Exam,
        Practice,
        ViewForError
    }
}
