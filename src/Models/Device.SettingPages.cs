/*
 * Opens a modal settings dialog for the settings page view passed in, showing only the setting
 * items that belong to that page. PageDialog tests the argument against a long else-if chain of
 * view types, and the first type that matches wins. Each matched branch then requires the view's
 * DataContext to be a Device, builds a List<SettingItemBase> from that Device's DeviceSetting on a
 * thread-pool task, and on the WPF dispatcher shows a new SettingDialog in the DialogHost named
 * MainDialogHost. The method finishes only after that dialog closes and is disposed; an unmatched
 * argument, or a view not bound to a Device, produces no dialog.
 */
using DraraDor.Models.Setting;
using DraraDor.Utils.Mvvm;
using DraraDor.ViewModels;
using DraraDor.Views.Dialogs;
using System.Collections.Generic;
using System.Threading.Tasks;
using DraraDor.Views.DeviceTest.ParaContents;
using MaterialDesignThemes.Wpf;
using System.Windows;

namespace DraraDor.Models
{
    public partial class Device : ObservableObject
    {

        //2022-09-16 v2.11.3.41.0.4 新增 对话框逐个移动至内部界面，通过 DialogHost 打开 new SettingDialog ，又直接嵌套 SettingDialog 内界面的控件 ，bug太大
        //不用设动态绑定,或者设固定宽度
        //document view的DataContext、ViewModel
        //对话框参数处理   
        private async void PageDialog(object obj)
        {


            //亮度设置界面
            if (obj is LightSettingView LightView)
            {
                // A view whose DataContext is not a Device gets no dialog, and the branch ends
                // without an error. The settings come from dev, the Device the view is bound to,
                // not from the instance PageDialog runs on. Because PageDialog is async void, its
                // caller cannot await it or catch its exceptions; anything thrown here, for
                // example by DialogHost.Show, is raised on the captured synchronization context
                // instead. This page's list holds one item, AutoBrightPloyCfg.
                if (LightView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                        dev.DeviceSetting.AutoBrightPloyCfg
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        // The dialog is created inside the dispatcher callback, so it is built on
                        // the UI thread as WPF controls require. The using block encloses the
                        // awaited Show call, so Dispose runs only after the dialog has closed. If
                        // the await were moved outside the block, the dialog would be disposed as
                        // soon as Show started, while it was still on screen.
                        using (var dialog = new SettingDialog())
                        {
                            // Every branch passes the same second argument, dev.DeviceSetting, and
                            // differs only in the list it builds. A new page therefore needs only
                            // a new type test and its own list. PageSettings is a local created on
                            // each call, so no other caller shares this list instance.
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            // The view model is assigned before Show so that the bindings inside
                            // SettingDialog resolve against it when the content is first
                            // displayed. This assignment also replaces any DataContext the dialog
                            // might set for itself.
                            dialog.DataContext = dialogViewModel;
                            // DialogHost.Show with an identifier targets the loaded DialogHost
                            // whose Identifier is MainDialogHost, so that host must exist in the
                            // window when this runs. The returned task completes when the dialog
                            // closes. Its result is discarded, so any close value is not acted on
                            // here. Dispatcher.Invoke returns this lambda's Task once Show starts,
                            // and the outer await then waits for the close and the disposal.
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //对话框内时间设置界面
            else if (obj is ScanSettingView ScanView)
            {
                // The scan page list holds 17 items. The first six run from ModeSet to
                // InfoOutputSet and the next eleven from CodeSwitch to AreaDecAimmerOffsetY. The
                // blank line in the initializer only groups them visually, and the list keeps them
                // in written order.
                if (ScanView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                        dev.DeviceSetting.ModeSet,
                        dev.DeviceSetting.TimeOutSet,
                        dev.DeviceSetting.TimeOutSetData1,
                        dev.DeviceSetting.ContinuousInterval,
                        dev.DeviceSetting.Sensitive,
                        dev.DeviceSetting.InfoOutputSet,

                        dev.DeviceSetting.CodeSwitch,
                        dev.DeviceSetting.PowMode,
                        dev.DeviceSetting.SleepTime,
                        dev.DeviceSetting.DecodeMode,
                        dev.DeviceSetting.QYDecode,
                        dev.DeviceSetting.MidRight,
                        dev.DeviceSetting.MidLeft,
                        dev.DeviceSetting.MidTop,
                        dev.DeviceSetting.MidBot,
                        dev.DeviceSetting.AreaDecAimmerOffsetX,
                        dev.DeviceSetting.AreaDecAimmerOffsetY
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        // Awaiting the Task.Run list resumes on the context PageDialog was called
                        // on. When that is the UI thread, Dispatcher.Invoke runs this callback
                        // directly instead of queuing it; from any other thread, it blocks until
                        // the UI thread has run it.
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            // The dialog and its view model are fresh objects on every call, so
                            // nothing about a previous opening of this page carries over through
                            // this method.
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //对话框内Febraban设置界面
            else if (obj is FebrabanSettingView FebView)
            {
                // The Febraban page list holds a single item, Febraban. The dialog machinery below
                // is identical to the other pages.
                if (FebView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                        dev.DeviceSetting.Febraban
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //对话框内声光设置界面
            else if (obj is ImageSettingView ImageView)
            {
                // The image page list holds 9 items: four from FocLight to LEDBlinkTimer, then
                // five from StartVoice to Motor. As in every branch, the items are read from
                // dev.DeviceSetting inside the Task.Run lambda, not on the UI thread.
                if (ImageView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                        dev.DeviceSetting.FocLight,
                        dev.DeviceSetting.BackLight,
                        dev.DeviceSetting.LumColor,
                        dev.DeviceSetting.LEDBlinkTimer,

                        dev.DeviceSetting.StartVoice,
                        dev.DeviceSetting.QrIdentifyVoice,
                        dev.DeviceSetting.BeepVolume,
                        dev.DeviceSetting.QrSettingVoice,
                        dev.DeviceSetting.Motor
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //对话框内其它设置界面
            else if (obj is OtherSettingView OTView)
            {
                // This page lists exactly two items, OtherTriggerSetting followed by
                // OtherCancelSetting.
                if (OTView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                        dev.DeviceSetting.OtherTriggerSetting,
                        dev.DeviceSetting.OtherCancelSetting
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //barcodesettingview

            else if (obj is BarCodeSettingView BarCodeView)
            {
                // The barcode page list has 14 items. OneDimensionalInverse and GS1Output come
                // first. They are followed by the six ALL1DC0 to ALLENA1 items, which form three
                // pairs ending in 0 and 1. Next are SafeLevel, RedundanceLevel, CharacterGapSize
                // and BarcodeBlankLevel, and the list ends with UCC_EANCode128 and UPCCOM.
                if (BarCodeView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {

                              dev.DeviceSetting.OneDimensionalInverse,
                              dev.DeviceSetting.GS1Output,

                              dev.DeviceSetting.ALL1DC0,
                              dev.DeviceSetting.ALL1DC1,
                              dev.DeviceSetting.ALL2DC0,
                              dev.DeviceSetting.ALL2DC1,
                              dev.DeviceSetting.ALLENA0,
                              dev.DeviceSetting.ALLENA1,

                              dev.DeviceSetting.SafeLevel,
                              dev.DeviceSetting.RedundanceLevel,
                              dev.DeviceSetting.CharacterGapSize,
                              dev.DeviceSetting.BarcodeBlankLevel,

                              dev.DeviceSetting.UCC_EANCode128,
                              dev.DeviceSetting.UPCCOM

                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        // Disposal happens in this order: the dialog closes, Show's task
                        // completes, the using block ends and Dispose runs, and only then does the
                        // outer await in PageDialog resume.
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //upcasetting

            else if (obj is UPCASettingView UPCASV)
            {
                // The UPC-A page list has 22 items in three groups: a base block of 10 from UPC_A
                // to UpcaClearPrefixSuffix, then 6 starting at UPCA2bits, then 6 starting at
                // UPCA5bits. The second and third groups each follow one enable item with the
                // five-item pattern ExtraDataFormat, ExtraPrefixSuffix, AddPrefix, AddSuffix,
                // ClearPrefixSuffix. UPCEANJANsup is also listed on the UPC-E0, UPC-E1, EAN-13 and
                // EAN-8 pages, five lists in all.
                if (UPCASV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                            dev.DeviceSetting.UPC_A,
                            dev.DeviceSetting.EANATOEAN13,
                            dev.DeviceSetting.UPC_A_Check,
                            dev.DeviceSetting.UPCAsyschar,
                            dev.DeviceSetting.UPCEANJANsup,
                            dev.DeviceSetting.UpcaExtraDataFormat,
                            dev.DeviceSetting.UpcaExtraPrefixSuffix,
                            dev.DeviceSetting.UpcaAddPrefix,
                            dev.DeviceSetting.UpcaAddSuffix,
                            dev.DeviceSetting.UpcaClearPrefixSuffix,

                            dev.DeviceSetting.UPCA2bits,
                            dev.DeviceSetting.Upca2DigitsExtraDataFormat,
                            dev.DeviceSetting.Upca2DigitsExtraPrefixSuffix,
                            dev.DeviceSetting.Upca2DigitsAddPrefix,
                            dev.DeviceSetting.Upca2DigitsAddSuffix,
                            dev.DeviceSetting.Upca2DigitsClearPrefixSuffix,

                            dev.DeviceSetting.UPCA5bits,
                            dev.DeviceSetting.Upca5DigitsExtraDataFormat,
                            dev.DeviceSetting.Upca5DigitsExtraPrefixSuffix,
                            dev.DeviceSetting.Upca5DigitsAddPrefix,
                            dev.DeviceSetting.Upca5DigitsAddSuffix,
                            dev.DeviceSetting.Upca5DigitsClearPrefixSuffix

                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            // The identifier MainDialogHost is written out literally in every
                            // branch, so renaming the host's Identifier means changing each of
                            // these calls.
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //UPCE0Settingview

            else if (obj is UPCE0SettingView UPCE0SV)
            {
                // The UPC-E0 page mirrors the UPC-A layout with 22 items in groups of 10, 6 and 6.
                // In its base block, UPC_E, UPC_E_Check, UPCEToUPCA and UPCEsyschar take the place
                // of the UPC-A items, and UPCEANJANsup still sits fifth.
                if (UPCE0SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                            dev.DeviceSetting.UPC_E,
                            dev.DeviceSetting.UPC_E_Check,
                            dev.DeviceSetting.UPCEToUPCA,
                            dev.DeviceSetting.UPCEsyschar,
                            dev.DeviceSetting.UPCEANJANsup,
                            dev.DeviceSetting.UpceExtraDataFormat,
                            dev.DeviceSetting.UpceExtraPrefixSuffix,
                            dev.DeviceSetting.UpceAddPrefix,
                            dev.DeviceSetting.UpceAddSuffix,
                            dev.DeviceSetting.UpceClearPrefixSuffix,

                            dev.DeviceSetting.UPCE2bits,
                            dev.DeviceSetting.Upce2DigitsExtraDataFormat,
                            dev.DeviceSetting.Upce2DigitsExtraPrefixSuffix,
                            dev.DeviceSetting.Upce2DigitsAddPrefix,
                            dev.DeviceSetting.Upce2DigitsAddSuffix,
                            dev.DeviceSetting.Upce2DigitsClearPrefixSuffix,

                            dev.DeviceSetting.UPCE5bits,
                            dev.DeviceSetting.Upce5DigitsExtraDataFormat,
                            dev.DeviceSetting.Upce5DigitsExtraPrefixSuffix,
                            dev.DeviceSetting.Upce5DigitsAddPrefix,
                            dev.DeviceSetting.Upce5DigitsAddSuffix,
                            dev.DeviceSetting.Upce5DigitsClearPrefixSuffix

                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //UPCE1Settingview

            else if (obj is UPCE1SettingView UPCE1SV)
            {
                // The UPC-E1 page holds only 5 items, from UPC_E1 to UPCEANJANsup, with no prefix
                // or suffix groups. Unlike the UPC-A and UPC-E0 lists, UPCEANJANsup is last here.
                if (UPCE1SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                            dev.DeviceSetting.UPC_E1,
                            dev.DeviceSetting.UPC_E1_Check,
                            dev.DeviceSetting.UPCE1ToUPCA,
                            dev.DeviceSetting.UPCE1syschar,
                            dev.DeviceSetting.UPCEANJANsup

                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //EAN13 Settingview

            else if (obj is EAN13SettingView EAN13SV)
            {
                // The EAN-13 page has 20 items: a base block of 8 from EAN13_JAN13 to
                // EAN13ClearPrefixSuffix, then 6 starting at EAN132bits and 6 starting at
                // EAN135bits. ISBN, second in the base block, also appears on the Telepen page.
                if (EAN13SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                            dev.DeviceSetting.EAN13_JAN13,
                            dev.DeviceSetting.ISBN,
                            dev.DeviceSetting.UPCEANJANsup,
                            dev.DeviceSetting.EAN13ExtraDataFormat,
                            dev.DeviceSetting.EAN13ExtraPrefixSuffix,
                            dev.DeviceSetting.EAN13AddPrefix,
                            dev.DeviceSetting.EAN13AddSuffix,
                            dev.DeviceSetting.EAN13ClearPrefixSuffix,

                            dev.DeviceSetting.EAN132bits,
                            dev.DeviceSetting.EAN132DigitsExtraDataFormat,
                            dev.DeviceSetting.EAN132DigitsExtraPrefixSuffix,
                            dev.DeviceSetting.EAN132DigitsAddPrefix,
                            dev.DeviceSetting.EAN132DigitsAddSuffix,
                            dev.DeviceSetting.EAN132DigitsClearPrefixSuffix,

                            dev.DeviceSetting.EAN135bits,
                            dev.DeviceSetting.EAN135DigitsExtraDataFormat,
                            dev.DeviceSetting.EAN135DigitsExtraPrefixSuffix,
                            dev.DeviceSetting.EAN135DigitsAddPrefix,
                            dev.DeviceSetting.EAN135DigitsAddSuffix,
                            dev.DeviceSetting.EAN135DigitsClearPrefixSuffix

                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //EAN8 Settingview

            else if (obj is EAN8SettingView EAN8SV)
            {
                // The EAN-8 page repeats the 8, 6 and 6 layout of EAN-13 for 20 items. Its base
                // block includes UPCEANJANextend, which is read on no other page in this method,
                // together with the shared UPCEANJANsup.
                if (EAN8SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                            dev.DeviceSetting.EAN8_JAN8,
                            dev.DeviceSetting.UPCEANJANextend,
                            dev.DeviceSetting.UPCEANJANsup,
                            dev.DeviceSetting.EAN8ExtraDataFormat,
                            dev.DeviceSetting.EAN8ExtraPrefixSuffix,
                            dev.DeviceSetting.EAN8AddPrefix,
                            dev.DeviceSetting.EAN8AddSuffix,
                            dev.DeviceSetting.EAN8ClearPrefixSuffix,

                            dev.DeviceSetting.EAN82bits,
                            dev.DeviceSetting.EAN82DigitsExtraDataFormat,
                            dev.DeviceSetting.EAN82DigitsExtraPrefixSuffix,
                            dev.DeviceSetting.EAN82DigitsAddPrefix,
                            dev.DeviceSetting.EAN82DigitsAddSuffix,
                            dev.DeviceSetting.EAN82DigitsClearPrefixSuffix,

                            dev.DeviceSetting.EAN85bits,
                            dev.DeviceSetting.EAN85DigitsExtraDataFormat,
                            dev.DeviceSetting.EAN85DigitsExtraPrefixSuffix,
                            dev.DeviceSetting.EAN85DigitsAddPrefix,
                            dev.DeviceSetting.EAN85DigitsAddSuffix,
                            dev.DeviceSetting.EAN85DigitsClearPrefixSuffix

                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //code128view

            else if (obj is Code128SettingView Code128SV)
            {
                // The Code128 page list has 10 items: five for CODE128, its min and max lengths,
                // its safe level and CODE128_outout, followed by the five-item Code128 prefix and
                // suffix group.
                if (Code128SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.CODE128,
                              dev.DeviceSetting.CODE128MinLenSetting,
                              dev.DeviceSetting.CODE128MaxLenSetting,
                              dev.DeviceSetting.CODE128SafeLevel,
                              dev.DeviceSetting.CODE128_outout,
                              dev.DeviceSetting.Code128ExtraDataFormat,
                              dev.DeviceSetting.Code128ExtraPrefixSuffix,
                              dev.DeviceSetting.Code128AddPrefix,
                              dev.DeviceSetting.Code128AddSuffix,
                              dev.DeviceSetting.Code128ClearPrefixSuffix
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //gs128view

            else if (obj is GS1128SettingView GS1128SV)
            {
                // The GS1-128 page has 7 items: GS1_128 and GS1_128output, then the five-item
                // GS1128 prefix and suffix group.
                if (GS1128SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.GS1_128,
                              dev.DeviceSetting.GS1_128output,
                              dev.DeviceSetting.GS1128ExtraDataFormat,
                              dev.DeviceSetting.GS1128ExtraPrefixSuffix,
                              dev.DeviceSetting.GS1128AddPrefix,
                              dev.DeviceSetting.GS1128AddSuffix,
                              dev.DeviceSetting.GS1128ClearPrefixSuffix
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //Code39view

            else if (obj is Code39SettingView Code39SV)
            {
                // The Code39 page has 14 items. The nine from CODE39 to Code39Safty come first,
                // and the five-item Code39 prefix and suffix group ends the list.
                if (Code39SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.CODE39,
                              dev.DeviceSetting.CODE39_Trioptic,
                              dev.DeviceSetting.CODE39SafeLevel,
                              dev.DeviceSetting.CODE39MinLenSetting,
                              dev.DeviceSetting.CODE39MaxLenSetting,
                              dev.DeviceSetting.CODE39_Check,
                              dev.DeviceSetting.CODE39_OutputCheck,
                              dev.DeviceSetting.CODE39_Ascii,
                              dev.DeviceSetting.Code39Safty,
                              dev.DeviceSetting.Code39ExtraDataFormat,
                              dev.DeviceSetting.Code39ExtraPrefixSuffix,
                              dev.DeviceSetting.Code39AddPrefix,
                              dev.DeviceSetting.Code39AddSuffix,
                              dev.DeviceSetting.Code39ClearPrefixSuffix
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //code32view

            else if (obj is Code32SettingView Code32SV)
            {
                // The Code32 page has 7 items: CODE32 and CODE32Prefix, then its five-item prefix
                // and suffix group.
                if (Code32SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.CODE32,
                              dev.DeviceSetting.CODE32Prefix,
                              dev.DeviceSetting.Code32ExtraDataFormat,
                              dev.DeviceSetting.Code32ExtraPrefixSuffix,
                              dev.DeviceSetting.Code32AddPrefix,
                              dev.DeviceSetting.Code32AddSuffix,
                              dev.DeviceSetting.Code32ClearPrefixSuffix
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //code93view

            else if (obj is Code93SettingView Code93SV)
            {
                // The Code93 page has 9 items: CODE93, its min and max lengths and CODE93Blank,
                // then the five-item Code93 prefix and suffix group.
                if (Code93SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.CODE93,
                              dev.DeviceSetting.CODE93MinLenSetting,
                              dev.DeviceSetting.CODE93MaxLenSetting,
                              dev.DeviceSetting.CODE93Blank,
                              dev.DeviceSetting.Code93ExtraDataFormat,
                              dev.DeviceSetting.Code93ExtraPrefixSuffix,
                              dev.DeviceSetting.Code93AddPrefix,
                              dev.DeviceSetting.Code93AddSuffix,
                              dev.DeviceSetting.Code93ClearPrefixSuffix
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //code11view

            else if (obj is Code11SettingView Code11SV)
            {
                // The Code11 page has 5 items and no prefix or suffix group: CODE11, its min and
                // max lengths, CODE11_Check and CODE11_Output_Check.
                if (Code11SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.CODE11,
                              dev.DeviceSetting.CODE11MinLenSetting,
                              dev.DeviceSetting.CODE11MaxLenSetting,
                              dev.DeviceSetting.CODE11_Check,
                              dev.DeviceSetting.CODE11_Output_Check
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //i25view

            else if (obj is I25SettingView I25SV)
            {
                // The I25 page has 11 items: six from I25 to I25OutputCheck, including a safe
                // level and two check items, then the five-item I25 prefix and suffix group.
                if (I25SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.I25,
                              dev.DeviceSetting.I25MinLenSetting,
                              dev.DeviceSetting.I25MaxLenSetting,
                              dev.DeviceSetting.I25SafeLevel,
                              dev.DeviceSetting.I25Check,
                              dev.DeviceSetting.I25OutputCheck,
                              dev.DeviceSetting.I25ExtraDataFormat,
                              dev.DeviceSetting.I25ExtraPrefixSuffix,
                              dev.DeviceSetting.I25AddPrefix,
                              dev.DeviceSetting.I25AddSuffix,
                              dev.DeviceSetting.I25ClearPrefixSuffix
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //D25View

            else if (obj is D25SettingView D25SV)
            {
                // The D25 page is the plain three-item form: D25 followed by its min and max
                // length items.
                if (D25SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.D25,
                              dev.DeviceSetting.D25MinLenSetting,
                              dev.DeviceSetting.D25MaxLenSetting
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //Codabarview

            else if (obj is CodabarSettingView CodabarSV)
            {
                // The Codabar page has 7 items: CODABAR, its min and max lengths, then
                // Codabar_notis, Codabar_char, Codabar_check and Codabar_output_check. It has no
                // prefix or suffix group.
                if (CodabarSV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.CODABAR,
                              dev.DeviceSetting.CODABARMinLenSetting,
                              dev.DeviceSetting.CODABARMaxLenSetting,
                              dev.DeviceSetting.Codabar_notis,
                              dev.DeviceSetting.Codabar_char,
                              dev.DeviceSetting.Codabar_check,
                              dev.DeviceSetting.Codabar_output_check
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //telepenview

            else if (obj is TelepenSettingView TelepenSV)
            {
                // The Telepen page lists ISBN1 and then ISBN. The same ISBN property is also read
                // for the EAN-13 page.
                if (TelepenSV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.ISBN1,
                              dev.DeviceSetting.ISBN
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //compositesettingview

            else if (obj is CompositeSettingView CompositeSV)
            {
                // The composite page lists one item, ISSN.
                if (CompositeSV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                            dev.DeviceSetting.ISSN
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //MSIview

            else if (obj is MSISettingView MSISV)
            {
                // The MSI page has 7 items: MSI, its min and max lengths, then MSICheck,
                // MSIOutputCheck, MSICheckDegit and MSIAlgorithm.
                if (MSISV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                            dev.DeviceSetting.MSI,
                            dev.DeviceSetting.MSIMinLenSetting,
                            dev.DeviceSetting.MSIMaxLenSetting,
                            dev.DeviceSetting.MSICheck,
                            dev.DeviceSetting.MSIOutputCheck,
                            dev.DeviceSetting.MSICheckDegit,
                            dev.DeviceSetting.MSIAlgorithm
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //c25view

            else if (obj is C25SettingView C25SV)
            {
                // The C25 page has two items: C25 and a single C25Length, not the min and max pair
                // that most linear-code pages use.
                if (C25SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.C25,
                              dev.DeviceSetting.C25Length
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //OCRview

            else if (obj is OCRSettingView OCRSV)
            {
                // The OCR page has three items: OCR, OCRScanDirection and OCRTemplate.
                if (OCRSV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.OCR,
                              dev.DeviceSetting.OCRScanDirection,
                              dev.DeviceSetting.OCRTemplate
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //m25view

            else if (obj is M25SettingView M25SV)
            {
                // The M25 page has 5 items: M25, its min and max lengths, M25Check and
                // M25OutputCheck.
                if (M25SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.M25,
                              dev.DeviceSetting.M25MinLenSetting,
                              dev.DeviceSetting.M25MaxLenSetting,
                              dev.DeviceSetting.M25Check,
                              dev.DeviceSetting.M25OutputCheck
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //K35View

            else if (obj is K35SettingView K35SV)
            {
                // The K35 page lists one item, K35.
                if (K35SV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.K35
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //GS1 DataBar Omnidirectional

            else if (obj is GS1DataBarOmnidirectionalSettingView GS1DBOSV)
            {
                // The trailing comma after GS1_DATABAR_OMNI is allowed in a C# collection
                // initializer and adds no extra element, so the list has exactly one item.
                if (GS1DBOSV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.GS1_DATABAR_OMNI,
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //GS1 DataBar Limited View 

            else if (obj is GS1DataBarLimitedSettingView GS1DBLSV)
            {
                // The GS1 DataBar Limited page has two items, GS1_DATABAR_Limited and its safe
                // level. The trailing comma again adds no element.
                if (GS1DBLSV.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.GS1_DATABAR_Limited,
                              dev.DeviceSetting.GS1_DATABAR_Limited_Safe_Level,
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //CCAB view

            else if (obj is CCAB CCABView)
            {
                // The type tested here is CCAB, with no SettingView suffix. The match is by
                // runtime type only, so the naming makes no difference. Its list holds CC_AB.
                if (CCABView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.CC_AB,
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //ccc view

            else if (obj is CC_C CC_CView)
            {
                // The CC_C view type maps to a one-item list containing the DeviceSetting property
                // of the same name, CC_C.
                if (CC_CView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.CC_C,
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //TLC 39 view

            else if (obj is TLC_39 TLC_39View)
            {
                // The TLC_39 view type likewise maps to a one-item list holding the TLC_39
                // property.
                if (TLC_39View.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.TLC_39,
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //GS1 DATA EXPANDED view

            else if (obj is GS1DataBarExpandedSettingView GS1EXpandView)
            {
                // The GS1 DataBar Expanded page lists only GS1_DATABAR_Expanded.
                if (GS1EXpandView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.GS1_DATABAR_Expanded,
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //PDF417 view

            else if (obj is PDF417SettingView PDF417View)
            {
                // The PDF417 page has 8 items. Here PDF417Reverse comes before PDF417, followed by
                // PDFECI and the five-item PDF417 prefix and suffix group.
                if (PDF417View.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.PDF417Reverse,
                              dev.DeviceSetting.PDF417,
                              dev.DeviceSetting.PDFECI,
                              dev.DeviceSetting.PDF417ExtraDataFormat,
                              dev.DeviceSetting.PDF417ExtraPrefixSuffix,
                              dev.DeviceSetting.PDF417AddPrefix,
                              dev.DeviceSetting.PDF417AddSuffix,
                              dev.DeviceSetting.PDF417ClearPrefixSuffix
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //Micro pdf417  view

            else if (obj is MicroPDF417SettingView MicroPDF417View)
            {
                // The MicroPDF417 page has 3 items. MicroPDF417Reverse again comes first, and the
                // PDFECI item is the same property also shown on the PDF417 page.
                if (MicroPDF417View.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.MicroPDF417Reverse,
                              dev.DeviceSetting.MicroPDF417,
                              dev.DeviceSetting.PDFECI

                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            // Because the await sits inside the dispatcher callback, the UI thread
                            // stays free while the dialog is open, and the dialog's own bindings
                            // and commands keep running.
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            // data matrix code View

            else if (obj is DataMatrixCodeSettingView DMView)
            {
                // This page has 8 items: DM, DMInverse and DMCECI, then the five-item DM prefix
                // and suffix group.
                if (DMView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.DM,
                              dev.DeviceSetting.DMInverse,
                              dev.DeviceSetting.DMCECI,
                              dev.DeviceSetting.DMExtraDataFormat,
                              dev.DeviceSetting.DMExtraPrefixSuffix,
                              dev.DeviceSetting.DMAddPrefix,
                              dev.DeviceSetting.DMAddSuffix,
                              dev.DeviceSetting.DMClearPrefixSuffix
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //GS1 DM

            else if (obj is GS1DMSettingView GS1DMView)
            {
                // This page has two items: GS1_DM and GS1_DM_FNC1.
                if (GS1DMView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.GS1_DM,
                              dev.DeviceSetting.GS1_DM_FNC1
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //Maxicode View

            else if (obj is MaxicodeSettingView MaxView)
            {
                // The Maxicode page has two items: Maxicode and MAXECI.
                if (MaxView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.Maxicode,
                              dev.DeviceSetting.MAXECI
                              
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            // qrcode View

            else if (obj is QRCodeSettingView QRView)
            {
                // This page has 8 items. QrReverse is placed first, followed by QR and QRCECI,
                // then the five-item QR prefix and suffix group.
                if (QRView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.QrReverse,
                              dev.DeviceSetting.QR,
                              dev.DeviceSetting.QRCECI,
                              dev.DeviceSetting.QRExtraDataFormat,
                              dev.DeviceSetting.QRExtraPrefixSuffix,
                              dev.DeviceSetting.QRAddPrefix,
                              dev.DeviceSetting.QRAddSuffix,
                              dev.DeviceSetting.QRClearPrefixSuffix
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //GS1 QR

            else if (obj is GS1QRSettingView GS1QRView)
            {
                // This page has two items: GS1_QR and GS1_QR_FNC1.
                if (GS1QRView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.GS1_QR,
                              dev.DeviceSetting.GS1_QR_FNC1
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //Micro QR Code View

            else if (obj is MicroQRCodeSettingView MicroQView)
            {
                // The Micro QR page has two items. Here MicroQR comes before MicroQRReverse, the
                // reverse of the order used on the PDF417, MicroPDF417 and QR pages.
                if (MicroQView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.MicroQR,
                              dev.DeviceSetting.MicroQRReverse
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            // Aztec View
            else if (obj is AztecSettingView AztecView)
            {
                // The Aztec page has 4 items: Aztec, AztecInverse, GS1_AZ_FNC1 and AZCECI. The
                // FNC1 item sits on the main page here, while GS1_DM_FNC1 and GS1_QR_FNC1 have
                // their own GS1 pages.
                if (AztecView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.Aztec,
                              dev.DeviceSetting.AztecInverse,
                              dev.DeviceSetting.GS1_AZ_FNC1,
                              dev.DeviceSetting.AZCECI
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //Han Xin View
            else if (obj is HANXINSettingView HXView)
            {
                // The Han Xin page has three items: HanXin, HanXinInverse and HXCECI.
                if (HXView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.HanXin,
                              dev.DeviceSetting.HanXinInverse,
                              dev.DeviceSetting.HXCECI
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //Grid Matrix View
            else if (obj is GMSettingView GridMatrixView)
            {
                // The grid matrix page has three items: GridMatrix, GMInverse and GMCECI. The
                // trailing comma adds no fourth element.
                if (GridMatrixView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.GridMatrix,
                              dev.DeviceSetting.GMInverse,
                              dev.DeviceSetting.GMCECI,
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //Mailmark View

            else if (obj is MailmarkSettingView MView)
            {
                // The Mailmark page lists the single item Mailmark. The postal pages that follow
                // are each built the same way, one view type to one DeviceSetting property.
                if (MView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.Mailmark
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //USPostnetview
            else if (obj is USPostnetSettingView USPView)
            {
                // The US Postnet page lists only US_Postnet.
                if (USPView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.US_Postnet
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //USPlanetview
            else if (obj is USPlanetSettingView USPlaneView)
            {
                // The US Planet page lists only US_Planet.
                if (USPlaneView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.US_Planet
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            // UKPostalview
            else if (obj is UKPostalSettingView UKPView)
            {
                // The UK postal page lists only UK_Postal.
                if (UKPView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.UK_Postal
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            // USPS4CBview
            else if (obj is USPS4CBSettingView USPSView)
            {
                // The USPS 4CB page lists only USPS_4CB.
                if (USPSView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.USPS_4CB
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            // JapanPostal View
            else if (obj is JapanPostalSettingView JPView)
            {
                // The Japan postal page lists only Japan_Postal.
                if (JPView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.Japan_Postal
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //Australian Post View
            else if (obj is AustraliaPostSettingView APView)
            {
                // The Australia Post page lists only Australia_Post.
                if (APView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.Australia_Post
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            //KIX Code View
            else if (obj is KixCodeSettingView KixCView)
            {
                // The KIX code page lists only KIX_CODE.
                if (KixCView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.KIX_CODE
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            // Dotcode View
            else if (obj is DotcodeSettingView DoView)
            {
                // The Dotcode page has three items: DC, DCReverse and DCMirror.
                if (DoView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.DC,
                              dev.DeviceSetting.DCReverse,
                              dev.DeviceSetting.DCMirror
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            // Data Format Editor View
            else if (obj is DataFormatEditorSettingView DFEView)
            {
                // The data format editor page has 11 items. It starts with a five-item group from
                // ExtraDataFormat to ClearSuffixAndPrefix, whose names use SuffixAndPrefix where
                // the symbology pages use PrefixSuffix. It then lists DFM_EN, DFM_Switch and DFM0
                // to DFM3.
                if (DFEView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.ExtraDataFormat,
                              dev.DeviceSetting.ExtraSuffixAndPrefix,
                              dev.DeviceSetting.AddPrefix,
                              dev.DeviceSetting.AddSuffix,
                              dev.DeviceSetting.ClearSuffixAndPrefix,

                              dev.DeviceSetting.DFM_EN,
                              dev.DeviceSetting.DFM_Switch,
                              dev.DeviceSetting.DFM0,
                              dev.DeviceSetting.DFM1,
                              dev.DeviceSetting.DFM2,
                              dev.DeviceSetting.DFM3
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

            // special function view
            else if (obj is SpecialFunctionSettingView SFView)
            {
                // The special function page has 7 items: NGsw and AIMID, then LengthOutputData0 to
                // LengthOutputData3, and finally CodeID.
                if (SFView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.NGsw,
                              dev.DeviceSetting.AIMID,

                              dev.DeviceSetting.LengthOutputData0,
                              dev.DeviceSetting.LengthOutputData1,
                              dev.DeviceSetting.LengthOutputData2,
                              dev.DeviceSetting.LengthOutputData3,

                              dev.DeviceSetting.CodeID
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //CommunicationSettingView
            else if (obj is CommunicationSettingView CommunicationSettingView)
            {
                // The communication page lists one item, OutputChannel.
                if (CommunicationSettingView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.OutputChannel
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //SerialPortSettingView
            else if (obj is SerialPortSettingView SerialPortSettingView)
            {
                // The serial port page has 4 items: baud rate, stop bits and parity settings, then
                // UartGSOutput.
                if (SerialPortSettingView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.SerialPortBaudRateSetting,
                              dev.DeviceSetting.SerialPortStopBitsSetting,
                              dev.DeviceSetting.SerialPortParitySetting,

                              dev.DeviceSetting.UartGSOutput
                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //KeyboardSettingView
            else if (obj is KeyboardSettingView KeyboardSettingView)
            {
                // The keyboard page has 7 items, from HidPolling to KeyboardControlChar, including
                // CodePage and GSOutput.
                if (KeyboardSettingView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.HidPolling,
                              dev.DeviceSetting.HidKeyBoard,
                              dev.DeviceSetting.CodePage,
                              dev.DeviceSetting.GSOutput,
                              dev.DeviceSetting.KeyboardCharConvert,
                              dev.DeviceSetting.HidOverride,
                              dev.DeviceSetting.KeyboardControlChar

                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }


            //DeviceConfigView
            else if (obj is DeviceConfigView DeviceConfigView)
            {
                // The device configuration page has 6 items, from ReSet to SaveUserSetting.
                // Building the list only reads these properties; what happens with them is up to
                // the dialog. To add a page, add another else-if to this chain. Since the first
                // matching type test wins, a derived view type must be tested before its base
                // type.
                if (DeviceConfigView.DataContext is Device dev)
                {
                    //PageSettings
                    List<SettingItemBase> PageSettings = await Task.Run(() => new List<SettingItemBase>()
                    {
                              dev.DeviceSetting.ReSet,
                              dev.DeviceSetting.RestoreFactoryDefault,
                              dev.DeviceSetting.ToBoot,
                              dev.DeviceSetting.ToUVC,
                              dev.DeviceSetting.RestoreUserSetting,
                              dev.DeviceSetting.SaveUserSetting

                    });

                    // 显示设备主机的Page 页面
                    await Application.Current.Dispatcher.Invoke(async () =>
                    {
                        using (var dialog = new SettingDialog())
                        {
                            var dialogViewModel = new SettingDialogViewModel(PageSettings, dev.DeviceSetting);
                            dialog.DataContext = dialogViewModel;
                            // If obj matched none of the tested types, control falls out of the
                            // chain without showing a dialog or raising an error.
                            await DialogHost.Show(dialog, "MainDialogHost");
                        }
                    });
                }
            }

        }

    }
}
