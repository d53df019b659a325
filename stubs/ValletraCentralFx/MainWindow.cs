// Stand-in for the host application's main window: lists the visible tasks and option pages of
// the plug-ins handed to it, shows the chosen task's page, offers Help and Tutorial for it, shows
// the options dialog, and holds closing while a task runs.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sonic.PluginFramework;
using ValletraCentralFx.Framework;

namespace ValletraCentralFx
{
    public class MainWindow : Window
    {
        private readonly List<Plugin> _plugins = new List<Plugin>();
        private readonly Dictionary<Task, RcTaskUI> _pages = new Dictionary<Task, RcTaskUI>();
        private readonly ListBox _taskList = new ListBox { DisplayMemberPath = "Title", Width = 220 };
        private readonly ContentControl _pageHost = new ContentControl { Margin = new Thickness(10) };
        private int _runningTasks;

        public MainWindow(params Plugin[] plugins)
        {
            Title = RxCertificates.ProductName;
            Width = 900;
            Height = 600;
            _plugins.AddRange(plugins);
            foreach (Plugin plugin in plugins)
            {
                foreach (Task task in plugin.TaskItems)
                    if (task.State != Task.TaskState.Hidden) _taskList.Items.Add(task);
                foreach (OptionTask option in plugin.OptionItems)
                    if (option.State != Task.TaskState.Hidden) _taskList.Items.Add(option);
            }
            _taskList.SelectionChanged += delegate { ShowTask(_taskList.SelectedItem as Task); };

            StackPanel helpButtons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            helpButtons.Children.Add(CreateButton("Help", delegate { RaiseHelp(ApplicationCommands.Help, _pageHost.Content as IInputElement); }));
            helpButtons.Children.Add(CreateButton("Tutorial", delegate { RaiseHelp(TaskUICommands.Tutorial, _pageHost.Content as IInputElement); }));
            DockPanel root = new DockPanel();
            DockPanel.SetDock(helpButtons, Dock.Top);
            DockPanel.SetDock(_taskList, Dock.Left);
            root.Children.Add(helpButtons);
            root.Children.Add(_taskList);
            root.Children.Add(_pageHost);
            Content = root;

            PluginMgr.Current.UILockChanged += delegate (bool locked) { _taskList.IsEnabled = !locked; };
            PluginMgr.Current.OptionsDlgRequested += ShowOptionsDlg;
            Closing += delegate (object sender, System.ComponentModel.CancelEventArgs e)
            {
                if (_runningTasks > 0)
                {
                    e.Cancel = true;
                    MessageBox.Show(this, "A task is still running. Cancel it before closing.", Title);
                }
            };
        }

        public void CreateBlockReasonForShutdown()
        {
            _runningTasks++;
        }

        public void DestroyBlockReasonForShutdown()
        {
            if (_runningTasks > 0)
                _runningTasks--;
        }

        private void ShowTask(Task task)
        {
            if (task == null)
                return;
            if (task is OptionTask)
            {
                ShowOptionsDlg(task);
                RcTaskUI current = _pageHost.Content as RcTaskUI;
                _taskList.SelectedItem = current == null ? null : current.TaskInfo;
                return;
            }
            RcTaskUI page;
            if (!_pages.TryGetValue(task, out page))
            {
                page = (RcTaskUI)Activator.CreateInstance(task.PageType);
                page.TaskInfo = task;
                _pages[task] = page;
            }
            _pageHost.Content = page;
            TaskUICommands.Activate.Execute(null, page);
        }

        /// <summary>The options page of the plug-in that holds the task, in a dialog.</summary>
        private void ShowOptionsDlg(Task task)
        {
            OptionTask option = task as OptionTask;
            foreach (Plugin plugin in _plugins)
                if (option == null && plugin.TaskItems.Contains(task) && plugin.OptionItems.Count > 0)
                    option = plugin.OptionItems[0];
            if (option == null)
                return;

            FrameworkElement page = (FrameworkElement)Activator.CreateInstance(option.PageType);
            ISettingsCallback callback = page as ISettingsCallback;
            Window dialog = new Window { Title = option.Title, Owner = this, Width = 500, Height = 400 };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(CreateButton("OK", delegate { if (callback != null) callback.OnSave(); dialog.DialogResult = true; }));
            buttons.Children.Add(CreateButton("Cancel", delegate { dialog.DialogResult = false; }));
            buttons.Children.Add(CreateButton("Defaults", delegate { if (callback != null) callback.OnRestoreDefaults(); }));
            buttons.Children.Add(CreateButton("Help", delegate
            {
                HelpArgs args = new HelpArgs { BurnDiscImage = task.FileAssociationList.Count > 0 };
                ApplicationCommands.Help.Execute(args, page);
                if (!args.Handled) MessageBox.Show(dialog, "No help is installed for this page.", dialog.Title);
            }));
            DockPanel root = new DockPanel { Margin = new Thickness(10) };
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(page);
            dialog.Content = root;
            dialog.ShowDialog();
        }

        private void RaiseHelp(RoutedCommand command, IInputElement page)
        {
            if (page == null)
                return;
            HelpArgs args = new HelpArgs();
            command.Execute(args, page);
            if (!args.Handled)
                MessageBox.Show(this, "No help is installed for this page.", Title);
        }

        private static Button CreateButton(string label, RoutedEventHandler click)
        {
            Button button = new Button { Content = label, Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            button.Click += click;
            return button;
        }
    }
}
