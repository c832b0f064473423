/*
 * Snapshot of a practice or exam session: current question number, title, practice type, remaining
 * exam time and the session's question items.
 */
using System.Collections.Generic;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Common
{
    public class TracePracticeData
    {
        /// <summary>
        /// Presumably matches TestQuestionItem.QuestionNumber of the item being shown.
        /// </summary>
        public int CurrentQuestionNumber { get; set; }
        public string Title { get; set; }
        public PracticeType PracticeType { get; set; }
        public int RemainTimeLengthForExam { get; set; }
        public List<TestQuestionItem> TestQuestionItems { get; set; }
    }
}
