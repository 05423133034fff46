// Stand-in for MaterialDesignThemes.Wpf (DialogHost, DialogSession, DialogHostEx): a small
// stand-in written from DraraDor's callers, holding only the members DraraDor calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Shows its Content and, while open, a dialog over it: DialogContent in a card on a dimmed
    /// overlay that takes the mouse. One dialog at a time; each opening is a DialogSession.
    /// </summary>
    public class DialogHost : ContentControl
    {
        private static readonly List<DialogHost> LoadedHosts = new List<DialogHost>();

        /// <summary>
        /// Closes the nearest open DialogHost above the element it is executed on, with the
        /// CommandParameter as the close parameter.
        /// </summary>
        public static readonly RoutedCommand CloseDialogCommand = new RoutedCommand("CloseDialog", typeof(DialogHost));

        public static readonly DependencyProperty IdentifierProperty = DependencyProperty.Register(
            nameof(Identifier), typeof(string), typeof(DialogHost), new PropertyMetadata(null, OnIdentifierChanged));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(DialogHost), new PropertyMetadata(false));

        public static readonly DependencyProperty DialogContentProperty = DependencyProperty.Register(
            nameof(DialogContent), typeof(object), typeof(DialogHost), new PropertyMetadata(null));

        // A copy of Identifier that the static methods can read from any thread.
        private volatile string _identifier;

        static DialogHost()
        {
            CommandManager.RegisterClassCommandBinding(typeof(DialogHost),
                new CommandBinding(CloseDialogCommand, OnCloseDialogExecuted, OnCloseDialogCanExecute));
        }

        public DialogHost()
        {
            Template = CreateTemplate();
            Loaded += (sender, e) =>
            {
                lock (LoadedHosts)
                {
                    if (!LoadedHosts.Contains(this))
                    {
                        LoadedHosts.Add(this);
                    }
                }
            };
            Unloaded += (sender, e) =>
            {
                lock (LoadedHosts)
                {
                    LoadedHosts.Remove(this);
                }
            };
        }

        public string Identifier
        {
            get { return (string)GetValue(IdentifierProperty); }
            set { SetValue(IdentifierProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
        }

        public object DialogContent
        {
            get { return GetValue(DialogContentProperty); }
        }

        /// <summary>
        /// The open dialog, or null while the host is closed.
        /// </summary>
        public DialogSession CurrentSession { get; private set; }

        /// <summary>
        /// Shows content on the loaded DialogHost whose Identifier equals dialogIdentifier. The
        /// task ends with the close parameter when the dialog is closed; it fails with
        /// InvalidOperationException when no such host is loaded or it already shows a dialog.
        /// </summary>
        public static async Task<object> Show(object content, object dialogIdentifier)
        {
            DialogHost host = FindHost(dialogIdentifier);
            return await host.Dispatcher.Invoke(() => host.Open(content));
        }

        public static bool IsDialogOpen(object dialogIdentifier)
        {
            DialogHost host = FindHost(dialogIdentifier);
            return host.Dispatcher.Invoke(() => host.IsOpen);
        }

        /// <summary>
        /// Closes the dialog open on that host, with a null close parameter; does nothing when the
        /// host is closed.
        /// </summary>
        public static void Close(object dialogIdentifier)
        {
            DialogHost host = FindHost(dialogIdentifier);
            host.Dispatcher.Invoke(() => host.CurrentSession?.Close(null));
        }

        internal Task<object> Open(object content)
        {
            if (content == null)
            {
                throw new ArgumentNullException(nameof(content));
            }
            if (IsOpen)
            {
                throw new InvalidOperationException("The DialogHost is already open.");
            }
            CurrentSession = new DialogSession(this);
            SetCurrentValue(DialogContentProperty, content);
            SetCurrentValue(IsOpenProperty, true);
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(FocusDialog));
            return CurrentSession.Task;
        }

        internal void End(DialogSession session)
        {
            if (CurrentSession != session)
            {
                return;
            }
            CurrentSession = null;
            SetCurrentValue(IsOpenProperty, false);
            SetCurrentValue(DialogContentProperty, null);
        }

        private static DialogHost FindHost(object dialogIdentifier)
        {
            List<DialogHost> matches;
            lock (LoadedHosts)
            {
                matches = LoadedHosts.Where(host => Equals(host._identifier, dialogIdentifier)).ToList();
            }
            if (matches.Count == 0)
            {
                throw new InvalidOperationException($"No loaded DialogHost has the Identifier '{dialogIdentifier}'.");
            }
            if (matches.Count > 1)
            {
                throw new InvalidOperationException($"More than one loaded DialogHost has the Identifier '{dialogIdentifier}'.");
            }
            return matches[0];
        }

        private static void OnIdentifierChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DialogHost)d)._identifier = (string)e.NewValue;
        }

        private void FocusDialog()
        {
            if (IsOpen && GetTemplateChild("PART_Dialog") is UIElement dialog)
            {
                dialog.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }
        }

        private static void OnCloseDialogExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var host = (DialogHost)sender;
            if (host.CurrentSession != null)
            {
                host.CurrentSession.Close(e.Parameter);
                e.Handled = true;
            }
        }

        // A closed host leaves the command unhandled, so it can reach an open host further up.
        private static void OnCloseDialogCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (((DialogHost)sender).CurrentSession != null)
            {
                e.CanExecute = true;
                e.Handled = true;
            }
        }

        // Grid { ContentPresenter(Content), Grid(overlay, shown while IsOpen) { Border(card) { ContentControl(DialogContent) } } }
        private static ControlTemplate CreateTemplate()
        {
            var content = new FrameworkElementFactory(typeof(ContentPresenter));

            // A ContentControl, not a ContentPresenter, so it takes nothing from the host's own
            // ContentTemplate.
            var dialog = new FrameworkElementFactory(typeof(ContentControl), "PART_Dialog");
            dialog.SetValue(UIElement.FocusableProperty, false);
            dialog.SetValue(Control.IsTabStopProperty, false);
            dialog.SetBinding(ContentControl.ContentProperty, new Binding(nameof(DialogContent)) { RelativeSource = RelativeSource.TemplatedParent });

            var card = new FrameworkElementFactory(typeof(Border));
            card.SetValue(Border.BackgroundProperty, SystemColors.WindowBrush);
            card.SetValue(Border.CornerRadiusProperty, new CornerRadius(4));
            card.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            card.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            card.AppendChild(dialog);

            var dimming = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0));
            dimming.Freeze();
            var overlay = new FrameworkElementFactory(typeof(Grid));
            overlay.SetValue(Panel.BackgroundProperty, dimming);
            overlay.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Cycle);
            overlay.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(IsOpen))
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Converter = new BooleanToVisibilityConverter()
            });
            overlay.AppendChild(card);

            var root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(content);
            root.AppendChild(overlay);
            return new ControlTemplate(typeof(DialogHost)) { VisualTree = root };
        }
    }

    /// <summary>
    /// One opening of a DialogHost.
    /// </summary>
    public class DialogSession
    {
        private readonly DialogHost _host;
        private readonly TaskCompletionSource<object> _closed = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
        private bool _ended;

        internal DialogSession(DialogHost host)
        {
            _host = host;
        }

        internal Task<object> Task
        {
            get { return _closed.Task; }
        }

        /// <summary>
        /// Closes the dialog and ends the Show task with parameter; later calls do nothing.
        /// </summary>
        public void Close(object parameter)
        {
            _host.Dispatcher.Invoke(() =>
            {
                if (_ended)
                {
                    return;
                }
                _ended = true;
                _host.End(this);
                _closed.TrySetResult(parameter);
            });
        }
    }

    public static class DialogHostEx
    {
        /// <summary>
        /// Shows content on childOrHost itself when it is a DialogHost, else on its nearest
        /// DialogHost ancestor (visual parents first, logical parents where there is none).
        /// </summary>
        public static async Task<object> ShowDialog(this DependencyObject childOrHost, object content)
        {
            if (childOrHost == null)
            {
                throw new ArgumentNullException(nameof(childOrHost));
            }
            DialogHost host = childOrHost.Dispatcher.Invoke(() => FindHostAtOrAbove(childOrHost));
            if (host == null)
            {
                throw new InvalidOperationException("No DialogHost was found at or above the element.");
            }
            return await host.Dispatcher.Invoke(() => host.Open(content));
        }

        private static DialogHost FindHostAtOrAbove(DependencyObject element)
        {
            while (element != null && !(element is DialogHost))
            {
                DependencyObject parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
                element = parent ?? LogicalTreeHelper.GetParent(element);
            }
            return (DialogHost)element;
        }
    }
}
