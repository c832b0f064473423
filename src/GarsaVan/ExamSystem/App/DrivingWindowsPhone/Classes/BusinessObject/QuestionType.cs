/*
 * Lists the question answer formats; UnDefine, declared first, is the zero default value.
 */
using System;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject
{
    public enum QuestionType
    {
        UnDefine,
        Single,
        Multiple,
        YesOrNo
    }
}
