// Stand-in for the FormsToolkit package, which no registry here serves: the messaging members the
// app calls, handed on to Xamarin.Forms' MessagingCenter.
using System;
using Xamarin.Forms;

namespace FormsToolkit
{
    public interface IMessagingService
    {
        void Subscribe<TArgs>(string message, Action<IMessagingService, TArgs> callback);
        void Unsubscribe<TArgs>(string message);
        void SendMessage<TArgs>(string message, TArgs args);
    }

    /// <summary>
    /// One shared service; Unsubscribe removes every handler of that message and argument type.
    /// </summary>
    public class MessagingService : IMessagingService
    {
        public static IMessagingService Current { get; } = new MessagingService();

        public void Subscribe<TArgs>(string message, Action<IMessagingService, TArgs> callback)
        {
            MessagingCenter.Subscribe<IMessagingService, TArgs>(this, message, callback);
        }

        public void Unsubscribe<TArgs>(string message)
        {
            MessagingCenter.Unsubscribe<IMessagingService, TArgs>(this, message);
        }

        public void SendMessage<TArgs>(string message, TArgs args)
        {
            MessagingCenter.Send<IMessagingService, TArgs>(this, message, args);
        }
    }

    public class MessagingServiceAlert
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Cancel { get; set; }
        public Action OnCompleted { get; set; }
    }

    public class MessagingServiceQuestion
    {
        public string Title { get; set; }
        public string Question { get; set; }
        public string Positive { get; set; }
        public string Negative { get; set; }
        public Action<bool> OnCompleted { get; set; }
    }

    public class MessagingServiceChoice
    {
        public string Title { get; set; }
        public string Cancel { get; set; }
        public string Destruction { get; set; }
        public string[] Items { get; set; }
        public Action<string> OnCompleted { get; set; }
    }
}
