/*
 * Plain holder for one answer option's text, correctness and display position.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject
{
	public class QuestionOption
	{
		public string Content { get; set; }

		public bool IsCorrect { get; set; }

		public int Sort { get; set; }
	}
}
