// Stand-in for the phone the app is published for: an Android device with Xamarin.Forms' platform
// and the AdMob banner service, none of which can be had here. It is not a renderer: it keeps a UI
// thread, shows the visible page as text and takes the user's taps as commands, one a line:
//   tap TEXT, type TEXT, choose TEXT, next, prev, back, wait N
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs.Phone
{
    public class Phone : IDisposable
    {
        static Phone current;

        readonly UiThread ui = new UiThread();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly List<Exception> failures = new List<Exception>();
        readonly List<KeyValuePair<string, Action>> tappables = new List<KeyValuePair<string, Action>>();
        readonly List<Entry> entries = new List<Entry>();
        Page shown;

        /// <summary>
        /// Initialises Xamarin.Forms on this stand-in, as Forms.Init does on Android. A phone made
        /// later in the same process replaces this one, and starts with no message subscribers.
        /// </summary>
        public Phone()
        {
            current?.Dispose();
            current = this;

            Device.PlatformServices = new PhonePlatform(ui);
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();

            // Forms.Init leaves MessagingCenter alone; clearing it here means subscriptions made
            // by an app or phone started earlier in the process no longer receive alerts, action
            // sheets or app messages.
            typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            // Android shows a native dialog here, but this stub only queues it: the task from
            // DisplayAlert stays unfinished until a choose command answers it, and choosing any
            // button but Accept gives false.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) =>
                dialogs.Add(new Dialog(args.Title + " " + args.Message, new[] { args.Accept, args.Cancel }, button => args.SetResult(button == args.Accept))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) =>
                dialogs.Add(new Dialog(args.Title, args.Buttons.Concat(new[] { args.Destruction, args.Cancel }), args.SetResult)));

            // No native lifecycle sends Appearing and Disappearing here. They are sent after each
            // UI work item, once that work has changed which page is visible.
            ui.AfterEach += ShowVisiblePage;
            ui.Failed += e => { lock (failures) failures.Add(e); };
        }

        /// <summary>
        /// Creates the app on the UI thread and starts it, as LoadApplication does.
        /// </summary>
        public void Load(Func<Application> createApp)
        {
            OnUi(() =>
            {
                var app = createApp();
                app.SendStart();
                return app;
            });
        }

        /// <summary>
        /// Runs the work on the UI thread and waits until the app has done what it set off.
        /// </summary>
        public T OnUi<T>(Func<T> work)
        {
            if (ui.IsCurrent)
                return work();
            var result = ui.Invoke(work);
            ui.Settle();
            ThrowFailures();
            return result;
        }

        public string Screen()
        {
            return OnUi(Render);
        }

        /// <summary>
        /// Runs one command and returns what it said, if anything, followed by the screen.
        /// </summary>
        public string Do(string command)
        {
            var parts = command.Trim().Split(new[] { ' ' }, 2);
            var argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            string said;
            if (parts[0] == "wait")
            {
                // A fifth of a second more lets the timers that fell due at the end fire.
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(argument, System.Globalization.CultureInfo.InvariantCulture) + 0.2));
                said = null;
            }
            else
            {
                said = OnUi(() => Command(parts[0], argument));
            }
            var screen = Screen();
            return said == null ? screen : said + "\n" + screen;
        }

        /// <summary>
        /// Prints the screen, then runs the commands of the input, one a line, until it ends.
        /// </summary>
        public void Run(TextReader input, TextWriter output)
        {
            output.WriteLine(Screen());
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                    continue;
                output.WriteLine();
                output.WriteLine("> " + line.Trim());
                try
                {
                    output.WriteLine(Do(line));
                }
                catch (Exception e)
                {
                    output.WriteLine("error: " + e.GetBaseException());
                }
            }
        }

        public void Dispose()
        {
            ui.Stop();
        }

        void ThrowFailures()
        {
            lock (failures)
            {
                if (failures.Count == 0)
                    return;
                var e = new AggregateException("the app failed", failures);
                failures.Clear();
                throw e;
            }
        }

        #region commands

        string Command(string verb, string argument)
        {
            Render();
            switch (verb)
            {
                case "tap":
                    if (dialogs.Count > 0)
                        return "a dialog is open: choose one of its buttons";
                    var tappable = Find(tappables, t => t.Key, argument);
                    if (tappable.Value == null)
                        return "nothing to tap shows " + argument;
                    tappable.Value();
                    return null;
                case "type":
                    if (entries.Count == 0)
                        return "no entry to type into";
                    // Text is set directly on the first entry the last render found, so no Focused
                    // or Unfocused event is raised, as tapping and typing on a device would do.
                    entries[0].Text = argument;
                    return null;
                case "choose":
                    if (dialogs.Count == 0)
                        return "no dialog is open";
                    var dialog = dialogs[dialogs.Count - 1];
                    var button = Find(dialog.Buttons, b => b, argument);
                    if (button == null)
                        return "the dialog has no button " + argument;
                    dialogs.Remove(dialog);
                    dialog.Answer(button);
                    return null;
                case "next":
                case "prev":
                    var carousel = VisibleChain().OfType<CarouselPage>().LastOrDefault();
                    if (carousel == null)
                        return "no pages to swipe";
                    var index = carousel.Children.IndexOf(carousel.CurrentPage) + (verb == "next" ? 1 : -1);
                    if (index < 0 || index >= carousel.Children.Count)
                        return "no " + verb + " page";
                    carousel.CurrentPage = carousel.Children[index];
                    return null;
                case "back":
                    if (dialogs.Count > 0)
                        return "a dialog is open: choose one of its buttons";
                    var navigation = Application.Current.NavigationProxy;
                    if (navigation.ModalStack.Count > 0)
                    {
                        if (!navigation.ModalStack.Last().SendBackButtonPressed())
                            navigation.PopModalAsync();
                        return null;
                    }
                    // On Android an unhandled back press on the main page finishes the activity;
                    // here the app stays as it is and only the message is returned.
                    return Application.Current.MainPage.SendBackButtonPressed() ? null : "back: the app would close";
                default:
                    return "unknown command " + verb + " (tap, type, choose, next, prev, back, wait)";
            }
        }

        /// <summary>
        /// The exact text first, else the first that contains it.
        /// </summary>
        static T Find<T>(IEnumerable<T> items, Func<T, string> text, string wanted)
        {
            return items.Where(i => text(i) == wanted).Concat(items.Where(i => text(i) != null && text(i).Contains(wanted))).FirstOrDefault();
        }

        #endregion

        #region pages

        /// <summary>
        /// The top modal page, else the main page, followed through the pages that show another.
        /// </summary>
        IEnumerable<Page> VisibleChain()
        {
            var app = Application.Current;
            if (app == null || app.MainPage == null)
                yield break;
            var modals = app.NavigationProxy.ModalStack;
            Page page = modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
            while (page != null)
            {
                yield return page;
                page = page is NavigationPage ? ((NavigationPage)page).CurrentPage : (page as CarouselPage)?.CurrentPage;
            }
        }

        /// <summary>
        /// Tells a page when it becomes visible and when it stops being visible.
        /// </summary>
        void ShowVisiblePage()
        {
            var page = VisibleChain().LastOrDefault();
            while (page != shown)
            {
                var hidden = shown;
                shown = page;
                hidden?.SendDisappearing();
                // Renderers set this on a device. With none here, every page on the visible chain
                // is marked before Appearing is sent, and the loop repeats if an Appearing handler
                // changes the visible page.
                foreach (var visible in VisibleChain())
                    visible.IsPlatformEnabled = true;
                page?.SendAppearing();
                page = VisibleChain().LastOrDefault();
            }
        }

        string Render()
        {
            var lines = new List<string>();
            tappables.Clear();
            entries.Clear();
            var chain = VisibleChain().ToList();
            var navigationPage = chain.OfType<NavigationPage>().LastOrDefault();
            if (navigationPage != null && NavigationPage.GetHasNavigationBar(navigationPage.CurrentPage))
            {
                var bar = navigationPage.CurrentPage;
                lines.Add("== " + bar.Title + " ==" + string.Concat(bar.ToolbarItems.Select(item => " [" + item.Text + "]")));
                foreach (var item in bar.ToolbarItems)
                    tappables.Add(new KeyValuePair<string, Action>(item.Text, ((IMenuItemController)item).Activate));
            }
            var carousel = chain.OfType<CarouselPage>().LastOrDefault();
            if (carousel != null)
                lines.Add(string.Format("<< {0} >> page {1} of {2}", carousel.Title, carousel.Children.IndexOf(carousel.CurrentPage) + 1, carousel.Children.Count));
            var content = chain.LastOrDefault() as ContentPage;
            if (content != null)
                Walk(content.Content, lines);
            foreach (var dialog in dialogs)
                lines.Add("!! " + dialog.Text + string.Concat(dialog.Buttons.Select(b => " [" + b + "]")));
            return string.Join(Environment.NewLine, lines);
        }

        void Walk(Element element, List<string> lines)
        {
            var view = element as VisualElement;
            if (view == null || !view.IsVisible)
                return;
            if (element is Label)
            {
                var text = ((Label)element).Text;
                if (!string.IsNullOrEmpty(text))
                    lines.Add(text);
            }
            else if (element is Button)
            {
                var button = (Button)element;
                lines.Add("[" + button.Text + "]" + (button.IsEnabled ? string.Empty : " (disabled)"));
                if (button.IsEnabled)
                    tappables.Add(new KeyValuePair<string, Action>(button.Text, button.SendClicked));
            }
            else if (element is Entry)
            {
                var entry = (Entry)element;
                lines.Add("entry: " + (string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")" : entry.Text));
                entries.Add(entry);
            }
            else if (element is Image)
            {
                lines.Add("image: " + (((Image)element).Source as FileImageSource)?.File);
            }
            else if (element is WebView)
            {
                var html = ((WebView)element).Source as HtmlWebViewSource;
                if (html != null)
                    lines.Add("webview: img " + Regex.Match(html.Html, "src='([^']*)'").Groups[1].Value + " at " + html.BaseUrl);
            }
            else if (element is ListView)
            {
                var list = (ListView)element;
                var cells = list.TemplatedItems;
                for (int i = 0; i < cells.Count; i++)
                {
                    var cell = cells[i];
                    var row = new List<string>();
                    Walk((cell as ViewCell)?.View, row);
                    lines.Add("- " + string.Join(" ", row));
                    var index = i;
                    tappables.Add(new KeyValuePair<string, Action>(string.Join(" ", row.Where(r => !r.StartsWith("image: "))), () => list.NotifyRowTapped(index, cell)));
                }
            }
            else if (element.GetType().FullName == "Xamarinos.AdMob.Forms.AdBanner")
            {
                // The banner service is not rebuilt: the ad shows as its unit ID.
                lines.Add("[ad " + element.GetType().GetProperty("AdID").GetValue(element) + "]");
            }
            else
            {
                foreach (var child in ((IElementController)element).LogicalChildren)
                    Walk(child, lines);
            }
        }

        #endregion

        class Dialog
        {
            public Dialog(string text, IEnumerable<string> buttons, Action<string> answer)
            {
                Text = text.Trim();
                Buttons = buttons.Where(b => b != null).ToArray();
                Answer = answer;
            }

            public string Text { get; }
            public string[] Buttons { get; }
            public Action<string> Answer { get; }
        }
    }
}
