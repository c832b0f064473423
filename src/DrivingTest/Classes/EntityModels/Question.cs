/*
 * Holds one exam question as a bindable model: its scalar fields, an observable list of options
 * and a list of multimedia entries. Each setter calls SetProperty and then raises PropertyChanged
 * again by name. The description converter and the answer trace both switch on QuestionType.
 */
using MvvmHelpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace DrivingTest.Classes.EntityModels
{
    /// <summary>
    /// The numeric values are fixed. UnDefine (0) is what a new Question carries until a type is
    /// assigned; the answer trace does nothing for it, and the description converter shows empty
    /// text.
    /// </summary>
    public enum QuestionType
    {
        UnDefine = 0,
        SingleChoice = 1,
        MultipleChoice = 2,
        RightOrWrong = 3
    }

    public class Question : ObservableObject
    {
        int id;
        string title;
        int subjectVersionID;
        QuestionType questionType;
        double score;
        string correctAnswer;
        string analysis;
        int sort;

        public int ID
        {
            get { return id; }
            set
            {
                // SetProperty already notifies when the value changes. The explicit
                // OnPropertyChanged after it fires every time, so bindings are notified even when
                // the same value is assigned again.
                this.SetProperty(ref this.id, value);
                OnPropertyChanged("ID");
            }
        }
        public string Title
        {
            get { return title; }
            set
            {
                this.SetProperty(ref this.title, value);
                OnPropertyChanged("Title");
            }
        }
        public int SubjectVersionID
        {
            get { return subjectVersionID; }
            set
            {
                this.SetProperty(ref this.subjectVersionID, value);
                OnPropertyChanged("SubjectVersionID");
            }
        }
        public QuestionType QuestionType
        {
            get { return questionType; }
            set
            {
                this.SetProperty(ref this.questionType, value);
                OnPropertyChanged("QuestionType");
            }
        }
        public double Score
        {
            get { return score; }
            set
            {
                this.SetProperty(ref this.score, value);
                OnPropertyChanged("Score");
            }
        }
        public string CorrectAnswer
        {
            get { return correctAnswer; }
            set
            {
                this.SetProperty(ref this.correctAnswer, value);
                OnPropertyChanged("CorrectAnswer");
            }
        }
        public string Analysis
        {
            get { return analysis; }
            set
            {
                this.SetProperty(ref this.analysis, value);
                OnPropertyChanged("Analysis");
            }
        }
        public int Sort
        {
            get { return sort; }
            set
            {
                this.SetProperty(ref this.sort, value);
                OnPropertyChanged("Sort");
            }
        }

        /// <summary>
        /// This list is observable, so adding or removing options updates bound lists. The view
        /// models use each option's index in it to choose the lettered image, so its order is the
        /// display order.
        /// </summary>
        private ObservableCollection<QuestionOption> questionOptions;
        public ObservableCollection<QuestionOption> QuestionOptions
        {
            get { return questionOptions; }
            set
            {
                this.SetProperty(ref this.questionOptions, value);
                OnPropertyChanged("QuestionOptions");
            }
        }

        /// <summary>
        /// This is a plain List, so changing its contents raises no notification; only replacing
        /// the whole list does. The converters read only its first entry.
        /// </summary>
        private List<QuestionMultimedia> questionMultimedias;

        public List<QuestionMultimedia> QuestionMultimedias
        {
            get { return questionMultimedias; }
            set
            {
                this.SetProperty(ref this.questionMultimedias, value);
                OnPropertyChanged("QuestionMultimedias");
            }
        }

    }

}
