/*
 * String keys for messages sent through the messaging service. Sender and subscriber must use the
 * same constant. QuestionPageTurning is sent with the question id after a correct answer.
 */
namespace DrivingTest.ViewModels.Base
{
    public class MessageKeys
    {
        public const string DisplayAlert = "DisplayAlert";
        public const string DisplayQuestion = "DisplayQuestion";
        public const string DisplayChoice = "DisplayChoice";
        public const string QuestionPageTurning = "QuestionPageTurning";
        public const string QuestionPageNeedLoadNext = "QuestionPageNeedLoadNext";

        public const string ErrorQuestion_SavePrompt = "ErrorQuestion_SavePrompt";
        public const string ErrorQuestion_SaveCompleted = "ErrorQuestion_SaveCompleted";

        public const string ErrorQuestion_CancelSave = "ErrorQuestion_CancelSave";
    }
}
