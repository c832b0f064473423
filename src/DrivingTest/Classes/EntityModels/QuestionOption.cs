/*
 * Models one answer option of a question, bindable like the question itself, with static helpers
 * that name the image file an option should show. View models set Image on each option from these
 * helpers. While the user picks, they use the lettered images chosen by position and state; after
 * grading, they use the fixed correct and error images.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DrivingTest.Classes.EntityModels
{
    /// <summary>
    /// Selects which variant of a lettered image GetImageForABCDEF returns. UnDefine has no image
    /// and makes that method throw.
    /// </summary>
    public enum QuestionOptionImageStatus
    {
        UnDefine = 0,
        Normal = 1,
        Check = 2,
        Answer = 3
    }

    public class QuestionOption : ObservableObject
    {
        int id;
        int questionID;
        string content;
        bool isCorrect;
        int sort;
        /// <summary>
        /// File name of the image the view binds to. It stays null until a view model assigns a
        /// name from the static helpers below.
        /// </summary>
        string image;

        public int ID
        {
            get { return id; }
            set
            {
                this.SetProperty(ref this.id, value);
                OnPropertyChanged("ID");
            }
        }
        public int QuestionID
        {
            get { return questionID; }
            set
            {
                this.SetProperty(ref this.questionID, value);
                OnPropertyChanged("QuestionID");
            }
        }
        public string Content
        {
            get { return content; }
            set
            {
                this.SetProperty(ref this.content, value);
                OnPropertyChanged("Content");
            }
        }
        public bool IsCorrect
        {
            get { return isCorrect; }
            set
            {
                this.SetProperty(ref this.isCorrect, value);
                OnPropertyChanged("IsCorrect");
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

        public string Image
        {
            get { return image; }
            set
            {
                this.SetProperty(ref this.image, value);
                OnPropertyChanged("Image");
            }
        }

        /// <summary>
        /// Every option starts with black text.
        /// </summary>
        Color contentColor = Color.Black;
        public Color ContentColor
        {
            get { return contentColor; }
            set
            {
                this.SetProperty(ref this.contentColor, value);
                OnPropertyChanged("ContentColor");
            }
        }

        /// <summary>
        /// 从QuestionOption根据两种状态返回选项的图片
        /// </summary>
        public static string GetImageForABCDEF(int index, QuestionOptionImageStatus status)
        {
            // The letters a to f map to positions 0 to 5. A negative index, or an index of 6 or
            // more, makes the list indexer throw ArgumentOutOfRangeException.
            List<string> optionHeader = new List<string>();
            optionHeader.Add("a");
            optionHeader.Add("b");
            optionHeader.Add("c");
            optionHeader.Add("d");
            optionHeader.Add("e");
            optionHeader.Add("f");

            // Example: index 2 with Check gives question_option_c_check.png, and index 0 with
            // Answer gives question_option_a_answer.png.
            if (status == QuestionOptionImageStatus.Normal)
            {
                return string.Format("question_option_{0}_normal.png", optionHeader[index]);
            }
            else if (status == QuestionOptionImageStatus.Check)
            {
                return string.Format("question_option_{0}_check.png", optionHeader[index]);
            }
            else if (status == QuestionOptionImageStatus.Answer)
            {
                return string.Format("question_option_{0}_answer.png", optionHeader[index]);
            }
            else
            {
                // Reached for UnDefine or for any int cast to the enum outside its named values,
                // so callers must pass Normal, Check or Answer.
                throw new Exception("传递的选项的状态值有错！");
            }
        }

        /// <summary>
        /// 返回答案是正确的图片路径
        /// </summary>
        /// <returns></returns>
        public static string GetImageForCorrect()
        {
            // Unlike the lettered images, this name and the error image name do not depend on the
            // option's position.
            return "question_option_answer_correct.png";
        }


        /// <summary>
        /// 返回答案是错误的图片路径
        /// </summary>
        /// <returns></returns>
        public static string GetImageForError()
        {
            return "question_option_answer_error.png";
        }

    }
}
