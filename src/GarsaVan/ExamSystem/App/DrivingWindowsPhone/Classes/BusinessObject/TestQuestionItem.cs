/*
 * Tracks one numbered question in a test session, along with the answers given so far, and
 * converts lazily loaded Question objects into the DrivingTest.Classes.EntityModels.Question
 * model. A session item is built either blank or from an ErrorStoreQuestion, whose stored answers
 * are split back into a list. Both converters call Question.Load first. They then read the option
 * rows from the database again, because the business option lacks ID and QuestionID, and map the
 * images and the question type into the target model's types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;
using QuestionOption = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.QuestionOption;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject
{

    [DataContract]
    public class TestQuestionItem
    {
        /// <summary>
        /// The Question here only holds its ID; Answers starts empty and IsAnswer stays false.
        /// </summary>
        public TestQuestionItem(int questionNumber, int questionID)
        {
            QuestionNumber = questionNumber;
            Question = new Question(questionID);
            Answers = new List<string>();
        }

        /// <summary>
        /// Rebuilds an item from a stored record. For example Answer "A,B" gives Answers {"A","B"}
        /// and IsAnswer true. A null Answer gives an empty list and IsAnswer false. An empty string
        /// still splits into one empty entry, so IsAnswer becomes true.
        /// </summary>
        public TestQuestionItem(int questionNumber, ErrorStoreQuestion errorStoreQuestion)
        {
            QuestionNumber = questionNumber;
            Question = new Question(errorStoreQuestion.QuestionID);
            var answers = new List<string>();
            if (errorStoreQuestion.Answer != null)
            {
                foreach (string answer in errorStoreQuestion.Answer.Split(','))
                {
                    answers.Add(answer);
                }
            }

            Answers = answers;
            IsAnswer = answers.Count > 0;
        }

        [DataMember]
        public int QuestionNumber { get; set; }

        [DataMember]
        public bool IsAnswer { get; set; }

        [DataMember]
        public bool IsCorrect { get; set; }

        [DataMember]
        public List<string> Answers { get; set; }

        [DataMember]
        public Question Question { get;set; }

        #region Convert To Question

        /// <summary>
        /// Converts the items in list order. Each item runs Load and one option query, so a long
        /// list costs several database round trips per item.
        /// </summary>
        public static List<DrivingTest.Classes.EntityModels.Question> ConvertToQuestions(List<TestQuestionItem> testQuestionItems)
        {
            var questions = new List<DrivingTest.Classes.EntityModels.Question>();
            foreach (TestQuestionItem testQuestionItem in testQuestionItems)
            {
                // Must come before the property reads below; otherwise an unloaded Question would
                // give default values. Repeated calls are cheap because Load checks its flag.
                testQuestionItem.Question.Load();
                var question = new DrivingTest.Classes.EntityModels.Question
                                   {
                                       Analysis = testQuestionItem.Question.Analysis
                                       ,CorrectAnswer = string.Concat(testQuestionItem.Question.CorrectAnswers), ID =
                                           testQuestionItem.Question.ID
                                       ,QuestionOptions = new System.Collections.ObjectModel.ObservableCollection<DrivingTest.Classes.EntityModels.QuestionOption>()
                                       ,QuestionMultimedias = new List<Classes.EntityModel.QuestionMultimedia>()
                                   };
                // Counts options in their Sort order, so the first option gets image index 0, the
                // next 1, and so on.
                int imageIndex = 0;
                foreach (EntityModel.QuestionOption option in new Database.QuestionOption().GetList(testQuestionItem.Question.ID)) {
                    question.QuestionOptions.Add(new DrivingTest.Classes.EntityModels.QuestionOption() { Content = option.Content, ID = option.ID, ContentColor = Xamarin.Forms.Color.Black, Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForABCDEF(imageIndex, DrivingTest.Classes.EntityModels.QuestionOptionImageStatus.Normal), IsCorrect = option.IsCorrect, QuestionID = option.QuestionID, Sort = option.Sort });
                    imageIndex++;
                }

                // Each image ID is rewritten as "name.extension" with hyphens changed to
                // underscores; for example ID "x-1" with type jpg becomes "x_1.jpg".
                // QuestionMultimediaTypeID is always set to 0 here.
                foreach (BusinessObject.QuestionMultimedia questionMultimedia in testQuestionItem.Question.QuestionMultimedias)
                {
                    var imageType = System.Enum.GetName(typeof(QuestionMultimediaType), questionMultimedia.QuestionMultimediaType);
                    question.QuestionMultimedias.Add(new Classes.EntityModel.QuestionMultimedia()
                    {
                        ID = string.Format("{0}.{1}", questionMultimedia.ID.Replace('-','_'), imageType),
                        QuestionID = testQuestionItem.Question.ID,
                        QuestionMultimediaTypeID = 0
                    });
                }

                // A type value outside these four cases leaves the target QuestionType at its
                // default.
                switch (testQuestionItem.Question.QuestionType)
                {
                    case QuestionType.UnDefine:
                        question.QuestionType = DrivingTest.Classes.EntityModels.QuestionType.UnDefine;
                        break;
                    case QuestionType.Single:
                        question.QuestionType = DrivingTest.Classes.EntityModels.QuestionType.SingleChoice;
                        break;
                    case QuestionType.Multiple:
                        question.QuestionType = DrivingTest.Classes.EntityModels.QuestionType.MultipleChoice;
                        break;
                    case QuestionType.YesOrNo:
                        question.QuestionType = DrivingTest.Classes.EntityModels.QuestionType.RightOrWrong;
                        break;
                   
                }

                question.Score = testQuestionItem.Question.Score;
                question.Sort = testQuestionItem.Question.Sort;
                question.SubjectVersionID = testQuestionItem.Question.SubjectVersionID;
                question.Title = testQuestionItem.Question.Title;
                
                questions.Add(question);
            }


            return questions;
        }

        /// <summary>
        /// Single question form of the same mapping. It loads the given Question in place, so the
        /// caller's instance is filled as a side effect.
        /// </summary>
        public static DrivingTest.Classes.EntityModels.Question ConvertToQuestion(Question question)
        {
            question.Load();
            var realQuestion = new DrivingTest.Classes.EntityModels.Question
                               {
                                   Analysis = question.Analysis
                                   ,CorrectAnswer = string.Concat(question.CorrectAnswers), ID =
                                       question.ID
                                   ,QuestionOptions = new System.Collections.ObjectModel.ObservableCollection<DrivingTest.Classes.EntityModels.QuestionOption>()
                                   ,QuestionMultimedias = new List<Classes.EntityModel.QuestionMultimedia>()
                               };
            // Same index scheme as in ConvertToQuestions: position in Sort order, starting at 0.
            int imageIndex = 0;
            foreach (EntityModel.QuestionOption option in new Database.QuestionOption().GetList(question.ID))
            {
                realQuestion.QuestionOptions.Add(new DrivingTest.Classes.EntityModels.QuestionOption() { Content = option.Content, ID = option.ID, ContentColor = Xamarin.Forms.Color.Black, Image = DrivingTest.Classes.EntityModels.QuestionOption.GetImageForABCDEF(imageIndex, DrivingTest.Classes.EntityModels.QuestionOptionImageStatus.Normal), IsCorrect = option.IsCorrect, QuestionID = option.QuestionID, Sort = option.Sort });
                imageIndex++;
            }

            foreach (BusinessObject.QuestionMultimedia questionMultimedia in question.QuestionMultimedias)
            {
                var imageType = System.Enum.GetName(typeof(QuestionMultimediaType), questionMultimedia.QuestionMultimediaType);
                realQuestion.QuestionMultimedias.Add(new Classes.EntityModel.QuestionMultimedia()
                {
                    ID = string.Format("{0}.{1}", questionMultimedia.ID.Replace('-', '_'), imageType),
                    QuestionID = question.ID,
                    QuestionMultimediaTypeID = 0
                });
            }

            // An unmatched type leaves realQuestion.QuestionType at its default.
            switch (question.QuestionType)
            {
                case QuestionType.UnDefine:
                    realQuestion.QuestionType = DrivingTest.Classes.EntityModels.QuestionType.UnDefine;
                    break;
                case QuestionType.Single:
                    realQuestion.QuestionType = DrivingTest.Classes.EntityModels.QuestionType.SingleChoice;
                    break;
                case QuestionType.Multiple:
                    realQuestion.QuestionType = DrivingTest.Classes.EntityModels.QuestionType.MultipleChoice;
                    break;
                case QuestionType.YesOrNo:
                    realQuestion.QuestionType = DrivingTest.Classes.EntityModels.QuestionType.RightOrWrong;
                    break;

            }

            realQuestion.Score = question.Score;
            realQuestion.Sort = question.Sort;
            realQuestion.SubjectVersionID = question.SubjectVersionID;
            realQuestion.Title = question.Title;

            return realQuestion;
        }

        #endregion

    }
}
