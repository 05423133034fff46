/*
 * Hosts a device's parameter editor: a tree of setting headers on one side and a content area that
 * shows the settings panel matching the selected header. Panels are built once and kept in a table
 * keyed by header text. Most keys are fixed symbology names, but a set of keys is localized text
 * that is rebuilt when the language changes. When the data context becomes a Device, every panel
 * in the table gets that device as its data context. Checkbox handlers in the tree write 1 or 0
 * into the bound setting items, either for one item or for every child of a group.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using MahApps.Metro.Controls;
using DraraDor.Utils.Helpers;
using DraraDor.Models;
using DraraDor.Models.Setting;
using DraraDor.Views.DeviceTest.ParaContents;

namespace DraraDor.Views.DeviceTest
{
    /// <summary>
    /// ParaSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class ParaSettingView : UserControl
    {
        /// <summary>
        /// Maps the exact header text shown in the tree to the panel instance displayed for it.
        /// Fixed names and localized texts share this one table, so a localized text equal to a
        /// fixed name replaces that panel.
        /// </summary>
        private readonly Dictionary<string, UserControl> _paraContentDic;
        /// <summary>
        /// Filled only for fixed-name entries, where each key maps to itself; localized entries are
        /// never added here.
        /// </summary>
        private readonly Dictionary<string, string> _viewKeyMap;

        /// <summary>
        /// Wires resizing, language changes and device changes, and fills the panel
        /// table once for the view's lifetime.
        /// </summary>
        public ParaSettingView()
        {
            // InitializeComponent must run first so that DecodeInfoTextBox and ParaContentControl
            // exist before any handler can touch them.
            InitializeComponent();
            this.SizeChanged += OnWindowSizeChanged;
            _paraContentDic = new Dictionary<string, UserControl>();
            _viewKeyMap = new Dictionary<string, string>();
            // The table is filled before the language handler is attached, so localized keys use
            // whichever language is current at construction.
            InitializeContentDictionary();
            // ResourceHelper raises this as a static event, which keeps this view (one per main
            // window) reachable. The handler stays while another tab is shown: the language can be
            // switched from any tab, and TabControl unloads this view meanwhile.
            ResourceHelper.LanguageChanged += OnLanguageChanged;
            // Panels get the device through this handler rather than by inheritance, because a
            // panel is outside the visual tree until it is selected.
            this.DataContextChanged += ParaSettingView_DataContextChanged;
        }

        /// <summary>
        /// 初始化内容字典
        /// </summary>
        private void InitializeContentDictionary()
        {
            // Clearing both tables makes the method safe to call again; every entry, including
            // those added after a language change, is rebuilt.
            _paraContentDic.Clear();
            _viewKeyMap.Clear();
            // 显示文本与语言无关的视图（固定字符串）
            // 条码类型
            AddUniversalView("Codabar", new CodabarSettingView());
            // Keys must match the tree headers exactly, including spaces and hyphens; a header
            // with no entry shows an empty content area.
            AddUniversalView("Codablock A", new CodablockASettingView());
            AddUniversalView("Codablock F", new CodablockFSettingView());
            AddUniversalView("Code 128", new Code128SettingView());
            AddUniversalView("Code 11", new Code11SettingView());
            AddUniversalView("Code 39", new Code39SettingView());
            AddUniversalView("Code 32", new Code32SettingView());
            AddUniversalView("Code 93", new Code93SettingView());
            AddUniversalView("EAN/UPC", new EANUPCSettingView());
            AddUniversalView("EAN-8", new EAN8SettingView());
            AddUniversalView("EAN-13", new EAN13SettingView());
            AddUniversalView("UPC-A", new UPCASettingView());
            AddUniversalView("UPC-E0", new UPCE0SettingView());
            AddUniversalView("UPC-E1", new UPCE1SettingView());
            AddUniversalView("GS1 DataBar Expanded", new GS1DataBarExpandedSettingView());
            AddUniversalView("GS1 DataBar Limited", new GS1DataBarLimitedSettingView());
            AddUniversalView("GS1 DataBar Omnidirectional", new GS1DataBarOmnidirectionalSettingView());
            AddUniversalView("Matrix 2 of 5", new M25SettingView());
            AddUniversalView("MSI", new MSISettingView());
            AddUniversalView("Telepen", new TelepenSettingView());
            AddUniversalView("Trioptic", new Code39TriopticSettingView());
            AddUniversalView("Pharmacode", new PharmacodeSettingView());
            AddUniversalView("UK Plessey", new UKPlesseySettingView());
            AddUniversalView("Composite", new CompositeSettingView());
            AddUniversalView("Aztec Code", new AztecCodeSettingView());
            AddUniversalView("Data Matrix", new DataMatrixCodeSettingView());
            AddUniversalView("DotCode", new DotcodeSettingView());
            AddUniversalView("Maxicode", new MaxicodeSettingView());
            AddUniversalView("Han Xin Code", new HANXINSettingView());
            AddUniversalView("PDF417", new PDF417SettingView());
            AddUniversalView("Micro PDF417", new MicroPDF417SettingView());
            AddUniversalView("QR Code", new QRCodeSettingView());
            AddUniversalView("rMQR Code", new RMQRSettingView());
            AddUniversalView("Micro QR Code", new MicroQRCodeSettingView());
            AddUniversalView("GM", new GMSettingView());
            // Several names share a panel class, but each call creates its own instance, so "DC"
            // and "DotCode" hold separate panels.
            AddUniversalView("DC", new DotcodeSettingView());
            AddUniversalView("Aztec", new AztecSettingView());
            AddUniversalView("C25", new C25SettingView());
            AddUniversalView("M25", new M25SettingView());
            AddUniversalView("K35", new K35SettingView());
            AddUniversalView("Interleaved 2 of 5", new I25SettingView());
            AddUniversalView("Febraban", new FebrabanSettingView());
            AddUniversalView("Industrial 2 of 5", new D25SettingView());
            AddUniversalView("GS1 QR", new GS1QRSettingView());
            AddUniversalView("GS1 128", new GS1128SettingView());
            AddUniversalView("GS1 DM", new GS1DMSettingView());
            AddUniversalView("Mailmark", new MailmarkSettingView());
            AddUniversalView("US Postnet", new USPostnetSettingView());
            AddUniversalView("US Planet", new USPlanetSettingView());
            AddUniversalView("UK Postal", new UKPostalSettingView());
            AddUniversalView("USPS 4CB", new USPS4CBSettingView());
            AddUniversalView("Japan Postal", new JapanPostalSettingView());
            AddUniversalView("Australia Post", new AustraliaPostSettingView());
            AddUniversalView("Kix Code", new KixCodeSettingView());
            AddUniversalView("CC-A/B", new CCAB());
            AddUniversalView("CC-C", new CC_C());
            AddUniversalView("TLC-39", new TLC_39());
            AddUniversalView("ISSN", new CompositeSettingView());
            // The fixed names end here; none of these keys depend on the current language.
            AddUniversalView("ISBN", new TelepenSettingView());
            // 显示文本与语言相关的视图（需要本地化），需要动态更新
            AddLanguageDependentView("DeviceSettingsText", new DeviceConfigView());
            AddLanguageDependentView("InteractiveSettingText", new ImageSettingView());
            AddLanguageDependentView("CameraSettingvText", new LightSettingView());
            AddLanguageDependentView("ScanningSettingText", new ScanSettingView());
            AddLanguageDependentView("SymbologiesText", new BarCodeSettingView());
            AddLanguageDependentView("OneDText", new OneDimensionalCodeSettingView());
            AddLanguageDependentView("TwoDText", new TwoDimensionalCodeSettingView());
            AddLanguageDependentView("CompositeCodeText", new CompositeSettingView());
            AddLanguageDependentView("OtherSettingText", new OtherSettingView());
            // "CompositeCodeText" was already registered with a CompositeSettingView; this call
            // replaces that entry, so the key ends up showing a CompositeCode panel.
            AddLanguageDependentView("CompositeCodeText", new CompositeCode());
            AddLanguageDependentView("DataFormattingSettingText", new DataFormatSettingView());
            AddLanguageDependentView("DataFormatEditorText", new DataFormatEditorSettingView());
            AddLanguageDependentView("SpecialSettingText", new SpecialFunctionSettingView());
            AddLanguageDependentView("InterfacesSettingText", new CommunicationSettingView());
            AddLanguageDependentView("UARTSettingsText", new SerialPortSettingView());
            AddLanguageDependentView("USBKeyBoardSettingsText", new KeyboardSettingView());
            AddLanguageDependentView("OCR", new OCRSettingView());
        }

        /// <summary>
        /// 添加语言无关的视图
        /// </summary>
        private void AddUniversalView(string resourceKey, UserControl view)
        {
            // Indexer assignment means a repeated name replaces the earlier panel instead of
            // throwing.
            _paraContentDic[resourceKey] = view;
            _viewKeyMap[resourceKey] = resourceKey;
        }

        /// <summary>
        /// 添加语言相关的视图
        /// </summary>
        private void AddLanguageDependentView(string resourceKey, UserControl view)
        {
            // The localized text is the key. For example, if the resource for "OneDText" reads "1D
            // Codes" in the current language, selecting a tree header "1D Codes" shows this panel.
            string displayText = ResourceHelper.GetMessage(resourceKey);
            System.Console.WriteLine("displayText:" + displayText);
            // 如果文本已存在则更新，否则添加新项
            if (_paraContentDic.ContainsKey(displayText))
            {
                // An existing key is overwritten, so the newest panel wins when two resource keys
                // resolve to the same text.
                _paraContentDic[displayText] = view;
            }
            else
            {
                // The ContainsKey branch above keeps this Add from throwing on a duplicate key.
                _paraContentDic.Add(displayText, view);
            }
        }

        /// <summary>
        /// 响应语言切换事件，只更新需要本地化的项
        /// </summary>
        private void OnLanguageChanged(object sender, System.EventArgs e)
        {
            // 只更新语言相关的视图
            AddLanguageDependentView("DeviceSettingsText", new DeviceConfigView());
            // Entries are added under the new language's texts. Entries stored under the previous
            // language's texts are not removed, and fixed-name entries are not touched.
            AddLanguageDependentView("InteractiveSettingText", new ImageSettingView());
            AddLanguageDependentView("CameraSettingvText", new LightSettingView());
            AddLanguageDependentView("ScanningSettingText", new ScanSettingView());
            AddLanguageDependentView("SymbologiesText", new BarCodeSettingView());
            AddLanguageDependentView("OneDText", new OneDimensionalCodeSettingView());
            AddLanguageDependentView("TwoDText", new TwoDimensionalCodeSettingView());
            AddLanguageDependentView("OtherSettingText", new OtherSettingView());
            AddLanguageDependentView("CompositeCodeText", new CompositeCode());
            AddLanguageDependentView("DataFormattingSettingText", new DataFormatSettingView());
            AddLanguageDependentView("DataFormatEditorText", new DataFormatEditorSettingView());
            AddLanguageDependentView("SpecialSettingText", new SpecialFunctionSettingView());
            AddLanguageDependentView("InterfacesSettingText", new CommunicationSettingView());
            AddLanguageDependentView("UARTSettingsText", new SerialPortSettingView());
            AddLanguageDependentView("USBKeyBoardSettingsText", new KeyboardSettingView());
            AddLanguageDependentView("OCR", new OCRSettingView());
        }

        /// <summary>
        /// Chooses a layout state from the control's own width, not from the window's width.
        /// </summary>
        private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Widths below 800 select CompactMode and anything from 800 up selects NormalMode. For
            // example, 799.5 is compact and 800 is normal. The third argument, true, asks for the
            // states' transitions to play.
            if (e.NewSize.Width < 800)
                VisualStateManager.GoToState(this, "CompactMode", true);
            else
                VisualStateManager.GoToState(this, "NormalMode", true);
        }

        private void ParaSettingView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A null or non-Device context does nothing, so the panels keep the device they were
            // last given.
            Device device = e.NewValue as Device;
            if (device != null)
            {
                // Points the device's decode info at this view's text box, so each new device
                // takes over that box.
                device.DecodeInfo.InfoTextBox = DecodeInfoTextBox;
                // Only panels in the table at this moment receive the device.
                foreach (UserControl view in _paraContentDic.Values)
                {
                    view.DataContext = e.NewValue;
                }
            }
        }

        private void ParaTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Only TreeViewItem selections are handled; a data object selected from an
            // ItemsSource-bound tree also clears the content.
            TreeViewItem treeViewItem = e.NewValue as TreeViewItem;
            if (treeViewItem != null)
            {
                string header = null;
                // Two header shapes are supported: a plain string, or a StackPanel whose text
                // comes from the TextBlock that TreeHelper.FindChild returns.
                if (treeViewItem.Header is string text)
                {
                    header = text;
                }
                else if (treeViewItem.Header is StackPanel stackPanel)
                {
                    var textBlock = TreeHelper.FindChild<TextBlock>(stackPanel);
                    if (textBlock != null)
                    {
                        header = textBlock.Text;
                    }
                }

                // A header that is not in the table, or one whose text can't be read, clears the
                // content area instead of leaving the previous panel visible.
                if (header != null && _paraContentDic.ContainsKey(header))
                {
                    // The stored instance is reused, so a panel keeps its state between
                    // selections.
                    ParaContentControl.Content = _paraContentDic[header];
                }
                else
                {
                    ParaContentControl.Content = null;
                }
            }
            else
            {
                ParaContentControl.Content = null;
            }
        }

        private void ParaTreeItemCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The checkbox's DataContext must be a ComboBoxSettingItem; any other context is
            // ignored.
            CheckBox treeViewItemCheckBox = sender as CheckBox;
            if (treeViewItemCheckBox != null)
            {
                ComboBoxSettingItem item = treeViewItemCheckBox.DataContext as ComboBoxSettingItem;
                if (item != null)
                {
                    // Checked maps to Value 1. The value is written only when it differs, so an
                    // item that already holds 1 is not assigned again.
                    if (item.Value != 1)
                        item.Value = 1;
                }
            }
        }

        private void ParaTreeItemCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mirror of the Checked handler, with unchecked mapped to Value 0.
            CheckBox treeViewItemCheckBox = sender as CheckBox;
            if (treeViewItemCheckBox != null)
            {
                ComboBoxSettingItem item = treeViewItemCheckBox.DataContext as ComboBoxSettingItem;
                if (item != null)
                {
                    // The value is written only when it is not already 0.
                    if (item.Value != 0)
                        item.Value = 0;
                }
            }
        }

        /// <summary>
        /// A group checkbox sets every child item of the TreeViewItem that contains it to 1.
        /// </summary>
        private void ParaTreeItemMultiCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox treeViewItemCheckBox = sender as CheckBox;
            if (treeViewItemCheckBox != null)
            {
                // The group item is found by walking up from the checkbox with
                // TreeHelper.TryFindParent; if no parent item is found, nothing changes.
                TreeViewItem parentTreeViewItem = TreeHelper.TryFindParent<TreeViewItem>(treeViewItemCheckBox);
                if (parentTreeViewItem != null)
                {
                    foreach (var item in parentTreeViewItem.Items)
                    {
                        // Only children that are TreeViewItem containers with a
                        // ComboBoxSettingItem context are changed; any other children are skipped.
                        TreeViewItem childTreeViewItem = item as TreeViewItem;
                        if (childTreeViewItem != null)
                        {
                            ComboBoxSettingItem settingItem = childTreeViewItem.DataContext as ComboBoxSettingItem;
                            if (settingItem != null)
                            {
                                // The value is written even when it is already 1, unlike the
                                // single-item handler.
                                settingItem.Value = 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the group Checked handler: each qualifying child item is set to 0.
        /// </summary>
        private void ParaTreeItemMultiCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox treeViewItemCheckBox = sender as CheckBox;
            if (treeViewItemCheckBox != null)
            {
                // Uses the same parent lookup as the Checked handler; with no parent item found,
                // nothing is changed.
                TreeViewItem parentTreeViewItem = TreeHelper.TryFindParent<TreeViewItem>(treeViewItemCheckBox);
                if (parentTreeViewItem != null)
                {
                    foreach (var item in parentTreeViewItem.Items)
                    {
                        TreeViewItem childTreeViewItem = item as TreeViewItem;
                        if (childTreeViewItem != null)
                        {
                            ComboBoxSettingItem settingItem = childTreeViewItem.DataContext as ComboBoxSettingItem;
                            if (settingItem != null)
                            {
                                // The value is written even when it is already 0.
                                settingItem.Value = 0;
                            }
                        }
                    }
                }
            }
        }
    }
}
