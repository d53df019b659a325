// Stand-in for the host application's plug-in framework (RcPluginFramework, namespace
// Sonic.PluginFramework): only the members that the plug-ins call, plus the events through which
// the host window stand-in (ValletraCentralFx.MainWindow) serves them.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Windows;

namespace Sonic.PluginFramework
{
    /// <summary>A plug-in: the tasks and option pages that its XAML declares.</summary>
    public class Plugin
    {
        private readonly List<Task> _TaskItems = new List<Task>();
        private readonly List<OptionTask> _OptionItems = new List<OptionTask>();

        public List<Task> TaskItems { get { return _TaskItems; } }
        public List<OptionTask> OptionItems { get { return _OptionItems; } }
    }

    /// <summary>A task that the host lists; its page is created from PageType.</summary>
    public class Task
    {
        public enum TaskState { Visible, Hidden }

        private readonly List<FileAssociation> _FileAssociationList = new List<FileAssociation>();

        public string Key { get; set; }
        public string Title { get; set; }
        public Type PageType { get; set; }
        public TaskState State { get; set; }
        public List<FileAssociation> FileAssociationList { get { return _FileAssociationList; } }
    }

    /// <summary>A plug-in's options page, shown by the host in the options dialog.</summary>
    public class OptionTask : Task
    {
    }

    public class FileAssociation
    {
        public string Extension { get; set; }

        /// <summary>Compares the extension, dot included, ignoring case.</summary>
        public int CompareTo(string extension)
        {
            return string.Compare(Extension, extension, StringComparison.OrdinalIgnoreCase);
        }
    }

    public interface ISettingsProvider
    {
        ApplicationSettingsBase Settings { get; }
    }

    public interface ISettingsCallback
    {
        void OnSave();
        void OnRestoreDefaults();
    }

    /// <summary>A service registered with the host: hands out the object that it wraps.</summary>
    public class Service
    {
        private readonly object _instance;

        public Service(object instance)
        {
            _instance = instance;
        }

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(_instance) ? _instance : null;
        }
    }

    public class ServiceList
    {
        private readonly Dictionary<string, Service> _services = new Dictionary<string, Service>();

        /// <summary>An unknown name gives null.</summary>
        public Service this[string name]
        {
            get { Service s; return _services.TryGetValue(name, out s) ? s : null; }
            set { _services[name] = value; }
        }
    }

    public class PluginMgr
    {
        private static readonly PluginMgr _current = new PluginMgr();
        private readonly ServiceList _serviceList = new ServiceList();

        public static PluginMgr Current { get { return _current; } }

        public bool EnableAnimations { get; set; }
        public int Language { get { return CultureInfo.CurrentUICulture.LCID; } }
        public ServiceList ServiceList { get { return _serviceList; } }

        /// <summary>Raised by LockUI; the host window disables its task list while locked.</summary>
        public event Action<bool> UILockChanged;
        /// <summary>Raised by ShowOptionsDlg; the host window shows the options dialog.</summary>
        public event Action<Task> OptionsDlgRequested;

        public void LockUI(bool locked)
        {
            if (UILockChanged != null)
                UILockChanged(locked);
        }

        public void ShowOptionsDlg(Task task)
        {
            if (OptionsDlgRequested != null)
                OptionsDlgRequested(task);
        }

        public MessageBoxResult ShowMessageBox(DependencyObject owner, string text, MessageBoxButton buttons, MessageBoxImage image)
        {
            Window window = owner == null ? null : Window.GetWindow(owner);
            return window == null ? MessageBox.Show(text, string.Empty, buttons, image)
                                  : MessageBox.Show(window, text, window.Title, buttons, image);
        }

        /// <summary>Puts every setting back to its default value and stores it.</summary>
        public void RestoreDefaultSettings(ApplicationSettingsBase settings)
        {
            settings.Reset();
        }
    }

    /// <summary>The host's trace: writes to System.Diagnostics.Trace.</summary>
    public class UTrace
    {
        private static readonly UTrace _traceOut = new UTrace();

        public static UTrace TraceOut { get { return _traceOut; } }

        public void Error(Exception e)
        {
            Trace.WriteLine(e.ToString(), "Error");
        }

        public void Info(string text)
        {
            Trace.WriteLine(text, "Info");
        }
    }
}
