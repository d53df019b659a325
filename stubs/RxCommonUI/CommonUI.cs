// Stand-in for the host application's common controls (RxCommonUI): a numeric spinner, a path
// text box, a message box, and help launching.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Valletra.WPF.Windows.Controls
{
    /// <summary>A text box holding a whole number of at least 1; Up and Down step it.</summary>
    public class NumericSpinner : TextBox
    {
        public static readonly DependencyProperty DecimalValueProperty = DependencyProperty.Register(
            "DecimalValue", typeof(decimal), typeof(NumericSpinner),
            new PropertyMetadata(1m, delegate (DependencyObject d, DependencyPropertyChangedEventArgs e) { ((NumericSpinner)d).Text = e.NewValue.ToString(); }));

        public NumericSpinner()
        {
            Text = DecimalValue.ToString();
            MinWidth = 40;
        }

        public decimal DecimalValue
        {
            get { return (decimal)GetValue(DecimalValueProperty); }
            set { SetValue(DecimalValueProperty, Math.Max(1m, Math.Floor(value))); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            decimal value;
            if (decimal.TryParse(Text, out value) && value >= 1m && value != DecimalValue)
                DecimalValue = value;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            Text = DecimalValue.ToString();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                DecimalValue += e.Key == Key.Up ? 1 : -1;
                e.Handled = true;
            }
        }
    }

    /// <summary>A text box for a file path.</summary>
    public class PathTextBox : TextBox
    {
    }
}

namespace Valletra.WPF.Windows
{
    public static class MessageBoxWindow
    {
        public static MessageBoxResult Show(string title, string text, MessageBoxButton buttons, MessageBoxImage image)
        {
            return MessageBox.Show(text, title, buttons, image);
        }
    }
}

namespace Valletra.WPF.Utils
{
    /// <summary>Opens help files that lie in the program's folder.</summary>
    public static class Help
    {
        /// <summary>"Copy.chm::/topic.html" opens Copy.chm; false when the file is not there.</summary>
        public static bool LaunchHelp(string topic)
        {
            int separator = topic.IndexOf("::", StringComparison.Ordinal);
            return Open(separator < 0 ? topic : topic.Substring(0, separator));
        }

        public static bool LaunchTutorial(string file)
        {
            return Open(file);
        }

        private static bool Open(string file)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            if (!File.Exists(path))
                return false;
            Process.Start(path);
            return true;
        }
    }
}
