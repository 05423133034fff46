/*
 * Code-behind for a stack panel that edits one TextSettingItem in a text box. KeyDown passes
 * digit, letter, numpad and a few punctuation keys and blocks all others. For the custom prefix
 * and custom suffix items it also blocks keys once a length cap is reached. TextChanged then
 * either strips non-hex characters in hex mode or writes the text back with its caret kept.
 */
using DraraDor.Models.Setting;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace DraraDor.Views.DeviceTest.ParaContents
{
    /// <summary>
    /// TextSettingItemView.xaml 的交互逻辑
    /// </summary>
    public partial class TextSettingItemView : StackPanel
    {
        public TextSettingItemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Expects the sender's DataContext to be a TextSettingItem with a non-null ChineseText;
        /// later steps only OR into e.Handled, so a blocked key is never unblocked.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;
            TextSettingItem setting = tb.DataContext as TextSettingItem;
            // These ranges rely on D0–D9, A–Z and NumPad0–NumPad9 being contiguous in the Key
            // enum.
            if (e.Key >= Key.D0 && e.Key <= Key.D9)
            {
                //0-9
                e.Handled = false;
            } 
            else if (e.Key >= Key.A && e.Key <= Key.Z)
            {
                //A_Z
                e.Handled = false;
            } 
            else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {
                e.Handled = false;
            } 
            else if(IsSpecialCharacter(e.Key))
            {
                e.Handled = false;
            }
            else
            {
                // Both branches mark the key handled, so every key not matched above is swallowed.
                if(char.IsControl((char)(int)e.Key))
                {
                    e.Handled |= true;
                }
                else
                {
                    // not allowed
                    e.Handled |= true;
                }
            }

            if(setting.ChineseText.Equals("自定义前缀") || setting.ChineseText.Equals("自定义后缀"))
            {
                // Hex mode caps the text at 40 characters: at length 40, 40 > 39 blocks the next
                // key.
                if(setting.IsHexFormat && (tb.Text.Length > 39))
                {
                    e.Handled |= true;
                    return;
                }
                else if(!setting.IsHexFormat && tb.Text.Length > 19)
                {
                    // Plain text is converted only past 19 characters; if, say, 20 characters
                    // convert to 40, 40 > 39 blocks the key, and a failed conversion leaves
                    // Handled as it was.
                    try
                    {
                        string hexText = setting.ConvertTextToHex(tb.Text);
                        if(hexText.Length>39)
                        {
                            e.Handled |= true;
                        }
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }
        }
        /// <summary>
        /// Linear scan of eight OEM keys: comma, period, minus, plus, Oem1, Oem2, Oem3 and Oem7.
        /// </summary>
        private bool IsSpecialCharacter(Key key)
        {
            Key[] keys = { Key.OemComma, Key.OemPeriod, Key.Oem2, Key.Oem1, Key.Oem7, Key.Oem3, Key.OemMinus, Key.OemPlus };
            foreach (var item in keys)
            {
                if (key == item)
                {
                    return true;
                }
            }
            return false;
        }

        private void TextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                var v = this.DataContext as TextSettingItem;
                if (v != null && v.IsHexFormat)
                {
                    // 检查输入是否为合法的16进制数字
                    TextBox textBox = sender as TextBox;
                    string text1 = textBox.Text;
                    Console.WriteLine(string.Format("!IsHexCharacters(text1):{0},text1:{1}", !IsHexCharacters(text1), text1));
                    // Empty text passes, since All is true for no characters; "1G2" fails, becomes
                    // "12", and the caret moves to index 2.
                    if (!IsHexCharacters(text1))
                    {
                        // 弹窗提示错误
                        System.Windows.MessageBox.Show("请输入有效的16进制字符（0-9, A-F）。", "输入错误", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

                        // 清除非16进制字符
                        string filteredText = new string(text1.Where(c => IsValidHexCharacter(c)).ToArray());
                        // The filtered text is all hex, so the TextChanged this assignment raises
                        // passes straight through.
                        textBox.Text = filteredText;
                        textBox.CaretIndex = filteredText.Length;  // 将光标置于结尾
                    }
                }
                else
                {
                    var value = TextBoxForText.Text;
                    if(""==value||value == null)
                    {
                        return;
                    }
                    // 验证通过后重新赋值. The caret stays where the edit left it, so typing or
                    // deleting inside the text goes on there.
                    int caretIndex = TextBoxForText.CaretIndex;
                    TextBoxForText.Text = TextBoxForText.Text;
                    TextBoxForText.CaretIndex = caretIndex;
                }
            }
            catch (Exception ex)
            {
                // Any exception from either branch stops here and shows its full text instead of
                // propagating.
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }

        private bool IsHexCharacters(string input)
        {
            return input.All(c => IsValidHexCharacter(c));
        }

        private bool IsValidHexCharacter(char c)
        {
            return (c >= '0' && c <= '9') ||
                   (c >= 'A' && c <= 'F') ||
                   (c >= 'a' && c <= 'f');  // 允许小写a-f
        }
    }
}
