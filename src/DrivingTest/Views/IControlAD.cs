/*
 * Contract exposing ShowAD and RemoveAD, so callers need not know the view's type.
 */
namespace DrivingTest.Views
{
    public interface IControlAD
    {
        void ShowAD();
        void RemoveAD();
    }
}
