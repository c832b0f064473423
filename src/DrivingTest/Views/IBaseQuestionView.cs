/*
 * Contract for a question view that reports its index and question id and exposes ShowOnce.
 */
namespace DrivingTest.Views
{
    public interface IBaseQuestionView
    {
        int GetIndex();
        int GetQuestionID();
        void ShowOnce();

    }
}
