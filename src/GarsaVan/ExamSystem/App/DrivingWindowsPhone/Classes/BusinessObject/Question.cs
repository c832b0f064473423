/*
 * Maps one exam question from the local SQLite tables into a serializable object that starts with
 * only its ID and fills itself on demand. Load reads the question row, then its option rows and
 * its multimedia rows, each through its own Database helper, and copies them into plain lists. An
 * isLoaded flag makes later calls to Load do nothing, so callers can call it before every use
 * without querying again.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;
using QuestionMapping = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel.QuestionMapping;
using QuestionMultimedia = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject.QuestionMultimedia;
using QuestionOption = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject.QuestionOption;
using QuestionType = GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject.QuestionType;

namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject
{
	[DataContract]
	public class Question
	{
		/// <summary>
		/// Set by Load whether or not a row was found, so each instance touches the database at
		/// most once.
		/// </summary>
		private bool isLoaded;

		[DataMember]
        public int ID { get; set; }

		[DataMember]
		public int SubjectVersionID { get; set; }

		[DataMember]
		public QuestionType QuestionType { get; set; }

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public List<QuestionOption> QuestionOptions { get; set; }

		[DataMember]
		public List<QuestionMultimedia> QuestionMultimedias { get; set; }

		[DataMember]
		public string Footer { get; set; }

		[DataMember]
		public float Score { get; set; }

		[DataMember]
		public IEnumerable<string> CorrectAnswers { get; set; }

		[DataMember]
		public string Analysis { get; set; }

		[DataMember]
		public int Sort { get; set; }


		/// <summary>
		/// Only the ID is set here; every other property keeps its default until Load runs.
		/// </summary>
		public Question(int id)
		{
			ID = id;
			isLoaded = false;
		}

		public void Load()
		{
			// After a first call, even one that found no row, later calls return at once and keep
			// the current values.
			if (!isLoaded)
			{
				var questionDB = new Database.Question();
				EntityModel.Question question = questionDB.Load(ID);

				// If no row exists, every property except ID keeps its default, and
				// QuestionOptions and QuestionMultimedias stay null.
				if (question != null)
				{
					ID = question.ID;
					SubjectVersionID = question.SubjectVersionID;
					QuestionType = (QuestionType) question.QuestionTypeID;
					Title = question.Title;
					// A null footer becomes an empty string, so readers of Footer never get null
					// from a loaded row.
					Footer = (question.Footer == null ? string.Empty : question.Footer);
					Score = question.Score;
					Analysis = question.Analysis;
					Sort = question.Sort;

					var correctAnswers = new List<string>();
					// The stored answer is comma separated; for example "A,C" becomes the two
					// entries "A" and "C", while "B" becomes one entry.
					foreach (string correctAnswer in question.CorrectAnswer.Split(','))
					{
						correctAnswers.Add(correctAnswer);
					}
					CorrectAnswers = correctAnswers;

					var questionOptionDB = new Database.QuestionOption();
					// The option rows arrive sorted by Sort ascending, and that order is kept in
					// QuestionOptions.
					IEnumerable<EntityModel.QuestionOption> questionOptionList = questionOptionDB.GetList(ID);
					var questionOptions = new List<QuestionOption>();

					foreach (EntityModel.QuestionOption questionOption in questionOptionList)
					{
						questionOptions.Add(new QuestionOption
						                    	{
						                    		Content = questionOption.Content,
						                    		IsCorrect = questionOption.IsCorrect,
						                    		Sort = questionOption.Sort
						                    	});
					}
					QuestionOptions = questionOptions;

					var questionMultimediaDB = new Database.QuestionMultimedia();
					IEnumerable<EntityModel.QuestionMultimedia> questionMultimediaList = questionMultimediaDB.GetList(ID);
					var questionMultimedias = new List<QuestionMultimedia>();

					foreach (EntityModel.QuestionMultimedia questionMultimediaEntity in questionMultimediaList)
					{
						// Only the image ID and its type are carried over; the owning question ID
						// is not copied.
						questionMultimedias.Add(new QuestionMultimedia
						                        	{
						                        		ID = questionMultimediaEntity.ID,
						                        		QuestionMultimediaType =
						                        			(QuestionMultimediaType) questionMultimediaEntity.QuestionMultimediaTypeID
						                        	});
					}

					QuestionMultimedias = questionMultimedias;
				}

				isLoaded = true;
			}
		}
	}
}
