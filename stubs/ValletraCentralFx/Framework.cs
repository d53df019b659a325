// Stand-in for the host application's task framework (ValletraCentralFx.Framework): the page base
// class RcTaskUI with its progress, completion and error panels, the task commands, and the
// certificate store, which this stand-in does not have.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Sonic.PluginFramework;

namespace ValletraCentralFx.Framework
{
    public enum TaskUIState
    {
        TaskUI = 0, ST_ACTIVATED = TaskUI, None = TaskUI, Cancelled = TaskUI,
        TaskProgress = 1, ST_PROGRESS = TaskProgress, Progress = TaskProgress,
        TaskComplete = 2, ST_COMPLETED = TaskComplete, Complete = TaskComplete,
        TaskError = 3, Error = TaskError,
        StartupError = 4
    }

    public enum ErrorButtons { Ok, OkCancel, OkHelp, OkCancelHelp }

    /// <summary>The parameter of the Help and Tutorial commands; the page sets Handled.</summary>
    public class HelpArgs
    {
        public bool BurnDiscImage { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>No certificate store here: every flag is the caller's default.</summary>
    public static class RxCertificates
    {
        public static string ProductName { get { return "Disc Burning Host (stand-in)"; } }

        public static bool GetCertificateBool(string name, bool defaultValue)
        {
            return defaultValue;
        }
    }

    public static class TaskUICommands
    {
        public static readonly RoutedCommand ProgressCancel = new RoutedCommand("ProgressCancel", typeof(TaskUICommands));
        public static readonly RoutedCommand CompleteDone = new RoutedCommand("CompleteDone", typeof(TaskUICommands));
        public static readonly RoutedCommand CompleteMakeAnother = new RoutedCommand("CompleteMakeAnother", typeof(TaskUICommands));
        public static readonly RoutedCommand CompleteDiscLabeler = new RoutedCommand("CompleteDiscLabeler", typeof(TaskUICommands));
        public static readonly RoutedCommand CompleteSave = new RoutedCommand("CompleteSave", typeof(TaskUICommands));
        public static readonly RoutedCommand CompleteContinue = new RoutedCommand("CompleteContinue", typeof(TaskUICommands));
        public static readonly RoutedCommand CompleteCancel = new RoutedCommand("CompleteCancel", typeof(TaskUICommands));
        public static readonly RoutedCommand ErrorExplain = new RoutedCommand("ErrorExplain", typeof(TaskUICommands));
        public static readonly RoutedCommand ErrorOk = new RoutedCommand("ErrorOk", typeof(TaskUICommands));
        public static readonly RoutedCommand ErrorRetry = new RoutedCommand("ErrorRetry", typeof(TaskUICommands));
        public static readonly RoutedCommand ErrorCancel = new RoutedCommand("ErrorCancel", typeof(TaskUICommands));
        public static readonly RoutedCommand Tutorial = new RoutedCommand("Tutorial", typeof(TaskUICommands));
        public static readonly RoutedCommand Activate = new RoutedCommand("Activate", typeof(TaskUICommands));
    }

    /// <summary>The same command objects as TaskUICommands, under the names that some pages use.</summary>
    public static class TaskCommands
    {
        public static readonly RoutedCommand ProgressCancel = TaskUICommands.ProgressCancel;
        public static readonly RoutedCommand Done = TaskUICommands.CompleteDone;
        public static readonly RoutedCommand MakeAnother = TaskUICommands.CompleteMakeAnother;
        public static readonly RoutedCommand DiscLabeler = TaskUICommands.CompleteDiscLabeler;
        public static readonly RoutedCommand Save = TaskUICommands.CompleteSave;
        public static readonly RoutedCommand ErrorExplain = TaskUICommands.ErrorExplain;
        public static readonly RoutedCommand ErrorOk = TaskUICommands.ErrorOk;
        public static readonly RoutedCommand ErrorRetry = TaskUICommands.ErrorRetry;
        public static readonly RoutedCommand ErrorCancel = TaskUICommands.ErrorCancel;
        public static readonly RoutedUICommand Help = ApplicationCommands.Help;
        public static readonly RoutedCommand Tutorial = TaskUICommands.Tutorial;
        public static readonly RoutedCommand Activate = TaskUICommands.Activate;
    }

    /// <summary>Data shown on a state panel; any change refreshes the panel's text.</summary>
    public abstract class TaskData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract string Summary { get; }

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(null));
        }
    }

    public class ProgressData : TaskData
    {
        private double _CurrentSpeed, _TargetSpeed;
        private int _Percent, _SecondsLeft;
        private string _Text, _AdditionalText, _DriveText;
        private Visibility _SpeedValuesVisibility;

        public double CurrentSpeed { get { return _CurrentSpeed; } set { Set(ref _CurrentSpeed, value); } }
        public double TargetSpeed { get { return _TargetSpeed; } set { Set(ref _TargetSpeed, value); } }
        public int Percent { get { return _Percent; } set { Set(ref _Percent, value); } }
        public int SecondsLeft { get { return _SecondsLeft; } set { Set(ref _SecondsLeft, value); } }
        public string Text { get { return _Text; } set { Set(ref _Text, value); } }
        public string AdditionalText { get { return _AdditionalText; } set { Set(ref _AdditionalText, value); } }
        public string DriveText { get { return _DriveText; } set { Set(ref _DriveText, value); } }
        public Visibility SpeedValuesVisibility { get { return _SpeedValuesVisibility; } set { Set(ref _SpeedValuesVisibility, value); } }

        public override string Summary
        {
            get
            {
                string speed = SpeedValuesVisibility == Visibility.Visible
                    ? string.Format("\n{0:0.0}x of {1:0.0}x", CurrentSpeed, TargetSpeed) : string.Empty;
                return string.Format("{0}\n{1}% - {2} s left\n{3}\n{4}{5}", Text, Percent, SecondsLeft, AdditionalText, DriveText, speed);
            }
        }
    }

    public class CompleteData : TaskData
    {
        private string _Text;
        private bool _ShowDone, _ShowMakeAnother, _ShowDiscLabeler, _ShowSave, _ShowContinue, _ShowCancel;

        public string Text { get { return _Text; } set { Set(ref _Text, value); } }
        public bool ShowDone { get { return _ShowDone; } set { Set(ref _ShowDone, value); } }
        public bool ShowMakeAnother { get { return _ShowMakeAnother; } set { Set(ref _ShowMakeAnother, value); } }
        public bool ShowDiscLabeler { get { return _ShowDiscLabeler; } set { Set(ref _ShowDiscLabeler, value); } }
        public bool ShowSave { get { return _ShowSave; } set { Set(ref _ShowSave, value); } }
        public bool ShowContinue { get { return _ShowContinue; } set { Set(ref _ShowContinue, value); } }
        public bool ShowCancel { get { return _ShowCancel; } set { Set(ref _ShowCancel, value); } }

        public override string Summary { get { return Text; } }
    }

    public class ErrorData : TaskData
    {
        private string _Text, _AdvancedText;
        private ErrorButtons _ErrorButtons;
        private bool _ShowExplain, _ShowAdvanced;

        public string Text { get { return _Text; } set { Set(ref _Text, value); } }
        public string AdvancedText { get { return _AdvancedText; } set { Set(ref _AdvancedText, value); } }
        public ErrorButtons ErrorButtons { get { return _ErrorButtons; } set { Set(ref _ErrorButtons, value); } }
        public bool ShowExplain { get { return _ShowExplain; } set { Set(ref _ShowExplain, value); } }
        public bool ShowAdvanced { get { return _ShowAdvanced; } set { Set(ref _ShowAdvanced, value); } }

        public override string Summary
        {
            get { return ShowAdvanced ? Text + "\n\n" + AdvancedText : Text; }
        }

        public void Reset()
        {
            Text = string.Empty;
            AdvancedText = string.Empty;
            ErrorButtons = ErrorButtons.Ok;
            ShowExplain = false;
            ShowAdvanced = false;
        }
    }

    /// <summary>
    /// Base class of every task page. In the idle state it shows its own content; in the other
    /// states a plain panel with the text of ProgressData, CompleteData or ErrorData and the buttons
    /// that they ask for, each raising its command on the page.
    /// </summary>
    public class RcTaskUI : UserControl, INotifyPropertyChanged
    {
        private static readonly Dictionary<string, RcTaskUI> _lockedPaths = new Dictionary<string, RcTaskUI>();
        private readonly ProgressData _ProgressData = new ProgressData();
        private readonly CompleteData _CompleteData = new CompleteData();
        private readonly ErrorData _ErrorData = new ErrorData();
        private TaskUIState _TaskUIState;
        private object _ownContent;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>Files handed to the page, by the host or by the page itself.</summary>
        public event Action<string[]> OnHandleFiles;

        public Task TaskInfo { get; set; }
        public bool Busy { get; set; }
        public ProgressData ProgressData { get { return _ProgressData; } }
        public CompleteData CompleteData { get { return _CompleteData; } }
        public ErrorData ErrorData { get { return _ErrorData; } }

        public TaskUIState TaskUIState
        {
            get { return _TaskUIState; }
            set
            {
                if (_TaskUIState == TaskUIState.TaskUI)
                    _ownContent = Content;
                _TaskUIState = value;
                Content = value == TaskUIState.TaskUI ? _ownContent : CreateStatePanel(value);
            }
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public void HandleFiles(string[] files)
        {
            if (OnHandleFiles != null && files != null)
                OnHandleFiles(files);
        }

        /// <summary>Locks a path for this page; false while another page holds it.</summary>
        public bool TryLockPath(string path)
        {
            lock (_lockedPaths)
            {
                RcTaskUI holder;
                if (_lockedPaths.TryGetValue(path, out holder) && holder != this)
                    return false;
                _lockedPaths[path] = this;
                return true;
            }
        }

        /// <summary>Releases every path that this page locked.</summary>
        public void UnlockPaths()
        {
            lock (_lockedPaths)
            {
                foreach (KeyValuePair<string, RcTaskUI> entry in new List<KeyValuePair<string, RcTaskUI>>(_lockedPaths))
                {
                    if (entry.Value == this)
                        _lockedPaths.Remove(entry.Key);
                }
            }
        }

        private UIElement CreateStatePanel(TaskUIState state)
        {
            TaskData data = state == TaskUIState.TaskProgress ? (TaskData)ProgressData
                          : state == TaskUIState.TaskComplete ? (TaskData)CompleteData : ErrorData;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            TextBlock text = new TextBlock { TextWrapping = TextWrapping.Wrap };
            text.SetBinding(TextBlock.TextProperty, new Binding("Summary") { Source = data });
            panel.Children.Add(text);
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 10, 0, 0) };
            panel.Children.Add(buttons);

            if (state == TaskUIState.TaskProgress)
            {
                AddButton(buttons, "Cancel", TaskUICommands.ProgressCancel, null);
            }
            else if (state == TaskUIState.TaskComplete)
            {
                if (CompleteData.ShowDone) AddButton(buttons, "Done", TaskUICommands.CompleteDone, null);
                if (CompleteData.ShowMakeAnother) AddButton(buttons, "Make another", TaskUICommands.CompleteMakeAnother, null);
                if (CompleteData.ShowContinue) AddButton(buttons, "Continue", TaskUICommands.CompleteContinue, null);
                if (CompleteData.ShowCancel) AddButton(buttons, "Cancel", TaskUICommands.CompleteCancel, null);
                if (CompleteData.ShowSave) AddButton(buttons, "Save", TaskUICommands.CompleteSave, null);
                if (CompleteData.ShowDiscLabeler) AddButton(buttons, "Design a label", TaskUICommands.CompleteDiscLabeler, null);
            }
            else
            {
                ErrorButtons kind = ErrorData.ErrorButtons;
                AddButton(buttons, "OK", TaskUICommands.ErrorOk, null);
                // A failure while the task ran can be retried; a failure to start cannot.
                if (state == TaskUIState.TaskError) AddButton(buttons, "Retry", TaskUICommands.ErrorRetry, null);
                if (kind == ErrorButtons.OkCancel || kind == ErrorButtons.OkCancelHelp) AddButton(buttons, "Cancel", TaskUICommands.ErrorCancel, null);
                if (kind == ErrorButtons.OkHelp || kind == ErrorButtons.OkCancelHelp) AddButton(buttons, "Help", ApplicationCommands.Help, new HelpArgs());
                if (ErrorData.ShowExplain) AddButton(buttons, "Explain", TaskUICommands.ErrorExplain, null);
            }
            return panel;
        }

        private static void AddButton(Panel buttons, string label, RoutedCommand command, object parameter)
        {
            buttons.Children.Add(new Button { Content = label, Command = command, CommandParameter = parameter, Margin = new Thickness(0, 0, 6, 0), Padding = new Thickness(8, 2, 8, 2) });
        }
    }
}
