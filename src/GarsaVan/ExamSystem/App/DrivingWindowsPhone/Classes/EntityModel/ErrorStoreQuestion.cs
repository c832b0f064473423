/*
 * Row shape for ErrorStoreQuestion: one answered question inside an error-store group, inserted
 * field by field by the matching Database class.
 */
using System;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel
{
    public class ErrorStoreQuestion
    {
        public int ID { get; set; }
        public int ErrorStoreGroupID { get; set; }
        public int QuestionID { get; set; }
        /// <summary>
        /// 用户答案
        /// </summary>
        public string Answer { get; set; }
        /// <summary>
        /// 做卷时间
        /// </summary>
        public DateTime RecordTime { get; set; }
    }
}
