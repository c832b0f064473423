/*
 * Records the answers a tester submits: one TesterAnswer per question, holding the chosen option
 * ids and a Correct, Error or Unknow result. View models build a TesterAnswer for their question,
 * fill its items and result, then Add it to the trace held in App.TesterAnswerTrace.
 * GetAnswerResult reads a result back by question id, and Clear empties the trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DrivingTest.Classes.EntityModels
{
    /// <summary>
    /// 测试者的提交的回答的轨迹的类
    /// </summary>
    public class TesterAnswerTrace
    {
        private List<TesterAnswer> answers;

        public TesterAnswerTrace()
        {
            answers = new List<TesterAnswer>();
        }

        public List<TesterAnswer> Answers
        {
            get { return answers; }
        }

        public void Add(TesterAnswer testerAnswer)
        {
            // Contains compares references here, since TesterAnswer does not override equality.
            // Adding the same object again is ignored, but a second, distinct object for the same
            // question is stored as well.
            if (!answers.Contains(testerAnswer))
            {
                this.answers.Add(testerAnswer);
            }
        }

        /// <summary>
        /// 添加一个提交答案
        /// </summary>
        public void AddAnswerItem(QuestionOption questionOption)
        {
            // Single throws InvalidOperationException when no stored answer matches the option's
            // question, or when more than one does. The question's TesterAnswer must therefore be
            // added exactly once before this call.
            TesterAnswer testerAnswer = answers.Where(q => q.Question.ID == questionOption.QuestionID).Single();
            switch (testerAnswer.Question.QuestionType)
            {
                case QuestionType.UnDefine:
                    break;
                case QuestionType.SingleChoice:
                case QuestionType.RightOrWrong:
                    // Single choice and true/false keep exactly one item. The first pick creates
                    // it, and later picks overwrite its option id, so the result follows the
                    // latest choice.
                    if (testerAnswer.AnswerItems.Count == 0) { testerAnswer.AnswerItems.Add(new TesterAnswerItem()); }
                    testerAnswer.AnswerItems[0].QuestionOptionID = questionOption.ID;
                    testerAnswer.AnswerResult = questionOption.IsCorrect ? TesterAnswerResult.Correct : TesterAnswerResult.Error;
                    break;
                // Multiple-choice and undefined questions leave the stored answer untouched here.
                case QuestionType.MultipleChoice:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 返回给定题目的提交情况
        /// </summary>
        /// <param name="questionID"></param>
        /// <returns></returns>
        public TesterAnswerResult GetAnswerResult(int questionID)
        {
            // SingleOrDefault gives null for a question that was never answered, which maps to
            // Unknow. It still throws if two stored answers share the question id.
            TesterAnswer testerAnswer = answers.Where(q => q.Question.ID == questionID).SingleOrDefault();
            return testerAnswer == null ? TesterAnswerResult.Unknow : testerAnswer.AnswerResult;
        }

        /// <summary>
        /// 清除所有记录
        /// </summary>
        public void Clear()
        {
            answers.Clear();
        }
    }

    /// <summary>
    /// 测试者提交的回答
    /// </summary>
    public class TesterAnswer
    {
        /// <summary>
        /// Starts with no items and an Unknow result, the same result GetAnswerResult reports for a
        /// question with no stored answer.
        /// </summary>
        public TesterAnswer(Question question)
        {
            this.Question = question;
            this.AnswerItems = new List<TesterAnswerItem>();
            this.AnswerResult = TesterAnswerResult.Unknow;
        }

        /// <summary>
        /// 关联的题目
        /// </summary>
        public Question Question { get; set; }

        /// <summary>
        /// 关联这次提交的所有答案项
        /// </summary>
        public List<TesterAnswerItem> AnswerItems { get; set; }

        /// <summary>
        /// 这次提交答案的提交情况
        /// </summary>
        public TesterAnswerResult AnswerResult { get; set; }
    }

    /// <summary>
    /// 每次提交回答的答案的结果
    /// </summary>
    public enum TesterAnswerResult
    {
        Unknow = 0,
        Correct = 1,
        Error = 2
    }

    /// <summary>
    /// 呈现给测试者的回答的项
    /// </summary>
    public class TesterAnswerItem
    {
        public int QuestionOptionID { get; set; }
    }
}
