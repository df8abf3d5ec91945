/*
 * Wraps one print template record from the app store as a bindable view model. Its scalar
 * properties are read and written by key through the base class's GetValue/SetValue. Refresh
 * copies a record in, putting the Images entry into an observable list and storing every other key
 * as a value. ShowDetail fetches the full record and opens the detail window. DownloadTemplate
 * fetches the template body and passes it to OnDownloadedTemplate, which the owner must set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using LabelCloud.Business.AppPlugs;
using Selvirio.Common;
using Selvirio.UI;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI.PrintTemplateStore
{
    public class PrintTemplateViewModle : ValueInfo
    {
        /// <summary>
        /// Built in the constructor with a reference to this instance, so it always downloads this
        /// model's Number.
        /// </summary>
        public ICommand DownloadTemplate { get; }

        /// <summary>
        /// Unlike DownloadTemplate, this command has no owner and acts on whatever view model
        /// arrives as the command parameter.
        /// </summary>
        public ICommand ShowDetail { get; } = new DetailCommandImp();

        public string Number
        {
            get { return GetValue<string>("Number"); }
            set { SetValue("Number", value); }
        }

        public string Caption
        {
            get { return GetValue<string>("Caption"); }
            set { SetValue("Caption", value); }
        }

        public string IconUrl
        {
            get { return GetValue<string>("IconUrl"); }
            set { SetValue("IconUrl", value); }
        }

        public string ShortMemo
        {
            get { return GetValue<string>("ShortMemo"); }
            set { SetValue("ShortMemo", value); }
        }

        public string DetailMemo
        {
            get { return GetValue<string>("DetailMemo"); }
            set { SetValue("DetailMemo", value); }
        }

        public string DetailView
        {
            get { return GetValue<string>("DetailView"); }
            set { SetValue("DetailView", value); }
        }

        /// <summary>
        /// Filled only by Refresh and never through SetValue. It is an ObservableCollection, so
        /// bound image lists follow each clear and refill.
        /// </summary>
        public IList<string> Images { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Called with each downloaded template, and a false return skips the success message and
        /// the window close. Nothing here gives it a default, so it must be assigned before
        /// DownloadTemplate runs.
        /// </summary>
        public System.Func<PrintTemplateInfo, bool> OnDownloadedTemplate { get; set; }

        public PrintTemplateViewModle(IgnoreCaseHashtable info) : base(info)
        {
            // The base constructor also receives info, and this call adds the Images list, which
            // Refresh handles apart from the other keys.
            Refresh(info);
            DownloadTemplate = new DownloadTemplateCommandImp(this);
        }

        public void Refresh(IgnoreCaseHashtable info)
        {
            // Enumerates info as a Dictionary<string, object>. Every key other than Images is
            // stored as-is, so keys beyond the declared properties are kept and stay readable by
            // name.
            foreach (var pair in (Dictionary<string, object>) info)
            {
                // The match ignores case, so "images" or "IMAGES" also fill the list.
                if (pair.Key.Equals("Images", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The list is cleared before refilling, so each Refresh replaces the images
                    // rather than appending. If the value is not an IList<string>, Images ends up
                    // empty.
                    Images.Clear();
                    var imageList = pair.Value as IList<string>;
                    if (imageList != null)
                    {
                        foreach (var image in imageList)
                        {
                            Images.Add(image);
                        }
                    }
                }
                else
                {
                    SetValue(pair.Key, pair.Value);
                }
            }
        }

        private class DetailCommandImp : ICommand
        {
            public void Execute(object parameter)
            {
                var viewModle = parameter as PrintTemplateViewModle;
                if (viewModle == null) return;
                // Resolves the IAppStore registered as "ServerObj" in the global Unity container
                // and asks it for the detail record by this model's Number.
                var info = Global.Instance.Container
                    .Resolve<IAppStore>("ServerObj")
                    .GetPrintTemplateDetail(viewModle.GetValue<string>("Number"));
                // The detail record is merged into the same view model, so the list entry also
                // holds the fuller data after the window closes.
                viewModle.Refresh(info);
                // The window is shown modally, so Execute returns only when the detail window
                // closes.
                new TemplateDetailWindow
                {
                    DataContext = viewModle
                }.ShowDialog();
            }

            /// <summary>
            /// Always returns true, and CanExecuteChanged is never raised here.
            /// </summary>
            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged;
        }

        class DownloadTemplateCommandImp : ICommand
        {
            private readonly PrintTemplateViewModle model;

            public DownloadTemplateCommandImp(PrintTemplateViewModle model)
            {
                this.model = model;
            }

            /// <summary>
            /// Fetches the template body by Number and wraps it with Number and Caption. It passes
            /// the result to OnDownloadedTemplate, and if that accepts it, shows a success message
            /// and closes the window given as the parameter.
            /// </summary>
            public void Execute(object parameter)
            {
                var appStorage = Global.Instance.Container.Resolve<IAppStore>("ServerObj");
                var templateData = appStorage.DownloadPrintTemplate(model.Number);
                var data = new PrintTemplateInfo
                {
                    Number = model.Number,
                    Caption = model.Caption,
                    TemplateData = templateData
                };
                // A false result from the callback ends the command with no message and leaves the
                // window open.
                if (!model.OnDownloadedTemplate(data))
                    return;
                // After the message box, a parameter that is not a SelvirioWindow, including null,
                // leaves any window open.
                LtMessageBox.MessageInfo("成功安装"+model.Caption+"标签模板");
                (parameter as SelvirioWindow)?.Close();
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged;
        }
    }
}
