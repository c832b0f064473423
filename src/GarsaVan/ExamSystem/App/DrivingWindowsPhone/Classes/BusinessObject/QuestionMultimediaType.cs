/*
 * Media kinds, named after file extensions. UnKnow is zero, the default value.
 */
namespace GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.BusinessObject
{
    public enum QuestionMultimediaType
    {
        UnKnow = 0,
        gif = 1,
        jpg = 2,
        mp3 = 3,
        mp4 = 4,
        swf = 5,
        png = 6
    }
}
