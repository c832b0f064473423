/*
 * Represents one image attached to a question and turns it into an HTML img tag. An instance is
 * either built empty and filled by the caller, or built from an ID that is looked up in the
 * QuestionMultimedia table. GetHtml builds a path from the ID and the type and maps only gif and
 * jpg to a tag.
 */
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Common;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject
{
    public class QuestionMultimedia
    {
        public QuestionMultimedia()
        {
        }

        /// <summary>
        /// If no row matches the ID, ID stays null and the type keeps its default value.
        /// </summary>
        public QuestionMultimedia(string id)
        {
			var questionMultimediaDB = new Database.QuestionMultimedia();
			var questionMultimedia = questionMultimediaDB.Load(id);

			if (questionMultimedia != null)
			{
				ID = questionMultimedia.ID;
                QuestionMultimediaType = (QuestionMultimediaType)questionMultimedia.QuestionMultimediaTypeID;
			} 
        }

		public string ID { get; set; } // Image name

		public QuestionMultimediaType QuestionMultimediaType { get; set; }

        public string GetHtml()
        {
            var html = "<img src=\"/Images/QuestionMultimedia/{0}.{1}\"/>";

            // For example ID "ab-12" with type gif gives <img
            // src="/Images/QuestionMultimedia/ab_12.gif"/>; any other type gives an empty string.
            switch (QuestionMultimediaType)
            {
                case QuestionMultimediaType.gif:
                    html = string.Format(html, ID, "gif");
                    break;
                case QuestionMultimediaType.jpg:
                    html = string.Format(html, ID, "jpg");
                    break;
                default:
                    html = string.Empty;
                    break;
            }

			// The replace runs on the whole tag after formatting, so hyphens in the ID become
			// underscores in the file name.
			html = html.Replace("-", "_");

            return html;
        }
    }
}
